namespace CommunicationComponents.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CommunicationComponents.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to This function is currently not available..
        /// </summary>
        public static string cl_MessageBox_CurrentlyNotAvailable {
            get {
                return ResourceManager.GetString("cl_MessageBox_CurrentlyNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The contact page could not be opened. Please check the connection to the Internet..
        /// </summary>
        public static string ContactFormNavigateErrorMessage {
            get {
                return ResourceManager.GetString("ContactFormNavigateErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact.
        /// </summary>
        public static string ContactFormNavigateErrorMessageTitle {
            get {
                return ResourceManager.GetString("ContactFormNavigateErrorMessageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contact.
        /// </summary>
        public static string ContactFormTitle {
            get {
                return ResourceManager.GetString("ContactFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information.
        /// </summary>
        public static string InformationTitle {
            get {
                return ResourceManager.GetString("InformationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license has been saved..
        /// </summary>
        public static string LicenseDelivered {
            get {
                return ResourceManager.GetString("LicenseDelivered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No license was delivered..
        /// </summary>
        public static string LicenseDeliveredEmpty {
            get {
                return ResourceManager.GetString("LicenseDeliveredEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate nodelocked license.
        /// </summary>
        public static string LicenseMode_ActivateNodelockedTitle {
            get {
                return ResourceManager.GetString("LicenseMode_ActivateNodelockedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate trial license.
        /// </summary>
        public static string LicenseMode_ActivateTrialTitle {
            get {
                return ResourceManager.GetString("LicenseMode_ActivateTrialTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Host ID.
        /// </summary>
        public static string LicenseMode_HostidButton {
            get {
                return ResourceManager.GetString("LicenseMode_HostidButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register for trial license.
        /// </summary>
        public static string LicenseMode_RegisterTrial {
            get {
                return ResourceManager.GetString("LicenseMode_RegisterTrial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The new license mode takes effect when the program is started again..
        /// </summary>
        public static string LicenseMode_RestartMessage {
            get {
                return ResourceManager.GetString("LicenseMode_RestartMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License mode.
        /// </summary>
        public static string LicenseMode_Title {
            get {
                return ResourceManager.GetString("LicenseMode_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The page could not be opened: .
        /// </summary>
        public static string NavigationProblem {
            get {
                return ResourceManager.GetString("NavigationProblem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Updates.
        /// </summary>
        public static string UpdatesFormTitle {
            get {
                return ResourceManager.GetString("UpdatesFormTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to YES.
        /// </summary>
        public static string YES {
            get {
                return ResourceManager.GetString("YES", resourceCulture);
            }
        }
    }
}
