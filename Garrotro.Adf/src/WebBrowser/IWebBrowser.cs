/*
 * Pairs a browser-type enum, whose zero default is IE, with a link-opening contract.
 */
namespace Garrotro.Adf.WebBrowser
{
    using Garrotro.Adf.Services;

    public enum BrowserType
    {
        Default = 1,
        IE = 0
    }

    public interface IWebBrowser
    {
        void OpenLink(string url);
    }
}
