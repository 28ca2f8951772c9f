using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml;

namespace Garrotro.Adf.StartupMaster.Config.Pages.CompanyDetails
{
    /// <summary>
    /// The "hello dictionary" choices: one flag per radio button of HelloDictionaryPage, keyed by its name
    /// ("fr" + MasterInfo/HelloDictionary child + "MasterInfo").
    /// </summary>
    public static class ManageDictionaries
    {
        public static Dictionary<string, bool> DictionaryEnabledKeys = new Dictionary<string, bool>();
        public static Dictionary<string, bool> DictionaryPrevEnabledKeys = new Dictionary<string, bool>();

        public static void Initialize(XmlNodeList helloDictionaryNodes)
        {
            DictionaryEnabledKeys.Clear();
            DictionaryPrevEnabledKeys.Clear();
            if (helloDictionaryNodes == null)
                return;
            foreach (XmlNode node in helloDictionaryNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                string key = "fr" + node.Name + "MasterInfo";
                DictionaryEnabledKeys[key] = node.InnerText.Trim() == "1";
                DictionaryPrevEnabledKeys[key] = DictionaryEnabledKeys[key];
            }
        }

        public static void SetStatusValue(RadioButton radioButton, bool status)
        {
            bool previous;
            DictionaryEnabledKeys.TryGetValue(radioButton.Name, out previous);
            DictionaryPrevEnabledKeys[radioButton.Name] = previous;
            DictionaryEnabledKeys[radioButton.Name] = status;
        }
    }
}
