using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Garrotro.Adf;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Represents a clock control.
    /// </summary>
    public class ClockControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Timer timer1;

        private DateTime _value = DateTime.Now;
        private int skin = 0;
        /// <summary>
        /// Both skins are read from resources embedded next to this type. The skin field picks one;
        /// only index 0 is ever assigned.
        /// </summary>
        private Bitmap[] skins = new Bitmap[] { new Bitmap(typeof(ClockControl), "Clock256X256.png"),
                                                new Bitmap(typeof(ClockControl), "Clock1_256x256.png") };
        private Bitmap clockImage;
        private GraphicsPath secondArrow, minuteArrow, hourArrow;
        private bool drawScale = false;
        private int lightSource = 0;
        private bool repaintComplete;
        private Pen penThick = new Pen(Color.FromArgb(192, 32, 32, 32), 1.5f),
            penThin = new Pen(Color.FromArgb(64, 64, 64, 64), 1.0f);
        private int shadowDisplacement = 5;

        /// <summary>
        /// Initializes new instance of the <see cref="ClockControl"/> class.
        /// </summary>
        public ClockControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Double buffering with all painting in WM_PAINT avoids flicker while the face redraws
            // every tick. ResizeRedraw repaints the whole face when the control is resized.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            clockImage = skins[skin];
            Initialize();
        }

        /// <summary>
        /// Creates arrows images.
        /// </summary>
        private void Initialize()
        {
            // Hand paths are in skin-image pixels around the pivot, and they point straight up at
            // angle 0 because negative Y is up. Each tail reaches below the pivot. The second hand
            // tapers to a point at -80, the minute hand ends at -82 and the hour hand at -50.
            secondArrow = new GraphicsPath();
            secondArrow.StartFigure();
            secondArrow.AddLine(-2, 35, -1, 10);
            secondArrow.AddLine(-1, 10, 0, -80);
            secondArrow.AddLine(0, -80, 1, 10);
            secondArrow.AddLine(1, 10, 2, 35);
            secondArrow.CloseFigure();
            minuteArrow = new GraphicsPath();
            minuteArrow.StartFigure();
            minuteArrow.AddLine(-2, 14, -2, -82);
            minuteArrow.AddLine(-2, -82, 2, -82);
            minuteArrow.AddLine(2, -82, 2, 14);
            minuteArrow.CloseFigure();
            hourArrow = new GraphicsPath();
            hourArrow.StartFigure();
            hourArrow.AddLine(-4, 14, -4, -50);
            hourArrow.AddLine(-4, -50, 4, -50);
            hourArrow.AddLine(4, -50, 4, 14);
            hourArrow.CloseFigure();
        }

        /// <summary>
        /// Disposes the resources used by <see cref="ClockControl"/>.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b>
        /// to release only unmanaged resources.</param>
        /// <seealso cref="Dispose"/>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes and configures <see cref="ClockControl"/>.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);

        }

        /// <summary>
        /// Gets default size of the control.
        /// </summary>
        protected override Size DefaultSize
        {
            get { return new Size(256, 256); }
        }

        /// <summary>
        /// Starts the control.
        /// </summary>
        public void Start()
        {
            // The timer keeps the Windows Forms default interval, so the face is redrawn about ten
            // times a second while started.
            timer1.Enabled = true;
        }

        /// <summary>
        /// Stops the control.
        /// </summary>
        public void Stop()
        {
            timer1.Enabled = false;
        }

        /// <summary>
        /// Getes or sets whether clock is started.
        /// </summary>
        public bool IsStarted
        {
            get { return timer1.Enabled; }
            set { timer1.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets whether the control is drawing the scale.
        /// </summary>
        [DefaultValue(false)]
        public bool DrawScale
        {
            get { return drawScale; }
            set
            {
                if (drawScale != value)
                {
                    drawScale = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets offset of the source of the light.
        /// </summary>
        [DefaultValue(0)]
        public int LightSource
        {
            get { return lightSource; }
            set
            {
                if (lightSource != value)
                {
                    lightSource = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the distance between the arrow and its shadow.
        /// </summary>
        [DefaultValue(5)]
        public int ShadowDisplacement
        {
            get { return shadowDisplacement; }
            set
            {
                if (shadowDisplacement != value)
                {
                    shadowDisplacement = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets current date and time that is shown on the clock.
        /// </summary>
        [Browsable(false)]
        public DateTime Value
        {
            get
            {
                // While the clock runs, Value always reports the current time and any assigned
                // value is ignored. While stopped, it shows the last assigned value, which starts
                // as the construction time.
                return timer1.Enabled ? DateTime.Now : _value;
            }
            set
            {
                _value = value;
            }
        }

        /// <summary>
        /// Serializes values.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            // Returning false keeps the designer from writing the ever-changing Value into
            // generated code.
            return false;
        }

        /// <summary>
        /// Implements paint event handler.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            using (Brush bb = new SolidBrush(BackColor))
            {
                g.FillRectangle(bb, ClientRectangle);
            }
            DateTime time = Value;
            // The hour hand moves 30 degrees per hour plus 0.5 per minute: 3:30 gives (180 + 30) /
            // 2 = 105. The minute hand moves 6 per minute plus 0.1 per second: 15:30 gives 930 /
            // 10 = 93. The second hand moves 6 per second, smoothed by milliseconds: 30.5 s gives
            // 183.
            float hourAngel = (time.Hour % 12 * 60 + time.Minute) / 2.0f;
            float minAngel = (time.Minute * 60 + time.Second) / 10.0f;
            float secAngel = ((time.Second * 1000) + time.Millisecond) * 6.0f / 1000.0f;
            using (Brush shadowBrush = new SolidBrush(Color.FromArgb(64, 48, 48, 48)))
            {
                // The image is drawn into the client area before ScaleTransform. Everything after
                // the transform is in image pixels, so the hand paths and the pivot scale with the
                // control.
                float scaleX = (float)ClientSize.Width / (float)clockImage.Width;
                float scaleY = (float)ClientSize.Height / (float)clockImage.Height;
                using (Brush brush = new SolidBrush(Color.FromArgb(23, 23, 23)))
                {
                    g.DrawImage(clockImage, ClientRectangle,
                                0, 0, clockImage.Width, clockImage.Height, GraphicsUnit.Pixel);
                    g.ScaleTransform(scaleX, scaleY);
                    // The pivot sits 2 image pixels right of and above the image middle, so the
                    // hands turn about that point rather than the exact middle.
                    Point center = new Point(clockImage.Width / 2 + 2, clockImage.Height / 2 - 2);
                    g.TranslateTransform(center.X, center.Y);
                    if (DrawScale)
                    {
                        // There are 60 marks 6 degrees apart, and every 30 degrees a thick one
                        // marks an hour. The transform is restored after each mark so the
                        // rotations do not add up.
                        for (int i = 0; i < 360; i += 6)
                        {
                            Matrix old = g.Transform;
                            g.RotateTransform(i);
                            if (i % 30 == 0)
                            {
                                g.DrawLine(penThick, 0, -50, 0, -46);
                            }
                            else
                            {
                                g.DrawLine(penThin, 0, -50, 0, -46);
                            }
                            g.Transform = old;
                        }
                    }
                    // The hub is drawn first so the hands cover it. The hands go hour, minute,
                    // second so the second hand ends on top. The shadow distance grows by one per
                    // hand in that order.
                    g.FillEllipse(brush, -6, -6, 12, 12);
                    DrawArrow(g, brush, shadowBrush, hourArrow, hourAngel, ShadowDisplacement - 1);
                    DrawArrow(g, brush, shadowBrush, minuteArrow, minAngel, ShadowDisplacement);
                    DrawArrow(g, brush, shadowBrush, secondArrow, secAngel, ShadowDisplacement + 1);
                    g.FillRectangle(Brushes.Gray, -.5f, -.5f, 1, 1);
                }
            }
        }

        /// <summary>
        /// Adjusts control's bounds.
        /// </summary>
        /// <param name="x">Bounds.</param>
        /// <param name="y">Bounds.</param>
        /// <param name="width">Bounds.</param>
        /// <param name="height">Bounds.</param>
        /// <param name="specified">Bounds.</param>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The control is kept square by taking the smaller side, e.g. 300x200 becomes 200x200.
            // This keeps scaleX equal to scaleY, so the face is never stretched.
            int size = Math.Min(width, height);
            base.SetBoundsCore(x, y, size, size, specified);
        }

        /// <summary>
        /// Draws arrow and its shadow.
        /// </summary>
        /// <param name="g">Graphics transformed to <see cref="ClockControl"/>'s coordinates space.</param>
        /// <param name="brush">Arrow brush.</param>
        /// <param name="shadowBrush">Shadow brush.</param>
        /// <param name="path">Arrow path.</param>
        /// <param name="angle">Angle to draw the arrow.</param>
        /// <param name="shadowOffset">Distance between the arrow and its shadow.</param>
        private void DrawArrow(Graphics g, Brush brush, Brush shadowBrush,
                               GraphicsPath path, float angle, float shadowOffset)
        {
            Matrix old = g.Transform;
            g.RotateTransform(angle);
            g.FillPath(brush, path);
            // The offset is applied in the hand's rotated frame. Turned back to screen space it
            // becomes (d*sin L, d*cos L), which does not depend on the hand angle. So every shadow
            // falls the same way: LightSource 0 puts it straight below, 90 to the right.
            float dx = (float)(shadowOffset * Math.Sin((angle + LightSource) * Math.PI / 180));
            float dy = (float)(shadowOffset * Math.Cos((angle + LightSource) * Math.PI / 180));
            g.TranslateTransform(dx, dy);
            g.FillPath(shadowBrush, path);
            g.Transform = old;
        }

        /// <summary>
        /// Handles <see cref="Timer.Tick"/> event.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">Event arguments.</param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!repaintComplete)
            {
                Invalidate();
                // Update paints at once instead of waiting for the queued paint message.
                Update();
            }
            repaintComplete = false;
        }
    }
}
