/*
 * When visual styles are on, the control paints itself opaque and double-buffered over its
 * parent's background. While its window handle exists it also holds a ChildPainter and offers it
 * each window message before normal processing. The painter is created after the handle is created
 * and disposed before the handle is destroyed.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
  public class ThemedUserControl : UserControl
  {
    private ChildPainter painter;

    public ThemedUserControl()
    {
      // Opaque stops the system erasing the background, so OnPaint must fill it itself.
      if (Application.RenderWithVisualStyles)
      {
        SetStyle(
          ControlStyles.UserPaint 
          | ControlStyles.Opaque
          | ControlStyles.ResizeRedraw 
          | ControlStyles.AllPaintingInWmPaint 
          | ControlStyles.DoubleBuffer, true);
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      if (Application.RenderWithVisualStyles)
      {
        ControlPaint.DrawParentBackground(e.Graphics, this, e.ClipRectangle);
      }

      base.OnPaint(e);
    }


    /// <summary>
    /// Handles the OnHandleCreated event.
    /// </summary>
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);

      if (Application.RenderWithVisualStyles)
      {
        painter = new ChildPainter();
      }
    }

    /// <summary>
    /// Handles the OnHandleDestroyed event.
    /// </summary>
    protected override void OnHandleDestroyed(EventArgs e)
    {
      // The painter is null when visual styles were off at handle creation.
      if (painter != null)
      {
        painter.Dispose();
        painter = null;
      }

      base.OnHandleDestroyed(e);
    }

    protected override void WndProc(ref Message m)
    {
      // A true result means the painter handled the message, so the base WndProc is skipped.
      if (painter != null && painter.PaintChildren(ref m))
      {
        return;
      }

      base.WndProc(ref m);
    }
  }
}
