using BIM.PlatformAccessLayer;
using BIM.PlatformAccessLayer.NorvaRoPlatform;
using Platform.Helpers;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace Platform.ViewModel
{
  class GetTablePerProjectViewModel : BaseViewModel
  {
    #region class members

    #region private members
    private PlatformProxy _proxy = null;
    private CommandHelper _openCommand;

    private bool _isBusy = false;
    private bool _invalidLogin = false;

    private ProjectInfo _selectedProject;

    private ObservableCollection<ProjectInfo> _projectsObservation = new ObservableCollection<ProjectInfo>();
    private Window _parentWindow;
    private string _tableName; 
    private DataTable returnValue;
    #endregion

    #region interfaces
    /// <summary>
    /// A IsBussyIndicator can be binded to another content while the application loads data
    /// </summary>
    public bool IsBusyIndicatorActive
    {
      get { return _isBusy; }
      set
      {
        _isBusy = value;
        OnPropertyChanged("IsBusyIndicatorActive");
      }
    }

    /// <summary>
    /// Is the login false? binded to Textbox with style.validation
    /// </summary>
    public bool InvalidLogin
    {
      get { return _invalidLogin; }
      set
      {
        _invalidLogin = value;
        // no call to OnPropertyChanged here!!!
      }
    }

    public Window ParentWindow { get => _parentWindow; set => _parentWindow = value; }
    /// <summary>
    /// Read by OpenExecute as the table to fetch; set it before the command runs.
    /// </summary>
    internal string TableName { get => _tableName; set => _tableName = value; }

    /// <summary>
    /// Binded to the selected entry in a ComboBox
    /// </summary>
    public ProjectInfo SelectedProject
    {
      get { return _selectedProject; }
      set
      {
        _selectedProject = value;
      }
    }

    internal DataTable ReturnValue { get => returnValue; set => returnValue = value; }

    public ObservableCollection<ProjectInfo> Projects
    {
      get { return _projectsObservation; }
      set
      {
        _projectsObservation = value;
        OnPropertyChanged("Projects");
      }
    }
    #endregion
    #endregion

    #region ctor
    public GetTablePerProjectViewModel():base()
    {
      // setup the commandign of the ViewModel
      _openCommand = new CommandHelper(OpenCanExecute, OpenExecute);
    }

    /// <summary>
    /// Signs in and fills Projects; if login fails, the busy flag stays set and the window closes.
    /// </summary>
    internal void Init(Window parentWindow)
    {
      ParentWindow = parentWindow;
      IsBusyIndicatorActive = true;

      _proxy = new PlatformProxy();
      if (LoginHelper.Login(_proxy, parentWindow))
      {
        IEnumerable<BIM.PlatformAccessLayer.NorvaRoPlatform.ProjectInfo> projects = _proxy.GetProjects();

        foreach (BIM.PlatformAccessLayer.NorvaRoPlatform.ProjectInfo pi in projects)
        {
          Projects.Add(pi);
        }

        IsBusyIndicatorActive = false;
      }
      else
        ParentWindow.Close();
    }
    #endregion

    #region commands for GUI-Elements
    /// <summary>
    /// Command binded to the submit button
    /// </summary>
    public ICommand OpenButtonCommand
    {
      get { return _openCommand; }
    }

    /// <summary>
    /// CanExecute function for the submit button command
    /// </summary>
    private bool OpenCanExecute(object obj)
    {
      // Always true, so the button is always enabled; a missing selection is handled in
      // OpenExecute.
      return true;
    }

    /// <summary>
    /// What does the button do
    /// </summary>
    private void OpenExecute(object parameter)
    {
      try
      {
        // With no project selected nothing is loaded and DialogResult is left unset, but the
        // window still closes.
        if (SelectedProject != null)
        {
          string tmpTable = _proxy.GetProjectTable(TableName, SelectedProject);
          XmlReader sr = XmlReader.Create(new StringReader(tmpTable));
          // A fresh table for each attempt; if reading fails, ReturnValue may hold an empty or
          // partly read table.
          ReturnValue = new DataTable();
          ReturnValue.ReadXml(sr);
          // DialogResult becomes true only after the table loaded without an exception.
          ParentWindow.DialogResult = true;
        }
      }
      catch (Exception ex)
      {
        // Failures are only written to debug output; the caller sees an unset DialogResult.
        Debug.WriteLine(ex.ToString());
      }

      // Runs on every path, so one click always ends the dialog.
      ParentWindow.Close();
    }
    #endregion

    #region overrides
    /// <summary>
    /// you must implement this method
    /// </summary>
    /// <returns>The PlatformProxy this viewmodel works with</returns>
    internal override PlatformProxy GetProxy()
    {
      return _proxy;
    }

    #endregion
  }
}
