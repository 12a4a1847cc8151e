namespace CommunicationComponents.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommunicationComponents.Resources.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CultureInfo.
        /// </summary>
        public static string CultureInfo {
            get {
                return ResourceManager.GetString("CultureInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HostID.
        /// </summary>
        public static string HostID {
            get {
                return ResourceManager.GetString("HostID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HostIDType.
        /// </summary>
        public static string HostIDType {
            get {
                return ResourceManager.GetString("HostIDType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LicenseString.
        /// </summary>
        public static string LicenseString {
            get {
                return ResourceManager.GetString("LicenseString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Window: .
        /// </summary>
        public static string LLogWindow {
            get {
                return ResourceManager.GetString("LLogWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LogGZInfo.
        /// </summary>
        public static string LogGZInfo {
            get {
                return ResourceManager.GetString("LogGZInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LogGZInfoArray.
        /// </summary>
        public static string LogGZInfoArray {
            get {
                return ResourceManager.GetString("LogGZInfoArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LogInfo.
        /// </summary>
        public static string LogInfo {
            get {
                return ResourceManager.GetString("LogInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LogInfoArray.
        /// </summary>
        public static string LogInfoArray {
            get {
                return ResourceManager.GetString("LogInfoArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OrderID.
        /// </summary>
        public static string OrderID {
            get {
                return ResourceManager.GetString("OrderID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAX_GZ_Pack.
        /// </summary>
        public static string SAX_GZ_Pack {
            get {
                return ResourceManager.GetString("SAX_GZ_Pack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SAX_Pack.
        /// </summary>
        public static string SAX_Pack {
            get {
                return ResourceManager.GetString("SAX_Pack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ServerHostID.
        /// </summary>
        public static string ServerHostID {
            get {
                return ResourceManager.GetString("ServerHostID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SNIPPET.
        /// </summary>
        public static string SNIPPET {
            get {
                return ResourceManager.GetString("SNIPPET", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UpdatesStatus.
        /// </summary>
        public static string UpdatesStatus {
            get {
                return ResourceManager.GetString("UpdatesStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VerInfo.
        /// </summary>
        public static string VerInfo {
            get {
                return ResourceManager.GetString("VerInfo", resourceCulture);
            }
        }
    }
}
