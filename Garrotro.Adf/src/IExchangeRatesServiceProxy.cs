/*
 * Declares one call that returns currency rates for a date as a DataSet.
 */
using System;
using System.Data;

namespace Garrotro.Adf
{
  public interface IExchangeRatesServiceProxy {
    DataSet GetCurrencyRates(string key, DateTime date, string nationalCurrency, string usedCurrencies);
  }
}
