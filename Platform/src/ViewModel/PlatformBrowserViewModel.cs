using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using BIM.PlatformAccessLayer;
using BIM.PlatformAccessLayer.NorvaRoPlatform;
using Platform.Assets.Resources;
using Platform.Helpers;
using Platform.Interfaces;
using Platform.ViewModel.TreeView;
using Platform.Views.Dialogs;
using System.Windows.Data;

namespace Platform.ViewModel
{
    /// <summary>
    /// ViewModel with logic for access and managing data into browser view
    /// </summary>
    internal class PlatformBrowserViewModel : BaseViewModel, IDocumentDataContext, IProjectDataContext, IDataContext
    {
        #region public

        public ListCollectionView TagsList { get; set; }

        public ListCollectionView TagsComboBox { get; set; }

        public ObservableCollection<ProjectViewModel> InitProjects { get; set; }

        /// <summary>
        /// Rebuilds Projects from InitProjects, so any owner, author or text filter applied earlier
        /// is dropped here. Tags that are not visible count as selected. With two or more such tags
        /// a document stays if it carries any one of them; with one or none, every document of
        /// every project is kept.
        /// </summary>
        public void FilterByTags()
        {
            var selTags = AllTags.Where(t => t.IsSelected || !t.IsVisible).Select(t => t.TagName);
            if (selTags.Count() > 1)
            {
                Projects.Clear();
                // Fresh ProjectViewModel instances are built so that clearing their Documents
                // leaves the lists under InitProjects untouched.
                InitProjects.ToList().ForEach(p => Projects.Add(new ProjectViewModel(p.ProjectInfo, this)));

                //keep only documents sharing any of the selected tags
                Projects.ToList().ForEach(p =>
                                   {
                                       // Any-match rule: a document tagged only "a" stays when "a"
                                       // and "b" are selected. FilterProjects uses the stricter
                                       // all-match rule.
                                       var documents = p.Documents.Where(d => d.Info.Tags.Intersect(selTags).Count() > 0).ToList();
                                       p.Documents.Clear();
                                       documents.ForEach(d => p.Documents.Add(d));
                                       p.CountDocuments = documents.Count;
                                   });
            }
            else
            {
                Projects.Clear();
                InitProjects.ToList().ForEach(p => Projects.Add(new ProjectViewModel(p.ProjectInfo, this)));

                //calculate all documents on project
                Projects.ToList().ForEach(p => p.CountDocuments = p.Documents.Count);
            }
        }

        /// <summary>
        /// Matching on project names is case-sensitive and ignores the other filters. Blank input
        /// returns early and leaves the current Projects as they are.
        /// </summary>
        public void SearchInProjects(string input)
        {
            if (string.IsNullOrWhiteSpace(input)) return;
            IEnumerable<ProjectViewModel> projs = null;

            projs = InitProjects.Where(p => p.ProjectName.Contains(input));

            Projects.Clear();
            projs.ToList().ForEach(p => Projects.Add(new ProjectViewModel(p.ProjectInfo, this)));
        }

        /// <summary>
        /// Filters run in a fixed order: owner and project name narrow the projects, then author,
        /// all selected tags and title text narrow the documents of each rebuilt project. Each
        /// later step only sees what the earlier steps kept. The owner and project dropdown lists
        /// are rebuilt only when the selection actually changes.
        /// </summary>
        public void FilterProjects(string owner, string projectName, string author, string searchInput)
            {
            IEnumerable<ProjectViewModel> projs = new List<ProjectViewModel>(InitProjects.Distinct());
            var rp = new ResourceProvider();

            if (!string.IsNullOrEmpty(owner))
                projs = projs.Where(p => p.Owner.Equals(owner)).Distinct();
            // _selectedOwner is static, so it is shared by every instance of this view model. It
            // decides whether ProjectsNames returns the full list or the filtered one.
            if (_selectedOwner != owner)
            {
                _selectedOwner = owner;
                if (!string.IsNullOrEmpty(owner))
                {
                    _projectsNamesFiltered.Clear();
                    var projNames = projs.Select(p => p.ProjectName).Distinct().ToList();
                    projNames.Sort();
                    // The prompt label always sits at index 0, ahead of the sorted names, so a
                    // consumer that treats index 0 as "no selection" keeps working.
                    _projectsNamesFiltered.Insert(0, rp.Labels["PlatformBrowserVM_SelectProject"]);
                    projNames.ForEach(p => _projectsNamesFiltered.Add(p));
                    // A project name that does not belong to the new owner is reset to empty, so
                    // that the next step does not filter everything out.
                    if (!_projectsNamesFiltered.Contains(projectName))
                        projectName = string.Empty;
                }
                OnPropertyChanged("ProjectsNames");
            }
            if (!string.IsNullOrEmpty(projectName))
                projs = projs.Where(p => p.ProjectName.Equals(projectName)).Distinct();

            // This is compared after projectName may have been cleared above, so switching owner
            // also resets the author list when the old project no longer fits.
            if (_selectedProject != projectName)
            {
                _selectedProject = projectName;
                if (!string.IsNullOrEmpty(projectName))
                {
                    _taskAuthorsFiltered.Clear();

                    var authors = projs.SelectMany(p => p.Documents.Select(d => d.Info.Author)).Distinct().ToList();
                    authors.Sort();

                    _taskAuthorsFiltered.Insert(0, rp.Labels["PlatformBrowserVM_SelectAuthor"]);
                    authors.ForEach(n => _taskAuthorsFiltered.Add(n));

                    // The author is dropped when no document of the remaining projects has that
                    // author.
                    if (!_taskAuthorsFiltered.Contains(author))
                        author = string.Empty;
                }
                OnPropertyChanged("TaskAuthors");
            }

            Projects.Clear();
            // New view models are used so the document removals below never reach InitProjects.
            projs.ToList().ForEach(p => Projects.Add(new ProjectViewModel(p.ProjectInfo, this)));

            if (!string.IsNullOrEmpty(author))
            {
                foreach (var p in Projects)
                {
                    var documents = p.Documents.Where(d => d.Info.Author == author).ToList();
                    p.Documents.Clear();
                    documents.ForEach(d => p.Documents.Add(d));

                    p.CountDocuments = documents.Count;
                }
            }

            var selTags = AllTags.Where(t => t.IsSelected).Select(t => t.TagName);
            if (selTags.Count() > 0)
            {
                foreach (var p in Projects)
                {
                    // All-match rule: a document is kept only if it carries every selected tag.
                    // With "a" and "b" selected, a document tagged "a" alone is removed. This
                    // assumes tag names in selTags are distinct.
                    var documents = p.Documents.Where(d => d.Info.Tags.Intersect(selTags).Count() == selTags.Count()).ToList();
                    p.Documents.Clear();
                    documents.ForEach(d => p.Documents.Add(d));

                    p.CountDocuments = documents.Count;
                }
            }

            if (!string.IsNullOrWhiteSpace(searchInput))
            {
                foreach (var p in Projects)
                {
                    // Both sides are lowered with the invariant culture, so the title search
                    // ignores case and does not depend on the user's locale.
                    var documents = p.Documents.Where(d => d.Info.Title.ToLowerInvariant().Contains(searchInput.ToLowerInvariant())).ToList();
                    p.Documents.Clear();
                    documents.ForEach(d => p.Documents.Add(d));

                    p.CountDocuments = documents.Count;
                }
            }

            foreach (var proj in Projects)
            {
                proj.Documents.Sort(item => item.DocumentName);
            }

            OnPropertyChanged("Projects");
            // The "no results" message appears when the filtered projects hold zero documents in
            // total, even if some projects remain listed.
            FilterErrorMsgVisibility = Projects.Sum(p => p.Documents.Count()) > 0 ? Visibility.Collapsed : Visibility.Visible;

            }
        #endregion

        #region private
        bool _isOpenButtonActive = false;
        ObservableCollection<TagViewModel> _allTags = new ObservableCollection<TagViewModel>();

        /// <summary>
        /// These static fields keep the dropdown lists alive across instances and window openings;
        /// each project load refills them and clears the selected values.
        /// </summary>
        private static string _selectedOwner = string.Empty;
        private static string _selectedProject = string.Empty;
        private static string _selectedAuthor = string.Empty;

        private static ObservableCollection<string> _projectOwners = new ObservableCollection<string>();
        private static ObservableCollection<string> _projectsNames = new ObservableCollection<string>();
        private static ObservableCollection<string> _taskAuthors = new ObservableCollection<string>();
        private static ObservableCollection<string> _projectsNamesFiltered = new ObservableCollection<string>();
        private static ObservableCollection<string> _taskAuthorsFiltered = new ObservableCollection<string>();
        private bool _isBusy = false; // Determs if automation or not

        private String _calcAppId = null; //  The ID of the Calculation Unit that would be set from the CU environment or through a meta-data document/entity from the platform-end
        private ObservableCollection<ProjectViewModel> _projectsObservation = new ObservableCollection<ProjectViewModel>();
        private ObservableCollection<ProjectViewModel> _projectsObservationFiltered = new ObservableCollection<ProjectViewModel>();
        private bool _isNetworkOnline; // level property for network availability

        private UserStatus _userStatus; // level property for status object 

        private PlatformProxy _proxy = null; // level property for proxy instance
        private System.EventHandler<GetUserProjectsCompletedEventArgs> _getUserProjestsHandler = null; // level property for event handler instance 

        private CommandHelper _openCommand = null; // level property for open command
        private PlatformElement _platformElement = null; // level property - resulting platform element
        private Int32 _error = 0;  // level property - error code to show resulting error message

        private Visibility _filterErrorMsgVisibility = Visibility.Collapsed;
        #endregion

        #region constructors
        /// <summary>
        /// ViewModel constructor - initializes the commands and network stuff
        /// </summary>
        public PlatformBrowserViewModel()
            {
            //Event for network availability 
            NetworkChange.NetworkAvailabilityChanged +=
                new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
            //Set net work availability to show is no internet/service connection error
            IsNetworkAvailable = NetworkInterface.GetIsNetworkAvailable();

            //Observable for collection of projects
            InitProjects = new ObservableCollection<ProjectViewModel>();
            IsBusyIndicatorActive = true;
            _openCommand = new CommandHelper(CanOpen, Open);


            AddNewTagCommand = new DelegateCommand(AddNewTag, obj => true);
            RemoveTagCommand = new DelegateCommand(RemoveTag, obj => true);

            LogoutCommand = new DelegateCommand(Logout, obj => true);

            TagsComboBox = new ListCollectionView(AllTags);

            }
        public void RefreshTreeview()
        {
            Projects = null;
            Projects = new ObservableCollection<ProjectViewModel>(InitProjects.Select(p => new ProjectViewModel(p.ProjectInfo, this)));
        }

        #endregion

        #region methods
        /// <summary>
        /// Event handler method for network availability update
        /// </summary>
        /// <param name="sender">The NetworkChange calss instance</param>
        /// <param name="e">Event arguments including availability and network interface datas</param>
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            //Update network properyty level
            IsNetworkAvailable = e.IsAvailable;
        }

        /// <summary>
        /// Projects and InitProjects each receive their own ProjectViewModel per project. Filtering
        /// can then clear documents in Projects while InitProjects keeps the complete set to
        /// rebuild from. On a cancelled or failed call nothing is loaded, but the busy indicator is still
        /// switched off.
        /// </summary>
        private void GetUserProjectsComplete(object sender, GetUserProjectsCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                // A new window starts with no owner or project picked, so the full lists show.
                _selectedOwner = _selectedProject = string.Empty;
                ProjectOwners.Clear();
                _projectsNames.Clear();
                _taskAuthors.Clear();
                List<String> sharedTags = new List<string>();
                List<String> companyNames = new List<string>();
                List<String> ownerNames = new List<string>();
                List<String> authors = new List<string>();

                foreach (ProjectInfo p in e.Result)
                    {
                    Projects.Add(new Platform.ViewModel.TreeView.ProjectViewModel(p, this));
                    InitProjects.Add(new Platform.ViewModel.TreeView.ProjectViewModel(p, this));
                    // Duplicates are kept here on purpose and are removed with Distinct further
                    // down.
                    sharedTags.AddRange(from doc in p.Documents from t in doc.Tags select t); //getting all tags from all documents (includes duplicates)
                    if (!ownerNames.Contains(p.Owner)) ownerNames.Add(p.Owner);
                    if (!companyNames.Contains(p.Name)) companyNames.Add(p.Name);
                    foreach (DocumentInfo doc in p.Documents)
                    {
                        if (!authors.Contains(doc.Author)) authors.Add(doc.Author);
                    }
                }

                ResourceProvider rp = new ResourceProvider();

                ownerNames.Sort();
                // Each dropdown list gets its prompt label at index 0 first, then the sorted,
                // de-duplicated values.
                ProjectOwners.Insert(0, rp.Labels["PlatformBrowserVM_SelectOwner"]);
                ownerNames.ForEach(item => ProjectOwners.Add(item));
                companyNames.Sort();
                _projectsNames.Insert(0, rp.Labels["PlatformBrowserVM_SelectProject"]);
                companyNames.ForEach(item => _projectsNames.Add(item));
                authors.Sort();
                _taskAuthors.Insert(0, rp.Labels["PlatformBrowserVM_SelectAuthor"]);
                authors.ForEach(item => _taskAuthors.Add(item));

                //process collected tags
                if (sharedTags.Count > 0)
                {
                    //delete all duplicates
                    var tags = new List<string>(sharedTags.Distinct());

                    //add Tags related to this CU in the first order of tags collection
                    if (!String.IsNullOrEmpty(_calcAppId))
                        {
                        // Tags whose text contains the calculation unit id are listed first and
                        // sorted. Only the first of them gets true as the third constructor
                        // argument. They are removed from tags so they are not added a second time
                        // below.
                        var appIdSpecificIDs = tags.Where(t => t.Contains(_calcAppId)).ToList();
                        appIdSpecificIDs.Sort();
                        var index = 0;
                        foreach (var id in appIdSpecificIDs)
                            {
                            _allTags.Add(new TagViewModel(id, true, 0 == index++));
                            tags.Remove(id);
                        }
                    }
                    //add others without markup - true - selected, false - not selected
                    tags.Sort();
                    foreach (string sTag in tags)
                    {
                        _allTags.Add(new TagViewModel(sTag, true, false));
                    }
                }



            }

            IsBusyIndicatorActive = false;
        }

        #endregion

        #region properties
        /// <summary>
        /// Network availability property (internet and network services) - raise by signal from the class constructor - 
        /// The NetworkChange.NetworkAvailabilityChanged event (here triggers the change) and dependent IsNetworkAvailable checks - 
        /// the constructor creates a delegate making it robust for network state changes after the view model has been initialized.
        /// </summary>
        internal bool IsNetworkAvailable
        {
            get
            {
                return _isNetworkOnline;
            }
            set
            {
                _isNetworkOnline = value;
                // Only the change to offline records error code 3 and raises a notification. Going
                // back online updates the value without notifying.
                if (!_isNetworkOnline)
                {
                    _error = 3;
                    OnPropertyChanged("IsNetworkAvailable");
                }
            }

        }

        public Window ParentWindow { get; set; }

        /// <summary>
        /// PlatformBrowser application tags list
        /// </summary>
        public ObservableCollection<TagViewModel> AllTags
        {
            get
            {
                return _allTags;
            }
        }


        /// <summary>
        /// Is there any unchecked tags for this app id from the platform
        /// </summary>
        public Boolean HasTags
        {
            get
            {
                // True when at least one tag is not selected.
                return AllTags.Where(t => !t.IsSelected).Count() > 0;
            }
        }

        /// <summary>
        /// Static combobox list of project owners
        /// </summary>
        public static ObservableCollection<String> ProjectOwners
        {
            get => _projectOwners;
            set
            {
                _projectOwners = value;
            }
        }

        /// <summary>
        /// Static combobox list of project names
        /// </summary>
        public static ObservableCollection<String> ProjectsNames
        {
            // While an owner is selected, this returns the list filtered for that owner. Bindings
            // must be refreshed with a ProjectsNames change notification, as FilterProjects does.
            get => string.IsNullOrEmpty(_selectedOwner) ? _projectsNames : _projectsNamesFiltered;
            set
            {
                _projectsNames = value;
            }
        }

        /// <summary>
        /// Static combobox list of task authors
        /// </summary>
        public static ObservableCollection<String> TaskAuthors
        {
            get => string.IsNullOrEmpty(_selectedProject) ? _taskAuthors : _taskAuthorsFiltered;
            set
            {
                _taskAuthors = value;
            }
        }

        /// <summary>
        /// Static combobox list of static options for period where documnets are made
        /// </summary>
        public static ObservableCollection<String> TimeRangeOptions
        {
            get
            {
                // A new collection is built on every read, so changes made to the returned list
                // are not kept.
                return new ObservableCollection<string>{Labels.PlatformBrowserVM_SelectTimeRange, Labels.PlatformBrowserVM_LastWeek, Labels.PlatformBrowserVM_LastMonth, Labels.PlatformBrowserVM_LastYear};
            }
        }

        /// <summary>
        /// Automation Boolean property state that triggers the Platform window to start
        /// </summary>
        public bool IsBusyIndicatorActive
        {
            get
            {
                return _isBusy;
            }
            //set state of automation
            set
            {
                // Setting the same value again returns early, so repeated on/off calls raise no
                // extra notifications.
                if (_isBusy == value) return;
                _isBusy = value;
                OnPropertyChanged("IsBusyIndicatorActive");
            }
        }

        /// <summary>
        /// Observable collection of ProjectViewModel objects overlaying the collection of this ProjectInfo objects fron the proxy - constucts collection of ProjectViewModel instances based on the platfrom side proxy model
        /// </summary>

        public ObservableCollection<ProjectViewModel> Projects
        {
            get
            {
                return _projectsObservation;
            }
            set
            {
                _projectsObservation = value;
                OnPropertyChanged("Projects");
            }
        }

        /// <summary>
        /// Observable level property - used in object data binding in MainWindow.xaml - result of proxy mapping - shows data on the screen.
        /// </summary>
        public UserStatus UserStatus
        {
            get
            {
                // When no status has been loaded yet, a placeholder object with zero values and
                // empty strings is returned, so bindings never receive null.
                return _userStatus == null
                           ? new UserStatus
                                 {
                                     AvailableSpace = 0,
                                     Credits = 0,
                                     Roles = new string[]{""},
                                     NickName = "",
                                     UsedSpace = 0,
                                     UserAccountManageLink = ""
                                 }
                           : _userStatus;
            }
            set
            {
                this._userStatus = value;
                OnPropertyChanged("UserStatus");
            }
        }

        public Visibility FilterErrorMsgVisibility
        {
            get
            {
                return _filterErrorMsgVisibility;
            }

            set
            {
                _filterErrorMsgVisibility = value;
                this.OnPropertyChanged("FilterErrorMsgVisibility");
            }
        }

        /// <summary>
        /// The elelement object that will be communicated with adapter at the end of the process.
        /// </summary>
        internal PlatformElement PlatformElement
        {
            get
            {
                return _platformElement;
            }
        }

        /// <summary>
        /// Set by the Main Code class on initlialization of the ViewModel - is called to close the open Platform window if all goes Ok with opening procedure
        /// </summary>
        internal Action WindowCloseAction { get; set; } // action method for window close - stored here



        private bool IsOpenButtonActive
        {
            get
            {
                return _isOpenButtonActive;
            }
            set
            {
                _isOpenButtonActive = value;
                // Forces WPF to query CanOpen again, so the Open button is enabled or disabled at
                // once without waiting for the next input event.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        private DocumentViewModel SelectedDocument { get; set; }


        /// <summary>
        /// + Command property for the Open Button
        /// </summary>
        public ICommand OpenButtonCommand
        {
            get { return _openCommand; }
        }

        #endregion

        #region commands

        /// <summary>
        /// Command methd for Open Button to determ is the button can be used
        /// </summary>
        /// <param name="obj">Selected item in the tree view</param>
        /// <returns>True if the open button is active</returns>
        private bool CanOpen(object obj)
        {
            return IsOpenButtonActive;
        }

        /// <summary>
        /// The <c>Open</c> method firing when the button action, gets a document from platform and loads its metadata into the PlatformElement object to be communicated to adapter and to CU. 
        /// Tis also where the error handling takes major responsibilities. It eventually shows message boxes.
        /// </summary>
        /// <param name="parameter">Selected item in the tree view</param>
        private void Open(object parameter)
            {
            // When offline, nothing is contacted and only the connectivity message is shown.
            if (this.IsNetworkAvailable)
                {
                this.IsBusyIndicatorActive = true;
                this._error = 0;

                try
                {
                    // Now Open button actions
                    if (SelectedDocument != null)
                    {
                        // Create a new PlatformElement instance, uninitialized
                        var pe = new PlatformElement {CalculationUnitId = this._calcAppId};

                        //Login
                        if (LoginHelper.Login(this._proxy, ParentWindow))
                        {
                            // Try to load the selected document into the PlatformElement instance
                            if (PlatformHelper.LoadNativeElementToPlatform(this._proxy, pe, SelectedDocument) || pe.Metadata != null)
                            {
                                this._platformElement = pe;

                                // Close - hide Platform window method store here form client code
                                if (WindowCloseAction != null)
                                {
                                    // The window is closed only after _platformElement is set, so
                                    // the code that reads PlatformElement after closing sees the
                                    // result.
                                    this.WindowCloseAction();
                                }
                            }
                            else
                            {
                                _error = 1;
                            }
                            
                        }
                        else
                        {
                            _error = 2; 
                        }
                    }
                } catch
                {}
                finally
                {
                    // Switch Off the animation
                    this.IsBusyIndicatorActive = false;
                    // Handle errors
                    this.Error(0);
                }
            }
            else
            {
                this.Error(3); // No internet connectivity     
            }


        }

        /// <summary>
        /// <c>Error</c> method handles setting and showing errors in the message boxes. Has not commandline error handling, but can by build for components that have command line support.
        /// </summary>
        /// <param name="newError">New error method for settting and handling error at the same time</param>
        public void Error(Int32 newError = 0)
        {
            var rp = new ResourceProvider();
            switch (this._error)
            {
                // LAST ERROR CASE 0 - NO ERROR
                case 0:
                    return;
                // CASE 1 - WRONG DOCUMENT FOR TH CU
                case 1:
                    var emb1 = new NorvaRoMessageBox(rp.Labels["OpenFromPlatform_WrongCalculatorDocument"], rp.Labels["Common_ErrorWindowTitle"],MessageBoxButton.OK, MessageBoxImage.Exclamation );
                    emb1.ShowDialog();
                    break;
                // CASE 2 - PLATFORM CONNECTION FAILED
                case 2:
                    var emb2 = new NorvaRoMessageBox(rp.Labels["ConnectionFail"], rp.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    emb2.ShowDialog();
                    break;
                //CASE 3 - NO INTERNET CONNECTIVITY
                case 3:
                    var emb3 = new NorvaRoMessageBox(rp.Labels["Info_InternetConnectivity"], rp.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    emb3.ShowDialog();
                    break;
                //CASE 4 - NOT LOGGED IN
                case 4:
                    var emb4 = new NorvaRoMessageBox(rp.Labels["Info_NotLoggedIn"], rp.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    emb4.ShowDialog();
                    break;
            }

            this._error = newError;
        }

        public ICommand AddNewTagCommand { get; set; }
        public ICommand RemoveTagCommand { get; set; }

        public ICommand LogoutCommand { get; set; }

        private void AddNewTag(object param)
        {
            // The command parameter is expected to be a TagViewModel.
            var tag = param as TagViewModel;
            tag.IsSelected = true;
        }

        private void RemoveTag(object param)
        {
            var tag = param as TagViewModel;
            tag.IsSelected = false;
        }

        /// <summary>
        /// After a comment or attachment upload, drops view models of existing attachments that the
        /// upload replaced, matching them by ContentLink. Items in newAtts are compared by
        /// reference and skipped, so the newly added entries stay in place. Each replaced item is
        /// first looked for among the document's own attachments, where the counter is lowered.
        /// Otherwise it is looked for in the comments, and the search stops at the first comment it
        /// is removed from.
        /// </summary>
        private void RemoveAttachmentViewModels(DocumentInfo info, List<Attachment> overridenAttachments, Attachment[] newAtts)
        {
            IsBusyIndicatorActive = true;
            try
            {
                if (overridenAttachments.Count > 0)
                {
                    // The document is found by reference equality of its Info in the projects
                    // currently shown.
                    var doc =
                        _projectsObservation
                        .Select(proj => proj.Documents.FirstOrDefault(d => d.Info == info))
                        .FirstOrDefault(d => d != null);
                    if (doc != null)
                    {
                        AttachmentViewModel att = null;
                        foreach (var overridenAttachment in overridenAttachments)
                        {
                            att =
                                doc.Attachments
                                    .FirstOrDefault(
                                        a => !newAtts.Contains(a) && a.ContentLink == overridenAttachment.ContentLink);
                            if (att != null && doc.Attachments.Remove(att))
                            {
                                doc.CountAttachments--;
                            }
                            else
                            {
                                foreach (var comment in doc.Comments)
                                {
                                    att =
                                        comment.MediaElements.FirstOrDefault(
                                            a => !newAtts.Contains(a) && a.ContentLink == overridenAttachment.ContentLink);
                                    if (att != null && comment.MediaElements.Remove(att))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {}
            finally
            {
                this.IsBusyIndicatorActive = false;
                this.Error(0);
            }
        }
        private void Logout(object param)
        {
            try
            {
                _proxy.Logout();
            }
            catch {}
            finally
            {
                this.Error(0);
            }
            // The window is closed even when logout throws.
            ParentWindow.Close();
        }
        #endregion

        #region Interfaces
        /// <summary>
        /// single projects documnets
        /// </summary>
        IDocumentDataContext IProjectDataContext.DocumentContext { get { return this; } }

        /// <summary>
        /// current selected document active in the treeview
        /// </summary>
        /// <param name="value">currently selected DocumentViewModel</param>
        void IDocumentDataContext.SetSelectedDocument(DocumentViewModel value)
        {
            this.SelectedDocument = value;
        }

        /// <summary>
        /// Controlling visiblityu of a buttons
        /// </summary>
        /// <param name="buttonId">Identifier of a button</param>
        /// <param name="visibility">visibility of a button</param>
        void IDataContext.SetButtonVisibility(Buttons buttonId, bool visibility)
        {
            switch (buttonId)
            {
                case Buttons.Open:
                    this.IsOpenButtonActive = visibility;
                    break;
            }
        }

        /// <summary>
        /// get full single document metadata by selected document info
        /// </summary>
        /// <param name="info">selected documnet info</param>
        /// <returns>full document metadata</returns>
        Document IDocumentDataContext.GetDocument(DocumentInfo info)
        {
            Document ret = null;
            if (this.IsNetworkAvailable)
            {
                //Start animation;
                this.IsBusyIndicatorActive = true;

                try
                {
                    if (LoginHelper.Login(this._proxy, ParentWindow))
                    {
                        ret = this._proxy.GetDocument(info);
                    }
                    else
                    {
                        this._error = 4; // Not logged in
                    }
                }
                catch {}
                finally
                {
                    IsBusyIndicatorActive = false;
                    this.Error();
                }
            }
            else
            {
                this.Error(3); // No internet connectivity     
            }
            return ret;
        }

        /// <summary>
        /// rename selected document
        /// </summary>
        /// <param name="info">selected document info</param>
        Document IDocumentDataContext.RenameDocument(DocumentInfo info)
        {
            Document ret = null;
            if (this.IsNetworkAvailable)
            {
                //Start animation;
                this.IsBusyIndicatorActive = true;

                try
                {
                    CreateDuplicateRename renameWnd = new CreateDuplicateRename(info.Title);
                    renameWnd.Owner = ParentWindow;
                    if (renameWnd.ShowDialog() == true)
                    {
                        if (LoginHelper.Login(this._proxy, ParentWindow))
                        {
                            // document names have to be unique
                            if (Projects.SelectMany(p => p.Documents).Where(docVM => docVM.DocumentName == renameWnd.newNameTextBox.Text).FirstOrDefault() != null)
                            {
                                var emb = new NorvaRoMessageBox(Labels.AddDocument_AddingUniqueTaskName, Labels.AddDocument_AddingTaskName, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                emb.ShowDialog();
                            }
                            else
                            {
                                Document docToEdit = _proxy.GetDocument(info);
                                docToEdit.Info.Title = renameWnd.newNameTextBox.Text;
                                ret = this._proxy.UpdateDocument(docToEdit);
                                // The shown view model is matched by ID and its title updated
                                // locally, so the tree reflects the new name without reloading.
                                var docViewModel = Projects.SelectMany(p => p.Documents).Where(docVM => docVM.Info.ID == info.ID).FirstOrDefault();
                                if (docViewModel != null)
                                    docViewModel.Info.Title = docToEdit.Info.Title;
                            }
                        }
                        else
                        {
                            this._error = 4; // Not logged in
                        }
                    }
                }
                catch {}
                finally
                {
                    IsBusyIndicatorActive = false;
                    this.Error();
                }
            }
            else
            {
                this.Error(3); // No internet connectivity     
            }
            return ret;
        }

        /// <summary>
        /// add comment to selected document
        /// </summary>
        /// <param name="info">selected document info</param>
        Comment IDocumentDataContext.AddComment(DocumentInfo info)
        {
            Comment ret = null;
            if (this.IsNetworkAvailable)
            {
                //Start animation;
                this.IsBusyIndicatorActive = true;

                try
                {
                    if (LoginHelper.Login(this._proxy, ParentWindow))
                    {
                        AddComments cw = new AddComments();
                        cw.Owner = ParentWindow;
                        if (cw.ShowDialog() == true)
                        {
                            List<Attachment> overridenAtts = new List<Attachment>();
                            Document doc = this._proxy.GetDocument(info);

                            // setting the user nick name as author name
                            ret = PlatformHelper.AddComment(this._proxy, doc, cw.ContentPaths.ToArray(),
                                                            _userStatus.NickName, cw.CommentTitle.Text,
                                                            cw.CommentTBox.Text, ref overridenAtts);
                            // ret.Media is passed as the new attachments so they are not removed
                            // along with the replaced ones.
                            RemoveAttachmentViewModels(info, overridenAtts, ret.Media);
                        }
                    }
                    else
                    {
                        this._error = 4; // Not logged in
                    }
                }
                catch {}
                finally
                {
                    IsBusyIndicatorActive = false;
                    this.Error();
                }
            }
            else
            {
                this.Error(3); // No internet connectivity     
            }
            return ret;
        }

        /// <summary>
        /// add attachment to selected document
        /// </summary>
        /// <param name="info">selected document info</param>
        Attachment IDocumentDataContext.AddAttachement(DocumentInfo info)
        {
            Attachment ret = null;
            if (this.IsNetworkAvailable)
            {
                //Start animation;
                this.IsBusyIndicatorActive = true;

                try
                {
                    if (LoginHelper.Login(this._proxy, ParentWindow))
                    {

                        AddImgAttachments addimgattachway = new AddImgAttachments();
                        addimgattachway.Owner = ParentWindow;
                        // Value assumes ShowDialog returned a result.
                        if (addimgattachway.ShowDialog().Value)
                        {
                            if (File.Exists(addimgattachway.SelectedFileFullPath))
                            {
                                List<Attachment> overridenAtts = new List<Attachment>();
                                ret = PlatformHelper.AddAttachment(this._proxy, info,
                                                                        addimgattachway.SelectedFileFullPath,
                                                                        ref overridenAtts);

                                RemoveAttachmentViewModels(info, overridenAtts, new[]{ret});
                            }
                        }
                    }
                    else
                    {
                        this._error = 4; // Not logged in
                    }
                }
                catch {}
                finally
                {
                    IsBusyIndicatorActive = false;
                    this.Error();
                }
            }
            else
            {
                this.Error(3); // No internet connectivity   
            }
            return ret;
        }


        /// <summary>
        /// open attachment - show in app
        /// </summary>
        /// <param name="info">selected document info</param>
        /// <param name="attachment">selected attachment</param>
        bool IDocumentDataContext.OpenAttachment(DocumentInfo info, Attachment attachment)
        {
            if (this.IsNetworkAvailable)
            {
                // Start animation
                this.IsBusyIndicatorActive = true;


                try
                {
                    if (LoginHelper.Login(this._proxy, ParentWindow))
                    {
                        String filename = PlatformHelper.DownloadAttachment(_proxy, attachment);
                        if (string.IsNullOrEmpty(filename))
                        {
                            // Returning from inside try still runs the finally block, so the busy
                            // indicator is reset and any stored error is shown.
                            return false;

                        }

                        System.Diagnostics.Process.Start(filename);
                        return true;
                    }
                    else
                    {
                        this._error = 4; // Not logged in
                        return false;
                    }
                }
                catch {}
                finally
                {
                    Error();
                    IsBusyIndicatorActive = false;
                }
            }
            else
            {
                this.Error(3); // No internet connectivity        
            }

            return false;
        }

        /// <summary>
        /// remove attachment from selected document
        /// </summary>
        /// <param name="info">selected document info</param>
        /// <param name="attachment">selected attachment</param>
        bool IDocumentDataContext.RemoveAttachment(DocumentInfo info, Attachment attachment)
        {
            bool ret = false;
            if (this.IsNetworkAvailable)
            {
                //Start animation
                this.IsBusyIndicatorActive = true;

                try
                {
                    if (LoginHelper.Login(this._proxy, ParentWindow))
                    {
                        ret = PlatformHelper.RemoveAttachment(this._proxy, info, attachment);
                    }
                    else
                    {
                        this._error = 4; // Not logged in
                    }
                }
                catch
                {
                    // The finally block still runs after this return, so the indicator is reset
                    // and Error is called.
                    return false;
                }
                finally
                {
                    IsBusyIndicatorActive = false;
                    Error();
                }
            }
            else
            {
                this.Error(3); // No internet connectivity        
            }
            return ret;
        }

        /// <summary>
        /// remove selected document
        /// </summary>
        /// <param name="info">selected documnet info</param> 
        private Boolean RemoveDocumentAction(DocumentInfo info)
        {
            Boolean ret = false; 

            if (this.IsNetworkAvailable)
            {
                // Starts as true once online, so the value only becomes false if login fails or the
                // removal call returns false or throws.
                ret = true; 
                // We want to wait 0.5 second even if operation is faster then that
                this.IsBusyIndicatorActive = true;
                // Keeps the busy indicator up for at least half a second. This blocks the worker
                // thread, not the UI.
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(0.5f));
                
                try
                {
                    PlatformProxy myProxy = new PlatformProxy();
                    bool loggedIn = false;
                    RunOnUiThread(() => loggedIn = LoginHelper.Login(myProxy, ParentWindow));
                    if (loggedIn)
                    {
                        ret = myProxy.RemoveDocument(info);

                    }
                    else
                    {
                        ret = false;
                        this._error = 4; // Not logged in
                    }
                }
                catch
                {
                    ret = false; 
                }
                finally
                {
                    this.IsBusyIndicatorActive = false;
                    RunOnUiThread(() => Error());
                }
            }
            else
            {
                RunOnUiThread(() => this.Error(3)); // No internet connectivity
            }

            return ret;
        }

        private void RunOnUiThread(Action action)
        {
            var dispatcher = ParentWindow != null ? ParentWindow.Dispatcher : Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }


        private delegate Boolean RemoveDocumentDelegate(DocumentInfo info);

        void IDocumentDataContext.RemoveDocument(DocumentInfo info, Action<DocumentInfo, Boolean> callBack)
        {
            RemoveDocumentDelegate del = RemoveDocumentAction;
            // EndInvoke hands back the result or rethrows an exception from RemoveDocumentAction, which counts as a failed removal.
            // The callback runs on the worker thread, so it must dispatch any UI work itself.
            del.BeginInvoke(info, ar =>
                                {
                                    Boolean ret;
                                    try
                                    {
                                        ret = del.EndInvoke(ar);
                                    }
                                    catch
                                    {
                                        ret = false;
                                    }
                                    if (callBack != null)
                                        callBack(info, ret);
                                }, null);
        }

        void IDataContext.ShowNorvaRoMessageBox(String caption, String message, MessageBoxButton messageButtons, MessageBoxImage icon)
        {
            if (ParentWindow != null)
            {
                // The message box is queued on the window's dispatcher, so this can be called from
                // worker threads. It does nothing when no parent window is set.
                ParentWindow.Dispatcher.BeginInvoke(new Action(delegate()
                                                                   {
                                                                       var emb = new NorvaRoMessageBox(message, caption,
                                                                                                       messageButtons,
                                                                                                       icon);
                                                                       emb.ShowDialog();
                                                                   }));
            }
        }
        #endregion

        #region OBSOLETE
        /// <summary>
        /// Logs in, loads the user status and optionally starts the asynchronous project fetch. The
        /// completion handler must be registered before the first fetch, which happens only when
        /// first is true, so that it is not added twice. On failed login the window is closed when
        /// close is true.
        /// </summary>
        internal bool Login(bool first = false, bool refresh = true, bool close = true)
            {
            // Log the user in. Grab credentials from the config file or if they don't exist, show login window.
            if (LoginHelper.Login(this._proxy, ParentWindow))
            {
                // Get Status of the user to display avaialble disk space and credits
                this.UserStatus = this._proxy.GetStatus();

                if (first) // reg event handler only once
                {
                    // The handler is kept in a field so Close can unregister the same delegate
                    // instance.
                    this._getUserProjestsHandler = GetUserProjectsComplete; // event handler only once, reuse if refreshed

                    _proxy.RegisterGetUserProjectsCompleted(this._getUserProjestsHandler);
                }

                // Only refresh if required
                if (refresh)
                {
                    // Get user projects
                    this._proxy.GetUserProjectsAsync();
                }
                return true;
            }
            else
            {
                if (close){
                    ParentWindow.Close();
                }
                
                return false;
            }
        }


        /// <summary>
        /// The <c>Init</c> method coins the view model with the platform proxy object extablishes the connection and the user login
        /// </summary>
        /// <param name="appId">Calculation Unit ID passed in as a parameter</param>
        internal void Init(String appId)
        {
            // The id must be set before Login, because GetUserProjectsComplete uses it to order
            // the tags.
            this._calcAppId = appId;

            //Create PlatformProxy
            this._proxy  = new PlatformProxy();

            // Login - refresh on
            Login(true, true, true);
        }

        /// <summary>
        /// Close resources
        /// </summary>
        internal void Close()
        {
            try
            {
                // Unregistering first prevents a late project result from reaching this view model
                // after the proxy is disposed. Any exception is swallowed so closing always
                // finishes.
                this._proxy.UnregisterGetUserProjectsCompleted(this._getUserProjestsHandler);
                this._proxy.Dispose();
                this._proxy = null;
            }
            catch
            {
            }
            finally
            {
                this.Error();
            }
        }

        internal override PlatformProxy GetProxy()
        {
            return this._proxy;
        }


        #endregion
    }
}
