/*
 * Supplies the designer drop-down of row keys for a property. It finds the first GridLayoutManager
 * among the root component's container components that can extend the edited instance, then lists
 * that manager's row keys. The list is marked exclusive, so it is offered as a closed set of
 * choices.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Garrotro.Adf.UI {
    public class RowKeyConverter : StringConverter {
        public RowKeyConverter() { }

        public override StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext context
            ) {
            // With no context or edited instance there is nothing to look up, so an empty list is
            // returned rather than null.
            if(context == null || context.Instance == null)
                //Must return something
                return new StandardValuesCollection(new object[0]);
            object instance = context.Instance;
            IDesignerHost host = (IDesignerHost)context.GetService(
                typeof(IDesignerHost));
            GridLayoutManager layoutManager = null;
            if(host != null && host.RootComponent != null) {
                ISite site = host.RootComponent.Site;
                if(site != null && site.Container != null) {
                    foreach(IComponent c in site.Container.Components)
                        if(typeof(GridLayoutManager).IsAssignableFrom(c.GetType())) {
                            GridLayoutManager ca = (GridLayoutManager)(object)c;
                            // The first manager whose CanExtend accepts the instance is used, and
                            // any later managers in the container are not consulted.
                            if(ca.CanExtend(instance)) {
                                layoutManager = ca;
                                break;
                            }
                        }
                }
            }
            if(layoutManager != null) {
                //Use row keys from the GridLayoutManager that extends the instance
                StringCollection items = new StringCollection();
                // An empty entry comes first so the key can be cleared, and rows with empty keys
                // are skipped. For example, rows keyed "Header", "" and "Body" give the list "",
                // "Header", "Body".
                items.Add(string.Empty);
                foreach(RowDefinition md in layoutManager.RowDefinitions)
                    if(md.Key.Length > 0)
                        items.Add(md.Key);
                return new StandardValuesCollection(items);
            }
            //Must return something
            return new StandardValuesCollection(new object[0]);
        }

        /// <summary>
        /// Returning true makes the drop-down a closed list of the keys gathered above.
        /// </summary>
        public override bool GetStandardValuesExclusive(
            ITypeDescriptorContext context
            ) {
            return true;
        }

        public override bool GetStandardValuesSupported(
            ITypeDescriptorContext context) {
            return true;
        }
    }
}
