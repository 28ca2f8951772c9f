/*
 * A Windows Forms button that paints itself: an optional image placed left, centred or right (or
 * scaled to fit in Zoom mode), a drop-down arrow when a context menu is attached, and a focus
 * rectangle. The mouse and Space-key handlers track the pressed state themselves and call OnClick,
 * because standard click handling is switched off in the constructor. OnClick either opens the
 * attached context menu below the button or copies DialogResult to the owning form. PerformClick
 * first validates the nearest container that has an active control. With AutoSize on,
 * SetBoundsCore pins the height to PrefferedHeight.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.StyledControls;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Svelte Button (supports auto-size to look like VB forms tabs).
	/// </summary>
	public class PictureButton : ButtonEx, IButtonControl
	{
		/// <summary>
		/// Style passed to GarrotroStyler.Apply on each layout pass; the constructor sets it to its
		/// default value.
		/// </summary>
		GarrotroStyler.Style _style;
        public GarrotroStyler.Style GarrotroStyle { get { return _style; } set { _style = value; } }

		public PictureButton()
		{
			InitializeComponent();
			// User painting, double buffering and redraw on resize let OnPaint draw the whole face
			// without flicker; Selectable lets the button take focus, which the key handlers and
			// the focus rectangle rely on.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// With StandardClick off, the base control raises no click on mouse up, so OnMouseUp
			// and OnKeyUp alone decide when OnClick runs; turning it on could raise a second click
			// alongside the one from OnMouseUp.
			SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, false);
			GarrotroStyle = default(GarrotroStyler.Style);
		}
       
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}
 
		#region Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
		}

        /// <summary>
        /// Runs the base layout first, then reapplies GarrotroStyle through GarrotroStyler.Apply,
        /// so a changed style takes effect at the next layout pass.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            GarrotroStyler.Apply(this, GarrotroStyle);
        }
		#endregion
	    
		/// <summary>
		/// Repaints because OnPaint reads Text to decide whether to lay out the text area and draw
		/// the arrow.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged (e);
		}

		/// <summary>
		/// Height follows PrefferedHeight, so a newly created button matches the auto-size height.
		/// </summary>
		protected override Size DefaultSize
		{
			get { return new Size(76, PrefferedHeight); }
		}

		private static readonly Brush GrayedBrush = SystemBrushes.FromSystemColor(SystemColors.GrayText);
        /// <summary>
        /// Loaded once from a resource named "arrow.gif" stored with PictureButton's type; it is
        /// drawn at the right edge when a context menu is attached and Text is not empty.
        /// </summary>
        private static readonly Bitmap ArrowImage = new Bitmap(typeof(PictureButton), "arrow.gif");

        /// <summary>
        /// When true, which is the default, a click with a context menu attached opens the menu
        /// instead of setting the form's DialogResult.
        /// </summary>
        bool _dropDown = true;
        [DefaultValue(true)]
        public bool DropDown { get { return _dropDown; } set { _dropDown = value; } }

        #region ignored Autosize

        /// <summary>
        /// These attributes show AutoSize in the designer and property grid and serialize it, which
        /// the base Control does not do.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public new bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }

        /// <summary>
        /// Applies the fixed height as soon as AutoSize changes; SetBoundsCore only acts on later
        /// bounds changes.
        /// </summary>
        protected override void OnAutoSizeChanged(EventArgs e)
        {
            AdjustHeight();
            base.OnAutoSizeChanged(e);
        }

        /// <summary>
        /// The designer writes AutoSize only when it is true, matching DefaultValue(false).
        /// </summary>
        private bool ShouldSerializeAutoSize()
        {
            return AutoSize;
        }

        private void AdjustHeight()
        {
            if (AutoSize) Height = PrefferedHeight;
        }

        /// <summary>
        /// Every bounds change passes through here, whether from code, docking or the designer, so
        /// with AutoSize on the requested height is replaced by PrefferedHeight; x, y and width
        /// pass through unchanged.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoSize) height = PrefferedHeight;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion

        /// <summary>
        /// Horizontal placement of the image in OnPaint; the setter does not call Invalidate, so a
        /// new alignment appears at the next repaint.
        /// </summary>
        HorizontalAlignment _pictureAlignment = HorizontalAlignment.Center;
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DefaultValue(HorizontalAlignment.Center)]
        public HorizontalAlignment PictureAlignment
        {
            get { return _pictureAlignment; }
            set
            {
                _pictureAlignment = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
        public int PrefferedHeight
        {
            get
            {
                // Scales a 14-pixel base by SystemParameters.ScaleY, rounds by adding 0.5 before
                // truncating, then adds 9; with ScaleY 1.0 that gives 14 + 9 = 23, and with 1.5 it
                // gives (int)21.5 = 21, plus 9 = 30.
                return (int)(SystemParameters.ScaleY * 14 + .5f) + 9;
            }
        }

        /// <summary>
        /// Default draws the image at its natural size and Zoom scales it to fit; any other value
        /// draws no image.
        /// </summary>
        private PictureButtonMode mode;
        [DefaultValue(PictureButtonMode.Default)]
        public PictureButtonMode Mode
        {
            get { return mode; }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    Invalidate();
                }
            }
        }
        private Image image;
        [DefaultValue(null)]
        public Image Image
        {
            get { return image; }
            set
            {
                if (image != value)
                {
                    image = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The designer writes Image only when one is set; ResetImage clears it through the setter,
        /// so the button repaints.
        /// </summary>
        private bool ShouldSerializeImage() { return (image != null); }
        private void ResetImage() { Image = null; }

        /// <summary>
        /// The window is created from the system "BUTTON" class, with extra style bits ORed into
        /// those the base supplies.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams r = base.CreateParams;
                r.ClassName = "BUTTON";
                r.Style |= 11;
                return r;
            }
        }

        // Fields
        private ContentAlignment textAlign = ContentAlignment.MiddleCenter;

        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlign
        {
            get
            {
                return textAlign;
            }
            set
            {
                if (textAlign != value)
                {
                    textAlign = value;
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Left and right placements keep a 4-pixel margin inside r; for example, with r at X 2 and
        /// width 100 and a picture 16 wide, Left gives 6, Center gives 2 + (100 - 16) / 2 = 44 and
        /// Right gives 2 + 100 - 16 - 4 = 82.
        /// </summary>
        int _pictureX(Rectangle r, Image picture)
        {
            if ((_pictureAlignment == HorizontalAlignment.Left))
                return r.X + 4;
            else if ((_pictureAlignment == HorizontalAlignment.Center))
                return r.X + (r.Width - picture.Width) / 2;
            else
                return r.X + r.Width - picture.Width - 4;
        }

        /// <summary>
        /// Centres the picture vertically in r and draws it unscaled; when the button is disabled,
        /// ControlPaint draws a grayscale version instead.
        /// </summary>
        void DrawAlignmentImage(Graphics g, Rectangle r, Image picture)
        {
            int x = _pictureX(r, picture);
            int y = r.Y + (r.Height - picture.Height) / 2;
            
            if (Enabled)
                g.DrawImageUnscaled(picture, x, y);
            else
                ControlPaint.DrawGrayScaleImage(g, picture, new Point(x, y));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;

            // Layout starts from the client area narrowed by 2 pixels on each side; once an image
            // is drawn, the left edge of r moves past it plus a 4-pixel gap.
            Rectangle r = ClientRectangle;
            r.Inflate(-2, 0);
            
            if (image != null)
            {
                switch (Mode)
                {
                    case PictureButtonMode.Default:
                        DrawAlignmentImage(g, r, image);
                        r.X += image.Width + 4;
                        r.Width -= image.Width + 4;

                        break;
                    case PictureButtonMode.Zoom:
                        // Leaves a further 6-pixel margin on every side, then divides by the
                        // larger of the width and height ratios so the whole image fits with its
                        // aspect ratio kept; for example, an 80x40 button leaves r at 64x28, and a
                        // 128x64 image gives zoom max(2, 2.29) = 2.29 and a 56x28 bitmap.
                        r.Inflate(-6, -6);

                        float zoom = (float)Math.Max(image.Width / (float)r.Width, image.Height / (float)r.Height);
                        // Skips drawing when the ratio is 0.01 or less, which would mean enlarging
                        // more than a hundredfold, or dividing by zero for an empty image.
                        if (zoom > 0.01f)
                        {
                            int sizeX = (int)(image.Width / zoom);
                            int sizeY = (int)(image.Height / zoom);
                            // The scaled copy goes into a temporary 32-bit ARGB bitmap, so
                            // DrawAlignmentImage can draw it unscaled and gray it when disabled;
                            // the bitmap and its Graphics are both disposed after drawing.
                            using (Bitmap b = new Bitmap(sizeX, sizeY, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                            {
                                using (Graphics g1 = Graphics.FromImage(b))
                                {
                                    g1.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                                    g1.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                                    g1.DrawImage(image, new Rectangle(0, 0, sizeX, sizeY), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
                                }

                                DrawAlignmentImage(g, r, b);

                                r.X += sizeX + 4;
                                r.Width -= sizeX + 4;
                            }
                        }
                        break;
                }
            }
            // When Text is not empty and the picture is not left-aligned, the rectangle restarts
            // from the whole client area; in either case it then shrinks by 4 pixels on each side.
            if (Text.Length != 0)
            {
                // подложка с текстом [НА ВСЮ ШИРИНУ]
                if (_pictureAlignment != HorizontalAlignment.Left)
                    r = ClientRectangle;
                r.Inflate(-4, -4);

                // With a context menu attached, the arrow's width plus 4 pixels is taken off the
                // right, and the arrow is drawn at the new right edge, centred vertically and
                // moved down one pixel.
                if (ContextMenu != null)
                {
                    r.Width -= ArrowImage.Width + 4;
                }

                if (ContextMenu != null)
                {
                    g.DrawImageUnscaled(ArrowImage, r.Right, (ClientSize.Height - ArrowImage.Height) / 2+1);
                }
            } // Text.Length != 0

            // The focus rectangle is inset 4 pixels from the client edge, whatever layout the
            // image and text used above.
            if (Focused && ShowFocusCues)
            {
                r = ClientRectangle;
                r.Inflate(-4, -4);
                System.Windows.Forms.ControlPaint.DrawFocusRectangle(g, r, SystemColors.ControlText, SystemColors.Control);
            }
        }

        /// <summary>
        /// mouseIn records whether the pointer is inside the client area, and together with pressed
        /// it decides in OnMouseUp whether a release counts as a click; keyPressed plays the same
        /// part for Space.
        /// </summary>
        private bool hot, pressed, mouseIn, keyPressed;
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // While the mouse is captured after a press, the pointer can be outside the button;
            // the control repaints only when the inside/outside state changes.
            bool b = ClientRectangle.Contains(e.X, e.Y);
            if (b != mouseIn)
            {
                mouseIn = b;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hot = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// A left-button press takes focus and marks the button pressed; other buttons go only to
        /// the base handler.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Focus();
                pressed = true;
                Invalidate();
            }
            base.OnMouseDown (e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clicks only if the press began on this button and the pointer is still inside,
                // so dragging off before release cancels the click.
                if (pressed && mouseIn) OnClick(EventArgs.Empty);
                pressed = false;
                Invalidate();
            }
            base.OnMouseUp (e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (ShowFocusCues) Invalidate();
        }

        /// <summary>
        /// With a context menu attached and DropDown on, the menu opens at the button's bottom edge
        /// in Parent coordinates: a CommandBars menu right-aligned at the bottom-right corner, any
        /// other menu at the bottom-left. Otherwise DialogResult is copied to the owning form,
        /// which closes a modal form when the value is not None. The Click event is raised in both
        /// cases.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (ContextMenu != null && DropDown)
            {
                Garrotro.Adf.CommandBars.ContextMenu menu = ContextMenu as Garrotro.Adf.CommandBars.ContextMenu;
                if (menu != null)
                {
                    menu.Show(Parent, new Point(Right, Bottom), ContextMenuFlag.TPM_RIGHTALIGN);
                }
                else
                {
                    ContextMenu.Show(Parent, new Point(Left, Bottom));
                }
            }
            else
            {
                Form form = FindForm();
                if (form != null) form.DialogResult = DialogResult;
            }
            base.OnClick(e);
        }

        /// <summary>
        /// Releasing capture and clearing every state flag means a press that began before focus
        /// was lost cannot produce a click on a later release.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            Capture = false;
            pressed = mouseIn = keyPressed = hot = false;
            Invalidate();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Space starts a keyboard press and cancels any mouse press; the click itself comes from
        /// OnKeyUp.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                keyPressed = true;
                pressed = false;
                Invalidate();
            }
            base.OnKeyDown (e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                // Only a Space press that began on this button clicks it, because OnLostFocus
                // clears keyPressed on the button that loses focus.
                if (keyPressed) OnClick(EventArgs.Empty);
                keyPressed = false;
                pressed = false;
                Invalidate();
            }
            base.OnKeyUp (e);
        }

        protected override void OnContextMenuChanged(EventArgs e)
        {
            Invalidate();
            base.OnContextMenuChanged(e);
        }

        private DialogResult dialogResult;
        [DefaultValue(DialogResult.None)]
        public DialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }

        /// <summary>
        /// Does nothing if the button cannot be selected. Otherwise it climbs from the nearest
        /// container control through the parents' containers until one has an active control or the
        /// chain ends, and calls Validate there; the click is raised only if validation succeeds.
        /// With no ContainerControl found, the click goes ahead without validation.
        /// </summary>
        public void PerformClick()
        {
            if (CanSelect)
            {
                bool f = true;

                IContainerControl c = GetContainerControl();
                if (c != null)
                {
                    ContainerControl p = c as ContainerControl;
                    if (p != null)
                    {
                        while (p.ActiveControl == null)
                        {
                            Control parent = p.Parent;
                            if (parent == null) break;
                            ContainerControl newP = parent.GetContainerControl() as ContainerControl;
                            if (newP == null) break;
                            p = newP;
                        }
                        f = p.Validate();
                    }
                }

                if (f) OnClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Implements the IButtonControl notification that tells the button whether it is the
        /// form's default button; the value is stored, and the button repaints only when it
        /// changes.
        /// </summary>
        private bool isDefault;
        public void NotifyDefault(bool value)
        {
            if (isDefault != value)
            {
                isDefault = value;
                Invalidate();
            }
        }
    }
}
