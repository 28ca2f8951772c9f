using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// A currency by its code, with its exchange rates kept in the database (CurrencyRate: the
	/// national currency's units for one unit of a currency from a date on).
	/// </summary>
	public class Currency
	{
		private readonly string code;

		public Currency(string code)
		{
			this.code = code;
		}

		public string Code
		{
			get { return code; }
		}

		/// <summary>
		/// The amount of <paramref name="currency"/> one unit of this currency is worth on
		/// <paramref name="date"/>; DBNull when a rate is missing (shown to the user when
		/// <paramref name="showError"/> is set).
		/// </summary>
		public object GetRate(Currency currency, DateTime date, bool showError)
		{
			if (this == currency)
				return 1m;
			object rate = App.DataManager.ExecuteScalar("adfCurrencyRateGet", code, currency.code, date);
			if (rate == null || rate == DBNull.Value)
			{
				if (showError)
					App.ShowError(string.Format(Properties.Resources.CurrencyRateNotFound, code, currency.code, date.ToShortDateString()));
				return DBNull.Value;
			}
			return Convert.ToDecimal(rate);
		}

		public override string ToString()
		{
			return code;
		}

		public override bool Equals(object obj)
		{
			Currency other = obj as Currency;
			return other != null && string.Compare(code, other.code, true) == 0;
		}

		public override int GetHashCode()
		{
			return code == null ? 0 : code.ToUpperInvariant().GetHashCode();
		}

		public static bool operator ==(Currency a, Currency b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(Currency a, Currency b)
		{
			return !(a == b);
		}
	}
}
