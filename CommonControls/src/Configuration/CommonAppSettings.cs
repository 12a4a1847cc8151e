using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Linq.Expressions;

namespace CommonControls.Configuration
{
    /// <summary>
    /// Base class for common application settings, using a file for persistence.
    /// </summary>
    public abstract class CommonAppSettings : ICommonAppSettings
    {
        private ICommonAppSettings thisReference; 

        /// <summary>
        /// Loads the settings when the implementing subclass is created.
        /// </summary>
        protected CommonAppSettings()
        {
            // Load runs from the base constructor, before any subclass constructor body or field
            // initializer that depends on it has run, so a GetConfPath override must not rely on
            // state the subclass constructor sets.
            this.Load();
        }

        /// <summary>
        /// Gets a version string that keeps the first separator and joins the remaining octets.
        /// </summary>
        /// <param name="version">The version to parse.</param>
        /// <returns>The first octet followed by a dot and the remaining octets without separators,
        /// or the version itself if it holds at most one dot.</returns>
        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        public static string ParsedVersionString(string version)
        {
            // A null, empty or whitespace-only string is returned unchanged.
            if (string.IsNullOrWhiteSpace(version))
                return version;
            if (version.Count(c => c == '.') > 1)
            {
                string[] versions = version.Split('.');
                string new_ver = versions[0].ToString() + ".";
                for (int i = 1; i < versions.Length; i++)
                {
                    new_ver += versions[i].ToString();
                }
                return new_ver;
            }
            return version;
        }

        /// <summary>
        /// Gets the relative path to the XML Configuration File
        /// without extension.
        /// </summary>
        /// <returns>The configuration path as a string.</returns>
        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        public virtual string GetConfPath()
        {
            // Every subclass must override this, or each load and save shows the error dialog and
            // stops.
            throw new ConfigurationNotImplementedException("Configuration does not implement the abstract GetConfPath method.");
        }

        /// <summary>
        /// Gets the instance of the implementing subclass.
        /// Do not modify this property yourself.
        /// </summary>
        [SkipThis]
        public ICommonAppSettings ThisReference 
        { 
            [Obfuscation(Exclude = true, ApplyToMembers = false, StripAfterObfuscation = true)]  
             get { return thisReference; } 
            [Obfuscation(Exclude = true, ApplyToMembers = false, StripAfterObfuscation = true)]
             set { thisReference = value; } 
        }

        /// <summary>
        /// Gets or sets the working folder name.  This folder is mostly considered
        /// unmodifiable by the user.
        /// </summary>
        [SkipThis]
        public string WorkingFolderName
        {
            [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
            get { throw new Exception("CommonAppSettings setting access prevented for member WorkingFolderName."); }
            [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
            set { throw new Exception("CommonAppSettings setting access prevented for member WorkingFolderName."); }
        }

        /// <summary>
        /// Gets or sets version information for the common configuration.
        /// </summary>
        [SkipThis]
        public string VersionInfo
        {
            [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
            get { throw new Exception("CommonAppSettings setting access prevented for member VersionInfo."); }
            [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
            set { throw new Exception("CommonAppSettings setting access prevented for member VersionInfo."); }
        }

        /// <summary>
        /// Loads a single property using reflection.
        /// </summary>
        /// <param name="propertyNameLambda">Should be in the format: () => objectInstance.PropertyName</param>
        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        public virtual void LoadMemberOnly(Expression<Func<object>> propertyNameLambda)
        {
            MemberExpression member_expr;
            // A property of a value type is boxed to object, so the lambda body is a Convert node
            // and its operand holds the member. A lambda that is not a property access does
            // nothing.
            if (propertyNameLambda.Body is UnaryExpression)
            {
                UnaryExpression expr = propertyNameLambda.Body as UnaryExpression;
                member_expr = expr.Operand as MemberExpression;
            }
            else
                member_expr = propertyNameLambda.Body as MemberExpression;

            if (member_expr != null)
                Load_Internal(member_expr.Member.Name);
        }

        /// <summary>
        /// Loads settings in a XML configuration file specified by the GetConfPath method to
        /// corresponding properties inside the reference of the
        /// current instance of CommonAppSettings.
        /// </summary>
        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        public virtual void Load()
        {
            Load_Internal(null);
        }

        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        private void Load_Internal(string memberOnly)
        {
            try
            {
                string file_path = GetConfPath();

                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = (file_path);
                System.Configuration.Configuration config =
                    ConfigurationManager.OpenMappedExeConfiguration(
                    fileMap, ConfigurationUserLevel.None);

                // Only public instance properties of the runtime subclass are visited, and the
                // throwing SkipThis properties are never read or written here.
                foreach (PropertyInfo pi in this.GetType().GetProperties())
                {
                    // With a member name, every other property is skipped, so a name that matches
                    // no public property loads nothing.
                    if (memberOnly != null && memberOnly != pi.Name) continue;
                    if (IsNotSaved(pi)) continue;
                    // Array properties are never loaded or saved, because a single string setting
                    // cannot hold them.
                    if (pi.PropertyType.IsArray) continue;
                    if (config != null && config.AppSettings != null && config.AppSettings.Settings != null)
                        if (config.AppSettings.Settings[pi.Name] != null)
                        {
                            string value = config.AppSettings.Settings[pi.Name].Value;
                            // Present but null values are skipped without applying a default.
                            if (value == null) continue;
                            try
                            {
                                if (pi.PropertyType.IsEnum)
                                    pi.SetValue(this, Enum.Parse(pi.PropertyType, value), null);
                                else
                                    pi.SetValue(this, Convert.ChangeType(value, pi.PropertyType), null);
                            }
                            catch (Exception)
                            {
                            }
                            // A stored value that fails to parse or convert is ignored and the
                            // property keeps its current value; the default value is not applied
                            // in that case.
                            continue;
                        }
                    //set the default value if any
                    foreach (Attribute attr in pi.GetCustomAttributes(true))
                    {
                        if (attr is DefaultValueAttribute)
                        {
                            object value = null;
                            value = ((attr as DefaultValueAttribute).Value);
                            try
                            {
                                // A DateTime property keeps its current value, since a
                                // DefaultValueAttribute for a DateTime is written with a string
                                // argument and its Value is not a DateTime.
                                if (pi.PropertyType.Name != typeof(DateTime).Name)
                                    pi.SetValue(this, value, null);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

            }
            catch (ConfigurationNotImplementedException e)
            {
                // Only ConfigurationNotImplementedException is caught; any other configuration or
                // I/O error reaches the caller, which can be a subclass constructor.
                MessageBox.Show(e.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reloads the settings of the implementing CommonAppSettings class.
        /// 
        /// Reloading the configuration will erase the changes made in the CommonAppSettings
        /// inherited instance.
        /// </summary>
        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        public virtual void ReLoad()
        {
            this.Load();
        }

        /// <summary>
        /// Saves a single property using reflection.
        /// </summary>
        /// <param name="propertyNameLambda">Should be in the format: () => objectInstance.PropertyName</param>
        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        public virtual void SaveMemberOnly(Expression<Func<object>> propertyNameLambda)
        {
            MemberExpression member_expr;
            if (propertyNameLambda.Body is UnaryExpression)
            {
                UnaryExpression expr = propertyNameLambda.Body as UnaryExpression;
                member_expr = expr.Operand as MemberExpression;
            }
            else
                member_expr = propertyNameLambda.Body as MemberExpression;

            if (member_expr != null)
                Save_Internal(member_expr.Member.Name);
        }

        /// <summary>
        /// Saves properties of the current instance of the CommonAppSettings class to the configuration file
        /// specified by the GetConfPath method.
        /// 
        /// These inherited settings will override settings made in previously loaded
        /// configurations.
        /// </summary>
        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        public virtual void Save()
        {
            Save_Internal(null);
        }

        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        private void Save_Internal(string memberOnly)
        {
            try
            {
                string file_path = GetConfPath();

                string path = Path.GetDirectoryName(file_path);
                // A rooted or relative file path both work here, and a bare file name gives an
                // empty directory name, so no directory is created and the file is written
                // relative to the current directory.
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // If the directory still does not exist after the create, the save is dropped
                // without any report.
                if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
                    return;

                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = (file_path);
                System.Configuration.Configuration config = 
                    ConfigurationManager.OpenMappedExeConfiguration(
                    fileMap, ConfigurationUserLevel.None);
                foreach (PropertyInfo pi in this.GetType().GetProperties())
                {
                    if(memberOnly != null && memberOnly != pi.Name) continue;
                    if(IsNotSaved(pi)) continue;
                    // DoNotSave properties are still read by Load but never written, while
                    // SkipThis properties are neither loaded nor saved.
                    if(IsDoNotSave(pi)) continue;
                    if(pi.PropertyType.IsArray) continue;
                    // An existing key is removed before the add because Add on a key that is
                    // already present appends the new value to the old one instead of replacing
                    // it.
                    if(config != null && config.AppSettings != null && config.AppSettings.Settings[pi.Name] != null)
                    {
                        config.AppSettings.Settings.Remove(pi.Name);
                    }
                    object value = null;
                    value = pi.GetValue(this, null);
                    // A null property is skipped after its key has been removed, so saving a null
                    // deletes the stored entry and the next load falls back to the default value.
                    if(value == null) continue;
                    config.AppSettings.Settings.Add(pi.Name, value.ToString());
                }
                // Modified mode writes only the settings changed in this call, so keys left
                // unchanged in the file are kept.
                config.Save(ConfigurationSaveMode.Modified);
                // The refresh uses the executing assembly's name as the section name, so it does
                // not target the appSettings section just written to the mapped file.
                ConfigurationManager.RefreshSection(Assembly.GetExecutingAssembly().GetName().Name);
            }
            catch (ConfigurationNotImplementedException e)
            {
                MessageBox.Show(e.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        private bool IsNotSaved(PropertyInfo p)
        {
            bool ret = false;
            foreach (Attribute attr in p.GetCustomAttributes(true))
            {
                if (!(attr is SkipThisAttribute)) continue;
                ret = true;
                break;
            }
            return ret;
        }

        [Obfuscation(Exclude = false, ApplyToMembers = false, StripAfterObfuscation = true)]
        private bool IsDoNotSave(PropertyInfo p)
        {
            bool ret = false;
            foreach (Attribute attr in p.GetCustomAttributes(true))
            {
                if (!(attr is DoNotSaveAttribute)) continue;
                ret = true;
                break;
            }

            return ret;
        }
    }
}
