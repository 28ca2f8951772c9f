/*
 * A professional tool strip renderer with square edges. It draws vertical separators as a resource
 * image centred in the item and leaves horizontal ones to the base renderer.
 */
using System.Windows.Forms;
using Garrotro.Adf.Properties;

namespace Garrotro.Adf.UI
{
  public class ToolStripRenderer : ToolStripProfessionalRenderer
  {
    public ToolStripRenderer() 
    {
      this. RoundedEdges = false;
    }

    protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
    {
      if (e.Vertical)
      {
        // The image is centred and shifted 1 px down. For an item of 6x25 and an image of 2x21 it
        // lands at (2, 3), and integer division rounds odd leftovers down.
        System.Drawing.Image img = Resources.ToolBarSeparator;

        // draw image
        e.Graphics.DrawImageUnscaled(
          img,
          (e.Item.Width - img.Width) / 2,
          (e.Item.Height - img.Height) / 2 + 1
          );
      }
      else
      {
        base.OnRenderSeparator(e);
      }
    }

  } // ToolStripRenderer


} // Garrotro.Adf.UI
