/*
 * Reads a country-specific attribute name from the configured XML file. The country code comes
 * from a stored procedure. Both are loaded on first use and kept in static fields. A failed load
 * is shown as an error and leaves the field null, so the next call tries again.
 */
using System;
using System.Data;
using System.Linq;
using Garrotro.Adf.Data;
using Garrotro.Adf.Properties;
using System.Xml;

namespace Garrotro.Adf.UI
{
  public static class CountryAttribute
  {
    private static string _country;
    private static XmlNode _attributes;

    private static string GetCountry()
    {
      try
      {
        // The stored procedure takes no parameters; its first value is turned into text and
        // trimmed.
        AdfCommand cmd = new AdfCommand("adfCountryCurrency", null)
        {
          CommandType = CommandType.StoredProcedure
        };
        AdfConnection con = App.Session.CreateConnection();
        cmd.Connection = con;
        con.Open();
        return cmd.ExecuteScalar().ToString().Trim();

      }
      catch (Exception ex)
      {
        App.ShowError(ex);
      }
      return null;
    }

    private static XmlNode GetAttributes()
    {
      try
      {
        var res = Resolver.GetXmlDocument(
          Resolver.ResolveUri(App.Arguments["config"], ".\\CountryAttributes.xml"));
        if (res.DocumentElement != null)
        {
          XmlElement doc = res.DocumentElement;
          return Common.FindUINode(doc, "Attributes");
        }
      }
      catch (Exception ex)
      {
        App.ShowError(ex);
      }
      return null;
    }

    public static string SearchCountryAttribute(string dbAttribute)
    {
      if(_attributes == null)
          _attributes = GetAttributes();
      if(_country == null)
        _country = GetCountry();
      if (_attributes != null)
      {
        // First finds the entry whose "name" matches dbAttribute. Then it takes the first child
        // whose "country" equals the cached country and returns that child's "attribute" value. If
        // either step finds nothing, the result is null.
        foreach (XmlNode subNode in _attributes.Cast<XmlLinkedNode>())
        {
          if (
            subNode.Attributes != null && subNode.Attributes.Count > 0 
            && subNode.Attributes["name"].Value == dbAttribute)
          {
            foreach (
              var countryMatch in subNode.Cast<XmlNode>()
              .Where(cm =>
                cm.Attributes != null && cm.Attributes.Count > 0 &&
               _country != null && cm.Attributes["country"].Value == _country)
              )
            {
              return countryMatch.Attributes["attribute"].Value;
            }
          }
        }
      }
      return null;
    }
    
  }
}
