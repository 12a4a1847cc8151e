/*
 * Code-behind for the project information window: after loading the XAML, it wires the window to
 * close whenever its view model raises RequestClose.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using Dialogs.ViewModel;
using SheetPileWallClassModel;
#endregion

namespace Dialogs.View
{
    /// <summary>
    /// Interaction logic for ProjectInformationDialogView.xaml
    /// </summary>
    public partial class ProjectInformationDialogView : Window
    {
        public ProjectInformationDialogView()
        {
            InitializeComponent();
            // InitializeComponent must run first so the XAML-assigned DataContext exists; a
            // DataContext of another type makes this cast throw.
            ProjectInformationDialogViewModel callerVM = (ProjectInformationDialogViewModel) this.DataContext;
            callerVM.RequestClose += new EventHandler(delegate { this.Close(); });
        }
    }
}
