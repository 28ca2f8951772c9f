/*
 * Builds a user control with a caption toolbar (close, minimize, caption, settings and refresh
 * buttons) above a content panel that derived classes fill. Minimizing collapses the control to
 * the toolbar height and saves its height and size limits, which restoring puts back;
 * SetBoundsCore keeps the height pinned while minimized. After load, each application idle pass
 * calls OnUpdateUI, which shows or hides the buttons from overridable flags; Dispose unhooks that
 * handler. The nested PersistState holds one gadget's layout, writes it as a Gadget XML element,
 * and sorts by column, then row.
 */
namespace Garrotro.Adf.UI
{
	using System;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Xml.Schema;
	using System.ComponentModel;
	using System.Drawing;

	public class Gadget : UserControl
	{
		#region class PersistState
		/// <summary>
		/// The parameterless constructor lets XML deserialization create an instance before ReadXml
		/// fills it in.
		/// </summary>
		internal class PersistState : IComparable, IXmlSerializable
		{
			public PersistState( string name)
			{
				this.Name = name;
			}

			public PersistState()
			{
			}

			public string Name { get; private set; }
			public string Caption { get; set; }
			public GadgetState State { get; set; }
			public bool Visible { get; set; }
			public int Column { get; set; }
			public int Row { get; set; }
			public int ExpandedHeight { get; set; }

			#region IComparable Members

			/// <summary>
			/// Orders by Column, then Row: (Column 1, Row 5) sorts before (Column 2, Row 0) because
			/// 1 − 2 = −1.
			/// </summary>
			int IComparable.CompareTo(object obj)
			{
				if( obj == null || ( obj is PersistState ) == false )
				{
					throw new ArgumentException();
				}

				PersistState ps = (PersistState)obj;

				int result = this.Column - ps.Column;

				if( result != 0 )
				{
					return result;
				}
				else
				{
					return this.Row - ps.Row;
				}
			}

			#endregion

			#region IXmlSerializable Members

			public System.Xml.Schema.XmlSchema GetSchema()
			{
				return null;
			}

			/// <summary>
			/// Child elements may come in any order. ReadElementString moves past each one, and
			/// MoveToContent skips whitespace, so the loop sees either the next element or the
			/// closing tag. An unrecognised child name throws.
			/// </summary>
			public void ReadXml(System.Xml.XmlReader reader)
			{
				reader.MoveToContent();

				if( reader.NodeType != XmlNodeType.Element || reader.Name != "Gadget" )
				{
					throw new System.InvalidOperationException("unknown tag");
				}

				reader.ReadStartElement();

				reader.MoveToContent();

				while( reader.NodeType != XmlNodeType.EndElement )
				{
					if( reader.NodeType != XmlNodeType.Element )
					{
						throw new System.InvalidOperationException("unknown tag");
					}

					switch( reader.Name )
					{
						case "Name":
							this.Name = reader.ReadElementString();
							break;

						case "Column":
							this.Column = XmlConvert.ToInt32( reader.ReadElementString() );
							break;

						case "Row":
							this.Row = XmlConvert.ToInt32( reader.ReadElementString() );
							break;

						case "State":
							// Parses the member name that WriteXml produced with State.ToString().
							this.State = (GadgetState)Enum.Parse( typeof(GadgetState), reader.ReadElementString() ) ;
							break;

						case "Visible":
							this.Visible = XmlConvert.ToBoolean( reader.ReadElementString() );
							break;

						case "ExpandedHeight":
							this.ExpandedHeight = XmlConvert.ToInt32( reader.ReadElementString() );
							break;

						default:
					        throw new System.ArgumentNullException(); 
					}

					reader.MoveToContent();
				}

				reader.ReadEndElement();
			}

			/// <summary>
			/// Writes its own Gadget wrapper element, which is what ReadXml checks for.
			/// </summary>
			public void WriteXml(System.Xml.XmlWriter writer)
			{
				writer.WriteStartElement( "Gadget" );
				writer.WriteElementString( "Name", this.Name );
				writer.WriteElementString( "Column", XmlConvert.ToString( Column ) );
				writer.WriteElementString( "Row", XmlConvert.ToString( Row ) );
				writer.WriteElementString( "State", State.ToString() );
				writer.WriteElementString( "Visible", XmlConvert.ToString( Visible ) );
				writer.WriteElementString( "ExpandedHeight", XmlConvert.ToString( ExpandedHeight ) );
				writer.WriteEndElement();
			}

			#endregion
		}
		#endregion

		private bool _minimized;
		/// <summary>
		/// These two hold the size limits from before minimizing, so restoring can put them back.
		/// </summary>
		private Size _minSizeSave;
		private Size _maxSizeSave;
		/// <summary>
		/// Both start as true, matching their DefaultValue attributes.
		/// </summary>
		private bool _canMinimize = true;
		private bool _canClose = true;
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Gadget));
			this.toolStrip = new Garrotro.Adf.UI.GadgetToolStrip();
			this.tsbuttonClose = new System.Windows.Forms.ToolStripButton();
			this.tsbuttonMinimize = new System.Windows.Forms.ToolStripButton();
			this.tsLabelCaption = new System.Windows.Forms.ToolStripLabel();
			this.tsButtonSettings = new System.Windows.Forms.ToolStripButton();
			this.tsButtonRefresh = new System.Windows.Forms.ToolStripButton();
			this.panelContent = new System.Windows.Forms.Panel();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbuttonClose,
            this.tsbuttonMinimize,
            this.tsLabelCaption,
            this.tsButtonSettings,
            this.tsButtonRefresh});
			this.toolStrip.Name = "toolStrip";
			// 
			// tsbuttonClose
			// 
			this.tsbuttonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			resources.ApplyResources(this.tsbuttonClose, "tsbuttonClose");
			this.tsbuttonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbuttonClose.Image = global::Garrotro.Adf.Properties.Resources.x;
			this.tsbuttonClose.Name = "tsbuttonClose";
			this.tsbuttonClose.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// tsbuttonMinimize
			// 
			resources.ApplyResources(this.tsbuttonMinimize, "tsbuttonMinimize");
			this.tsbuttonMinimize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbuttonMinimize.Image = global::Garrotro.Adf.Properties.Resources.minus;
			this.tsbuttonMinimize.Name = "tsbuttonMinimize";
			this.tsbuttonMinimize.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// tsLabelCaption
			// 
			resources.ApplyResources(this.tsLabelCaption, "tsLabelCaption");
			this.tsLabelCaption.Name = "tsLabelCaption";
			this.tsLabelCaption.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
			// 
			// tsButtonSettings
			// 
			this.tsButtonSettings.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsButtonSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButtonSettings.Image = global::Garrotro.Adf.Properties.Resources.settings;
			resources.ApplyResources(this.tsButtonSettings, "tsButtonSettings");
			this.tsButtonSettings.Name = "tsButtonSettings";
			this.tsButtonSettings.Click += new System.EventHandler(this.OnButtonClick);
			// 
			// tsButtonRefresh
			// 
			this.tsButtonRefresh.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsButtonRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsButtonRefresh.Image = global::Garrotro.Adf.Properties.Resources.RefreshPicture;
			resources.ApplyResources(this.tsButtonRefresh, "tsButtonRefresh");
			this.tsButtonRefresh.Name = "tsButtonRefresh";
			this.tsButtonRefresh.Click += new System.EventHandler(this.TsButtonRefreshClick);
			// 
			// panelContent
			// 
			resources.ApplyResources(this.panelContent, "panelContent");
			this.panelContent.Name = "panelContent";
			// 
			// Gadget
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panelContent);
			this.Controls.Add(this.toolStrip);
			this.Name = "Gadget";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;
		private Garrotro.Adf.UI.GadgetToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton tsbuttonClose;
		private System.Windows.Forms.ToolStripButton tsbuttonMinimize;
		internal System.Windows.Forms.ToolStripLabel tsLabelCaption;
		private System.Windows.Forms.ToolStripButton tsButtonSettings;
		protected System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.ToolStripButton tsButtonRefresh;

		public Gadget()
		{
			InitializeComponent();
			this.toolStrip.Renderer = new ToolStripRenderer();
			// The colour is reapplied in OnSystemColorsChanged so it follows system colour
			// changes.
			this.BackColor = ProfessionalColors.MenuStripGradientEnd;
		}

		#region Public Properties

		[ DefaultValue( false ) ]
		public bool Minimized
		{
			get
			{
				return _minimized;
			}
			set
			{
				// Acting only on a real change keeps repeated sets from overwriting the saved
				// height and limits with toolbar-sized values.
				if( _minimized != value )
				{
					_minimized = value;

					if( value )
					{
						this.tsbuttonMinimize.Image = Adf.Properties.Resources.plus;
						this.tsbuttonMinimize.ToolTipText = Adf.Properties.Resources.Restore;
						int toolBarHeight = toolStrip.Height;

						ExpandedHeightInternal = this.Height;
						_minSizeSave = this.MinimumSize;
						_maxSizeSave = this.MaximumSize;
						// The limits are narrowed to the toolbar height before Height is set, so
						// the new height falls within them; the width limits are kept.
						this.MinimumSize = new Size( this.MinimumSize.Width, toolBarHeight );
						this.MaximumSize = new Size( this.MaximumSize.Width, toolBarHeight );
						this.Height = toolBarHeight;
						panelContent.Visible = false;
					}
					else
					{
						this.tsbuttonMinimize.Image = Adf.Properties.Resources.minus;
						this.tsbuttonMinimize.ToolTipText = Adf.Properties.Resources.Minimize;
						// The saved limits are restored before the height so that the expanded
						// height is not clamped.
						this.MaximumSize = _maxSizeSave;
						this.MinimumSize = _minSizeSave;
						this.Height = ExpandedHeightInternal;
						panelContent.Visible = true;
					}
				}
			}
		}

		/// <summary>
		/// While minimized, this returns the saved height rather than the toolbar height. The
		/// setter only stores the value; for example, setting 300 while minimized makes the next
		/// restore set Height to 300.
		/// </summary>
		public int ExpandedHeight
		{
			get
			{
				if( Minimized )
				{
					return ExpandedHeightInternal;
				}
				else
				{
					return this.Height;
				}
			}
			set
			{
				ExpandedHeightInternal = value;
			}
		}

		private int ExpandedHeightInternal
		{
			get; 
			set;
		}

		[ DefaultValue( ToolStripItemDisplayStyle.ImageAndText ) ]
		public ToolStripItemDisplayStyle CaptionDisplayStyle
		{
			get
			{
				return tsLabelCaption.DisplayStyle;
			}

			set
			{
				tsLabelCaption.DisplayStyle = value;
			}
		}

		public GadgetState State
		{
			get
			{
				if( this.Minimized )
				{
					return GadgetState.Minimized;
				}
				else
				{
					return GadgetState.Normal;
				}
			}

			set
			{
				// The state is derived from Minimized. A value other than Normal or Minimized
				// throws only when it differs from the current state.
				if( State != value )
				{
					switch( value )
					{
						case GadgetState.Normal:
							this.Minimized = false;
							break;
						case GadgetState.Minimized:
							this.Minimized = true;
							break;
						default:
							throw new ArgumentException();
					}
				}
			}
		}

		[ DefaultValue( null ) ]
		public Image Icon
		{
			get
			{
				return tsLabelCaption.Image;
			}

			set
			{
				tsLabelCaption.Image = value;
			}
		}

		[ DefaultValue( true ) ]
		public bool CanClose
		{
			get
			{
				return _canClose;
			}
			set
			{
				if( _canClose != value )
				{
					_canClose = value;
					OnUpdateUI();
				}
			}
		}

		[ DefaultValue( true ) ]
		public bool CanMinimize
		{
			get
			{
				return _canMinimize;
			}
			set
			{
				if( _canMinimize != value )
				{
					_canMinimize = value;
					OnUpdateUI();
				}
			}
		}

		protected virtual bool SupportsRequery
		{
			get
			{
				return false;
			}
		}

		protected virtual bool SupportsSettings
		{
			get
			{
				return false;
			}
		}

		protected virtual ToolStripItem[] ToolStripItems
		{
			get
			{
				return null;
			}
		}

		#endregion

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            this.BackColor = ProfessionalColors.MenuStripGradientEnd;
        }

		#region Protected Methods

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if( ToolStripItems != null && ToolStripItems.Length > 0 )
			{
				// Items supplied by the derived class are appended after the built-in buttons.
				this.toolStrip.Items.AddRange(this.ToolStripItems);
			}

			if( this.DesignMode == false )
			{
				// Not hooked in design mode, so the designer does not run OnUpdateUI on idle.
				Application.Idle += new EventHandler( ApplicationIdle );
			}
		}

		protected override void SetBoundsCore( int x, int y, int width, int height, BoundsSpecified specified )
		{
			if( this.Minimized )
			{
				// Don't allow the user to resize it when it is miniminzed.
				height = this.toolStrip.Height;
			}

			base.SetBoundsCore( x, y, width, height, specified );
		}

		private void ApplicationIdle( object sender, EventArgs e )
		{
			try
			{
				OnUpdateUI();
			}
			catch( Exception error )
			{
				// Unhooking after a failure stops the same error from being shown on every idle
				// pass.
				Application.Idle -= new EventHandler( ApplicationIdle );
				App.ShowError( error );
			}
		}

		/// <summary>
		/// One handler serves three buttons, told apart by sender; refresh has its own handler.
		/// </summary>
		private void OnButtonClick( object sender, EventArgs e )
		{
			try
			{
				if( sender == tsbuttonMinimize )
				{
					Minimized = !Minimized;
				}
				else if( sender == tsbuttonClose )
				{
					CloseGadget();
				}
				else if( sender == tsButtonSettings )
				{
					ChangeSettings();
				}
			}
			catch( Exception ex )
			{
				App.ShowError( ex );
			}
		}

		private void TsButtonRefreshClick(object sender, EventArgs e)
		{
			try
			{
				OnRequery( e );
			}
			catch( Exception ex )
			{
				App.ShowError( ex );
			}
		}
		#endregion

		#region Overridable Methods

		public virtual void PostInitialize()
		{
		}

		protected virtual void OnRequery( EventArgs e )
		{
		}

		/// <summary>
		/// Overrides should call the base method, or the toolbar buttons stop tracking these flags.
		/// </summary>
		protected virtual void OnUpdateUI()
		{
			this.tsButtonSettings.Visible = this.SupportsSettings;
			this.tsButtonRefresh.Visible = this.SupportsRequery;
			this.tsbuttonMinimize.Visible = this.CanMinimize;
			this.tsbuttonClose.Visible = this.CanClose;
		}

		protected virtual void ChangeSettings()
		{
		}

		#endregion

		/// <summary>
		/// ExpandedHeight is serialized only while minimized, since otherwise it equals Height.
		/// </summary>
		private bool ShouldSerializeExpandedHeight()
		{
			return this.Minimized;
		}

		private void CloseGadget()
		{
			// Hiding, not disposing, keeps the gadget alive so it can be shown again.
			this.Visible = false;
		}

		internal void InvokeRequery()
		{
			// Lets other classes in the assembly trigger a requery without the refresh button.
			this.OnRequery( EventArgs.Empty );
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Application.Idle is a static event, so the handler must be removed to release
				// this control.
				Application.Idle -= new EventHandler( ApplicationIdle );
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
