/*
 * Describes a navigable link with text, a URI, large and small images, help details, a parent,
 * child links and a settable chained link.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Garrotro.Adf
{
  using System;

  public interface ILink
  {
    void Navigate();

    void Navigate(bool openInNewWindow);

    string Text { get; }

    #region Puakac

    Uri Uri { get; }

    Image LargeImage { get; }

    Image SmallImage { get; }


    #endregion

    ILinkCollection Links { get; }

    int Index { get; set; }

    /// <summary>
    /// OriginalUri is a plain string kept alongside the typed Uri property.
    /// </summary>
    string OriginalUri { get; }
    ILink ChainLink { get; set; }

    List<HelpDetails> HelpDetailsList { get; }

    string HelpPath { get; }

    ILink Parent {get;}

    string Tag { get; }

    string Condition { get; }

  }
}
