namespace Garrotro.Adf.UI.WPF.Properties {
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
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Garrotro.Adf.UI.WPF.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Отчет об ошибке ProjectMate: {0}, {1}.
        /// </summary>
        internal static string ErrorEmailSubjectWithCompany {
            get {
                return ResourceManager.GetString("ErrorEmailSubjectWithCompany", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Отчет об ошибке ProjectMate: {0}.
        /// </summary>
        internal static string ErrorEmailSubjectWithoutCompany {
            get {
                return ResourceManager.GetString("ErrorEmailSubjectWithoutCompany", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Загрузка....
        /// </summary>
        internal static string LoadingCaption {
            get {
                return ResourceManager.GetString("LoadingCaption", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectMate {0}.
        /// </summary>
        internal static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to © Garrotro Business Technologies, {0}.
        /// </summary>
        internal static string SplashFooter {
            get {
                return ResourceManager.GetString("SplashFooter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Запуск приложения.
        /// </summary>
        internal static string SplashInfo {
            get {
                return ResourceManager.GetString("SplashInfo", resourceCulture);
            }
        }
    }
}
