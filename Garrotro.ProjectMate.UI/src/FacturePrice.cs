/*
 * Extends a price with an excise amount, held as DBNull or a decimal. When the parent line reports
 * an Excise change, each price other than the base one recomputes its excise from the base price
 * by the parent's currency rate.
 */
using System;
using System.Data;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
	public class FacturePrice : Price
	{
		public FacturePrice(DocumentLine parent, string currencyCode) : base(parent, currencyCode) {}

		#region Properties

		object _excise = DBNull.Value;
		public object Excise
		{
			get { return _excise; }
			set
			{
				_excise = value;
				OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Excise"));
			}
		}

		#endregion

		/// <summary>
		/// Does nothing while the rate or the source excise is DBNull. A source in the national
		/// currency divides by the rate instead: rate 2 and excise 10 give 5.
		/// </summary>
		public void ConvertExcise(FacturePrice price)
		{
			if ((_parent.CurrencyRate != DBNull.Value) && (price.Excise != DBNull.Value)) 
			{
				decimal rate = (decimal) _parent.CurrencyRate;
				if (price.CurrencyCode == _parent.NationalCurrencyCode) rate = 1 / rate;			

				_excise = Round(rate * (decimal) price.Excise);
				OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Excise"));
			}
		}

		protected override void _parent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Skipping the base price keeps it from converting from itself.
			if (e.PropertyName == "Excise" && (this != _parent.BasePrice)) ConvertExcise((FacturePrice) _parent.BasePrice);			
			base._parent_PropertyChanged(sender, e);
		}

		protected override string PriceField { get { return "OriginalPrice"; } }

		protected override string ProjectPriceField { get { return "OriginalPricePC"; } }

		protected override string TotalWithVATPCField
		{
			get { return "TotalWithVATPC"; }
		}

		public override void Initialize(DataRowView row)
		{
			// The project price reads the project-currency column; every other price reads the
			// plain one.
			if (this == _parent.ProjectPrice) _excise = row["ExcisePC"];			
			else _excise = row["Excise"];			
			base.Initialize(row);
		}

		public override void Initialize(IDataItem dataItem)
		{
			// A null item leaves the current excise unchanged.
			if (dataItem != null) _excise = 0m;
			base.Initialize(dataItem);
		}
	}
}
