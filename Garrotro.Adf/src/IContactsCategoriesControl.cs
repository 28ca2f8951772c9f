/*
 * Exposes one Changed event that uses the standard EventHandler signature.
 */
using System;

namespace Garrotro.Adf {
  public interface IContactsCategoriesControl {
    event EventHandler Changed;
  }
}
