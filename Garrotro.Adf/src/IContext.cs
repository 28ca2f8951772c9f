using System;
using System.Collections;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
    using Data;

    /// <summary>
    /// Describes the state in which a command runs: the selected item, the owning window and
    /// default values; it is disposable, so callers must release it.
    /// </summary>
    public interface IContext : IDisposable
    {
        IDataItem SelectedItem { get; }

        /// <summary>
        /// Pobiera okno, które przesłało polecenie.
        /// </summary>
        IFrameWindow Owner { get; }

        bool RecreatingWindow { get; }

        /// <summary>
        /// Słownik domyślnych wartości do wykorzystania podczas sygnalizacji wykonania komendy
        /// </summary>
        IDictionary PresentationDefaults { get; }

        /// <summary>
        /// Słownik przechowujący dowolne dodatkowe obiekty. Dla właściwości <see cref="IContext.PresentationDefaults"/>
        /// wyłączony jest dostęp prze IUserRightsProvider.
        /// </summary>
        IDictionary DefaultValues { get; }

        ICommand Command { get; }

#if WPF
        /// <summary>
        /// Returns null when the key is absent or the value cannot be read as T.
        /// </summary>
        T? GetPresentationDefaultValueSimpleType<T>(string key) where T : struct;
#endif
    }
}
