/*
 * A tree view whose state images are themed check box glyphs: unchecked at index 0, checked at 1
 * and mixed at 2. Clicking a node's state image toggles it. Checked becomes unchecked, and
 * unchecked or mixed becomes checked. The toggle raises the cancelable BeforeCheck first and
 * AfterCheck after. The check state lives in StateImageIndex rather than in the Checked property.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Garrotro.Adf.UI
{
  public class TreeViewEx : TreeView
  {
    public TreeViewEx()
    {
      this.StateImageList = CreateImageList();
    }

    private ImageList CreateImageList()
    {
      ImageList res = new ImageList();

      using (Graphics g = this.CreateGraphics())
      {
        VisualStyleRenderer renderer = new VisualStyleRenderer(VisualStyleElement.Button.CheckBox.UncheckedNormal);

        Size sz = renderer.GetPartSize(g, ThemeSizeType.Draw);

        res.ColorDepth = ColorDepth.Depth32Bit;
        res.ImageSize = new Size(16, 16);
        res.TransparentColor = Color.Transparent;

        // A 48x16 strip holds three 16x16 frames side by side, in the index order the click
        // handler relies on.
        Bitmap bmp = new Bitmap(48, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

        using (Graphics g2 = Graphics.FromImage(bmp))
        {
          g2.FillRectangle(Brushes.Transparent, 0, 0, bmp.Width, bmp.Height);

          renderer.DrawBackground(g2, new Rectangle(0, 0, 16, 16));

          renderer = new VisualStyleRenderer(VisualStyleElement.Button.CheckBox.CheckedNormal);

          renderer.DrawBackground(g2, new Rectangle(16, 0, 16, 16));

          renderer = new VisualStyleRenderer(VisualStyleElement.Button.CheckBox.MixedNormal);

          renderer.DrawBackground(g2, new Rectangle(32, 0, 16, 16));
        }

        // AddStrip cuts the bitmap into ImageSize-wide pieces, giving 48 / 16 = 3 images.
        res.Images.AddStrip(bmp);
      }

      return res;
    }


    protected override void OnMouseDown(MouseEventArgs e)
    {
      TreeViewHitTestInfo info = this.HitTest(e.X, e.Y);

      TreeNode node = info.Node;

      if (node != null && info.Location == TreeViewHitTestLocations.StateImage)
      {
        TreeViewCancelEventArgs cancelArgs = new TreeViewCancelEventArgs(node, false, TreeViewAction.ByMouse);

        // Cancelling in BeforeCheck leaves the index unchanged and suppresses AfterCheck.
        this.OnBeforeCheck(cancelArgs);

        if (!cancelArgs.Cancel)
        {
          // Any other index, such as -1, is left unchanged, but AfterCheck is still raised.
          switch (node.StateImageIndex)
          {
            case 1:
              node.StateImageIndex = 0;

              break;

            case 0: case 2:
              node.StateImageIndex = 1;

              break;
          }

          this.OnAfterCheck(new TreeViewEventArgs(node, TreeViewAction.ByMouse));
        }
      }

      // The base handler runs for every click, so normal selection handling continues.
      base.OnMouseDown(e);
    }
  }
}
