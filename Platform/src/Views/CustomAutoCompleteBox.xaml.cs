/*
 * Provides a tag text box with a suggestion popup: each edit of the inner AddNewTagTextBox filters
 * ProjectsDataSource.GlobalTags by a case-insensitive prefix and lists the matches in
 * PromptListBox inside myPop. Suggestions appear only while the DataContext is a
 * ProjectsDataSource. Picking a suggestion writes it into both the inner text box and the Text
 * dependency property, so bindings on Text receive the chosen tag, and then closes the popup.
 */
namespace Platform.Views
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Platform.ViewModel;

    /// <summary>
    /// Interaction logic for CustomAutoCompleteBox.xaml
    /// </summary>
    internal partial class CustomAutoCompleteBox : UserControl
    {
        #region DependencyProperty
        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }

            set
            {
                SetValue(TextProperty, value);
            }
        }

        // Using a DependencyProperty as the backing store for Text.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(CustomAutoCompleteBox),
            new FrameworkPropertyMetadata(OnTextPropertyChanged));

        private static void OnTextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        public Thickness PaddingInner
        {
            get
            {
                return (Thickness)GetValue(PaddingInnerProperty);
            }

            set
            {
                SetValue(Control.PaddingProperty, value);
            }
        }

        public static readonly DependencyProperty PaddingInnerProperty =
                    DependencyProperty.Register(
                    "PaddingInner",
                    typeof(Thickness),
                    typeof(CustomAutoCompleteBox),
                    new FrameworkPropertyMetadata(OnPaddingInnerPropertyChanged));

        private static void OnPaddingInnerPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        ProjectsDataSource ctx = null;

        public CustomAutoCompleteBox()
        {
            this.InitializeComponent();
        }

        private void AddNewTagTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            string CurrentInput = this.AddNewTagTextBox.Text;
            try
            {
                ctx = this.DataContext as ProjectsDataSource;
                if(ctx!=null)
                {
                    // The query is deferred, so Count() and the ListBox each enumerate GlobalTags
                    // afresh. Both sides are lowercased, so with input "De" and tags "Design",
                    // "dev" and "Docs", the first two match and "Docs" does not.
                    var tags = from t in ProjectsDataSource.GlobalTags
                               where t.ToLower().StartsWith(CurrentInput.ToLower())
                               select t;
                    // With no match the popup closes instead of showing an empty list.
                    if (tags.Count() != 0)
                    {
                        this.myPop.IsOpen = true;
                        this.PromptListBox.ItemsSource = tags;
                        // The list is made as wide as the text box is currently rendered.
                        this.PromptListBox.Width = this.AddNewTagTextBox.ActualWidth;
                    }
                    else
                    {
                        this.myPop.IsOpen = false;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void PromptListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox box = (ListBox)sender;
            // The selection can change with nothing selected, for example when it is cleared, so
            // such events are ignored.
            if (box.SelectedItem != null)
            {
                // The chained assignment sets the inner box first, which raises
                // AddNewTagTextBox_TextChanged and can reopen the popup for the chosen tag;
                // closing the popup afterwards keeps it shut.
                this.Text = AddNewTagTextBox.Text = box.SelectedItem.ToString();
                this.myPop.IsOpen = false;
            }
        }
    }
}
