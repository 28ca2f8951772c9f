using System.ComponentModel;

namespace Garrotro.Adf
{
    using System.Windows.Forms;

    /// <summary>
    /// A user interface command bound to menu items, toolbar buttons and shortcut keys;
    /// PropertyChanged lets bound controls refresh themselves.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Identyfikator polecenia
        /// </summary>
        CommandID CommandID { get; }

        /// <summary>
        /// Określa, czy operacja związana z poleceniem może być wykonana.
        /// Wartość <code>true</code> uprawnia użytkownika interfejsu 
        /// do wywołania polecenia.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Określa, czy przypisane polecenie widoczne jest na elemencie menu.
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Wykonuje polecenie
        /// </summary>
        /// <returns><code>true</code> jeżeli operacja żądana w poleceniu została wykonana.</returns>
        bool Execute();

        /// <summary>
        /// Pobiera grupę poleceń
        /// </summary>
        CommandVerb Verb { get; }

        /// <summary>
        /// Pobiera/ustawia flagę oznaczającą, czy polecenie może być wykonane jeżeli spełniony jest co najmniej jeden warunek.
        /// </summary>
        bool AllowMultipleConditions { get; set; }

        /// <summary>
        /// Pobiera/ustawia flagę oznaczającą tworzony jest nowy pasek narzędzi
        /// </summary>
        bool BeginGroup { get; set; }

        /// <summary>
        /// Niestandardowy (definiowany przez wywołującego klienta) podpis w elemencie,
        /// który wywołuje polecenie.
        /// </summary>
        string CustomToolTip { get; }

        /// <summary>
        /// Polecenie które powinno zostać wykonane jako następne. Polecenia
        /// rozbudowane sa w acykliczny graf o korzeniu w polceniu źródłowym.
        /// Wykonanie <see cref="Execute()"/> na poleceniu bieżącym spowoduje wykonanie kolejnego polecenia.
        /// </summary>
        ICommand ChainCommand { get; set; }

        /// <summary>
        /// Tekst specjalny.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Flaga określająca czy komenda ma być zawszeaktywna (niezależnie od uprawnień użytkownika).
        /// </summary>
        bool AlwaysEnabled { get; set; }

        /// <summary>
        /// Alterantywny text (review oraz pokazywany w menu, gdy brak definicji w manager-list)
        /// </summary>
        string AlternateText { get; set; }
        
        /// <summary>
        /// Skrót klawiszowy dla komendy
        /// </summary>
        Keys Shortcut { get; set; }

        /// <summary>
        /// Flaga okreslająca czy ma zostać wywolana ustawiona komenda Create.
        /// </summary>
        bool IsDefaultCreateDocumentCommand { get; }

        /// <summary>
        /// Checked state for toggle items in menus and toolbars.
        /// </summary>
        bool Checked { get; set; }

        /// <summary>
        /// Free-form data attached by the caller.
        /// </summary>
        object Tag { get; set; }

        string Name { get; set; }

        /// <summary>
        /// Returns a separate command instance so it can be attached elsewhere without sharing
        /// state with the source.
        /// </summary>
        ICommand Clone();
        event PropertyChangedEventHandler PropertyChanged;
    }
}
