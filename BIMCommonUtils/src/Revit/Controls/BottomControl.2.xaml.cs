/*
 * A WPF footer bar with a logo and OK, Cancel and Save buttons. The constructor loads the layout,
 * sets the logo and fills the button captions from localized text resources. Setters show or
 * collapse the Cancel and Save buttons, and each button's click handler passes the click on to the
 * matching public event, so the hosting window decides what the click does.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BIMCommonUtils.Revit.Resources;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Revit.Controls
{
    /// <summary>
    /// Interaction logic for BottomControl.xaml
    /// </summary>
    public partial class BottomControl : UserControl
    {
        public BottomControl()
        {
            _contentLoaded = true;
            LoadComponent();
            InitializeComponent();
            // Stretch.None shows the image at its own pixel size instead of scaling it to fit the
            // element.
            Logo.Source = ImagesRevitSources.NorvaRoLogo;
            Logo.Stretch = Stretch.None;
            ok.Text = ControlsTexts.ok;
            cancel.Text = ControlsTexts.cancel;
            save.Text = ControlsTexts.save;
        }

        /// <summary>
        /// Same shape as RoutedEventHandler, so the button's sender and event args reach
        /// subscribers unchanged.
        /// </summary>
        public delegate void OnButtonClicked(object sender, RoutedEventArgs e);

        /// <summary>
        /// Write-only: false uses Collapsed, so the hidden button also gives up its layout space.
        /// </summary>
        public bool IsCancelButtonVisible
        {
            set
            {
                if (value)
                    this.cancel_button.Visibility = System.Windows.Visibility.Visible;
                else
                    this.cancel_button.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        public bool IsSaveButtonVisible
        {
            set
            {
                if (value)
                    this.save_button.Visibility = System.Windows.Visibility.Visible;
                else
                    this.save_button.Visibility = System.Windows.Visibility.Collapsed;
            }
        }



        /// <summary>
        /// Returns the caption blocks themselves, so callers can replace the localized text set in
        /// the constructor.
        /// </summary>
        public TextBlock Ok
        {
            get { return ok; }
        }

        public TextBlock Cancel
        {
            get { return cancel; }
        }

        public TextBlock Save
        {
            get { return save; }
        }

        /// <summary>
        /// Only the OK button changes; Cancel and Save keep their current state.
        /// </summary>
        public void SetActionButtonEnabled(bool value)
        {
            this.ok_button.IsEnabled = value;
        }

        public bool SetSmallLogo
        {
            // The assigned value is ignored, so setting either true or false switches to the small
            // logo.
            set
            {
                Logo.Source = ImagesRevitSources.NorvaRoLogoSmall;
                this.Logo.Stretch = System.Windows.Media.Stretch.None;
            }
        }

        protected void ok_button_Click(object sender, RoutedEventArgs e)
        {
            // An event with no subscribers is null, and invoking it would throw a
            // NullReferenceException.
            if (OnOkClicked != null)
            {
                OnOkClicked(sender, e);
            }
        }

        protected void cancel_button_Click(object sender, RoutedEventArgs e)
        {
            if (OnCancelClicked != null)
            {
                OnCancelClicked(sender, e);
            }
        }

        protected void save_button_Click(object sender, RoutedEventArgs e)
        {
            if (OnSaveClicked != null)
            {
                OnSaveClicked(sender, e);
            }
        }

        /// <summary>
        /// A click is dropped unless the host attaches a handler here first.
        /// </summary>
        public event OnButtonClicked OnOkClicked;
        public event OnButtonClicked OnCancelClicked;
        public event OnButtonClicked OnSaveClicked;
    }
}
