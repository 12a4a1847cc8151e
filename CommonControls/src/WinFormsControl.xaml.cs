/*
 * Wraps a Windows Forms TextBox in a WPF UserControl: the constructor creates the inner box, loads
 * the XAML itself, then puts the box in formsHost, and InerrText passes text straight through to
 * it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace CommonControls
{   
    /// <summary>
    /// Interaction logic for WinFormsControl.xaml
    /// </summary>    
    public partial class TextBoxForms : UserControl
    {
        private System.Windows.Forms.TextBox innerTextBox;

        #region Constructor
        public TextBoxForms()
        {
            innerTextBox = new System.Windows.Forms.TextBox();
            
            //prevents InitializeComponent from loading the default resource
            this._contentLoaded = true;
            System.Reflection.AssemblyName aName;
            aName = this.GetType().Assembly.GetName();
            // The pack URI names this assembly and its version, so the XAML is loaded from this
            // exact assembly build.
            System.Windows.Application.LoadComponent(this, new Uri("/" + aName.Name + ";v" + aName.Version + ";component/WinFormsControl.xaml", UriKind.Relative));
            this.InitializeComponent();
            // formsHost comes from the loaded XAML, so this must run after LoadComponent.
            formsHost.Child = innerTextBox;
        }
        #endregion

        public string InerrText
        {
            get { return innerTextBox.Text; }
            set { innerTextBox.Text = value; }
        }
    }
}
