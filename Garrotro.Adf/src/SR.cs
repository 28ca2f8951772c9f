/*
 * Turns a resource key into its localized string: a leading "#" is dropped, so "#Sync_Failed" and
 * "Sync_Failed" find the same entry.
 */
using System;
using System.Resources;

using Garrotro.Adf.Properties;

namespace Garrotro.Adf
{
  internal sealed class SR
  {
    public static string GetString(string name)
    {
      if(name.StartsWith("#"))
      {
        name = name.Substring(1);
      }

      return Resources.ResourceManager.GetString(name);
    }
  }
}
