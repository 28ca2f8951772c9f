/*
 * Contract for navigators that are built from XML state and write their layout back to XML.
 */
namespace Garrotro.Adf.UI {
    using System;

    public interface INavigator {
        void Initialize(LinkManager linkManager, System.Xml.XmlReader reader, Garrotro.Adf.Predicate predicate, bool restore);
        void SaveLayout(System.Xml.XmlWriter writer);
        Garrotro.Adf.CommandBars.MenuItem[] MenuItems { get; }
    }
}
