/*
 * Declares a single contract for reporting an exception to be logged.
 */
namespace Garrotro.Adf.UI.WPF
{
    using Garrotro.Adf.Services;
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public interface IErrorLogger
    {
        void LogError(Exception ex);
    }
}
