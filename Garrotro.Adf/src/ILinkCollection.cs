/*
 * Exposes indexed access and a count over an enumerable set of links.
 */
using System.Collections.Generic;

namespace Garrotro.Adf
{
  public interface ILinkCollection:IEnumerable<ILink>
  {
    ILink this[int index] { get; }

    int Count { get; }
  }
}
