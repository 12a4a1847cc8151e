/*
 * A WPF bottom bar control with OK, Cancel and Save buttons and a logo. The constructor loads its
 * own XAML, sets the large logo and fills the button captions from localized texts. Each button
 * click is forwarded to a matching public event. Hosts can hide Cancel or Save, disable OK, swap
 * to the small logo, or reach the caption text blocks to change their text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BIMCommonUtils.Texts;
using BIMCommonUtils.Revit.Resources;

namespace BIMCommonUtils.Revit.Controls
{
    /// <summary>
    /// Interaction logic for BottomControl.xaml
    /// </summary>
    public partial class BottomControl : UserControl
    {
        #region Визуальные элементы интерфейса

        public bool IsCancelButtonVisible
        {
            set
            {
                // Collapsed, unlike Hidden, also frees the space the button took in the layout.
                if (value == false) { cancel_button.Visibility = Visibility.Collapsed; }
                else { cancel_button.Visibility = Visibility.Visible; };
            }
        }

        public bool IsSaveButtonVisible
        {
            set
            {
                if (value == false) { save_button.Visibility = Visibility.Collapsed; }
                else { save_button.Visibility = Visibility.Visible; };
            }
        }

        #endregion

        #region Элементы для перевода


        /// <summary>
        /// Exposes the caption text blocks so callers can replace the translated text set in the
        /// constructor.
        /// </summary>
        public TextBlock Ok
        {
            get
            {
                return ok;
            }
        }

        public TextBlock Cancel
        {
            get
            {
                return cancel;
            }
        }

        public TextBlock Save
        {
            get
            {
                return save;
            }
        }


        #endregion

        #region Публичные методы

        /// <summary>
        /// Only the OK button is toggled; Cancel and Save keep their state.
        /// </summary>
        public void SetActionButtonEnabled(bool value)
        {
            ok_button.IsEnabled = value;
        }
        #endregion
        #region Вложенные классы
      
        public delegate void OnButtonClicked(object sender, RoutedEventArgs e);
        public bool SetSmallLogo
        {
            set
            {
                // Switches to the small logo image; Stretch.None shows it at its natural pixel
                // size instead of scaling it.
                Logo.Source = ImagesRevitSources.NorvaRoLogoSmall;
                Logo.Stretch = Stretch.None;
            }
        }

        public event OnButtonClicked OnOkClicked;

        protected void ok_button_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers, a click does nothing.
            if(OnOkClicked != null)
            OnOkClicked(sender, e);
        }

        public event OnButtonClicked OnCancelClicked;

        protected void cancel_button_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancelClicked != null)
                OnCancelClicked(sender, e);
        }

        public event OnButtonClicked OnSaveClicked;

        protected void save_button_Click(object sender, RoutedEventArgs e)
        {
            if (OnSaveClicked != null)
                OnSaveClicked(sender, e);
        }

        #endregion

        #region Конструкторы

        public BottomControl()
        {
            // Setting this first makes the generated InitializeComponent skip its own load, so the
            // XAML is loaded once, from the path built below.
            _contentLoaded = true;
            // For type BIMCommonUtils.Revit.Controls.BottomControl in assembly BIMCommonUtils this
            // yields BIMCommonUtils;component/Revit/Controls/BottomControl.xaml, so the XAML's
            // folder path must mirror the namespace.
            string path = this.GetType().Assembly.GetName().Name + ";component/"
               + this.GetType().FullName.Replace(this.GetType().Assembly.GetName().Name, "")
                      .Replace('.', '/') + ".xaml";
            Uri resourceLocater = new Uri(path, UriKind.Relative);
            Application.LoadComponent(this, resourceLocater);
            
            InitializeComponent();
            Logo.Source = ImagesRevitSources.NorvaRoLogo;
            Logo.Stretch = Stretch.None;

            // Captions come from the localized texts and overwrite any text set in the XAML.
            ok.Text = ControlsTexts.ok;
            cancel.Text = ControlsTexts.cancel;
            save.Text = ControlsTexts.save;
        }

        #endregion
    }
}
