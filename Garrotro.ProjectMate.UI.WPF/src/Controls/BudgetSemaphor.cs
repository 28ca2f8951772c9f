/*
 * Paints a round button red, yellow or green depending on where Value falls against Min and Max.
 * Setting Value calls UpdateColor, which picks a color band and asks GetBrush for a radial
 * gradient made from that band's two colors and one shared transform group. The control is its own
 * data context and exposes localized tooltip labels and a currency code for binding.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.Controls
{
    using System.Windows.Controls;

    public partial class BudgetSemaphor
    {
        /// <summary>
        /// Backing field for Value; the setter writes it and then repaints.
        /// </summary>
        private decimal _value;
        /// <summary>
        /// Each array is an inner-to-outer pair: index 0 becomes the centre stop at offset 0, and
        /// index 1 becomes the edge stop at offset 1.
        /// </summary>
        private readonly Color[] _greenColor = { Colors.LightGreen, Colors.Green };

        private readonly Color[] _redColor = { Colors.OrangeRed, Colors.Red };

        private readonly Color[] _yellowColor = { Colors.Gold, Colors.Orange };

        /// <summary>
        /// Built once in the constructor and reused as the RelativeTransform of every brush that
        /// GetBrush creates.
        /// </summary>
        private readonly TransformGroup _transformGroup;


        private enum SemaphorColors
        {
            Green,
            Yellow,
            Red
        }

        public BudgetSemaphor()
        {
            InitializeComponent();

            _transformGroup = GetTransformGroup();
            // Makes bindings inside the control resolve against its own properties, such as the
            // tooltip labels and CurrencyCode.
            DataContext = this;
        }

        /// <summary>
        /// Min and Max do not repaint on their own, so set them before Value or the color reflects
        /// the old bounds.
        /// </summary>
        public decimal Max { get; set; }

        public decimal Min { get; set; }

        public decimal Value
        {
            get { return _value; }
            set
            {
                _value = value;
                UpdateColor();
            }
        }

        public string ActualToolTip
        {
            // Each tooltip label is the localized resource text with a trailing colon.
            get { return string.Format("{0}:", Properties.Resources.Actual); }
        }

        public string BottomBorderToolTip
        {
            get { return string.Format("{0}:", Properties.Resources.BottomBorder); }
        }

        public string HihgBorderToolTip
        {
            get { return string.Format("{0}:", Properties.Resources.HighBorder); }
        }

        public string CurrencyCode { get; set; }

        private void UpdateColor()
        {
            // Red needs both reaching Max and a positive Value, so a zero or negative Value is
            // never red. With Min 100 and Max 200, a Value of 200 or 250 is red.
            if (Value >= Max && Value > 0)
            {
                _buttonSemaphor.Background = GetBrush(SemaphorColors.Red);
            }
            else
            {
                // Strictly between the bounds is yellow (150 in the example). Values at or below
                // Min (100, 50) fall through to green, as does a non-positive Value at or above
                // Max.
                if (Value > Min && Value < Max)
                {
                    _buttonSemaphor.Background = GetBrush(SemaphorColors.Yellow);
                }
                else
                {
                    _buttonSemaphor.Background = GetBrush(SemaphorColors.Green);
                }
            }
        }

        private static GradientStopCollection GetGradientStopCollection(System.Collections.Generic.IEnumerable<Color> colors)
        {
            var gradientStopCollection = new GradientStopCollection();
            foreach (var color in colors)
            {
                // The offset is the stop count before adding, so the two-color arrays get stops at
                // 0 and 1.
                gradientStopCollection.Add(new GradientStop(color, gradientStopCollection.Count));
            }
            return gradientStopCollection;
        }

        private static TransformGroup GetTransformGroup()
        {
            return new TransformGroup
            {
                Children =
                {
                    new ScaleTransform(0.865, 0.805, 0.5, 0.5),
                    new SkewTransform(0, 0, 0.5, 0.5),
                    new RotateTransform(135.194, 0.5, 0.5),
                    new TranslateTransform(0.006, 0.124)
                }
            };
        }

        private RadialGradientBrush GetBrush(SemaphorColors color)
        {
            GradientStopCollection colors;
            switch (color)
            {
                case SemaphorColors.Green:
                    colors = GetGradientStopCollection(_greenColor);
                    break;
                case SemaphorColors.Yellow:
                    colors = GetGradientStopCollection(_yellowColor);
                    break;
                case SemaphorColors.Red:
                    colors = GetGradientStopCollection(_redColor);
                    break;
                default:
                    // Not reached for the three defined colors; it would yield a brush with no
                    // stops.
                    colors = new GradientStopCollection();
                    break;
            }

            return new RadialGradientBrush(colors)
            {
                GradientOrigin = new Point(0.5, 0.5),
                RelativeTransform = _transformGroup
            };
        }
    }
}
