using System;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
#if WPF
using System.Windows;
#endif

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// Either bound is optional; a bound left unset is held as DBNull.Value and skipped during
	/// validation.
	/// </summary>
	public class RangeFieldValidator : FieldValidator
	{
		#region Field declarations

		private readonly object minValue;
		private readonly bool minInclusive;
		private readonly object maxValue;
		private readonly bool maxInclusive;
		private readonly Type valueType;
		#endregion

		#region Constructors

		public RangeFieldValidator( XmlNode root ) :
			base( root )
		{
			// Bound strings are converted with the invariant culture, so "1.5" means one and a
			// half regardless of the user's locale.
			XmlAttribute vt = root.Attributes[ "value-type" ];
			
			if( vt == null )
			{
				throw new ArgumentException( "'value-type' attribute of <range-validator> must be defined", "root" );
			}

			this.valueType = Common.ResolveType( vt.Value );
	
			if( this.valueType == null )
			{
				throw new ArgumentException( string.Format("check type name {0} <range-validator>", vt.Value ), "root" );
			}

			TypeConverter tc = TypeDescriptor.GetConverter( valueType );

			// instantiate default values
			this.minValue = DBNull.Value;

			// get min range
			vt = root.Attributes[ "min-value-inclusive" ];
			// When both the inclusive and exclusive attribute are given, the inclusive one wins
			// and the exclusive one is ignored.
			if( vt != null )
			{
				minValue = tc.ConvertFromInvariantString( vt.Value );
				minInclusive = true;
			}
			else
			{
				vt = root.Attributes[ "min-value-exclusive" ];
				if( vt != null )
				{
					minValue = tc.ConvertFromInvariantString( vt.Value );
					minInclusive = false;
				}
			}

			// get max range
			this.maxValue = DBNull.Value;
			
			vt = root.Attributes[ "max-value-inclusive" ];
			if( vt != null )
			{
				maxValue = tc.ConvertFromInvariantString( vt.Value );
				maxInclusive = true;
			}
			else
			{
				vt = root.Attributes[ "max-value-exclusive" ];
				if( vt != null )
				{
					maxValue = tc.ConvertFromInvariantString( vt.Value );
					maxInclusive = false;
				}
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Null or DBNull fails validation, so an empty field never passes a range check.
		/// </summary>
		protected override void OnValidate(Control control)
		{
			object value = TypeDescriptor.GetProperties( control )[ this.PropertyName ].GetValue( control );

			if( value == null || value == DBNull.Value )
			{
				throw new Exception( this.Text );
			}

			IComparable c = value as IComparable;

			if( c == null )
			{
				throw new InvalidCastException( "control value should implement IComparable interface" );
			}

			// The control value is the receiver of CompareTo, so its type must compare with
			// valueType; for example an int value against a decimal bound will throw from
			// CompareTo.
			if( minValue != DBNull.Value )
			{
				int result = c.CompareTo( minValue );

				// With min 0 inclusive, 0 passes; with min 0 exclusive, 0 fails and 1 passes.
				if( ( minInclusive && result < 0 ) || 
					( !minInclusive && result <= 0 ) )
				{
					throw new Exception( this.Text );
				}
			}

			if( maxValue != DBNull.Value )
			{
				int result = c.CompareTo( maxValue );

				// With max 10 inclusive, 10 passes; with max 10 exclusive, 10 fails.
				if( ( maxInclusive && result > 0 ) ||
					( !maxInclusive && result >= 0 ) )
				{
					throw new Exception( this.Text );
				}
			}
		}

#if WPF
		/// <summary>
		/// Same rules as the Windows Forms overload; keep the two in step.
		/// </summary>
		protected override void OnValidate(FrameworkElement control)
		{
			object value = TypeDescriptor.GetProperties(control)[this.PropertyName].GetValue(control);
			if (value == null || value == DBNull.Value)
			{
				throw new Exception( this.Text );
			}
			IComparable c = value as IComparable;
			if (c == null)
			{
				throw new InvalidCastException("control value should implement IComparable interface");
			}
			if (minValue != DBNull.Value)
			{
				int result = c.CompareTo( minValue );
				if ((minInclusive && result < 0) || (!minInclusive && result <= 0))
				{
					throw new Exception( this.Text );
				}
			}
			if (maxValue != DBNull.Value)
			{
				int result = c.CompareTo( maxValue );
				if ((maxInclusive && result > 0) || (!maxInclusive && result >= 0))
				{
					throw new Exception( this.Text );
				}
			}
		}
#endif
		
		public override string ToString()
		{
			return string.Format( "MinValue: {0}, MinInclusive: {1}, MaxValue: {2}, MaxInclusive: {3}, ValueType: {4}",
				this.minValue,
				this.minInclusive,
				this.maxValue,
				this.maxInclusive,
				this.valueType );
		}

		#endregion
	}
}
