/*
 * Declares one factory method that builds an accelerator; launchSetup defaults to false.
 */
namespace Garrotro.Adf {
  public interface IAcceleratorFactory {
    IAccelerator CreateAccelerator(string name, string category, string searchUrl, CommandID commandId,
                                   bool launchSetup = false);
  }
}
