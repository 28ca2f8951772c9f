/*
 * Declares the contracts for services used by dialogs and view models: saving and loading
 * per-view-model state values, loading and saving a modal dialog's layout, asking questions and
 * showing messages, sleeping the thread, and creating one-shot timers.
 */
namespace Garrotro.Adf.Services
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public interface IDialogStatePersistenceService
    {
        /// <summary>
        /// State is keyed by a view-model type plus a property name, given either as a type
        /// argument or as a Type; the struct constraint keeps value types apart from the string
        /// overloads, whose default is null.
        /// </summary>
        TProperty LoadStateValue<TContainingViewModel, TProperty>(string propertyName, TProperty defaultValue) where TProperty: struct;
        void SaveStateValue<TContainingViewModel>(string propertyName, object value);
        string LoadStateValue<TContainingViewModel>(string propertyName, string defaultValue = null);
        TProperty LoadStateValue<TProperty>(Type containingViewModelType, string propertyName, TProperty defaultValue) where TProperty: struct;
        string LoadStateValue(Type containingViewModelType, string propertyName, string defaultValue = null);
        void SaveStateValue(Type containingViewModelType, string propertyName, object value);
    }

    public interface IFormLayoutService
    {
        void LoadLayout(Garrotro.Adf.UI.ModalDialog dialog);
        void SaveLayout(Garrotro.Adf.UI.ModalDialog dialog);
    }

    public interface IMessageBoxService
    {
        bool AskQuestion(string questionText);
        bool AskQuestion(string questionText, string caption);
        bool AskQuestion(string questionText, string caption, MessageBoxDefaultButton defaultButton);
        string GetExceptionMessage(Exception ex);
        void ShowCustomError(string text, Exception ex);
        void ShowError(string text, Exception ex);
        void ShowMessage(string text);
    }

    public interface IThreadSleepService
    {
        void Sleep(TimeSpan period);
    }

    public interface ITimerFactory
    {
        /// <summary>
        /// The default argument is an empty nullable, so leaving out interval passes null.
        /// </summary>
        Garrotro.Adf.ITimerAdapter CreateSingleRunTimer(TimeSpan? interval = new TimeSpan?());
    }
}
