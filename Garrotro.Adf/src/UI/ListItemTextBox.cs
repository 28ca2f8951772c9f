/*
 * Shows, in a read-only text box, the display text of the record that a key Value selects, and
 * offers an "..." button that opens that record's document. ItemSource names a ComboDataSource in
 * App.ComboDataSources, which is looked up lazily and subscribed to for change notices. Its
 * DocumentGuid picks the document collection whose GetByID turns Value into DataItem. Changing
 * Value, ItemSource, DisplayMember, ValueMember or NullText, or a change notice from the data
 * source, reruns DataBindInternal, which refetches DataItem and rewrites the text. Value changes
 * also update the button state and raise ValueChanged, and a click runs DocumentOpening, the
 * window manager, then DocumentOpened.
 */
using System;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.Data;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
  public class ListItemTextBox : UserControl
  {
    public ListItemTextBox()
    {
      InitializeComponent();

      // The button is created disabled; OnValueChanged enables it once a value, a data source and
      // a document GUID are all present.
      this.buttonOpen.Click += new EventHandler(buttonOpen_Click);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.dataSource != null)
        {
          // Detaches from the shared data source so its later change notices no longer reach this
          // disposed control.
          this.dataSource.DataSourceChanged -= new EventHandler(this.OnDataSourceChanged);

          this.dataSource = null;
        }

        if (this.components != null)
        {
          this.components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

    #region Components Initialization

    private ReadOnlyTextBox textBox;
    private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOpen;
    private System.ComponentModel.Container components;

    /// <summary>
    /// Lays out the default 145 by 21 control as a 124-wide text box with a 21-square button at x
    /// 124; OnLayout and OnShowOpenButton later recompute these sizes from the client width.
    /// </summary>
    private void InitializeComponent()
    {
      this.textBox = new ReadOnlyTextBox();
      this.buttonOpen = new Garrotro.Adf.UI.BasicControl.ButtonEx();
      this.SuspendLayout();

      //TextBox
      this.textBox.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
			this.textBox.Location = new System.Drawing.Point(0, 0);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(124, 21);
			this.textBox.TabIndex = 0;

      //ButtonOpen
      this.buttonOpen.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this.buttonOpen.Enabled = false;
			this.buttonOpen.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.buttonOpen.Location = new System.Drawing.Point(124, 0);
			this.buttonOpen.Name = "buttonOpen";
			this.buttonOpen.Size = new System.Drawing.Size(21, 21);
			this.buttonOpen.TabIndex = 1;
			this.buttonOpen.Text = "...";

      // Control itself
      this.Controls.Add(this.buttonOpen);
      this.Controls.Add(this.textBox);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
      this.Name = "ListItemTextBox";
      this.Size = new System.Drawing.Size(145, 21);
      this.ResumeLayout(false);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Text used instead of the display column when that column holds DBNull; while it is empty the
    /// box shows DBNull's string form, which is empty.
    /// </summary>
    [DefaultValue("")]
    public string DefaultText
    {
      get { return defaultText; }
      set
      {
        defaultText = value;
      }
    }

    [DefaultValue(true)]
    public bool ShowOpenButton
    {
      get { return showOpenButton; }

      set
      {
        // Only a real change re-lays out the button, so repeated assignments of the same value do
        // nothing.
        if(showOpenButton != value)
        {
          showOpenButton = value;
          OnShowOpenButton(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Read from the inner text box, which its own constructor makes read-only and which exposes no
    /// setter.
    /// </summary>
    [DefaultValue(false)]
		public bool ReadOnly
		{
			get { return textBox.ReadOnly; }
		}

    /// <summary>
    /// Example: a 145-wide client with a 21-wide button gives a 124-wide text box and puts the
    /// button at its right edge, x 124; hiding the button lets the text box take all 145.
    /// </summary>
    protected virtual void OnShowOpenButton(EventArgs e)
    {
      int w = this.buttonOpen.Width;
      this.buttonOpen.Visible = showOpenButton;
      if(showOpenButton)
      {
        this.textBox.Width = this.ClientSize.Width - w;
        this.buttonOpen.Location = new Point(this.textBox.Right, 0);
      }
      else
      {
        this.textBox.Width = this.ClientSize.Width;
      }
    }

    [DefaultValue("")]
    public string ItemSource
    {
      get { return itemSource; }
      set
      {
        if (value == null)
        {
          value = string.Empty;
        }
        // Null is turned into empty first, so null and "" count as the same source and cause no
        // rebind.
        if (value != itemSource)
        {
          // Dropping the cached source here, after unsubscribing, makes the next DataSource read
          // look up the new name and subscribe to it.
          if (this.dataSource != null)
          {
            this.DataSource.DataSourceChanged -= new EventHandler(this.OnDataSourceChanged);
            this.dataSource = null;
          }

          itemSource = value;
          OnItemSourceChanged(EventArgs.Empty);
        }
      }
    }

    protected virtual void OnItemSourceChanged(EventArgs e)
      {
      this.DataBindInternal();
    }

    private void DataBindInternal()
      {
      // Before the application object exists nothing is looked up and the text is left unchanged.
      if (Garrotro.Adf.App.IsCreated)
      {
        this.GetDataItem();
        // Three outcomes: a found item shows its DisplayMember column, a DBNull column shows
        // DefaultText or empty text, and no item at all shows NullText.
        if (this.DataItem != null)
				{
          object o = this.DataItem[this.DisplayMember];
          if (o != DBNull.Value)
          {
            this.textBox.Text = o.ToString();
          }
          else
          {
            if (this.DefaultText.Length == 0)
            {
              this.textBox.Text = o.ToString();
            }
            else
            {
              this.textBox.Text = this.DefaultText;
            }
          }
        }
				else
        {
          this.textBox.Text = this.NullText;
        }
      }
    }

    /// <summary>
    /// Looked up on first read and cached; if the lookup gives null, it is retried on each later
    /// read and null is returned.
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
            this.dataSource.DataSourceChanged += new EventHandler(this.OnDataSourceChanged);
          }
        }
        return this.dataSource;
      }
    }
    private ComboDataSource dataSource;

    [DefaultValue("")]
    public string DisplayMember
    {
      get { return displayMember; }
      set
      {
        if(value == null)
        {
          value = string.Empty;
        }
        if(value != this.displayMember)
        {
          displayMember = value;
          OnDisplayMemberChanged(EventArgs.Empty);
        }
      }
    }

    protected virtual void OnDisplayMemberChanged(EventArgs e)
    {
      this.DataBindInternal();
    }

    [DefaultValue("")]
    public string ValueMember
    {
      get { return this.valueMember; }
      set
      {
        if (value == null)
        {
          value = string.Empty;
        }
        if (value != this.valueMember)
        {
          valueMember = value;
          OnValueMemberChanged(EventArgs.Empty);
        }
      }
    }

    protected virtual void OnValueMemberChanged(EventArgs e)
    {
      this.DataBindInternal();
    }

    /// <summary>
    /// Starts as DBNull.Value and can never become null, since the setter rejects null; this keeps
    /// the Equals call in SetValueInternal from failing.
    /// </summary>
    public object Value
    {
      get{return valueItem;}
      set
      {
        if(value == null)
          throw new ArgumentNullException("value");
        SetValueInternal(this.Value, value);
        
      }
    }

    private void SetValueInternal(object oldValue, object newValue)
    {
      // Uses Equals, so assigning an equal boxed key (say 5 again) neither rebinds nor raises
      // ValueChanged.
      if (!oldValue.Equals(newValue))
      {
        // The freeze brackets only the rebind; the finally makes the count drop back even if
        // binding throws, so later ValueChanged events are not silenced for good.
        this.FreezeEvents();
        try
        {
            this.valueItem = newValue;
            this.DataBindInternal();
        }
        finally
        {
          this.UnFreezeEvents();
        }
        OnValueChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Tells the designer not to write Value into generated code, so a form's key is only set at
    /// run time.
    /// </summary>
    private bool ShouldSerializeValue()
		{
			return false;
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			// The button is usable only with a resolved source, a non-null, non-DBNull key and a
			// non-empty document GUID, the same inputs DoClick needs.
			if (this.DataSource != null && this.Value != System.DBNull.Value && this.Value != null && this.DataSource.DocumentGuid != Guid.Empty)
			{
				this.buttonOpen.Enabled = true;
			}
			else
			{
				this.buttonOpen.Enabled = false;
			}
		
			// ValueChanged is raised only outside a freeze; SetValueInternal unfreezes before
			// calling here, so a direct value change does raise it.
			if(freezeCount == 0)
			{
				EventHandler eh = Events[ValueChangedEventKey] as EventHandler;
				if(eh != null)
				{
					eh(this, e);
				}
			}
		}

    /// <summary>
    /// Key into the control's Events list, so no delegate field is kept for ValueChanged.
    /// </summary>
    private static readonly object ValueChangedEventKey = new object();

    public event EventHandler ValueChanged
    {
      add{Events.AddHandler(ValueChangedEventKey, value);}
      remove{Events.RemoveHandler(ValueChangedEventKey, value);}
    }

    [Localizable(true)]
    [DefaultValue("")]
    public string NullText
    {
      get{return nullText;}
      set
      {
        if(value == null)
        {
          value = string.Empty;
        }
        if(value != nullText)
        {
          nullText = value;
          OnNullTextChanged(EventArgs.Empty);
        }
      }
    }

    protected void OnNullTextChanged(EventArgs e)
    {
      this.DataBindInternal();
    }
    #endregion Properties

    #region FreezeEvents/UnFreezeEvents
    /// <summary>
    /// A counter rather than a flag, so nested freezes need matching unfreezes before events flow
    /// again.
    /// </summary>
    private void FreezeEvents()
		{
			System.Threading.Interlocked.Increment(ref freezeCount);
		}

		private void UnFreezeEvents()
		{
			System.Threading.Interlocked.Decrement(ref freezeCount);
		}
    #endregion

    private void buttonOpen_Click(object sender, EventArgs e)
    {
        this.DoClick();
    }

    /// <summary>
    /// Public so code can open the document without a click; any failure, including a missing data
    /// source, is caught and reported through App.ShowError rather than thrown.
    /// </summary>
    public void DoClick()
    {
      try
      {
        Guid documentGuid = this.DataSource.DocumentGuid;

        // Handlers receive the GUID and the current key and can set Cancel to stop the open before
        // any window is created.
        object[] parameters = new object[] { this.Value };
        CancelOpenDocumentEventArgs cancel = new CancelOpenDocumentEventArgs(documentGuid, parameters);
        this.OnDocumentOpening(cancel);
        if (cancel.Cancel)
          return;

        IFrameWindow frame = this.ParentForm as IFrameWindow;
        // When the control is hosted in a frame window, that frame and its item become the new
        // window's context; otherwise both are null.
        Context context = new Context(null, (frame != null) ? frame.DataItem : null, frame);
        App.WindowManager.Open(this.DataItem, context);
        this.OnDocumentOpened(new OpenDocumentEventArgs(dataItem));
      }
      catch (Exception ex)
      {
        App.ShowError(ex);
      }
    }

    /// <summary>
    /// Needs a resolved data source and a non-DBNull key; any exception from the lookup leaves
    /// DataItem null, so DataBindInternal shows NullText.
    /// </summary>
    private void GetDataItem()
    {
      try
      {
        if (this.DataSource != null && this.Value != DBNull.Value)
        {
          this.dataItem = App.DocumentManager.Documents[DataSource.DocumentGuid].GetByID(Value, DataSource.DocumentGuid);
        }
        else
        {
          this.dataItem = null;
        }
      }
      catch
      {
        this.dataItem = null;
      }
    }

    public IDataItem DataItem
    {
      get { return this.dataItem; }
    }

    #region Document Opening/Opened
    protected virtual void OnDocumentOpening(CancelOpenDocumentEventArgs e)
    {
      CancelOpenDocumentEventHandler handler = this.documentOpening;
      if (handler != null)
        handler(this, e);
    }

    private CancelOpenDocumentEventHandler documentOpening;
    public event CancelOpenDocumentEventHandler DocumentOpening
    {
      // Locking on the control serialises concurrent subscribe and unsubscribe; the raisers copy
      // the delegate to a local before calling it.
      add{lock(this){this.documentOpening = (CancelOpenDocumentEventHandler)Delegate.Combine(this.documentOpening, value);}} 
      remove{lock(this){this.documentOpening = (CancelOpenDocumentEventHandler)Delegate.Remove(this.documentOpening, value);}}
    }
    #endregion

    #region Document Opened Event
    protected virtual void OnDocumentOpened(OpenDocumentEventArgs e)
    {
      OpenDocumentEventHandler handler = this.documentOpened;
      if (handler != null)
        handler(this, e);
    }

    OpenDocumentEventHandler documentOpened;
    public event OpenDocumentEventHandler DocumentOpened
    {
      add{lock(this){this.documentOpened = (OpenDocumentEventHandler)Delegate.Combine(this.documentOpened, value);}}
      remove{lock(this){this.documentOpened = (OpenDocumentEventHandler)Delegate.Remove(this.documentOpened, value);}}
    }
    #endregion

    /// <summary>
    /// Raised by the subscribed ComboDataSource; rebinding refreshes the text from the current key.
    /// </summary>
    void OnDataSourceChanged(object sender, EventArgs e)
    {
      this.DataBindInternal();
    }

    private string valueMember = string.Empty;
    private string displayMember = string.Empty;
    private string itemSource = string.Empty;
    private string nullText = string.Empty;
    private string rowFilter = string.Empty;
    private string sort = string.Empty;
    private bool showOpenButton = true;
    private string defaultText = string.Empty;
    private object valueItem = DBNull.Value;
    private IDataItem dataItem;

    #region TextBox Read Only
    /// <summary>
    /// Inner box that is read-only and skipped by Tab, so the user can only view the text and
    /// reaches the document through the button.
    /// </summary>
    private class ReadOnlyTextBox : TextBoxEx
    {
      static ReadOnlyTextBox()
      {
        // One StringFormat shared by all instances: near-aligned, vertically centred, single line,
        // no hotkey prefix and no clipping.
        SF = new System.Drawing.StringFormat(StringFormat.GenericDefault);
        SF.Alignment = StringAlignment.Near;
        SF.LineAlignment = StringAlignment.Center;
        SF.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
        SF.FormatFlags = StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
        SF.Trimming = StringTrimming.None;

      }

      

      public ReadOnlyTextBox()
      {
        base.ReadOnly = true;
        this.TabStop = false;
      }

      private static readonly StringFormat SF ;
      /// <summary>
      /// Hides the base setter so callers typed as this class can only read the flag.
      /// </summary>
      public new bool ReadOnly
      {
        get { return base.ReadOnly;}
      }
    }
    #endregion

    #region DefaultEvents
    /// <summary>
    /// Hides Control.Enabled and affects only the text box; the button keeps the state set by
    /// OnValueChanged.
    /// </summary>
    [DefaultValue(true)]
    public new bool Enabled
    {
      get { return this.textBox.Enabled; }
      set
      {
        this.textBox.Enabled = value;
      }
    }

    /// <summary>
    /// Returns the inner box's text, that is, what DataBindInternal last wrote.
    /// </summary>
    public override string Text
    {
      get
      {
        return this.textBox.Text;
      }
    }
    #endregion

		/// <summary>
		/// Same arithmetic as OnShowOpenButton, but also stretches the text box to the control's
		/// height and pins the button to the right edge of the client area.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (buttonOpen.Visible)
      {
        textBox.Size = new Size(ClientSize.Width - buttonOpen.Width, this.Height);
        buttonOpen.Location = new Point(ClientSize.Width - buttonOpen.Width, 0);
      }
      else
      {
        textBox.Size = new Size(ClientSize.Width, this.Height);
      }
      base.OnLayout(levent);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Whenever height is part of the request it is replaced by the text box's height, so
			// asking for 40 keeps the control at the box's own height.
			if ((specified & BoundsSpecified.Height) != 0)
			{
				height = textBox.Height;     
			}
      base.SetBoundsCore(x, y, width, height, specified);
		}

    /// <summary>
    /// Nonzero while SetValueInternal is rebinding; OnValueChanged raises ValueChanged only when it
    /// is zero.
    /// </summary>
    private int freezeCount;
  }
}
