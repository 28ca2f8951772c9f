/*
 * A text box that keeps its own undo history of text-and-selection snapshots and replaces words
 * from the application's auto-correct list. Typing pushes a snapshot on the first word character
 * and on every separator. A separator also arms auto-correction, which OnTextChanged then runs
 * through Replace on the word before that separator; Tab runs the same replacement on the word
 * ending at the caret. RestoreState is the only path that writes snapshots back, and it raises
 * internalChange so its own Text assignment does not trigger correction again. A lazily built
 * right-click menu works on the same undo history.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;
using System.Resources;
using System.Collections;

using Garrotro.Adf.CommandBars;
using ContextMenu = Garrotro.Adf.CommandBars.ContextMenu;


namespace Garrotro.Adf.UI
{
	public class AutoTextBox : TextBoxEx
	{
		/// <summary>
		/// One undo snapshot; a negative start is clamped to 0 and a negative length means the
		/// whole text, so UndoState("abc", -2, -1) stores start 0, length 3.
		/// </summary>
		struct UndoState
		{
			private string text;
			private int selectionStart;
			private int selectionLength;

			public UndoState(string text, int selectionStart, int selectionLength)
			{
				this.text = text;
				this.selectionStart = Math.Max( 0 , selectionStart );
				if (selectionLength < 0)
				{
					this.selectionLength = text.Length;
				}
				else
				{
					this.selectionLength = selectionLength;
				}
			}

			public string Text 
			{
				get
				{
					return text;
				}
			}

			public int SelectionStart
			{
				get
				{
					return selectionStart;
				}
			}

			public int SelectionLength
			{
				get
				{
					return selectionLength;
				}
			}
		}

		/// <summary>
		/// Positions in the context menu's item array: 0 Undo, 1 separator, 2 Cut, 3 Copy, 4 Paste,
		/// 5 Delete, 6 separator, 7 Select All.
		/// </summary>
		const int UndoCommand = 0;
		const int CutCommand = 2;
		const int CopyCommand = 3;
		const int PasteCommand = 4;
		const int DeleteCommand = 5;
		const int SelectAllCommand = 7;

		/// <summary>
		/// Used as a stack of UndoState values: edits Push, Undo and Replace Pop.
		/// </summary>
		CyclicBuffer undoBuffer = new CyclicBuffer( 40 );
		/// <summary>
		/// True until the first word character is typed, and set again by Undo, so the next typing
		/// run starts with a fresh snapshot.
		/// </summary>
		bool firstChar = true;

		bool useAutoCorrect = true;

		public AutoTextBox()
		{
			if ( App.IsCreated ) 
			{
				useAutoCorrect = App.Settings.UseAutoCorrect;
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool AutoCorrect
		{
			get
			{
				return useAutoCorrect;
			}
			set
			{
				useAutoCorrect = value;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Alt+Backspace runs this control's own Undo and is marked handled before the base
			// class sees it.
			if ( ( e.KeyCode == Keys.Back ) && e.Modifiers == Keys.Alt )
			{
				Undo();
				e.Handled = true;
			}

			base.OnKeyDown (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( e.Button == MouseButtons.Right ) 
			{
				// The menu is built only on the first right click; each later click reuses it and
				// its handlers.
				if ( contextMenu == null ) 
				{
					contextMenu = new ContextMenu( new System.Windows.Forms.MenuItem[] {
																		new CommandBars.MenuItem( CommandBars.Commands.UndoID ) ,
																		new CommandBars.MenuItem( "-" ) ,
																		new CommandBars.MenuItem( CommandBars.Commands.CutID ),
																		new CommandBars.MenuItem( CommandBars.Commands.CopyID ),
																		new CommandBars.MenuItem( CommandBars.Commands.PasteID ),
																		new CommandBars.MenuItem( CommandBars.Commands.DeleteID ),
																		new CommandBars.MenuItem(  "-" ) ,
																		new CommandBars.MenuItem( CommandBars.Commands.SelectAllID ) 
																   } );

					ContextMenu = contextMenu;

					contextMenu.Popup += new EventHandler( OnMenuPopup );

					// Separator items get the click handler too; OnMenuItemClick ignores items
					// whose Command is null.
					foreach ( CommandBars.MenuItem item in contextMenu.MenuItems )
					{
						item.Click += new EventHandler( OnMenuItemClick );
					}
				}

				if ( !Focused ) 
				{
					Focus();
				}
			}

		
			base.OnMouseDown (e);
		}

		private bool IsSeparatorChar( char ch )
		{
			string separatorsSet = " ;,.!?:";

			return( separatorsSet.IndexOf( ch ) >= 0 );
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// The snapshot is pushed before base.OnKeyPress inserts the character, so it holds the
			// text as it was before the key.
			if ( firstChar && !IsSeparatorChar( e.KeyChar ) )
			{
				PushUndoState();
				
				firstChar = false;
			}
			else if ( IsSeparatorChar( e.KeyChar ) )
			{
				// Each separator pushes a snapshot and arms auto-correction, which OnTextChanged
				// runs once the separator is in the text.
				PushUndoState();

				currentSeparator = e.KeyChar;

				autoCorrect = this.AutoCorrect;
			}
			
			base.OnKeyPress (e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Tab corrects the word ending at the caret, but only with no selection and only if no
			// replacement has run since the last user change to the text.
			if (keyData == Keys.Tab && this.AutoCorrect && !replaceWasCalled && SelectionLength == 0)
			{
				Replace( SelectionStart );
			}

			return base.ProcessDialogKey (keyData);
		}

		private void Replace(int index)
		{
			// Set first so a Tab after this call does not correct again until OnTextChanged clears
			// the flag.
			replaceWasCalled = true;

			if (index > 0)
			{
				string txt = Text;

				// The word runs from just after the last space before index up to index; for "teh
				// cat" and index 3, no space is found, so start is 0, length 3 and the word is
				// "teh".
				int start = txt.LastIndexOf (' ', index - 1);

				if (start >= 0)
				{
					start++;
				}
				else
				{
					start = 0;
				}

				int length = index - start;

				if (length > 0)
				{
					string sourceWord = txt.Substring (start, length);

					if (sourceWord.Length != 0 && App.IsCreated) 
					{
						SortedList entries = App.AutoCorrect.Entries;

						// The SortedList indexer yields null for a missing key, so words without
						// an entry are left alone.
						string destinationWord = (string)entries[sourceWord];

						if (destinationWord != null)
						{
							txt = txt.Remove (start, length);
							txt = txt.Insert (start, destinationWord);
							
							// The separator's snapshot is dropped and a snapshot of the current
							// uncorrected text is pushed in its place, so one Undo returns the
							// word as typed, separator included.
							if ( undoBuffer.Count > 0 )
							{
								undoBuffer.Pop();
							}
							

							PushUndoState();

							// The caret moves by the change in word length; with the caret at 4 in
							// "teh ", "teh" becoming "the" keeps it at 4.
							RestoreState( new UndoState( txt , SelectionStart - sourceWord.Length + destinationWord.Length , 0 ) );	
						}
					}
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			// Skipped for RestoreState's own assignment so restoring text neither clears
			// replaceWasCalled nor corrects again.
			if ( !internalChange )
			{
				replaceWasCalled = false;

				if ( autoCorrect )
				{
					int index = SelectionStart;

					if ( index > 0 )
					{
						// Looks for the separator before the caret and corrects the word that ends
						// at it; for "teh " with the caret at 4 the space is at 3, so Replace(3)
						// checks "teh".
						int start = Text.LastIndexOf( currentSeparator , index - 1 );

						Replace( start );
					}
					
				}
			}

			base.OnTextChanged (e);
		}

		private void PushUndoState()
		{
			UndoState undoState = new UndoState( Text , SelectionStart , SelectionLength );

			undoBuffer.Push( undoState );
		}

		private bool autoCorrect;

		private bool internalChange;

		private char currentSeparator;

		private bool replaceWasCalled;

		public void Undo()
		{
			if ( CanUndo ) 
			{			
				UndoState undoState = (UndoState)undoBuffer.Pop();

				RestoreState( undoState );

				// Resets firstChar so the next word typed after an undo gets its own snapshot.
				firstChar = true;
			}
		}

		private void RestoreState( UndoState undoState )
		{
			// Disarms auto-correction so no correction runs again until another separator is
			// typed.
			autoCorrect = false;
			
			internalChange = true;

			Text = undoState.Text;				
			// The selection is applied after Text is set because it refers to the restored text.
			Select( undoState.SelectionStart , undoState.SelectionLength );

			internalChange = false;
		}

		public bool CanUndo
		{
			get
			{
				return undoBuffer.Count > 0;
			}
		}

		ContextMenu contextMenu;

		private void Delete()
		{
			int start = SelectionStart;
			Text = Text.Remove( SelectionStart , SelectionLength );
			// Leaves the caret where the removed selection began.
			Select( start , 0 );
		}

		private void OnMenuItemClick(object sender, EventArgs e)
		{
			CommandBars.MenuItem item = sender as CommandBars.MenuItem;

			if ( item != null ) 
			{
                            if ( item.Command != null )
                            {
				CommandID commandId = item.Command.CommandID;

				if ( commandId == CommandBars.Commands.UndoID )
				{
					Undo();
				}
				else if ( commandId == CommandBars.Commands.CutID ) 
				{
					// Cut, Delete and Paste change the text, so each pushes a snapshot first; Copy
					// and Select All do not.
					PushUndoState();
					Cut();
				}
				else if ( commandId == CommandBars.Commands.CopyID ) 
				{
					Copy();
				}
				else if ( commandId == CommandBars.Commands.DeleteID ) 
				{
					PushUndoState();
					Delete();
				}
				else if ( commandId == CommandBars.Commands.PasteID ) 
				{
					PushUndoState();
					Paste();
				}
				else if ( commandId == CommandBars.Commands.SelectAllID ) 
				{
					SelectAll();
				}
			    }
			}
		}


		private void OnMenuPopup(object sender, EventArgs e)
		{
			// Editing commands need the box to be enabled and writable; Copy and Select All only
			// need a selection or some text.
			bool editEnabled = Enabled && !ReadOnly;
			
			CommandBars.MenuItem item = (CommandBars.MenuItem)contextMenu.MenuItems[ SelectAllCommand ];
			item.Command.Enabled = Text.Length > 0;

			item = (CommandBars.MenuItem)contextMenu.MenuItems[ CutCommand ];
			item.Command.Enabled = SelectionLength > 0 && editEnabled;

			item = (CommandBars.MenuItem)contextMenu.MenuItems[ CopyCommand ];
			item.Command.Enabled = SelectionLength > 0;
	
			item = (CommandBars.MenuItem)contextMenu.MenuItems[ DeleteCommand ];
			item.Command.Enabled = SelectionLength > 0 && editEnabled;


			item = (CommandBars.MenuItem)contextMenu.MenuItems[ PasteCommand ];
			
			// Paste is enabled only when the clipboard holds string data.
			IDataObject iData = Clipboard.GetDataObject();

			item.Command.Enabled = iData.GetDataPresent(typeof(System.String)) && editEnabled;


			item = (CommandBars.MenuItem)contextMenu.MenuItems[ UndoCommand ];

			item.Command.Enabled = CanUndo && editEnabled;
		}
	}
}
