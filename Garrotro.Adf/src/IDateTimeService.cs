/*
 * Exposes Today and Now as DateTime properties behind an interface.
 */
using System;

namespace Garrotro.Adf
{
  public interface IDateTimeService {
    DateTime Today { get; }
    DateTime Now { get; }
  }
}
