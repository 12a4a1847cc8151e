namespace GeoSoilDatabase.Resource {
    using System;

    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GeoSoilDatabase.Resource.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string P_IsLastLayer {
            get {
                return ResourceManager.GetString("P_IsLastLayer", resourceCulture);
            }
        }

        public static string P_LayerState {
            get {
                return ResourceManager.GetString("P_LayerState", resourceCulture);
            }
        }

        public static string P_Z {
            get {
                return ResourceManager.GetString("P_Z", resourceCulture);
            }
        }

        public static string P_Ztop {
            get {
                return ResourceManager.GetString("P_Ztop", resourceCulture);
            }
        }

        public static string P_H {
            get {
                return ResourceManager.GetString("P_H", resourceCulture);
            }
        }

        public static string P_G_Id {
            get {
                return ResourceManager.GetString("P_G_Id", resourceCulture);
            }
        }

        public static string P_G_IdString {
            get {
                return ResourceManager.GetString("P_G_IdString", resourceCulture);
            }
        }

        public static string P_G_Name {
            get {
                return ResourceManager.GetString("P_G_Name", resourceCulture);
            }
        }

        public static string P_G_Consolid {
            get {
                return ResourceManager.GetString("P_G_Consolid", resourceCulture);
            }
        }

        public static string P_G_MoistureType {
            get {
                return ResourceManager.GetString("P_G_MoistureType", resourceCulture);
            }
        }

        public static string P_G_IDIL {
            get {
                return ResourceManager.GetString("P_G_IDIL", resourceCulture);
            }
        }

        public static string P_G_IDILValidated {
            get {
                return ResourceManager.GetString("P_G_IDILValidated", resourceCulture);
            }
        }

        public static string CalcMet_MAN {
            get {
                return ResourceManager.GetString("CalcMet_MAN", resourceCulture);
            }
        }

        public static string G_IdString {
            get {
                return ResourceManager.GetString("G_IdString", resourceCulture);
            }
        }

        public static string V_ILMessage {
            get {
                return ResourceManager.GetString("V_ILMessage", resourceCulture);
            }
        }

        public static string V_IDMessage {
            get {
                return ResourceManager.GetString("V_IDMessage", resourceCulture);
            }
        }

        public static string MessageBox_Information {
            get {
                return ResourceManager.GetString("MessageBox_Information", resourceCulture);
            }
        }

        public static string MessageBox_SaveFile {
            get {
                return ResourceManager.GetString("MessageBox_SaveFile", resourceCulture);
            }
        }

        public static string MessageBox_FileDBLanguageFault {
            get {
                return ResourceManager.GetString("MessageBox_FileDBLanguageFault", resourceCulture);
            }
        }

        public static string MessageBox_FaultFile {
            get {
                return ResourceManager.GetString("MessageBox_FaultFile", resourceCulture);
            }
        }

        public static string FileFilter {
            get {
                return ResourceManager.GetString("FileFilter", resourceCulture);
            }
        }

        public static string FileSave {
            get {
                return ResourceManager.GetString("FileSave", resourceCulture);
            }
        }

        public static string FileOpen {
            get {
                return ResourceManager.GetString("FileOpen", resourceCulture);
            }
        }

        public static string Combo_DB_Consolid1 {
            get {
                return ResourceManager.GetString("Combo_DB_Consolid1", resourceCulture);
            }
        }

        public static string Combo_DB_Consolid2 {
            get {
                return ResourceManager.GetString("Combo_DB_Consolid2", resourceCulture);
            }
        }

        public static string Combo_DB_Consolid3 {
            get {
                return ResourceManager.GetString("Combo_DB_Consolid3", resourceCulture);
            }
        }

        public static string Combo_DB_Consolid4 {
            get {
                return ResourceManager.GetString("Combo_DB_Consolid4", resourceCulture);
            }
        }

        public static string Combo_DB_MoistureType1 {
            get {
                return ResourceManager.GetString("Combo_DB_MoistureType1", resourceCulture);
            }
        }

        public static string Combo_DB_MoistureType2 {
            get {
                return ResourceManager.GetString("Combo_DB_MoistureType2", resourceCulture);
            }
        }

        public static string Combo_DB_MoistureType3 {
            get {
                return ResourceManager.GetString("Combo_DB_MoistureType3", resourceCulture);
            }
        }

        public static string MethodBValidation {
            get {
                return ResourceManager.GetString("MethodBValidation", resourceCulture);
            }
        }

        public static string GeoSoilProfile_LackLayeringSoil {
            get {
                return ResourceManager.GetString("GeoSoilProfile_LackLayeringSoil", resourceCulture);
            }
        }
    }
}
