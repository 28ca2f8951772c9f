/*
 * Declares a link collection, explicit navigation and a Navigate event.
 */
namespace Garrotro.Adf
{
  public interface ILinkManager
  {
    ILinkCollection Links { get; }

    void NavigateTo(ILink link, bool openInNewWindow);

    event Garrotro.Adf.UI.NavigateEventHandler Navigate;
  }

}
