namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// A line's gross total brought into another currency by a rate, split into the unit price
	/// with and without VAT and the line's VAT.
	/// </summary>
	public class ConvertedPrice
	{
		private readonly decimal price;
		private readonly decimal priceWithVat;
		private readonly decimal vat;

		/// <param name="totalWithVat">The line's gross total in <paramref name="fromCurrency"/>.</param>
		/// <param name="rate">Units of <paramref name="toCurrency"/> for one unit of <paramref name="fromCurrency"/>.</param>
		public ConvertedPrice(decimal totalWithVat, decimal rate, decimal vatRate, decimal amount, string fromCurrency, string toCurrency, bool vatIsIncluded)
		{
			decimal total = fromCurrency == toCurrency ? totalWithVat : MathUtility.Round2(totalWithVat * rate);
			vat = MathUtility.Round2(total * vatRate / (1 + vatRate));
			decimal count = amount == 0 ? 1 : amount;
			priceWithVat = MathUtility.Round2(total / count);
			price = MathUtility.Round2((total - vat) / count);
		}

		public decimal Price
		{
			get { return price; }
		}

		public decimal PriceWithVat
		{
			get { return priceWithVat; }
		}

		public decimal Vat
		{
			get { return vat; }
		}
	}
}
