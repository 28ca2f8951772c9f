/*
 * Provides a drop-down list control that fills a combo box from a shared combo data source named
 * by ItemSource, with an optional button that opens the selected entry as a document.
 * DataBindInternal rebuilds the items as value/text pairs from a filtered and sorted view, then
 * reselects the previous value. It is triggered by property setters and by the source's change
 * notifications. Value maps the selection to and from those pairs, and a freeze counter lets
 * programmatic changes raise ValueChanged at most once. The nested combo box adds read-only
 * behaviour and type-ahead search that highlights the typed prefix while drawing.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using Garrotro.Adf.CommandBars;
	using Garrotro.Adf.Data;
	using Garrotro.Adf.Properties;
	using Garrotro.Adf.UI.BasicControl;

	/// <summary>
	/// Summary description for DropDownList.
	/// </summary>
	public class DropDownList : UserControl
	{
		#region Events

		/// <summary>
		/// Keys into an EventHandlerList. KeyDownEvent is used by the nested combo box's own Events
		/// list, not by this control's list.
		/// </summary>
		private static readonly object ValueChangedEventKey = new object();
		private static readonly object KeyDownEvent = new object();

		/// <summary>
		/// Forwards subscriptions to the inner combo box's KeyDown, so senders are the combo box,
		/// not this control.
		/// </summary>
		public event KeyEventHandler KeyDown
		{
			add { this.comboBox.KeyDown += value; }
			remove{ this.comboBox.KeyDown -= value;}
		}
		#endregion 

		#region ReadOnlyComboBox
		/// <summary>
		/// Owner-drawn combo box that accumulates typed characters into a search buffer and jumps
		/// to the first matching item. In read-only mode it blocks keys and reverts committed
		/// selections.
		/// </summary>
		public class ReadOnlyComboBox : ComboBoxEx
		{
			/// <summary>
			/// Builds the single shared format used for measuring. DrawNormal copies it before
			/// adding character ranges, so the shared instance is never changed.
			/// </summary>
			static ReadOnlyComboBox()
			{
				SF = new StringFormat(StringFormat.GenericDefault);
				SF.Alignment = StringAlignment.Near;
				SF.LineAlignment = StringAlignment.Center;
				SF.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				SF.FormatFlags =  StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
				SF.Trimming = StringTrimming.None;
			}

			public ReadOnlyComboBox()
				:base()
			{
				this.ItemHeight = this.Font.Height;
				DrawMode = DrawMode.OwnerDrawVariable;
				this.frozen = false;
			}

			/// <summary>
			/// Index selected when the list was last opened or the selection last changed.
			/// Read-only mode reverts to it and paints it as highlighted.
			/// </summary>
			private int saveIndex	= -1;

			protected override void OnDropDown(EventArgs e)
			{
				// Captures the selection before the user can pick from the list, so a commit in
				// read-only mode can be undone.
				this.saveIndex = this.SelectedIndex;
				this.SearchBuffer = string.Empty;
				base.OnDropDown (e);
			}

			protected override void OnSelectionChangeCommitted(EventArgs e)
			{
				if (this.readOnly)
				{
					// Setting the index back also passes through OnSelectedIndexChanged, which
					// stores it again as saveIndex.
					this.SelectedIndex = this.saveIndex;
				}
				base.OnSelectionChangeCommitted (e);
			}

			private string searchBuffer = string.Empty;
			/// <summary>
			/// The constructor resets this to false, so the custom KeyDown handlers are raised
			/// after construction.
			/// </summary>
			private bool frozen = true;

			private string SearchBuffer
			{
				get
				{
					return searchBuffer;
				}
				set
				{
					// Every change repaints, because DrawNormal draws the buffer as a highlighted
					// prefix.
					searchBuffer = value;					
					this.Invalidate();
				}
			}

			public new event KeyEventHandler KeyDown
			{
				// Stored under KeyDownEvent, separately from the base KeyDown event, and raised
				// only from OnKeyDown.
				add { Events.AddHandler(KeyDownEvent, value); }
				remove{ Events.RemoveHandler(KeyDownEvent, value);}
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				if (readOnly)
				{
					if (e.KeyCode != Keys.F4)
					{
						// In read-only mode every key except F4 is marked handled, so only opening
						// the list still works.
						e.Handled = true;
					}			
				}

				if (!frozen)
				{
					KeyEventHandler handler = Events[KeyDownEvent] as KeyEventHandler;
					if (handler != null)
					{
						handler(this, e);
					}
				}

				base.OnKeyDown (e);
			}

			/// <summary>
			/// Selects the first item whose text starts with the prefix, using the combo box's
			/// FindString. When nothing matches, neither the buffer nor the selection changes, so
			/// the keystroke is ignored.
			/// </summary>
			private void FindItem(string find)
			{
				int index = this.FindString(find);

				if (index >= 0)
				{
					// Marks the selection change as internal, so OnSelectedIndexChanged keeps the
					// buffer that was just set instead of clearing it.
					this.internalChange = true;

					try
					{
						this.SearchBuffer = find;

						if (this.SelectedIndex == index)
						{
							this.Invalidate();
						}
						else
						{
							this.SelectedIndex = index;
						}								
					}
					finally
					{
						this.internalChange = false;
					}
				}
			}

			/// <summary>
			/// Builds the search buffer from keystrokes. For example, with buffer "ab", typing 'c'
			/// searches "abc", and a backspace searches "a". A one-character buffer is simply
			/// cleared by backspace.
			/// </summary>
			protected override void OnKeyPress(KeyPressEventArgs e)
			{
				if (!ReadOnly)
				{
					if (e.KeyChar == '\b' && SearchBuffer.Length > 0)
					{
						if (SearchBuffer.Length == 1)
						{
							this.SearchBuffer = string.Empty;
						}
						else
						{
							this.FindItem(SearchBuffer.Substring(0, SearchBuffer.Length - 1));
						}

						e.Handled = true;
					}

					// Backspace is below 0x20, so it never reaches this branch. Every printable
					// character extends the buffer, and only a match keeps it.
					if (e.KeyChar >= 0x20)
					{
						this.FindItem(searchBuffer + e.KeyChar);
						e.Handled = true;
					}
				}

				base.OnKeyPress (e);
			}

			private bool readOnly = false;

			public new bool ReadOnly
			{
				get
				{
					return base.ReadOnly;
				}
				set
				{
					base.ReadOnly = value;
					this.readOnly = value;
				}
			}

			protected override void OnCreateControl()
			{
				base.OnCreateControl ();
			}

			protected override void OnDrawItem(DrawItemEventArgs e)
			{
				// Index -1 (the edit portion with no selection) yields empty text.
				string text = this.GetItemText(e.Index);				

				if (!this.Enabled)
				{
					ControlPaint.DrawParentBackground(e.Graphics, this, e.Bounds);
					using (SolidBrush brush = new SolidBrush(SystemColors.GrayText))
					{
						TextRenderer.DrawText(e.Graphics,
							text,
							e.Font,
							e.Bounds,
							SystemColors.GrayText,
							TF);
					}				
				}
				else
					if (ReadOnly)
				{				
					// In read-only mode, only the remembered item is highlighted, and only while
					// focused, regardless of the item's reported state.
					if (e.Index == this.saveIndex && this.Focused)
					{
						e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);						
						TextRenderer.DrawText(e.Graphics,
							text,
							e.Font,
							e.Bounds,
							SystemColors.HighlightText,
							TF);						
					}
					else
					{
						e.Graphics.FillRectangle(SystemBrushes.Window, e.Bounds);						
						TextRenderer.DrawText(e.Graphics,
							text,
							e.Font,
							e.Bounds,
							SystemColors.WindowText,
							TF);						
					}
				}
				else
				{
					this.DrawNormal(e);
				}
				// Tests for exact equality, so the focus rectangle is drawn only when Focus is the
				// sole state flag.
				if (e.State == DrawItemState.Focus)
				{
					e.DrawFocusRectangle();
				}
				base.OnDrawItem (e);
			}

			/// <summary>
			/// GDI text flags shared by all drawing paths. They keep the clip set by DrawNormal and
			/// disable '&amp;' hotkey handling.
			/// </summary>
			private System.Windows.Forms.TextFormatFlags TF = TextFormatFlags.Top |
				TextFormatFlags.NoPrefix |
				TextFormatFlags.PreserveGraphicsClipping |
				TextFormatFlags.PreserveGraphicsTranslateTransform;

			/// <summary>
			/// Paints an item normally, then overpaints the typed prefix in inverted colours on the
			/// selected closed-box item. For example, with text "Berlin" and buffer "Be", only the
			/// width of "Be" is filled with the foreground colour and redrawn.
			/// </summary>
			private void DrawNormal(DrawItemEventArgs e)
			{
				Graphics g = e.Graphics;

				using (SolidBrush backBrush = new SolidBrush(e.BackColor))
				{
					g.FillRectangle(backBrush, e.Bounds);

					if (e.Index >=0)
					{
						string text = GetItemText(e.Index);

						using (StringFormat sf = new StringFormat(DropDownList.ReadOnlyComboBox.SF))
						{						
							using (SolidBrush brush = new SolidBrush(e.ForeColor))
							{
								TextRenderer.DrawText(e.Graphics,
									text,
									e.Font,
									e.Bounds,
									e.ForeColor,
									TF);
							}
							if (this.SearchBuffer.Length > 0 && 
								(e.State & DrawItemState.Selected) != 0 &&
								!this.DroppedDown)
							{
								int bufLen = this.SearchBuffer.Length;

								// FindItem only stores a buffer that prefixes the selected item's
								// text, so text.Length - bufLen is not negative.
								CharacterRange[] ranges = new CharacterRange[]{
																				  new CharacterRange(0, bufLen),
																				  new CharacterRange(bufLen, text.Length - bufLen)
																			  };
								sf.SetMeasurableCharacterRanges(ranges);

								Region[] regions = g.MeasureCharacterRanges(text, e.Font, e.Bounds, sf);

								// Only the first range's width is used. Its height is replaced by
								// the full item bounds.
								Rectangle bounds = Rectangle.Round(regions[0].GetBounds(g));

								Rectangle rect = e.Bounds;
								bounds = new Rectangle(rect.X, e.Bounds.Y, bounds.Width, e.Bounds.Height);
								g.SetClip(bounds);

								using (SolidBrush brush = new SolidBrush(e.ForeColor))
								{
									g.FillRectangle(brush, bounds);
									TextRenderer.DrawText(e.Graphics,
										text,
										e.Font,
										bounds,
										SystemColors.WindowText,
										TF);											
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Reads the display text through TypeDescriptor when DisplayMember is set.
			/// DropDownList sets it to "Text", which reads each NamedObject's Text property.
			/// </summary>
			private string GetItemText(int index)
			{
				if (index == -1)
				{
					return string.Empty;
				}

				string text = string.Empty;

				if (DisplayMember.Length == 0)
				{
					text = this.Items[index].ToString();
				}
				else
				{
					object item = this.Items[index];
					// A DisplayMember that the item does not expose makes the property lookup
					// null, and GetValue then throws.
					object obj = TypeDescriptor.GetProperties(item)[this.DisplayMember].GetValue(item);
					text = obj.ToString();
				}

				return text;
			}

			private bool internalChange = false;

			/// <summary>
			/// User-driven selection changes discard the search buffer, while FindItem's own
			/// changes keep it.
			/// </summary>
			protected override void OnSelectedIndexChanged(EventArgs e)
			{
				if (!this.internalChange)
				{
					this.SearchBuffer = string.Empty;
				}
				this.saveIndex = this.SelectedIndex;
				base.OnSelectedIndexChanged (e);				
			}

			protected override void OnEnter(EventArgs e)
			{
				this.SearchBuffer = string.Empty;
				base.OnEnter (e);
			}

			protected override void OnLeave(EventArgs e)
			{
				this.SearchBuffer = string.Empty;
				base.OnLeave (e);
			}

			protected override void OnFontChanged(EventArgs e)
			{
				// One pixel taller than the font, unlike the constructor, which uses the bare font
				// height.
				this.ItemHeight = this.Font.Height + 1;
				base.OnFontChanged (e);
			}

			protected override void OnParentFontChanged(EventArgs e)
			{
				this.ItemHeight = this.Font.Height + 1;
				base.OnParentFontChanged (e);
			}

			protected override void OnMeasureItem(MeasureItemEventArgs e)
			{
				Graphics g = e.Graphics;
				int index = e.Index;

				string text = this.GetItemText(index);
				SizeF size = g.MeasureString(text, this.Font, 0, SF);

				// The width comes from GDI+ measurement of the item's text. The height is the
				// uniform ItemHeight.
				e.ItemWidth = (int)size.Width;
				e.ItemHeight = this.ItemHeight;
				base.OnMeasureItem (e);
			}

			private static readonly StringFormat SF;

			protected override bool IsInputKey(Keys keyData)
			{
				// Claiming Escape as an input key while a search is pending keeps it from being
				// treated as a dialog key.
				if (keyData == Keys.Escape && SearchBuffer.Length > 0)
				{
					return true;
				}
				return base.IsInputKey (keyData);
			}

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				if (keyData == Keys.Escape && SearchBuffer.Length > 0)
				{
					// Escape first clears a pending search and is consumed. A second Escape, with
					// an empty buffer, proceeds normally.
					SearchBuffer = string.Empty;
					return true;
				}				
				return base.ProcessCmdKey (ref msg, keyData);
			}
		}
		#endregion

		#region private ListDataItem
		/// <summary>
		/// Read-only IDataItem snapshot of one row of a named combo data source, used to open that
		/// row as a document. Only Guid, ID, the indexer getter and Contains return data. The other
		/// members throw NotSupportedException, and its events ignore handlers.
		/// </summary>
		private class ListDataItem : IDataItem
		{				
			private object[] id;
			private Hashtable hashtable = new Hashtable();
			
			public ListDataItem(string valueMember, object value, string listName)
			{				
				ComboDataSource comboDataSource = Garrotro.Adf.App.ComboDataSources[listName];

				// "Guid", the extended property keys and the column names share one Hashtable.
				// Hashtable.Add throws ArgumentException if any key repeats.
				hashtable.Add("Guid", comboDataSource.DocumentGuid);

				foreach (DictionaryEntry de in comboDataSource.ExtendedProperties)
				{
					hashtable.Add(de.Key, de.Value);
				}
					
				string filter;

				if (value is string)
				{
					// String values are quoted with embedded quotes doubled, so O'Neil becomes
					// [Code]='O''Neil'. Other values use their default string form unquoted.
					filter = string.Format("[{0}]='{1}'", valueMember, ((string)value).Replace("'", "''"));
				}
				else
				{
					filter = string.Format("[{0}]={1}", valueMember, value);
				}
                
				DataRow[] rows;
				// Locks the table during the select, matching any code that locks the same table.
				lock (comboDataSource.Table)
					rows = comboDataSource.Table.Select(filter);

				// The value column must identify exactly one row. Zero or several matches throw.
				if (rows.Length != 1)
				{
					throw new InvalidOperationException();
				}

				foreach (DataColumn dc in comboDataSource.Table.Columns)
				{
					hashtable.Add(dc.ColumnName, rows[0][dc]);
				}

				DataColumn[] dcs = comboDataSource.Table.PrimaryKey;

				// Without a primary key, id stays null and ID returns null.
				if (dcs.Length > 0)
				{
					this.id = new object[dcs.Length];

					for (int i = 0; i < dcs.Length; i++)
					{
						this.id[i] = rows[0][dcs[i]];
					}
				}
				
			}

			#region IDataItem Members

			public DateTime Created
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public event EventHandler Saved
			{
				add
				{					
				}

				remove
				{					
				}
			}

			public int State
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public string ModifiedBy
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public void Undo()
			{
				throw new NotSupportedException();
			}

			public string Comments
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public object[] ID
			{
				get
				{
					return this.id;
				}
			}

			public Guid Guid
			{
				get
				{
					return (Guid)this.hashtable["Guid"];
				}
			}

			public DateTime Modified
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public void Requery()
			{
				throw new NotSupportedException();
			}

			public string Name
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public System.Data.DataSet DataSet
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public string CreatedBy
			{
				get
				{
					throw new NotSupportedException();
				}
			}

			public event System.ComponentModel.CancelEventHandler Saving
			{
				add
				{					
				}

				remove
				{					
				}
			}

			public event EventHandler RequeryCompleted
			{
				add
				{					
				}

				remove
				{					
				}
			}

			public bool Save(bool forced)
			{
				throw new NotSupportedException();
			}

			public object this[string key]
			{
				get
				{
					return this.hashtable[key];
				}

				set
				{
					throw new NotSupportedException();
				}
			}

			public bool Contains(string key)
			{
				return this.hashtable.ContainsKey(key);
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
			}

			#endregion
		}
		#endregion


		#region properties

		/// <summary>
		/// The inner combo box is declared with its own type, so comboBox.KeyDown binds to
		/// ReadOnlyComboBox's new event.
		/// </summary>
		protected DropDownList.ReadOnlyComboBox comboBox;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonOpen;
		private Garrotro.Adf.Data.ComboDataSource dataSource = null;
		private string valueMember = string.Empty;
		private string displayMember = string.Empty;
		private string itemSource = string.Empty;
		private string nullText = string.Empty;	
		private string rowFilter = string.Empty;
		private string sort = string.Empty;
		/// <summary>
		/// Nesting counter. While it is above zero, OnValueChanged updates the button but does not
		/// raise ValueChanged.
		/// </summary>
		private int freezeCount = 0;			
		private bool showOpenButton = true;
		private string defaultText = string.Empty;
		private bool sorted = true;
		private Garrotro.Adf.CommandBars.ContextMenu contextMenu = null;
		private System.ComponentModel.Container components = null;

		[System.ComponentModel.Localizable(true)]
		[System.ComponentModel.DefaultValue("")]
		public string DefaultText
		{
			get
			{
				return this.defaultText;
			}
			set
			{
				this.defaultText = value;
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool Sorted
		{
			get
			{
				return this.sorted;
			}
			set
			{
				// Turning sorting on sorts by the current DisplayMember, which rebinds. Turning it
				// off leaves the existing Sort in place.
				if (this.sorted != value)
				{
					this.sorted = value;
					if (this.sorted)
					{
						this.Sort = this.DisplayMember;
					}
				}
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		public bool ShowOpenButton
		{
			get
			{
				return this.showOpenButton;
			}
			set
			{
				if (this.showOpenButton != value)
				{
					this.showOpenButton = value;
					this.OnShowOpenButton(EventArgs.Empty);
				}
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return this.comboBox.ReadOnly;
			}
			set
			{
				this.comboBox.ReadOnly = value;
			}
		}

		/// <summary>
		/// Gives the combo box the client width minus the button's width and places the button
		/// right after it. Without the button, the combo box takes the full width.
		/// </summary>
		protected virtual void OnShowOpenButton(EventArgs e)
		{
			int width = this.buttonOpen.Width;

			this.buttonOpen.Visible = this.showOpenButton;

			if (this.showOpenButton)
			{					
				this.comboBox.Width = this.ClientSize.Width - width;					
				this.buttonOpen.Location = new Point(this.comboBox.Right, 0);					
			}
			else
			{
				this.comboBox.Width = this.ClientSize.Width;			
			}			
		}

		[System.ComponentModel.DefaultValue("")]
		public string ItemSource
		{
			get
			{
				return this.itemSource;
			}
			set
			{				
				if (value == null)
				{
					value = string.Empty;
				}
				if (value != this.itemSource)
				{
					// Drops the cached source and its subscription, so the DataSource getter
					// resolves and subscribes to the new name on its next use.
					if (this.dataSource != null)
					{
						this.DataSource.DataSourceChanged -= new EventHandler(OnDataSourceChanged);
						this.dataSource = null;
					}
					this.itemSource = value;
					OnItemSourceChanged(EventArgs.Empty);
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			this.InitializeContextMenu();

			// Marks the control as loaded, so later ItemSource changes rebuild the context menu.
			this.loaded = true;
		}

		/// <summary>
		/// Rebuilds the context menu from scratch. Code/Name switch items appear only when the
		/// table has both columns. The first matching New command for the source's document type is
		/// also added, with a separator if the menu already exists. If neither applies, the control
		/// gets no menu.
		/// </summary>
		private void InitializeContextMenu()
		{
			this.contextMenu = null;

			if (Garrotro.Adf.App.IsCreated && 
				!string.IsNullOrEmpty(this.ItemSource))
			{
				DataColumnCollection columns = Garrotro.Adf.App.ComboDataSources[this.ItemSource].Table.Columns;
							
				if (columns.Contains("Name") && 
					columns.Contains("Code"))
				{
					this.contextMenu = new Garrotro.Adf.CommandBars.ContextMenu();
					this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[]
														   {
															   new Garrotro.Adf.CommandBars.MenuItem(Garrotro.Adf.Properties.Resources.DDL_Code),
															   new Garrotro.Adf.CommandBars.MenuItem(Garrotro.Adf.Properties.Resources.DDL_Name)
														   });

					// Item positions 0 and 1 are relied on by OnContextMenuPopup, which is
					// attached only when these two items exist.
					this.contextMenu.MenuItems[0].Click += new EventHandler(OnShowCode);
					this.contextMenu.MenuItems[1].Click += new EventHandler(OnShowName);
					this.contextMenu.Popup += new EventHandler(OnContextMenuPopup);
				}

				Guid guid = Garrotro.Adf.App.ComboDataSources[this.ItemSource].DocumentGuid;
					
				if (guid != Guid.Empty)
				{		
					//this frame window
					FrameWindowBase frameWindow = this.ParentForm as FrameWindowBase;

					if (frameWindow != null && frameWindow.CommandManager != null)
					{
						foreach (Command command in frameWindow.CommandManager.Commands)
						{
							if (command.Verb == CommandVerb.New &&
								command.CommandID.Guid == guid)
							{
								if (this.contextMenu == null)
								{
									this.contextMenu = new Garrotro.Adf.CommandBars.ContextMenu();
								}
								else
								{
									this.contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem("-"));
								}

								this.contextMenu.MenuItems.Add(new Garrotro.Adf.CommandBars.MenuItem(command));
								
								break;
							}
						}
					}
				}
			}

			this.ContextMenu = this.contextMenu;
		}

		/// <summary>
		/// Checks that the named source exists and is initialized, rebuilds the menu if the control
		/// is already loaded, then rebinds the items. An unknown name throws ArgumentException.
		/// </summary>
		protected virtual void OnItemSourceChanged(EventArgs e)
		{
			if (Garrotro.Adf.App.IsCreated && this.ItemSource.Length != 0)
			{
				{
					ComboDataSource comboDataSource = Garrotro.Adf.App.ComboDataSources[this.ItemSource];

					if (comboDataSource == null)
					{
						throw new ArgumentException(string.Format("invalid ItemSource {0}", this.ItemSource), "value");
					}

					comboDataSource.EnsureInitialized();						
				}
			}
			if (this.loaded)
			{
				this.InitializeContextMenu();
			}
			this.DataBindInternal();
		}

		/// <summary>
		/// Resolves the source lazily and subscribes once per cached instance. If the lookup
		/// returns null, it is retried on every access.
		/// </summary>
		private ComboDataSource DataSource
		{
			get
			{	
				if (Garrotro.Adf.App.IsCreated && this.dataSource == null)
				{
					this.dataSource = Garrotro.Adf.App.ComboDataSources[this.ItemSource];
					if (this.dataSource != null)
					{
						this.dataSource.DataSourceChanged += new EventHandler(OnDataSourceChanged);
					}
				}
				return this.dataSource;
			}
		}
		
		[System.ComponentModel.DefaultValue("")]
		public string DisplayMember
		{
			get
			{
				return this.displayMember;
			}
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				if (value != this.displayMember)
				{
					this.displayMember = value;
					OnDisplayMemberChanged(EventArgs.Empty);
				}

			}
		}

		protected virtual void OnDisplayMemberChanged(EventArgs e)
		{
			DataBindInternal();
		}

		[System.ComponentModel.DefaultValue("")]
		public string ValueMember
		{
			get
			{
				return this.valueMember;
			}
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				if (value != this.valueMember)
				{
					this.valueMember = value;
					OnValueMemberChanged(EventArgs.Empty);
				}

			}
		}

		protected virtual void OnValueMemberChanged(EventArgs e)
		{
			DataBindInternal();
		}

		[System.ComponentModel.DefaultValue("")]
		public string Sort
		{
			get
			{
				return this.sort;
			}
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				if (value != this.sort)
				{
					this.sort = value;
					OnSortChanged(EventArgs.Empty);
				}

			}
		}

		protected virtual void OnSortChanged(EventArgs e)
		{
			DataBindInternal();
		}

		[System.ComponentModel.DefaultValue("")]
		public string RowFilter
		{
			get
			{
				return this.rowFilter;
			}
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				if (value != this.rowFilter)
				{
					this.rowFilter = value;
					OnRowFilterChanged(EventArgs.Empty);
				}

			}
		}

		protected virtual void OnRowFilterChanged(EventArgs e)
		{
			DataBindInternal();
		}

		[System.ComponentModel.Browsable(false)]		
		public object Value
		{
			// Nothing selected gives DBNull.Value. Otherwise the value is the selected
			// NamedObject's value, which the cast requires every item to be.
			get
			{
				if (this.comboBox.SelectedIndex == -1)
				{
					return DBNull.Value;
				}

				NamedObject no = (NamedObject)this.comboBox.SelectedItem;
				return no.Value;		
			}
			set
			{
				if (value == null)
				{
					// Null is rejected. DBNull.Value selects the NullText row, if there is one, or
					// clears the selection.
					throw new ArgumentNullException("value");
				}

				SetValueInternal(this.Value, value);
			}
		}

		[System.ComponentModel.DefaultValue(0)]
		[System.ComponentModel.Browsable(false)]		
		public int SelectedIndex
		{
			get
			{
				return this.comboBox.SelectedIndex;
			}
			set
			{
				this.comboBox.SelectedIndex = value;
			}
		}

		/// <summary>
		/// Sets the selection with events frozen, so the inner change updates the button but does
		/// not raise ValueChanged. The event is then raised once if the value differs. For example,
		/// going from 5 to 7 raises it once, and setting 5 again raises nothing.
		/// </summary>
		private void SetValueInternal(object oldValue, object newValue)
		{
			this.FreezeEvents();

			try
			{
				this.comboBox.SelectedIndex = this.IndexOf(newValue);
			}
			finally
			{
				this.UnFreezeEvents();
			}

			if (!oldValue.Equals(this.Value))
			{
				this.OnValueChanged(EventArgs.Empty);
			}
		}

		private bool ShouldSerializeValue()
		{
			return false;
		}

		public event EventHandler ValueChanged
		{
			add
			{
				Events.AddHandler(ValueChangedEventKey, value);
			}

			remove
			{
				Events.RemoveHandler(ValueChangedEventKey, value);
			}
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			// The open button is enabled only when the source has a document type and a real value
			// is selected.
			if (this.DataSource != null && 
				this.Value != DBNull.Value &&
				this.Value != null &&
				this.DataSource.DocumentGuid != Guid.Empty)
			{
				this.buttonOpen.Enabled = true;
			}
			else
			{
				this.buttonOpen.Enabled = false;
			}

			if (this.freezeCount == 0)
			{
				EventHandler handler = Events[ValueChangedEventKey] as EventHandler;
				if (handler != null)
				{
					handler(this, e);
				}
			}
		}

		/// <summary>
		/// Linear search using Equals, so the boxed type must match: an Int32 5 does not equal an
		/// Int64 5. An unmatched value falls back to the NullText row at index 0 if one exists,
		/// otherwise to -1.
		/// </summary>
		private int IndexOf(object value)
		{
			for (int i=0, count = this.comboBox.Items.Count; i < count; i++)
			{
				NamedObject no = (NamedObject)this.comboBox.Items[i];
				if (no.Value.Equals(value))
				{
					return i;
				}
			}

			if (this.NullText.Length > 0 && this.comboBox.Items.Count > 0)
			{
				return 0;
			}
			return -1;
		}

		[System.ComponentModel.Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Garrotro.Adf.UI.BasicControl.ObjectCollection Items
		{
			get
			{
				return this.comboBox.Items;
			}
		}

		[System.ComponentModel.DefaultValue("")]		
		[System.ComponentModel.Localizable(true)]
		public string NullText
		{
			get
			{
				return this.nullText;
			}
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				if (value != this.nullText)
				{
					this.nullText = value;
					OnNullTextChanged(EventArgs.Empty);
				}
			}
		}

		protected void OnNullTextChanged(EventArgs e)
		{
			this.DataBindInternal();
		}

		/// <summary>
		/// Interlocked keeps the counter consistent. Every FreezeEvents needs a matching
		/// UnFreezeEvents, or ValueChanged stays silenced.
		/// </summary>
		public void FreezeEvents()
		{
			System.Threading.Interlocked.Increment(ref this.freezeCount);
		}

		public void UnFreezeEvents()
		{
			System.Threading.Interlocked.Decrement(ref this.freezeCount);
		}

		/// <summary>
		/// Runs only once the application exists and a source, DisplayMember and ValueMember are
		/// all set. Otherwise the items are left unchanged.
		/// </summary>
		private void DataBindInternal()
		{
			if (Garrotro.Adf.App.IsCreated && 
				this.DataSource != null &&
				this.DisplayMember.Length > 0 &&
				this.ValueMember.Length > 0)
			{				
				// Captured before the list is cleared, so the old selection can be restored
				// against the new items.
				object oldValue = this.Value;

				this.FreezeEvents();				

				this.comboBox.BeginUpdate();

				try
				{
					this.comboBox.DisplayMember = "Text";
					this.comboBox.ValueMember = "Value";

					using (DataView dv = this.DataSource.GetDataView(this.rowFilter, this.sort))
					{
						this.comboBox.Items.Clear();

						if (this.NullText.Length != 0)
						{
							// The optional NullText entry is always first, which IndexOf's
							// fallback to index 0 depends on.
							this.comboBox.Items.Add(new NamedObject(DBNull.Value, this.NullText));
						}
					
						DataColumn valueColumn = dv.Table.Columns[this.ValueMember];
						DataColumn displayColumn = dv.Table.Columns[this.DisplayMember];
					
						for (int i=0, count = dv.Count; i<count; i++)
						{
							DataRow dataRow = dv[i].Row;					
						
							object o = dataRow[displayColumn];
						
							if (o == DBNull.Value)
							{
								// A null display value becomes DefaultText, or the empty text that
								// DBNull gives when no default is set. The cast below requires
								// display values to be strings.
								if (this.defaultText.Length == 0)
								{
									o = o.ToString();
								}
								else
								{
									o = this.DefaultText;
								}								
							}
						
							this.comboBox.Items.Add(new NamedObject(dataRow[valueColumn], (string)o));
						}						
					}
				}
				finally
				{
					this.comboBox.EndUpdate();

					this.UnFreezeEvents();
				}

				// Reselects the previous value in the rebuilt list. If the value is gone, for
				// example filtered out, the selection falls to NullText or -1, and ValueChanged is
				// raised.
				this.SetValueInternal(oldValue, oldValue);
			}
		}

		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// User changes raise ValueChanged only when editable. Programmatic changes also pass
			// through here, but frozen ones do not reach subscribers.
			if (!this.ReadOnly)
			{
				this.OnValueChanged(e);			
			}
		}

		private void buttonOpen_Click(object sender, EventArgs e)
		{
			this.DoClick();
		}

		/// <summary>
		/// Opens the selected entry as a document of the source's type. DocumentOpening subscribers
		/// can cancel first. The row snapshot is handed to the document manager, the resulting item
		/// is shown in a window whose context is the parent frame, and any failure is reported
		/// through ShowError instead of thrown.
		/// </summary>
		public void DoClick()
		{
			try
			{
				Guid guid = this.DataSource.DocumentGuid;			

				object[] id = new object[]{this.Value};
			
				CancelOpenDocumentEventArgs cancelArgs = new CancelOpenDocumentEventArgs(guid, id);

				this.OnDocumentOpening(cancelArgs);

				if (cancelArgs.Cancel)
				{
					return;
				}
			
				ListDataItem listDataItem = new ListDataItem(this.ValueMember, this.Value, this.ItemSource);

				IDataItem dataItem = Garrotro.Adf.App.DocumentManager.Documents[guid].OpenDataItem(listDataItem);

				IFrameWindow frameWindow = this.ParentForm as IFrameWindow;

				Context context = new Context(null, frameWindow != null ? frameWindow.DataItem : null, frameWindow);
			
				Garrotro.Adf.App.WindowManager.Open(dataItem, context);

				this.OnDocumentOpened(new OpenDocumentEventArgs(dataItem));
			}
			catch (Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}

		[System.ComponentModel.Browsable(false)]
		public Garrotro.Adf.Data.IDataItem DataItem
		{
			// Looks up the document item whose ID is the single current value. Returns null when
			// there is no source or no value.
			get
			{
				if (this.DataSource != null)
				{
					Guid guid = this.DataSource.DocumentGuid;				
					if (this.Value != null &&
						this.Value != DBNull.Value)
					{
						object[] id = new object[]{this.Value};
						return Garrotro.Adf.App.DocumentManager.Documents[guid].GetByID(id);
					}
				}
				return null;
			}
		}

		protected virtual void OnDocumentOpening(CancelOpenDocumentEventArgs e)
		{
			if (this.DocumentOpening != null)
			{
				this.DocumentOpening(this, e);
			}

		}

		public event CancelOpenDocumentEventHandler DocumentOpening;

		protected virtual void OnDocumentOpened(OpenDocumentEventArgs e)
		{
			if (this.DocumentOpened != null)
			{
				this.DocumentOpened(this, e);
			}
		}
		
		public event OpenDocumentEventHandler DocumentOpened;

		private delegate void SimpleMethodInvoke();

		/// <summary>
		/// Change notifications can arrive off the UI thread, so the rebind is marshalled
		/// synchronously with Invoke.
		/// </summary>
		private void OnDataSourceChanged(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new SimpleMethodInvoke(this.DataBindInternal));
			}
			else
			{
				this.DataBindInternal();
			}
		}

		private bool loaded = false;

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			this.comboBox.Enabled = this.Enabled;
		}

		[System.ComponentModel.Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				return this.comboBox.Text;
			}
			set
			{
				this.comboBox.Text = value;
			}
		}

		private bool ShouldSerializeText()
		{
			return false;
		}

		#endregion 

		public DropDownList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			buttonOpen.Click +=new EventHandler(buttonOpen_Click);				
		   
			// contextMenu is still null here. The menu is built in OnLoad.
			this.ContextMenu = this.contextMenu;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			int height;
			int width;

			height = this.ClientSize.Height;
			width = this.ClientSize.Width;

			if (this.buttonOpen.Visible)
			{
				// The button is a square as tall as the control at the right edge, and the combo
				// box fills the rest.
				this.comboBox.Size = new Size(width - height, height);
				this.buttonOpen.SetBounds(width - height, 0, height, height);
			}
			else
			{
				this.comboBox.Size = new Size(width, height);
			}			

			base.OnLayout (levent);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if ((specified & BoundsSpecified.Height) != 0)
			{
				// The height is always taken from the inner combo box, so callers cannot make the
				// control taller or shorter.
				height = this.comboBox.Height;
			}
			
			base.SetBoundsCore (x, y, width, height, specified);
		}

		#region protected member methods

		/// <summary>
		/// Builds the settings key for the chosen display column, per presentation when one is
		/// active. For example, "ddlCustomer_DisplayMember" when there is no presentation.
		/// </summary>
		private string GetKey()
		{
			FrameWindowBase parentForm = this.FindForm() as FrameWindowBase;

			if (parentForm != null && parentForm.ActivePresentation != null)
			{
				return parentForm.ActivePresentation.Guid.ToString() + "_" + this.Name + "_DisplayMember";
			}
			else
			{
				return this.Name + "_DisplayMember";
			}			
		}

		/// <summary>
		/// Switching the display column rebinds immediately, re-sorts if Sorted, and saves the
		/// choice for OnCreateControl to restore.
		/// </summary>
		private void OnShowCode(object sender, EventArgs e)
		{
			try
			{
				string s = "Code";
				this.DisplayMember = s;
				if (Sorted)
				{
					this.Sort = s;
				}
				Garrotro.Adf.App.Settings[this.GetKey()] = s;
			}
			catch(Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}
		private void OnShowName(object sender, EventArgs e)
		{
			try
			{
				string s = "Name";
				this.DisplayMember = s;
				if (Sorted)
				{
					this.Sort = s;
				}
				Garrotro.Adf.App.Settings[this.GetKey()] = s;
			}
			catch(Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}

		protected override void OnCreateControl()
		{
			if (Garrotro.Adf.App.IsCreated)
			{
				// Integer settings values are skipped. Any other non-null value is cast to string
				// and applied as DisplayMember.
				object o = Garrotro.Adf.App.Settings[this.GetKey()];
				if (o != null && o.GetType() != typeof(int))
				{
					this.DisplayMember = (string)o;
					if (Sorted)
					{
						this.Sort = (string)o;
					}
				}

				this.comboBox.Font = this.Font;
			}
			base.OnCreateControl ();
		}

		private void OnContextMenuPopup(object sender, EventArgs e)
		{
			try
			{
				// Checks whichever of the two items matches the current display column.
				this.ContextMenu.MenuItems[0].Checked = this.DisplayMember == "Code";
				this.ContextMenu.MenuItems[1].Checked = this.DisplayMember == "Name";				
			}
			catch (Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);	
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox = new ReadOnlyComboBox();
			this.buttonOpen = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.SuspendLayout();
			// 
			// comboBox
			// 
			this.comboBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
			this.comboBox.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBox.ItemHeight = 15;
			this.comboBox.Location = new Point(0, 0);
			this.comboBox.Name = "comboBox";
			this.comboBox.ReadOnly = false;
			this.comboBox.Size = new Size(120, 21);
			this.comboBox.TabIndex = 0;
			this.comboBox.SelectedIndexChanged +=new EventHandler(comboBox_SelectedIndexChanged);			
			// 
			// buttonOpen
			// 
			this.buttonOpen.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.VS2005;
			this.buttonOpen.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.buttonOpen.Enabled = false;
			this.buttonOpen.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(204)));
			this.buttonOpen.Location = new Point(120, 0);
			this.buttonOpen.Margin = new Padding(0);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Padding = new Padding(0, 0, 0, 2);
			this.buttonOpen.Size = new Size(21, 21);
			this.buttonOpen.TabIndex = 1;			
			// 
			// DropDownList
			// 
			this.Controls.Add(this.buttonOpen);
			this.Controls.Add(this.comboBox);		
			this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(204)));
			this.Name = "DropDownList";
			this.Size = new System.Drawing.Size(145, 21);
			this.ResumeLayout(false);
		}	
		#endregion 

		#region clean up code
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (this.dataSource != null)
				{					
					// Unsubscribes so the shared data source stops holding, and calling into, this
					// control after disposal.
					this.dataSource.DataSourceChanged -= new EventHandler(OnDataSourceChanged);					
					this.dataSource = null;
				}
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion            
	}
}
