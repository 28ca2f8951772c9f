/*
 * Describes a list entry with a WPF image, text, an ID and a short class.
 */
namespace Garrotro.Adf {
  using System.Windows.Media;

  public interface IListTextBoxItem {
    ImageSource Image { get; }

    string Text { get; }

    bool HasImage { get; }

    int ID { get; }

    short Class { get; }
  }
}
