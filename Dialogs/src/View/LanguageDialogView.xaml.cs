using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Dialogs.ViewModel;
using GeoCommonUtils;

namespace Dialogs.View
{
    /// <summary>
    /// Interaction logic for LanguageDialogView.xaml: the working and report languages, chosen
    /// from the view model's ApplicationLanguages. OK keeps the choice; closing otherwise keeps
    /// the languages the dialog opened with.
    /// </summary>
    public partial class LanguageDialogView : Window
    {
        /// <param name="viewModel">The view model to show, or null for one with the program's
        /// languages.</param>
        public LanguageDialogView(object viewModel)
        {
            InitializeComponent();
            LanguageDialogViewModel languageVM = viewModel as LanguageDialogViewModel ?? new LanguageDialogViewModel();
            if (languageVM.ApplicationLanguages == null)
                languageVM.ApplicationLanguages = new List<string> { Culture.en_US, Culture.fr_FR, Culture.pl_PL };
            UICultureName = ProjectProperties.GetThis.WorkingLanguage ?? Culture.CurrentCultureName;
            ReportCultureName = ProjectProperties.GetThis.PrintoutLanguage ?? Culture.CurrentReportCultureName;
            DataContext = languageVM;
            uiLanguages.SelectedItem = UICultureName;
            reportLanguages.SelectedItem = ReportCultureName;
            languageVM.RequestClose += delegate
            {
                UICultureName = (string)uiLanguages.SelectedItem ?? UICultureName;
                ReportCultureName = (string)reportLanguages.SelectedItem ?? ReportCultureName;
                Close();
            };
        }

        /// <summary>The culture name of the working language.</summary>
        public string UICultureName { get; private set; }

        /// <summary>The culture name of the report language.</summary>
        public string ReportCultureName { get; private set; }
    }

    /// <summary>
    /// Shows a culture name as the name of its language.
    /// </summary>
    public class LanguageNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Culture.fr_FR.Equals(value))
                return LanguageDialogViewModel.GetFrenchName();
            if (Culture.pl_PL.Equals(value))
                return LanguageDialogViewModel.GetPolishName();
            if (Culture.en_US.Equals(value))
                return LanguageDialogViewModel.GetEnglishName();
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
