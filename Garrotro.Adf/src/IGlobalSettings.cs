namespace Garrotro.Adf {
  /// <summary>
  /// Udostępnia wspólne dla aplikacji ustawienia, zachowywane poza sesją. Interfejs zaprojektowany
  /// w oparciu o porcję ustawień wymaganych do działania wygaszacza ekranu dla Gadżetu, a z racji,
  /// że będzie się gadżet <see cref="IGlobalSettings"/> powinien pojawić w innych aplikacjach (klient) -
  /// musi się trochę rozrosnąć.
  /// </summary>
  public interface IGlobalSettings {
    /// <summary>
    /// Tax rate shared across the application and kept outside the session.
    /// </summary>
    decimal VATRate { get; }

    /// <summary>
    /// National and base currency may differ, so conversions must pick the right one.
    /// </summary>
    string NationalCurrency { get; }

    string BaseCurrency { get; }
  }
}
