namespace Platform.Assets.Resources {
    /// <summary>
    ///   A strongly-typed resource class for the strings of Labels.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Labels {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Labels() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Platform.Assets.Resources.Labels", typeof(Labels).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string AddComment_EmptyComment {
            get { return ResourceManager.GetString("AddComment_EmptyComment", Culture); }
        }
        
        public static string AddComments_DialogTitle {
            get { return ResourceManager.GetString("AddComments_DialogTitle", Culture); }
        }
        
        public static string AddDocument_AddingTaskName {
            get { return ResourceManager.GetString("AddDocument_AddingTaskName", Culture); }
        }
        
        public static string AddDocument_AddingUniqueTaskName {
            get { return ResourceManager.GetString("AddDocument_AddingUniqueTaskName", Culture); }
        }
        
        public static string AddDocument_DialogTitle {
            get { return ResourceManager.GetString("AddDocument_DialogTitle", Culture); }
        }
        
        public static string AddImgAttachments_DialogTitle {
            get { return ResourceManager.GetString("AddImgAttachments_DialogTitle", Culture); }
        }
        
        public static string Common_ErrorWindowTitle {
            get { return ResourceManager.GetString("Common_ErrorWindowTitle", Culture); }
        }
        
        public static string Common_UnknownError {
            get { return ResourceManager.GetString("Common_UnknownError", Culture); }
        }
        
        public static string Common_WarningWindowTitle {
            get { return ResourceManager.GetString("Common_WarningWindowTitle", Culture); }
        }
        
        public static string Common_WrongFile {
            get { return ResourceManager.GetString("Common_WrongFile", Culture); }
        }
        
        public static string ConnectionFail {
            get { return ResourceManager.GetString("ConnectionFail", Culture); }
        }
        
        public static string Filter_AllFiles {
            get { return ResourceManager.GetString("Filter_AllFiles", Culture); }
        }
        
        public static string Filter_DocumentFiles {
            get { return ResourceManager.GetString("Filter_DocumentFiles", Culture); }
        }
        
        public static string Filter_ImageFiles {
            get { return ResourceManager.GetString("Filter_ImageFiles", Culture); }
        }
        
        public static string Filter_MediaFiles {
            get { return ResourceManager.GetString("Filter_MediaFiles", Culture); }
        }
        
        public static string Info_InternetConnectivity {
            get { return ResourceManager.GetString("Info_InternetConnectivity", Culture); }
        }
        
        public static string Info_NotLoggedIn {
            get { return ResourceManager.GetString("Info_NotLoggedIn", Culture); }
        }
        
        public static string InvalidLoginCaption {
            get { return ResourceManager.GetString("InvalidLoginCaption", Culture); }
        }
        
        public static string InvalidLoginMessage {
            get { return ResourceManager.GetString("InvalidLoginMessage", Culture); }
        }
        
        public static string MessageBox_CouldnotReadFile {
            get { return ResourceManager.GetString("MessageBox_CouldnotReadFile", Culture); }
        }
        
        public static string MessageBox_FileNotFoundCapion {
            get { return ResourceManager.GetString("MessageBox_FileNotFoundCapion", Culture); }
        }
        
        public static string OpenFromPlatform_WrongCalculatorDocument {
            get { return ResourceManager.GetString("OpenFromPlatform_WrongCalculatorDocument", Culture); }
        }
        
        public static string PlatformBrowserVM_LastMonth {
            get { return ResourceManager.GetString("PlatformBrowserVM_LastMonth", Culture); }
        }
        
        public static string PlatformBrowserVM_LastWeek {
            get { return ResourceManager.GetString("PlatformBrowserVM_LastWeek", Culture); }
        }
        
        public static string PlatformBrowserVM_LastYear {
            get { return ResourceManager.GetString("PlatformBrowserVM_LastYear", Culture); }
        }
        
        public static string PlatformBrowserVM_SelectAuthor {
            get { return ResourceManager.GetString("PlatformBrowserVM_SelectAuthor", Culture); }
        }
        
        public static string PlatformBrowserVM_SelectOwner {
            get { return ResourceManager.GetString("PlatformBrowserVM_SelectOwner", Culture); }
        }
        
        public static string PlatformBrowserVM_SelectProject {
            get { return ResourceManager.GetString("PlatformBrowserVM_SelectProject", Culture); }
        }
        
        public static string PlatformBrowserVM_SelectTimeRange {
            get { return ResourceManager.GetString("PlatformBrowserVM_SelectTimeRange", Culture); }
        }
        
        public static string PlatformBrowser_UnableToSaveFile {
            get { return ResourceManager.GetString("PlatformBrowser_UnableToSaveFile", Culture); }
        }
        
        public static string RemoveAttachDialog_AreYouSure {
            get { return ResourceManager.GetString("RemoveAttachDialog_AreYouSure", Culture); }
        }
        
        public static string RemoveAttachDialog_RemoveDocument {
            get { return ResourceManager.GetString("RemoveAttachDialog_RemoveDocument", Culture); }
        }
        
        public static string RemoveDocDialog_AreYouSure {
            get { return ResourceManager.GetString("RemoveDocDialog_AreYouSure", Culture); }
        }
        
        public static string RemoveDocDialog_FailedToRemove {
            get { return ResourceManager.GetString("RemoveDocDialog_FailedToRemove", Culture); }
        }
        
        public static string RemoveDocDialog_RemoveDocInfo {
            get { return ResourceManager.GetString("RemoveDocDialog_RemoveDocInfo", Culture); }
        }
        
        public static string RemoveDocDialog_RemoveDocument {
            get { return ResourceManager.GetString("RemoveDocDialog_RemoveDocument", Culture); }
        }
        
        public static string RemoveDocDialog_TryItLater {
            get { return ResourceManager.GetString("RemoveDocDialog_TryItLater", Culture); }
        }
        
        public static string StatusBar_ChangeAccountSettings {
            get { return ResourceManager.GetString("StatusBar_ChangeAccountSettings", Culture); }
        }
    }
}
