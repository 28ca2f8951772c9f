/*
 * Declares a lookup that tells whether a command with a given name exists.
 */
namespace Garrotro.Adf
{
  public interface IApplicationCommandCollection
  {
    bool HasCommand(string commandName);
  }
}
