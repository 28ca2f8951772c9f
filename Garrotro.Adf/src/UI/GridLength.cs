using System.ComponentModel;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Height of a row or width of a column: a number of pixels, Auto (sized to the content) or
	/// Star (a share of the space left over).
	/// </summary>
	[TypeConverter(typeof(GridLengthConverter))]
	public struct GridLength {
		private int value;
		private GridUnitType unitType;

		public static readonly GridLength Auto = new GridLength(0, GridUnitType.Auto);
		public static readonly GridLength Star = new GridLength(0, GridUnitType.Star);

		public GridLength(int pixels) : this(pixels, GridUnitType.Pixel) {
		}

		public GridLength(int value, GridUnitType type) {
			this.value = type == GridUnitType.Auto ? 0 : value;
			this.unitType = type;
		}

		public GridLength(double value, GridUnitType type) : this((int)value, type) {
		}

		public int Value {
			get { return value; }
		}

		public GridUnitType UnitType {
			get { return unitType; }
		}

		public bool IsAuto {
			get { return unitType == GridUnitType.Auto; }
		}

		public bool IsStar {
			get { return unitType == GridUnitType.Star; }
		}

		public bool IsAbsolute {
			get { return unitType == GridUnitType.Pixel; }
		}

		public override bool Equals(object obj) {
			return obj is GridLength && this == (GridLength)obj;
		}

		public override int GetHashCode() {
			return value ^ (int)unitType;
		}

		public static bool operator ==(GridLength a, GridLength b) {
			return a.unitType == b.unitType && a.value == b.value;
		}

		public static bool operator !=(GridLength a, GridLength b) {
			return !(a == b);
		}

		public override string ToString() {
			return GridLengthConverter.ToString(this, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
