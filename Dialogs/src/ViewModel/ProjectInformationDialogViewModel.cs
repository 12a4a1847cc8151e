/*
 * Backs the project information dialog by exposing the project name, element name and description
 * of the SheetPileWallModel stored in the application's Properties under
 * PluginModule.SHEETPILEWALL_KEY_NAME. Each getter reads that model's Metadata directly, and each
 * setter writes to it only when the value differs, so edits reach the shared model immediately.
 * The accept and cancel commands are created lazily and both raise RequestClose, which the view
 * subscribes to in order to close its window.
 */
using System;
using System.Windows.Input;
using System.Windows;
using SheetPileWallClassModel;
using Dialogs.Commanding;

namespace Dialogs.ViewModel
{
    public class ProjectInformationDialogViewModel
    {
        /// <summary>
        /// Each field keeps the last value passed to its setter, but the getters never read these
        /// fields and go to the model instead.
        /// </summary>
        private string projectName;
        private string elementName;
        private string description;

        /// <summary>
        /// Created on first access of the matching command property and reused after that.
        /// </summary>
        private GetCommand<object> acceptCommand;
        private GetCommand<object> cancelCommand;

        /// <summary>
        /// project name
        /// </summary>
        public string ProjectName
        {
            // The model is looked up in Application.Current.Properties on every read; a missing
            // entry makes the Metadata access fail, and an entry of another type makes the cast
            // throw.
            get { return ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ProjectName; }
            set
            {
                // Comparing with the model's current value skips the write when nothing changed;
                // for example, setting the same name again leaves both the field and the model
                // untouched.
                if (value != ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ProjectName)
                {
                    projectName = value;
                    ((SheetPileWallModel)((Application)Application.Current).Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ProjectName = projectName;
                }
            }
        }

        /// <summary>
        /// element name
        /// </summary>
        public string ElementName
        {
            get { return ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ElementName; }
            set
            {
                if (value != ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ElementName)
                {
                    elementName = value;
                    ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ElementName = elementName;
                }
            }
        }

        /// <summary>
        /// description
        /// </summary>
        public string Description
        {
            get { return ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.Description; }
            set
            {
                if (value != ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.Description)
                {
                    description = value;
                    ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.Description = description;
                }
            }
        }


        #region commanding

        public ICommand AcceptCommand
        {
            get
            {
                // The accept action copies each property back into Metadata, and because the
                // getters read that same Metadata, this reassigns the current values before
                // raising RequestClose.
                if (this.acceptCommand == null)
                    this.acceptCommand = new GetCommand<object>(o =>
                    {
                        ((SheetPileWallModel)((Application)Application.Current).Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ProjectName = ProjectName;
                        ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.ElementName = ElementName;
                        ((SheetPileWallModel)System.Windows.Application.Current.Properties[PluginModule.SHEETPILEWALL_KEY_NAME]).Metadata.Description = Description;
                        // RequestClose is invoked without a null check, so the view must subscribe
                        // before the command runs or this throws.
                        this.RequestClose(this, new EventArgs());
                    });
                return this.acceptCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (this.cancelCommand == null)
                    this.cancelCommand = new GetCommand<object>(o =>
                    {
                        // Cancel does not revert anything, because the setters have already
                        // written to the model; it only asks the view to close.
                        this.RequestClose(this, new EventArgs());
                    });
                return this.cancelCommand;
            }
        }

        /// <summary>
        /// event handler for closing the ProjectInformationDialogView
        /// </summary>
        public event EventHandler RequestClose;
        #endregion
    }
}
