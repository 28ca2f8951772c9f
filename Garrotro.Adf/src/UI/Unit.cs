/*
 * Length pairs a number with a unit kind (Auto, Star or Pixel) and converts to and from text
 * through LengthConverter. Any two Auto lengths count as equal, and an Auto length built by either
 * constructor holds a value of 0.0.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Garrotro.Adf.UI {
    public enum UnitType {
        Auto,
        Star,
        Pixel,
    };

    [TypeConverter(typeof(LengthConverter))]
    public struct Length {
        private UnitType _unitType;
        private double _value;

        public static readonly Length Default = new Length(0.0, UnitType.Auto);

        /// <summary>
        /// constructs a pixel-type length
        /// </summary>
        /// <param name="value"></param>
        public Length(double value) {
            this._unitType = UnitType.Pixel;
            this._value = value;
        }

        /// <summary>
        /// Length constructor
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitType"></param>
        public Length(double value, UnitType unitType) {
            this._unitType = unitType;
            this._value = value;
            // Auto discards the given value, so new Length(5, UnitType.Auto) has a Value of 0.0.
            if (unitType == UnitType.Auto) {
                this._value = 0.0;
            }
        }

        /// <summary>
        /// Gets the type of the unit.
        /// </summary>
        /// <value>The type of the unit.</value>
        public UnitType UnitType {
            get {
                return this._unitType;
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value {
            get {
                return this._value;
            }
        }

        public override string ToString() {
            // The text form follows the current culture, so its output can vary between machines.
            return LengthConverter.ToString(this, CultureInfo.CurrentCulture);
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            else if (obj is Length) {
                Length other = (Length)obj;
                // Auto lengths match whatever their values. Otherwise both unit and value must
                // agree, so 2 Star and 2 Pixel are not equal.
                if (other.UnitType == UnitType.Auto && this.UnitType == UnitType.Auto) {
                    return true;
                }
                else if (other.UnitType == this.UnitType &&
                         this.Value == other.Value) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An int becomes a Pixel length, so (Length)10 is 10 pixels.
        /// </summary>
        public static explicit operator Length(int value) {
            return new Length(value);
        }

        /// <summary>
        /// The unit is dropped, so 2 Star and 2 Pixel both become 2.0.
        /// </summary>
        public static implicit operator double(Length value) {
            return value.Value;
        }

        public override int GetHashCode() {
            // The value is truncated and the enum ordinal added, so 1.5 Star hashes to 1 + 1 = 2.
            return (int)this.Value + (int)this.UnitType;
        }

    }
}
