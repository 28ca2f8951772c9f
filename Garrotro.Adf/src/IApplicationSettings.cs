using System.Collections.Generic;

namespace Garrotro.Adf
{
    /// <summary>
    /// Application-wide settings reached by key, plus typed groups of settings that share a key
    /// fragment.
    /// </summary>
    public interface IApplicationSettings
    {
        /// <summary>
        /// Controls whether calendar entries use an end time.
        /// </summary>
        bool UseCalendarEndTime { get; set; }

        /// <summary>
        /// Raw access by full key; callers must cast the returned object themselves.
        /// </summary>
        object this[string key] { get; set; }

        /// <summary>
        /// Pobiera ustawienia z grupy
        /// </summary>
        /// <typeparam name="T">Typ obiektu do zwrócenia</typeparam>
        /// <param name="partialKey">Fragment nazwy klucza z ustawieniem</param>
        /// <returns></returns>
        List<T> GetByPartialKey<T>(string partialKey);

        /// <summary>
        /// Usuwa ustawienia z grupy
        /// </summary>
        /// <param name="partialKey">Fragment nazwy klucza z ustawieniem</param>
        void DeleteByPartialKey(string partialKey);

        /// <summary>
        /// Dodaje do grupy ustawienia
        /// </summary>
        /// <typeparam name="T">Typ obiektu do zwrócenia</typeparam>
        /// <param name="partialKey">Fragment nazwy klucza z ustawieniem</param>
        /// <param name="elements">Lista ustawień do dodania</param>
        void AddByPartialKey<T>(string partialKey, List<T> elements);

        /// <summary>
        /// Metoda do ustawienia wartości określającej z jakiego źródła klienta wyszukiwać podczas wypełniania 
        /// pozycji menu frame poprzez wpisywanie na ekranie głównym gadżetu.
        /// </summary>
        /// <param name="value">Wartość przepełnionego pola.</param>
        int AssignmentSourceDefault { get; set; }

        /// <summary>
        /// Metoda do ustawienia wartości określającej ze źródła wyszukiwać zasobów podczas wypełniania
        /// pozycji menu frame poprzez wpisywanie na ekranie głównym gadżetu.
        /// </summary>
        /// <param name="value">Wartość przepełnionego pola.</param>
        int ResourceSourceDefault { get; set; }

        /// <summary>
        /// Metoda do ustawienia (na true/false) informacji czy dane wideo tutoriala ma się pokazać przy uzyciu kontrolki player.
        /// Metoda jest wywoływana w UserControlVideoTutorialPlyaer (Garrotro.Fwk.UserControls) po naciśnięciu odpowiedneigo checkboksa.
        /// </summary>
        /// <param name="value">nazwa video</param>
        /// <param name="value">true/false dla niepokazywania lub nie kontrolki player dla danego wideo</param>
        void SetShowVideoParameter(string videoName, bool show);

        /// <summary>
        /// Metoda do odczytu informacji czy dane wideo tutoriala ma się pokazać przy uzyciu kontrolki player.
        /// Metoda jest wywoływana w UserControlVideoTutorialPlyaer (Garrotro.Fwk.UserControls).
        /// </summary>
        /// <param name="value">nazwa video</param>
        /// <param name="value">Zwraca true/false dla niepokazywania lub nie kontrolki player dla danego wideo</param>
        bool GetShowVideoParameter(string videoName);
    }
}
