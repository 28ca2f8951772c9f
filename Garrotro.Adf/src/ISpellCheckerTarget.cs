/*
 * Exposes editable text and its read-only Windows Forms data format.
 */
namespace Garrotro.Adf
{
  public interface ISpellCheckerTarget
  {
    string TextData { get; set; }

    System.Windows.Forms.TextDataFormat TextDataFormat { get; }
  }
}
