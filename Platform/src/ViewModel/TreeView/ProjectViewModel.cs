namespace Platform.ViewModel.TreeView
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;    
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using BIM.PlatformAccessLayer;
    using BIM.PlatformAccessLayer.NorvaRoPlatform;   
    using Platform.Assets.Resources;
    using Platform.Helpers;
    using Platform.Interfaces;
    using Platform.Views.Dialogs;

    /// <summary>
    /// Wrapper class for Project instances of NorvaRo WCF Service
    /// </summary>
    internal class ProjectViewModel : BaseViewModel
    {
        /// <summary>
        /// label
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// amount of documents within project
        /// </summary>
        private int _countDocuments;

        /// <summary>
        /// Reference to the proxied project
        /// </summary>
        private ProjectInfo _projectInfo = null;
        
        /// <summary>
        /// A collection of arranged/wrapped documents
        /// </summary>
        private ObservableCollection<DocumentViewModel> _documents = new ObservableCollection<DocumentViewModel>();
        
        /// <summary>
        /// Action for setting button states from ApplicationMVC level of the App
        /// </summary>
        private Action<Buttons, bool> ButtonStateSetterAction = null;

        /// <summary>
        /// Holds an instance of the data context object (MVC Controller)
        /// </summary>
        private IProjectDataContext _context = null;

        /// <summary>
        /// empty ctor
        /// </summary>
        public ProjectViewModel()
        {
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="projectInfo">instance of ProjectInfo under initialisation</param>
        /// <param name="context">Instance of _ProjectMVC_Controller</param>
        public ProjectViewModel(ProjectInfo projectInfo, IProjectDataContext context)
        {            
            // A null project is rejected before any property or the document loop reads it.
            if (projectInfo == null)            
                throw new ArgumentNullException("projectInfo");
            
            _projectInfo = projectInfo;
            _context = context;
            // A null context throws NullReferenceException here.
            this.ButtonStateSetterAction = new Action<Buttons, bool>(context.SetButtonVisibility);
           
            // Each document receives the document context, so its commands and selection work. A
            // null Documents list throws.
            foreach (var d in _projectInfo.Documents)
            {
                this._documents.Add(new DocumentViewModel(d, context.DocumentContext));
            }

            // Reading Documents sorts the list before it is counted.
            this.CountDocuments = this.Documents.Count();
            this.RemoveDocumentCommand = new DelegateCommand((o) => RemoveDocument(o), (o) => { return true; });
        }

        /// <summary>
        /// Constructor for computing number of documents within the appropriate project
        /// </summary>
        /// <param name="projectInfo">instance of ProjectInfo under initialisation</param>
        public ProjectViewModel(ProjectInfo projectInfo)
        {
            // This constructor sets no context, so CountDocuments stays 0. RemoveDocument still
            // shows its dialog but removes nothing.
            if (projectInfo == null)
                throw new ArgumentNullException("projectInfo");

            _projectInfo = projectInfo;
            foreach (var d in _projectInfo.Documents)
            {
                // These documents come from the constructor without a context, so they have no
                // commands.
                this._documents.Add(new DocumentViewModel(d));
            }

            this.RemoveDocumentCommand = new DelegateCommand((o) => RemoveDocument(o), (o) => { return true; });
        }

        /// <summary>
        /// Gets or sets the label for current instance
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                // Selecting a project turns the Open button off, while selecting a document turns
                // it on. Deselecting changes nothing.
                if (this.ButtonStateSetterAction != null && _isSelected)
                {
                    this.ButtonStateSetterAction(Buttons.Open, false);
                }
            }
        }

        /// <summary>
        /// gets the reference to the refered BimConnectModel's element ProjectInfo
        /// </summary>
        public ProjectInfo ProjectInfo
        {
            get
            {
                return _projectInfo;
            }
        }

        /// <summary>
        /// Gets the name of the owner/creator of the project
        /// </summary>
        public string Owner
        {
            get
            {
                return _projectInfo.Owner;
            }
        }

        /// <summary>
        /// Gets the list of documents processed within the appropriate project 
        /// </summary>
        public ObservableCollection<DocumentViewModel> Documents
        {
            get
            {
                // _documents is sorted in place by DocumentName on every read, so added or renamed
                // documents take their place on the next read.
                CollectionHelper.Sort<DocumentViewModel, string>(_documents, item => item.DocumentName);
                return _documents;
            }
        }

        /// <summary>
        /// Gets the name of the project
        /// </summary>
        public string ProjectName
        {
            get
            {
                return _projectInfo.Name;
            }
        }

        /// <summary>
        /// Gets or sets the count of processed documents within the appropriate project
        /// </summary>
        public int CountDocuments
        {
            get
            {
                return _countDocuments;
            }

            set
            {
                _countDocuments = value;
                this.OnPropertyChanged("CountDocuments");
            }
        }

        /// <summary>
        /// Gets or sets system command   
        /// </summary>
        public ICommand RemoveDocumentCommand { get; set; }
        /// <summary>
        /// reacts to invokation of RemoveDocument-button-behaviour
        /// </summary>
        /// <param name="param">Generic parameters passed by the invoker</param>
        /// <exception cref="ArgumentNullException">Thrown when the parameter is not a document</exception>
        private void RemoveDocument(object param)
        {
            DocumentViewModel document = param as DocumentViewModel;
            // Any parameter that is not a DocumentViewModel, including null, raises
            // ArgumentNullException.
            if (document == null)
                throw new ArgumentNullException("document");

            NorvaRoMessageBox messageBox = new NorvaRoMessageBox
                (
                    string.Format("{0} {1}?", Labels.RemoveDocDialog_AreYouSure, document.DocumentName),
                    Labels.RemoveDocDialog_RemoveDocument,
                    System.Windows.MessageBoxButton.YesNo,
                    System.Windows.MessageBoxImage.Warning
                );

            if (messageBox.ShowDialog() == true)
            {
                // Without a document context, confirming the dialog does nothing.
                if (this._context != null && this._context.DocumentContext != null)
                {
                    // The outcome arrives through the callback, which receives the info and
                    // whether the removal succeeded.
                    this._context.DocumentContext.RemoveDocument(
                        document.Info,
                        (info, removed) =>
                            {
                                // On failure, the document stays listed and the user is told to
                                // try again later.
                                if (!removed)
                                {
                                    this._context.DocumentContext.ShowNorvaRoMessageBox(
                                        Labels.RemoveDocDialog_RemoveDocInfo,
                                        $"{Labels.RemoveDocDialog_FailedToRemove} {document.DocumentName} " +
                                        $"{Labels.RemoveDocDialog_TryItLater}",
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                                }
                                
                                else
                                {
                                    // Queuing the change on the dispatcher keeps the bound
                                    // collection changed from the dispatcher's thread whatever
                                    // thread the callback runs on. SystemIdle defers it until
                                    // pending work is done.
                                    WindowDispather.CurrentDispacher.BeginInvoke(new Action(() =>
                                    {
                                        this._documents.Remove(document);
                                        // The count is decremented rather than recounted from
                                        // Documents.
                                        this.CountDocuments -= 1;
                                    }), System.Windows.Threading.DispatcherPriority.SystemIdle);
                                }
                            }
                            );
                }
            }
        }

        /// <summary>
        /// Gets the proxy that store the data
        /// </summary>
        /// <returns>Instance of the proxy stored data</returns>
        internal override PlatformProxy GetProxy()
        {
            return null;
        }
    }
}
