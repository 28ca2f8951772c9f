/*
 * A value type holding four integer edge widths (left, top, right, bottom). It exposes combined
 * horizontal and vertical extents and compares by value on all four fields. The designer uses
 * ThicknessConverter to convert it.
 */
using System.ComponentModel;
using System.Drawing;

namespace Garrotro.Adf.UI
{
  [TypeConverter(typeof(ThicknessConverter))]
  public struct Thickness
  {
    private int left;
    private int top;
    private int rigth;
    private int bottom;

    public Thickness(int all)
    {
      left = top = rigth = bottom = all;
    }

    public Thickness(int left, int top, int right, int bottom)
    {
      this.left = left;
      this.top = top;
      rigth = right;
      this.bottom = bottom;
    }

    /// <summary>
    /// The double overloads cast to int, which truncates toward zero: 2.9 becomes 2 and -1.5
    /// becomes -1.
    /// </summary>
    public Thickness(double all) : this((int)all)
    {
    }

    public Thickness(double left, double top, double right, double bottom)
      : this((int)left, (int)top, (int)right, (int)bottom)
    {
    }

    /// <summary>
    /// Derived, read-only values are hidden from the property grid.
    /// </summary>
    [Browsable(false)]
    public int Width
    {
      // For example, left 3 and right 5 give a Width of 8.
      get { return left + rigth; }
    }

    [Browsable(false)]
    public int Height
    {
      get { return top + bottom; }
    }

    [Browsable(false)]
    public Size Size
    {
      get { return new Size(Width, Height); }
    }

    public int Left
    {
      get { return left; }
      set { left = value; }
    }

    public int Top
    {
      get { return top; }
      set { top = value; }
    }

    public int Right
    {
      get { return rigth; }
      set { rigth = value; }
    }

    public int Bottom
    {
      get { return bottom; }
      set { bottom = value; }
    }

    public override bool Equals(object obj)
    {
      return (obj is Thickness) && (this == (Thickness)obj);
    }

    public override int GetHashCode()
    {
      // XOR of all four fields, so equal thicknesses always hash alike. Values that are only
      // permuted, such as (1,2,3,4) and (2,1,3,4), also collide.
      return left.GetHashCode() ^ rigth.GetHashCode() ^ top.GetHashCode() ^ bottom.GetHashCode();
    }

    public static bool operator ==(Thickness v1, Thickness v2)
    {
      return v1.left == v2.left && v1.top == v2.top && v1.rigth == v2.rigth && v1.bottom == v2.bottom;
    }

    public static bool operator !=(Thickness v1, Thickness v2)
    {
      // This is the exact negation of ==.
      return v1.left != v2.left || v1.top != v2.top || v1.rigth != v2.rigth || v1.bottom != v2.bottom;
    }
  }
}
