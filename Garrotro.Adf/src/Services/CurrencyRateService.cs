using System;
using System.Data;

namespace Garrotro.Adf.Services
{
  /// <summary>
  /// Предоставляет методы для получения курса валют
  /// </summary>
  public class CurrencyRateService
  {
    /// <summary>
    /// Количество запросов к веб-сервису
    /// </summary>
    private const int RepeatCount = 4;

    /// <summary>
    /// Идентификатор приложения
    /// </summary>
    private readonly string productKey;

    /// <summary>  
    /// Представляет прокси-класс к веб-сервису получения текущего курса валюты
    /// </summary>
    private readonly IExchangeRatesServiceProxy proxy;

    /// <summary>  
    /// Предоставляет доступ к глобальным настройками
    /// </summary>
    private readonly IGlobalSettings globalSettings;

    private readonly IThreadSleepService sleepService;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="Garrotro.Adf.Services.CurrencyRateService"/>.
    /// </summary>
    /// <param name="productKey">Идентификатор приложения</param>
    /// <param name="proxy">Представляет прокси-класс к веб-сервису получения текущего курса валюты</param>
    /// <param name="globalSettings">Предоставляет доступ к глобальным настройками</param>
    /// <param name="sleepService">Предоставляет метод Thread.Sleep</param>
    public CurrencyRateService(string productKey, 
      IExchangeRatesServiceProxy proxy, 
      IGlobalSettings globalSettings, 
      IThreadSleepService sleepService)
    {
      this.productKey = productKey;
      this.proxy = proxy;
      this.globalSettings = globalSettings;
      this.sleepService = sleepService;
    }

    /// <summary>
    /// Получить курс валюты
    /// </summary>
    /// <param name="currencyCodeFrom">Код валюты из которой нужно перевести</param>
    /// <param name="currencyCodeTo">Код валюты в котору нужно перевести</param>
    /// <param name="date">Дата</param>
    /// <returns>Курс валюты</returns>
    public decimal? GetRate(string currencyCodeFrom, string currencyCodeTo, DateTime date)
    {
      decimal? result;
      // Equal codes give 1 without calling the service.
      if (currencyCodeFrom == currencyCodeTo)
      {
        result = 1.0m;
      }
      else if (currencyCodeFrom == globalSettings.NationalCurrency ||
               currencyCodeTo == globalSettings.NationalCurrency)
      {
        // Whichever side is not the national currency is queried against the national currency.
        // The same call serves both directions; the rate is inverted when converting from the national currency.
        var currencyTo = currencyCodeFrom == globalSettings.NationalCurrency
          ? currencyCodeTo
          : currencyCodeFrom;

        var dataSet = GetCurrencyRateFromService(date, currencyTo);
        // If every attempt fails, the default data set has no rows and the method returns null.
        var rowsCount = dataSet.Tables["ExchangeRates"].Rows.Count;

        if (rowsCount == 0)
        {
          result = null;
        }
        else if (rowsCount == 1)
        {
          result = dataSet.Tables["ExchangeRates"].Rows[0]["Rate"].GetValueOrNullSimpleType<decimal>();
          if (currencyCodeFrom == globalSettings.NationalCurrency)
          {
            result = 1.0m / result;
          }
        }
        else
        {
          // More than one row for a single date and currency is treated as an error.
          throw new Exception(string.Format("rowsCount={0} (must be 1)", rowsCount));
        }
      }
      else
      {
        // Cross rates where neither side is the national currency are not supported; they return
        // null.
        result = null;
      }
      return result;
    }

    /// <summary>
    /// Получить курс валюты из веб-сервиса
    /// </summary>
    /// <param name="date">Дата</param>
    /// <param name="currencyTo">Код валюты в котору нужно перевести</param>
    /// <returns>Курс валюты</returns>
    private DataSet GetCurrencyRateFromService(DateTime date, string currencyTo)
    {
      var dataSet = CreateDefaultDataSet();

      // Up to 4 attempts, with pauses of 0, 1, 3 and 6 seconds before them: 10 seconds of waiting
      // at most.
      for (var i = 0; i < RepeatCount; i++)
      {
        try
        {
          WaitBeforeRequest(i);
          dataSet = proxy.GetCurrencyRates(productKey, date, globalSettings.NationalCurrency, currencyTo);
          break;
        }
        catch (Exception ex)
        {
          // Argument errors are not retried, since repeating the same request cannot succeed.
          if (!NeedToRepeatRequest(ex))
          {
            break;
          }
        }
      }

      return dataSet;
    }

    /// <summary>
    /// Заснуть перед запросом к серверу курса в зависимости от порядкового номера попытки
    /// </summary>
    /// <param name="numberOfAttempt">Порядковый номер попытки</param>
    private void WaitBeforeRequest(int numberOfAttempt)
    {
      var sleepTime = TimeSpan.MinValue;
      switch (numberOfAttempt)
      {
        case 0:
          return;
        case 1:
          sleepTime = TimeSpan.FromSeconds(1);
          break;
        case 2:
          sleepTime = TimeSpan.FromSeconds(3);
          break;
        case 3:
          sleepTime = TimeSpan.FromSeconds(6);
          break;
      }
      sleepService.Sleep(sleepTime);
    }

    /// <summary>
    /// Получить пустой набор данных с таблицей курса валюты
    /// </summary>
    /// <returns>Набор данных</returns>
    private DataSet CreateDefaultDataSet()
    {
      return new DataSet { Tables = { "ExchangeRates" } };
    }

    /// <summary>
    /// Установить необходимость повторного запроса
    /// </summary>
    /// <param name="ex">Исключение</param>
    /// <returns>Необходимость повторного запроса</returns>
    private bool NeedToRepeatRequest(Exception ex)
    {
      // The search matches only when the marker is past the start of the message; a marker at
      // index 0 still leads to a retry.
      if (ex.Message.IndexOf("ArgumentOutOfRangeException", System.StringComparison.Ordinal) > 0)
      {
        return false;
      }
      if (ex.Message.IndexOf("InvalidNationalCurrency", System.StringComparison.Ordinal) > 0)
      {
        return false;
      }
      return true;
    }
  }
}
