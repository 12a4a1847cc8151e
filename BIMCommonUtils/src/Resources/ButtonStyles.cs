/*
 * Loads a WPF resource dictionary from the ButtonStyles.xaml built into this assembly and exposes
 * one named Style from it, building the dictionary on first access and caching it in a static
 * field.
 */
using System;
using System.Reflection;
using System.Windows;

namespace BIMCommonUtils.Resources
{
    public class ButtonStyles
    {
        static ResourceDictionary resourceDictionary;
        public static ResourceDictionary ResourceDictionary
        {
            get
            {
                if (resourceDictionary == null)
                {
                    AssemblyName assemblyName = typeof(ButtonStyles).Assembly.GetName();
                    ResourceDictionary rd = new ResourceDictionary();
                    // The relative component URI names this assembly's short name and version, so
                    // the XAML resolves from this exact assembly build.
                    rd.Source = new Uri(string.Format("/{0};v{1};component/Resources/ButtonStyles.xaml", assemblyName.Name, assemblyName.Version), UriKind.Relative);
                    resourceDictionary = rd;
                }

                return resourceDictionary;
            }
        }

        public static Style CustomRevitButton
        {
            get
            {
                // Yields null if the key holds something other than a Style.
                return ResourceDictionary["CustomRevitButton"] as Style;

            }
        }

        public ButtonStyles()
        {

        }
    }
}
