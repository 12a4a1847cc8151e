/*
 * Loads this control's XAML through a version-qualified resource URI, then places a Windows Forms
 * property grid in propertyHost; setting Target makes the grid show that object's properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CommonControls
{
    /// <summary>
    /// Interaction logic for PropertyGridForms.xaml
    /// </summary>
    public partial class PropertyGridForms : UserControl
    {
        private System.Windows.Forms.PropertyGrid propertyGrid;

        public object Target { set { propertyGrid.SelectedObject = value; } }

        public PropertyGridForms()
        {
            // Set before the explicit load so the generated InitializeComponent does not load the
            // XAML a second time.
            _contentLoaded = true;
            var assemblyName = GetType().Assembly.GetName();
            // For type CommonControls.PropertyGridForms in assembly CommonControls this gives
            // .PropertyGridForms, and the next step turns it into /PropertyGridForms.
            string componentResourceKey = GetType().FullName.Replace(assemblyName.Name, "");
            componentResourceKey = componentResourceKey.Replace('.', '/');

            string relative = string.Format(@"/{0};v{1};component{2}.xaml", assemblyName.Name, assemblyName.Version, componentResourceKey);

            Uri resourceLocater = new Uri(relative, UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);

            InitializeComponent();
            propertyGrid = new System.Windows.Forms.PropertyGrid();
            propertyGrid.Visible = true;
            // Hiding the toolbar and description panel leaves only the property list.
            propertyGrid.ToolbarVisible = false;
            propertyGrid.HelpVisible = false;
            propertyHost.Child = propertyGrid;
        }
    }
}
