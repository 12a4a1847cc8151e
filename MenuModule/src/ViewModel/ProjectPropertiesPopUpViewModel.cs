/*
 * Backs a modal project-properties dialog: the constructor copies the current project name and
 * description from ProjectProperties into fields, bindings edit those fields, and the accept or
 * cancel command sets the owning window's DialogResult to true or false. The caller then reads
 * Results for the edited pair; nothing here writes them back to ProjectProperties.
 */
using System.Windows;
using System.Windows.Input;
using GeoSoilDatabase;
using GeoCommonUtils;

namespace MenuModule.ViewModel
{
    /// <summary>
    /// Value snapshot of the dialog's edited name and description, returned by Results.
    /// </summary>
    public struct ProjectPropertiesPopUpReturn
    {
        public string ProjectName;
        public string Description;
        

        public ProjectPropertiesPopUpReturn(string projectName, string description)
        {
            ProjectName = projectName;
            Description = description;
            
        }
    }
    public class ProjectPropertiesPopUpViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private Window _view;
        private string _projectName = string.Empty;
        private string _note = string.Empty;
        // Commands

        private GetCommand<object> _resultAcceptCommand;
        private GetCommand<object> _resultCancelCommand;

        public ProjectPropertiesPopUpViewModel(Window view)
        {
            _view = view;
            // Seeding from the shared properties makes the dialog open showing the current values.
            _projectName = (string)(GeoCommonUtils.ProjectProperties.GetThis.ProjectName);
            _note = (string)(GeoCommonUtils.ProjectProperties.GetThis.Description);
            
        }

        public string ProjectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                _projectName = value;
            }
        }

        public string Description
        {
            get
            {
                return _note;
            }
            set
            {
                _note = value;
            }
        }

        /// <summary>
        /// Built fresh on each read, so it reflects the latest edits; changing the returned struct
        /// does not affect this view model.
        /// </summary>
        public ProjectPropertiesPopUpReturn Results
        {
            get
            {
                return new ProjectPropertiesPopUpReturn(_projectName, _note);
            }
        }

        public ICommand ResultAcceptCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                if (_resultAcceptCommand == null)
                    _resultAcceptCommand = new GetCommand<object>(ResultAccept);
                return _resultAcceptCommand;
            }
        }
        public ICommand ResultCancelCommand
        {
            get
            {
                if (_resultCancelCommand == null)
                    _resultCancelCommand = new GetCommand<object>(ResultCancel);
                return _resultCancelCommand;
            }
        }

        public void ResultCancel(object argument)
        {
            SetAndClose(false);
        }

        public void ResultAccept(object argument)
        {
            SetAndClose(true);
        }

        /// <summary>
        /// With a null view nothing happens; otherwise assigning DialogResult to a window opened by
        /// ShowDialog closes it, and b1 becomes ShowDialog's return value.
        /// </summary>
        private void SetAndClose(bool b1)
        {
            if (_view != null)
                _view.DialogResult = b1;
        }
        #region System.ComponentModel.INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is subscribed.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
