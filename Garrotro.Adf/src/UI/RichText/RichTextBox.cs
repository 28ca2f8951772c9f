using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Garrotro.Adf.InteropServices;

namespace Garrotro.Adf.UI.RichText
{
	/// <summary>
	/// A rich text box that can host embedded objects and draws a themed border.
	/// </summary> 
	public class RichTextBox : System.Windows.Forms.RichTextBox 
	{
		private const int WM_USER = 0x400;
		/// <summary>
		/// EM_GETOLEINTERFACE is WM_USER + 60; it asks the rich edit window for its IRichEditOle
		/// interface pointer.
		/// </summary>
		private const int EM_GETOLEINTERFACE = 0x0400 + 60;

		private TextObjectModel.TextDocument document;
		private RichEditOle richEditOle;
		private object oleInterface;
		private RichTextObjectCollection objects;
		private ControlTheme theme;
		private int freezeCount;
		private bool detectObjects = true;
		private bool noOle;

		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int message, 
			IntPtr wParam, out IntPtr lParam);

		/// <summary>
        /// Specifies the types of hit test results that the HitTest() method can
        /// return.
		/// </summary> 
		public enum HitTestResult
		{
		    /// <summary>
            /// Specifies that the point being hit tested is not in either an 
            /// embedded object or text.
			/// </summary> 
			None = 0,
            /// <summary>
            /// Specifies that the point being hit tested is in text.
			/// </summary> 
			Text = 1,
            /// <summary>
            /// Specifies that the point being hit tested is in an embedded object.
			/// </summary> 
			Object = 2
		}

		public RichTextBox()
		{
		}

		[DefaultValue("")]
		public virtual new string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
            if (disposing)
			{
				CleanUpOle();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Releases the COM wrapper first, then disposes the document and OLE helpers. Each field
		/// is nulled so the lazy getters build fresh objects when asked again.
		/// </summary>
		private void CleanUpOle()
		{
			if (oleInterface != null)
			{
				Marshal.ReleaseComObject(oleInterface);
				oleInterface = null;
			}
			if (document != null)
			{
				document.Dispose();
                document = null;
			}
			if (richEditOle != null)
			{
				richEditOle.Dispose();
                richEditOle = null;
			}
		}

		/// <summary>
		/// When the handle is recreated, the cached interfaces belong to the old window and are
		/// dropped, so Document and Ole fetch them again from the new window.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			if (RecreatingHandle)
			{
				CleanUpOle();
			}
			base.OnHandleCreated (e);
		}

		/// <summary>
		/// Asks the window for its OLE interface and keeps a runtime wrapper in oleInterface. This
		/// only works once the handle exists, so callers must check IsHandleCreated first or accept
		/// the exception.
		/// </summary>
		private void EnsureOleInterface() 
		{
			if (!IsHandleCreated)
			{
				throw new InvalidOperationException("handle not created");
			}
			if (noOle)
				return;
			IntPtr ptr = IntPtr.Zero;
			SendMessage(Handle, EM_GETOLEINTERFACE, IntPtr.Zero, out ptr); 
			// A window without OLE support (Mono's) answers no interface; objects are then kept
			// as text runs by RichEditOle alone.
			if (ptr == IntPtr.Zero)
			{
				noOle = true;
				return;
			}
			// GetObjectForIUnknown adds its own reference, so the raw pointer's reference from the
			// message is released on the next line to keep the count balanced.
			oleInterface = Marshal.GetObjectForIUnknown(ptr);
			Marshal.Release(ptr);
		}

		protected override object CreateRichEditOleCallback()
		{
			return new RichEditOleCallback(this);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the cursor changes to a hand
		/// when the mouse is over an embedded object.
		/// </summary>
		[DefaultValue(true)]
		public bool DetectObjects
		{
			get
			{
				return detectObjects;
			}
			set
			{
				detectObjects = value;
			}
		}


		/// <summary>
		/// Gets the text object model document of the control, or null when the
		/// handle has not been created.
		/// </summary>
		[Browsable(false)]
		public TextObjectModel.TextDocument Document
		{
			get
			{
                // Reads Rtf before the handle check; the value is not used.
                string text = Rtf;

				if (!IsHandleCreated)
					return null;

				// The document is built only once for each handle. CleanUpOle clears it when the
				// handle is recreated or the control is disposed.
				if (document == null)
				{
					EnsureOleInterface();
					if (oleInterface == null)
						return null;
					document = new Garrotro.Adf.UI.RichText.TextObjectModel.TextDocument((TextObjectModel.ITextDocument)oleInterface);
				}
				return document;
			}
		}

		[Browsable(false)]
		private RichEditOle Ole
		{
			get
			{
				if (!IsHandleCreated)
					return null;
				// Shares the same oleInterface with Document. Whichever getter runs first fetches
				// it, and the second fetch replaces the field.
				if (richEditOle == null)
				{
					EnsureOleInterface();
					richEditOle = new RichEditOle((IRichEditOle)oleInterface, this);
				}
				return richEditOle;
			}
		}

        /// <summary>
        /// The collection of objects embedded in a RichTextBox.
        /// </summary>
		public class RichTextObjectCollection : System.Collections.ICollection
		{
			private RichTextBox parent;

			internal RichTextObjectCollection(RichTextBox parent)
			{
				this.parent = parent;
			}

			private RichTextBox Parent
			{
				get
				{
					return parent;
				}
			}

			/// <summary>
			/// Inserts the object at the end of the text.
			/// </summary>
			public void Add(object o)
			{
				// StoryLength counts the final paragraph mark, so StoryLength - 1 is the caret
				// position just before it. For a story of length 6, the insertion point is 5.
				int pos = Parent.Document.Selection.StoryLength - 1;
				Parent.Document.Selection.Start = pos;
				Parent.Document.Selection.End = pos;
				// Position -1 is passed through to Ole.InsertObject, after the selection has been
				// collapsed to the end of the text.
				Parent.InsertObject(-1, o);
			}

			/// <summary>
			/// Removes the object from the text.
			/// </summary>
			public void Remove(object o)
			{
				// Scans every character position and deletes each one holding this object,
				// compared by reference. The count is taken before any deletion, so later
				// positions shift while the loop runs.
				int count = Parent.TextLength;
				for (int i = 0; i < count; i++)
				{
					object tmp = Parent.GetObjectAt(i);
					if (o == tmp)
					{
						Parent.Document.Selection.Start = i;
						Parent.Document.Selection.End = i + 1;
						Parent.Document.Selection.Delete();
					}
				}
			}

			/// <summary>
			/// Removes the object at the specified index.
			/// </summary>
			public void RemoveAt(int index)
			{
				if (index < 0 || index >= this.Count)
					throw new ArgumentOutOfRangeException("index");
				Remove(this[index]);
			}

			/// <summary>
			/// Removes all objects.
			/// </summary>
			public void Clear()
			{
				// Each removal lowers Count, so index 0 is removed until none are left. If a
				// removal fails to delete anything, the loop never ends.
				while (Count > 0)
				{
					RemoveAt(0);
				}
			}

			/// <summary>
			/// Inserts the object at the specified position.
			/// </summary>
			public void Insert(int position, object o)
			{
				Parent.InsertObject(position, o);
			}

			/// <summary>
			/// Gets the number of embedded objects.
			/// </summary>
			public int Count
			{
				get
				{
					return Parent.ObjectCount;
				}
			}

			/// <summary>
			/// Gets the object at the specified index.
			/// </summary>
			public object this[int index]
			{
				get 
				{
					return Parent.GetObject(index);
				}
			}

			/// <summary>
			/// Determines whether the collection contains the object.
			/// </summary>
			public bool Contains(object o)
			{
				int count = Count;
				for (int i = 0; i < count; i++)
				{
					// Uses Equals here, while Remove compares by reference, so the two can
					// disagree for objects that override Equals.
					if (this[i].Equals(o))
						return true;
				}
				return false;
			}

			/// <summary>
			/// Gets a value indicating whether access to the collection is synchronized.
			/// </summary>
			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Does nothing.
			/// </summary>
			public void CopyTo(Array array, int index)
			{
            }

			/// <summary>
			/// Gets an object that can be used to synchronize access to the collection.
			/// </summary>
			public object SyncRoot
			{
				get
				{
					return this;
				}
			}

			/// <summary>
			/// Returns null.
			/// </summary>
			public System.Collections.IEnumerator GetEnumerator()
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the objects embedded in the control.
		/// </summary>
		[Browsable(false)]
		public RichTextObjectCollection Objects
		{
			get
			{
				if (objects == null)
				{
					objects = new RichTextObjectCollection(this);
				}

				return objects;
			}
		}

		/// <summary>
        /// Gets or sets the default color of text entered in the RichTextBox.
		/// </summary>
		public virtual Color DefaultForeColor
		{
			get 
			{
				return this._defaultForeColor;
			}
			set 
			{
				this._defaultForeColor = value;
			}
		}

		private Color _defaultForeColor = SystemColors.WindowText;

		/// <summary>
		/// Gets the object at the specified position
		/// </summary>
		public object GetObjectAt(int cp)
		{
			return Ole.GetObjectAt(cp); 
		}

		/// <summary>
		/// Inserts the specified object at the specified position
		/// </summary>
		private void InsertObject(int position, object o) 
		{
			// Object insertion is reported only while freezeCount is zero, meaning no
			// FreezeNotifications call is still open.
			Ole.InsertObject(o, position, DefaultForeColor);
			if (freezeCount == 0)
			{
				OnObjectInserted(o);
			}
		}

        /// <summary>
        /// Gets the number of embedded objects in the control.
        /// </summary>
		private int ObjectCount 
		{
			get 
			{
				if (Ole != null) 
					return Ole.ObjectCount;
				else 
					return 0;
			}
			}

        /// <summary>
        /// Gets the embedded object at the specified index.
        /// </summary>
		private object GetObject(int index) 
		{ 
			return Ole.GetObject(index);
		}

		#region Drag Event Notification
		internal void InvokeDragEnter(DragEventArgs e)
		{
		    this.OnDragEnter(e);
		}

		internal void InvokeDragDrop(DragEventArgs e)
		{
            this.OnDragDrop(e);       
		}

		internal void InvokeDragOver(DragEventArgs e)
		{
            this.OnDragOver(e);         
		}
		#endregion

		/// <summary>
		/// Delete notifications are suppressed while frozen. A RichEditViewObject is unwrapped so
		/// that listeners receive the embedded Object rather than its view wrapper.
		/// </summary>
		internal void InvokeDeleteObject(object value)
		{
			if (freezeCount == 0)
			{
				if (value is RichEditViewObject)
				{
					OnObjectDeleted(new RichTextObjectEventArgs(RichTextObjectAction.Delete, ((RichEditViewObject)value).Object));
				}
				else
				{
					OnObjectDeleted(new RichTextObjectEventArgs(RichTextObjectAction.Delete, value));
				}
			}
		}
		#region Delete Notification
		private static readonly object ObjectDeletedEventKey = new object();

		/// <summary>
		/// Occurs when an object is deleted.
		/// </summary>
		public event RichTextObjectEventHandler ObjectDeleted
		{
			add
			{
				Events.AddHandler(ObjectDeletedEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(ObjectDeletedEventKey, value);
			}
		}

		/// <summary>
		/// Suspends notification of object changes.
		/// </summary>
		protected void FreezeNotifications()
		{
			freezeCount++;
		}

		/// <summary>
		/// Resumes notification of object changes.
		/// </summary>
		protected void UnfreezeNotifications()
		{
			// Calls must be paired. An Unfreeze without a matching Freeze throws rather than
			// letting the count go negative.
			if (freezeCount == 0)
			{
				throw new InvalidOperationException("FreezeNotifications call missing");
			}
			freezeCount--;
		}

		/// <summary>
		/// Notify everyone that an object in this control has been deleted
		/// </summary>
		protected virtual void OnObjectDeleted(RichTextObjectEventArgs e)
		{
			RichTextObjectEventHandler handler = Events[ObjectDeletedEventKey] as RichTextObjectEventHandler;
			if (handler != null)
			{
				handler(this, e);
			}
		}

        protected virtual void OnObjectInserted(object value)
        {
        }

        #endregion

		/// <summary>
		/// Where is the mouse pointer
		/// </summary>
		public HitTestResult HitTest()
		{
			return HitTestInternal(MousePosition);
		}

		/// <summary>
		/// Where is the specified control point
		/// </summary>
		public HitTestResult HitTest(Point point) 
		{
			// HitTestInternal works in screen coordinates, so client points are converted here;
			// the parameterless overload already uses the screen-based MousePosition.
			return HitTestInternal(PointToScreen(point));
		}

		/// <summary>
		/// Where is the specified point
		/// </summary>
		public HitTestResult HitTest(int x, int y) 
		{
			return HitTestInternal(PointToScreen(new Point(x, y)));
		}

		/// <summary>
		/// Returns the object at the point, or null when there is no object at the point or
		/// the point lies outside the control
		/// </summary>
		public object ObjectFromPoint(Point point)
		{
			if (Document == null)
				return null;
			TextObjectModel.TextRange range = Document.RangeFromPoint(point);
			if (range != null)
			{
				// Narrows the range to the single character at the point, so that its bounds and
				// its Char can be tested.
				range.End = range.Start + 1;
				Rectangle bounds = range.GetBounds();
				// RangeFromPoint can return the position after the character under the point, so
				// when the point misses the first character, the one before it is tried. Position
				// 0 has no character before it.
				if (!bounds.Contains(point) && range.Start > 0)
				{
					// check the character one position earlier
					range = Document.Range(range.Start - 1, range.End - 1);
					bounds = range.GetBounds();
				}
				// 0xFFFC is the Unicode object replacement character, which the editor uses for an
				// embedded object.
				if (bounds.Contains(point) && range.Char == 0xfffc)
				{
					return GetObjectAt(range.Start);
				}
			}
			return null;
		}

		private HitTestResult HitTestInternal(Point point)
		{
			if (Document == null)
				return HitTestResult.None;
			TextObjectModel.TextRange range = Document.RangeFromPoint(point);
		
			if (range != null)
            {
                range.End = range.Start + 1;
                Rectangle bounds = range.GetBounds();
                if (!bounds.Contains(point) && range.Start > 0)
                {
                    // check the character one position earlier
                    range = Document.Range(range.Start - 1, range.End - 1);
                    bounds = range.GetBounds();
                }
                if (bounds.Contains(point) && range.Char == 0xfffc)
                {
                    return HitTestResult.Object;
                }
                // Any range found counts as Text even when the point lies outside that character's
                // bounds.
                return HitTestResult.Text;
            }
			return HitTestResult.None;
		}

		#region MouseMove/Over
		protected override void OnMouseMove(MouseEventArgs e)
		{
            base.OnMouseMove(e);
			if (DetectObjects && this.HitTest() == HitTestResult.Object)
			    Cursor.Current = Cursors.Hand;
		}
        #endregion

        protected override void OnTextChanged(EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                // SWP_FRAMECHANGED with no move, size or z-order change forces a WM_NCCALCSIZE and
                // a non-client repaint, so the themed border is redrawn.
                SetWindowPos(new HandleRef(this, this.Handle), IntPtr.Zero, 0, 0, 0, 0, 
                    SWP_NOSIZE|SWP_NOMOVE|SWP_NOZORDER|SWP_FRAMECHANGED);
            }
            base.OnTextChanged(e);
            
        }
        #region Size / Border
        protected override void OnEnabledChanged(EventArgs e)
        {
            if (this.IsHandleCreated)
            {
                SetWindowPos(new HandleRef(this, this.Handle), IntPtr.Zero, 0, 0, 0, 0, 
                    SWP_NOSIZE|SWP_NOMOVE|SWP_NOZORDER|SWP_FRAMECHANGED);
            }
            base.OnEnabledChanged(e);
            SetBackColor();
        }

        private const int SWP_NOSIZE         = 0x0001;
        private const int SWP_NOMOVE         = 0x0002;
        private const int SWP_NOZORDER       = 0x0004;
        private const int SWP_NOREDRAW       = 0x0008;
        private const int SWP_NOACTIVATE     = 0x0010;
        private const int SWP_FRAMECHANGED   = 0x0020;
        private const int SWP_SHOWWINDOW     = 0x0040;
        private const int SWP_HIDEWINDOW     = 0x0080;
        private const int SWP_NOCOPYBITS     = 0x0100;
        private const int SWP_NOOWNERZORDER  = 0x0200;
        private const int SWP_NOSENDCHANGING = 0x0400;

        [DllImport("user32")]
        private static extern IntPtr GetWindowDC(HandleRef hWnd);

        [DllImport("user32")]
        private static extern bool SetWindowPos(HandleRef hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

        [DllImport("user32")]
        private static extern int ReleaseDC(HandleRef hWnd, IntPtr hDC);

        [DllImport("gdi32")]
        private static extern int ExcludeClipRect(IntPtr hdc, int l, int t, int r, int b);

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);
            SetBackColor();
        }

        private void SetBackColor()
        {
            // Disabled controls get a fixed WhiteSmoke background; otherwise the system window
            // colour is used. The ReadOnly state does not change the colour.
            if (!this.Enabled)
            {
                this.BackColor = Color.WhiteSmoke;
            }
            else
            {
                this.BackColor = SystemColors.Window;
            }
        }

        private ControlTheme Theme
        {
            get 
            {
                if (this.theme == null)
                    this.theme = new ControlTheme("edit");
                return this.theme;
            }
        }

        /// <summary>
		/// Draws the themed border of the control.
		/// </summary>
        private void WmNcPaint(ref Message m)
		{
			if (Application.RenderWithVisualStyles)
			{
				RECT rect;
                rect = new RECT();

				// WM_NCPAINT is first passed to the base class to draw the scroll bars and frame,
				// and then the border is painted over it.
				HandleRef handleef = new HandleRef(this, this.Handle);
				IntPtr hTheme = UxTheme.OpenThemeData(m.HWnd, "edit");

				if ( hTheme != IntPtr.Zero )
				{		
					base.WndProc (ref m);

			        IntPtr hDC = GetWindowDC(handleef);

					Win32.GetWindowRect(this.Handle, ref rect);
					// Converts the screen rectangle to window coordinates with its origin at 0,0.
					// For example, (100,50)-(300,150) becomes (0,0)-(200,100).
					rect.right -= rect.left;
                    rect.bottom -= rect.top;
					rect.left = rect.top = 0;

					// Clips out everything except a 2-pixel frame, so the themed background paints
					// only the border and not the client area.
					ExcludeClipRect(hDC, 2, 2, rect.right - 2, rect.bottom - 2 );

					if ( UxTheme.IsThemeBackgroundPartiallyTransparent(hTheme, 1, 1) )
					{
						UxTheme.DrawThemeParentBackground(this.Handle, hDC);
					}

					// Edit part 1 uses theme state 1 for normal, 4 for disabled and 6 for
					// read-only. Disabled takes precedence over read-only.
					int stateId = 1;

					if ( !this.Enabled ) 
						stateId = 4;
					else 
						if ( this.ReadOnly )
                        stateId = 6;

					UxTheme.DrawThemeBackground( hTheme, hDC, 1, stateId, ref rect, IntPtr.Zero );

					ReleaseDC(handleef, hDC);
					UxTheme.CloseThemeData(hTheme);

					// Returning here skips the base WndProc call below, which has already run
					// earlier in this branch.
					return;
				}
			}

			// When visual styles are off or no theme data is available, the default non-client
			// painting is used.
			base.WndProc (ref m);
		}
        #endregion
        #region Double Click / Object Open
        private static readonly object ObjectOpeningEvent = new object();

        /// <summary>
        /// Occurs before an object is opened; can be cancelled.
        /// </summary>
        public event CancelEventHandler ObjectOpening
        {
            add
            {
                Events.AddHandler(ObjectOpeningEvent, value);
            }
            remove
            {
                Events.RemoveHandler(ObjectOpeningEvent, value);
            }
        }

        /// <summary>
        /// Raises the ObjectOpening event.
        /// </summary>
        protected virtual void OnObjectOpening(CancelEventArgs e)
        {
            CancelEventHandler handler = Events[ObjectOpeningEvent] as CancelEventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }


        private static readonly object OpenObjectEvent = new object();

        /// <summary>
        /// Occurs when an object is to be opened
        /// </summary>
        public event EventHandler OpenObject
        {
            add
            {
                Events.AddHandler(OpenObjectEvent, value);
            }
            remove
            {
                Events.RemoveHandler(OpenObjectEvent, value);
            }
        }

        /// <summary>
		/// Notify that a double click took place
		/// </summary>
        protected virtual void OnOpenObject(EventArgs e)
        {
            EventHandler handler = Events[OpenObjectEvent] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// OpenObject is raised only if no ObjectOpening handler sets Cancel.
        /// </summary>
        private void NotifyDoubleClick()
        {
            CancelEventArgs cea = new CancelEventArgs(false);
            OnObjectOpening(cea);
            if (!cea.Cancel)
            {
                OnOpenObject(EventArgs.Empty);
            }
            return;
        }

        #endregion
        #region Clear

        /// <summary>
        /// Clear previous undo actions
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            // Undo history is cleared every time the control gains focus, so the user cannot undo
            // edits made before focus arrived.
            ClearUndo();
            base.OnEnter(e);
        }

        #endregion
        #region Windows API Hooks

		protected override void WndProc(ref Message m)
		{
            // 0x85 is WM_NCPAINT. It is intercepted only when a border exists to be themed.
            if (m.Msg == 0x85 && Application.RenderWithVisualStyles && this.BorderStyle != BorderStyle.None)
            {
                WmNcPaint(ref m );
                return;
            } 

			if (m.Msg == 0x00000203)     /* WM_LBUTTONDBLCLK */
			{
				// The base class handles the double click first, so selection and caret are
				// updated before listeners are told about it.
				base.WndProc(ref m);
                NotifyDoubleClick();
                return;
			} 

			base.WndProc(ref m);
		}
        #endregion
	}

    /// <summary>
    /// Provides data for the events raised for embedded objects.
    /// </summary>
    public class RichTextObjectEventArgs
    {
        private object item;
        private RichTextObjectAction action;

        /// <summary>
        /// Creates a new instance for the specified action and object.
        /// </summary>
        public RichTextObjectEventArgs(RichTextObjectAction action, object item)
        { 
        	this.item = item;
            this.action = action;
        }
        /// <summary>
        /// Gets the object the action applies to.
        /// </summary>
        public object Item 
        {
        	get 
        	{ 
				return item;
            }
		}


        /// <summary>
        /// Gets the action that took place.
        /// </summary>
        public RichTextObjectAction Action
        {
            get
            {
                return action;
            }
        }
    }
}
