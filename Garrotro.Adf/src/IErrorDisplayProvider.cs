/*
 * Declares one method that receives an exception to show.
 */
using System;

namespace Garrotro.Adf
{
  public interface IErrorDisplayProvider
  {
    void ShowError(Exception ex);
  }
}
