namespace Garrotro.ProjectMate.Booking.UI.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garrotro.ProjectMate.Booking.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AgreeToDeleteWorkEntries {
            get {
                return ResourceManager.GetString("AgreeToDeleteWorkEntries", resourceCulture);
            }
        }
        
        internal static string FBC_Fact {
            get {
                return ResourceManager.GetString("FBC_Fact", resourceCulture);
            }
        }
        
        internal static string FBC_Plan {
            get {
                return ResourceManager.GetString("FBC_Plan", resourceCulture);
            }
        }
        
        internal static string FBC_PlanU {
            get {
                return ResourceManager.GetString("FBC_PlanU", resourceCulture);
            }
        }
    }
}
