/*
 * Wraps a Janus UIButton so that WinForms-style settings drive its Janus appearance. The
 * constructor fixes an Office2007 look with the black scheme and the Button style, and OnLayout
 * reapplies that style through GarrotroStyler on every layout pass. ImageAlign and TextAlign take
 * a WinForms ContentAlignment, cache it in a backing field and translate it into Janus horizontal
 * and vertical alignment pairs.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// esta es la clase del button
    /// </summary>
    [Designer(typeof(ButtonExDesigner))]
    public class ButtonEx : Janus.Windows.EditControls.UIButton
    {
        public bool UseVisualStyleBackColor;
        /// <summary>
        /// Both backing fields start at MiddleCenter, so the constructor's MiddleCenter assignments
        /// below fail the change guard and leave the Janus alignment properties at their own
        /// defaults.
        /// </summary>
        private ContentAlignment _imageAlign = ContentAlignment.MiddleCenter;
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;

        public ButtonEx()
        {
            VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
            HighlightActiveButton = false;
            // Set before the first layout pass so that OnLayout has a style to apply from the
            // start.
            GarrotroStyle = StyledControls.GarrotroStyler.Style.Button;
            ImageAlign = ContentAlignment.MiddleCenter;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>
        /// se aplica el estilo garrotro al control
        /// </summary>
        /// <param name="levent">parametro args</param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Runs on every layout pass, so GarrotroStyler overwrites any style set through other
            // properties each time the control lays out.
            base.OnLayout(levent);
            // GarrotroStyle is read on each pass, so a new GarrotroStyle value takes effect at the
            // next layout.
            StyledControls.GarrotroStyler.Apply(this, GarrotroStyle);
        }

        /// <summary>
        /// Redeclared only to attach this DefaultValue. Because it matches the constructor's Black,
        /// the designer treats Black as unchanged and does not serialize it.
        /// </summary>
        [DefaultValue(Janus.Windows.UI.Office2007ColorScheme.Black)]
        public new Janus.Windows.UI.Office2007ColorScheme Office2007ColorScheme
        {
            get
            {
                return base.Office2007ColorScheme;
            }
            set
            {
                base.Office2007ColorScheme = value;
            }
        }

        /// <summary>
        /// Propiedad para seleccionar  el estilo del control
        /// </summary>
        [DefaultValue(StyledControls.GarrotroStyler.Style.Button)]
        public StyledControls.GarrotroStyler.Style GarrotroStyle { get; set; }


        /// <summary>
        /// Gets or sets the image align.
        /// </summary>
        /// <value>The image align.</value>
        [DefaultValue(ContentAlignment.MiddleCenter)]
        private ContentAlignment ImageAlign
        {
            get
            {
                return _imageAlign;
            }
            set
            {
                // Assigning the cached value again is a no-op and reapplies nothing.
                if (_imageAlign != value)
                {
                    // Only BottomLeft has a mapping (Near, Bottom). Any other value is recorded
                    // without touching the Janus image alignment. For example, BottomLeft followed
                    // by MiddleCenter reports MiddleCenter while the image stays at Near/Bottom.
                    if (value == ContentAlignment.BottomLeft)
                    {
                        ImageHorizontalAlignment = Janus.Windows.EditControls.ImageHorizontalAlignment.Near;
                        ImageVerticalAlignment = Janus.Windows.EditControls.ImageVerticalAlignment.Bottom;
                    }
                    _imageAlign = value;
                }
            }
        }


        /// <summary>
        /// Gets or sets the text align.
        /// </summary>
        /// <value>The text align.</value>
        [DefaultValue(ContentAlignment.MiddleCenter)]
        public ContentAlignment TextAlign
        {
            get
            {
                return _textAlign;
            }
            set
            {
                // The comparison is against the cached value, not the Janus properties. If
                // TextHorizontalAlignment or TextVerticalAlignment were changed directly, setting
                // the same TextAlign again does not restore them.
                if (_textAlign != value)
                {
                    // The chain covers all nine ContentAlignment values. Horizontal maps
                    // Left→Near, Center→Center and Right→Far. Vertical maps Top→Near,
                    // Middle→Center and Bottom→Far. For example, BottomRight gives Far/Far and
                    // TopCenter gives Center/Near.
                    if (value == ContentAlignment.BottomLeft)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
                    }
                    else if (value == ContentAlignment.BottomCenter)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
                    }
                    else if (value == ContentAlignment.BottomRight)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
                    }
                    else if (value == ContentAlignment.MiddleCenter)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
                    }
                    else if (value == ContentAlignment.MiddleLeft)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
                    }
                    else if (value == ContentAlignment.MiddleRight)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
                    }
                    else if (value == ContentAlignment.TopCenter)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
                    }
                    else if (value == ContentAlignment.TopLeft)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
                    }
                    else if (value == ContentAlignment.TopRight)
                    {
                        TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
                        TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
                    }
                    // Stored after the Janus properties are set, so the getter returns the last
                    // requested alignment.
                    _textAlign = value;
                }
            }
        }
    }
}
