/*
 * Drives a dialog that saves a calculation element to the platform as a document in one of the
 * user's projects, with tags. Init logs in and asks for the user's projects;
 * GetUserProjectsComplete then fills the project, owner, document and tag collections and makes a
 * first selection. Choosing a document marks its tags on a background thread and enables Save.
 * SaveExecute and AddDocumentExecute call the platform, and both end in Error(), which shows a
 * message for the pending _error code and then resets it. Init must run before Close, Logout or
 * adding a document, since those use the proxy it creates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Input;
using BIM.PlatformAccessLayer;
using BIM.PlatformAccessLayer.NorvaRoPlatform;
using Platform.Assets.Resources;
using Platform.Helpers;
using Platform.Interfaces;
using Platform.Views.Dialogs;
using System.Threading;

namespace Platform.ViewModel
{
    internal class SaveToPlatformViewModel : BaseViewModel, IDataContext
    {
        #region Data members
        /// <summary>
        /// Backing field for UserStatus; set from the proxy after login, and its NickName becomes
        /// the author of new documents.
        /// </summary>
        private UserStatus _userStatus;
        /// <summary>
        /// Owner filter; null or empty means Projects returns every project instead of the filtered
        /// list.
        /// </summary>
        private string _selectedOwner = string.Empty;
        private string _selectedProject = string.Empty;
        private bool _isNetworkAvailable;
        /// <summary>
        /// Tags shown for selection. The calculation unit id is the first entry and the other tags
        /// follow in sorted order.
        /// </summary>
        private ObservableCollection<TagViewModel> _allTags = new ObservableCollection<TagViewModel>();
        private ObservableCollection<string> _ownersNames = new ObservableCollection<string>();
        private ObservableCollection<ProjectInfo> _projects = new ObservableCollection<ProjectInfo>();
        /// <summary>
        /// Rebuilt by OwnerSelectionChanged with only the projects of the chosen owner.
        /// </summary>
        private ObservableCollection<ProjectInfo> _projectsFiltered = new ObservableCollection<ProjectInfo>();
        private bool _isBusy = false;
        /// <summary>
        /// Calculation unit id of the element being saved. Preferred documents carry it as a tag,
        /// and it is always added to the selected tags.
        /// </summary>
        private string _calcAppId = null;
        /// <summary>
        /// Every document of every project, filled on load; Documents returns this only while no
        /// project is selected.
        /// </summary>
        private ObservableCollection<DocumentInfo> _documentsObservation = new ObservableCollection<DocumentInfo>();
        /// <summary>
        /// Documents of the selected project, replaced by a new collection in
        /// ProjectSelectionChanged rather than cleared.
        /// </summary>
        private ObservableCollection<DocumentInfo> _documentsObservationFiltered = new ObservableCollection<DocumentInfo>();
        /// <summary>
        /// Largest file size in MB that still fits the user's free space, capped at 64; shown in
        /// the message for error code 4.
        /// </summary>
        private int _size;
        
        /// <summary>
        /// Logged-in proxy from Init, used for loading projects, adding documents and logging out;
        /// null before Init and after Close.
        /// </summary>
        private PlatformProxy _proxy = null;

        /// <summary>
        /// Kept so that Close can unregister the same delegate instance that Init registered.
        /// </summary>
        private EventHandler<GetUserProjectsCompletedEventArgs> _getUserProjectsHandler = null;
        #endregion

        /// <summary>
        /// Logs in through the parent window; on failure the window is closed and no projects are
        /// requested. On success the completion handler is registered before the asynchronous call
        /// starts, so the result cannot arrive before anyone is listening.
        /// </summary>
        internal void Init()
        {
            _calcAppId = ElementToSave.CalculationUnitId;

            _proxy = new PlatformProxy();
            if (LoginHelper.Login(_proxy, ParentWindow))
            {      
                UserStatus = _proxy.GetStatus();

                _getUserProjectsHandler = new EventHandler<GetUserProjectsCompletedEventArgs>(GetUserProjectsComplete);
                _proxy.RegisterGetUserProjectsCompleted(_getUserProjectsHandler);
                _proxy.GetUserProjectsAsync();
            }
            else
                ParentWindow.Close();
        }

        /// <summary>
        /// Undoes Init: detaches the completion handler, then disposes the proxy and clears it, so
        /// GetProxy returns null afterwards.
        /// </summary>
        internal void Close()
        {
            _proxy.UnregisterGetUserProjectsCompleted(_getUserProjectsHandler);
            _proxy.Dispose();
            _proxy = null;
        }

        /// <summary>
        /// Starts with the busy indicator on; it stays on until GetUserProjectsComplete has run.
        /// </summary>
        public SaveToPlatformViewModel()
        {
            // Keeps IsNetworkAvailable current while the dialog is open; the first value is read
            // directly because no event fires for the state at start-up.
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
            IsNetworkAvailable = NetworkInterface.GetIsNetworkAvailable();

            IsBusyIndicatorActive = true;
            _saveCommand = new CommandHelper(SaveCanExecute, SaveExecute);
            _addDocumentCommand = new CommandHelper(AddDocumentCanExecute, AddDocumentExecute);
            AddNewTagCommand = new DelegateCommand(AddNewTag, obj => true);
            LogoutCommand = new DelegateCommand(Logout, obj => true);
            SelectedDocumentInfo = null;
        }

        #region Public members

        /// <summary>
        /// Raised by NetworkChange, which does not run this on the UI thread.
        /// </summary>
        void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            IsNetworkAvailable = e.IsAvailable;
        }

        /// <summary>
        /// Only a change to false has side effects. It stores code 3, so the next Error() call
        /// shows the connectivity message, and it raises the change notification. Going back to
        /// true neither notifies nor clears the pending code.
        /// </summary>
        internal bool IsNetworkAvailable
        {
            get
            {
                return _isNetworkAvailable;
            }

            set
            {
                _isNetworkAvailable = value;
                if (!_isNetworkAvailable)
                {
                    _error = 3;
                    OnPropertyChanged("IsNetworkAvailable");
                }
            }
        }

        /// <summary>
        /// Runs when the asynchronous project request ends. On success, projects are added in name
        /// order, each project's documents in title order, and owners once each. Then the first
        /// project becomes selected and its documents are filtered. The selected document is the
        /// first one tagged with _calcAppId, or else the first one. Both selections are written to
        /// the fields, so the SelectedDocumentInfo setter and its tag thread do not run here.
        /// </summary>
        private void GetUserProjectsComplete(object sender, GetUserProjectsCompletedEventArgs e)
        {
            if(!e.Cancelled && e.Error == null)
            {
                var resourceProvider = new ResourceProvider();

                List<string> tagsAll = new List<string>();
                List<string> ownerNames = new List<string>();

                foreach (var project in e.Result.OrderBy(item => item.Name))
                {
                    _projects.Add(project);

                    if (!ownerNames.Contains(project.Owner))
                    {
                        ownerNames.Add(project.Owner);
                    }
                    foreach (var document in project.Documents.OrderBy(item => item.Title) )
                    {
                        _documentsObservation.Add(document);
                    }
                    tagsAll.AddRange(project.Documents.SelectMany((DocumentInfo doc) => doc.Tags));
                }

                // Owner is still empty at this point, so Projects returns the full list and this
                // picks the first project by name.
                _selectedProjectInfo = Projects.FirstOrDefault();
                if(_selectedProjectInfo != null)
                {
                   _selectedProject = _selectedProjectInfo.Name;
                   // ProjectSelectionChanged reads the field just set, which makes Documents
                   // return the filtered list in the lines below.
                   ProjectSelectionChanged(_selectedProjectInfo);
                }
            
                ownerNames.Sort();
                _ownersNames.Clear();
                // A label entry is placed ahead of the sorted owner names, so index 0 of Owners is
                // never a real owner.
                _ownersNames.Add(resourceProvider.Labels["PlatformBrowserVM_SelectOwner"]);
                ownerNames.ForEach(n => _ownersNames.Add(n));
                _selectedDocumentInfo = Documents.FirstOrDefault((DocumentInfo d) => d.Tags.Contains(_calcAppId));
                if (SelectedDocumentInfo == null)
                {
                    _selectedDocumentInfo = Documents.FirstOrDefault();
                }
               
                //Set Tags
                List<string> tagList = new List<string>();
                // Duplicates are dropped and the calculation unit id is taken out, because it is
                // added separately as the first entry below.
                tagList.AddRange(tagsAll.Distinct());
                if (tagList.Contains(_calcAppId))
                    tagList.Remove(_calcAppId);

                tagList.Sort();

                _allTags.Add(new TagViewModel(_calcAppId, false));
                foreach (var tag in tagList)
                {
                    _allTags.Add(new TagViewModel(tag, true, false));
                }
               
            }
            // The busy indicator is cleared even when the load was cancelled or failed, so the dialog is
            // never left blocked.
            IsBusyIndicatorActive = false;
        }

        /// <summary>
        /// Same collection instance for the whole lifetime; additions and inserts from AddNewTag
        /// show up in bindings.
        /// </summary>
        public ObservableCollection<TagViewModel> AllTags
        {
            get
            {
                return _allTags;
            }
        }

        /// <summary>
        /// Switches source on the project selection. With no project selected every loaded document
        /// is listed; otherwise only the selected project's.
        /// </summary>
        public ObservableCollection<DocumentInfo> Documents
        {
            get
            {
                if (_selectedProjectInfo == null)
                    return _documentsObservation;
                else
                    return _documentsObservationFiltered;
            }
        }

        public ObservableCollection<String> Owners
        {
            get
            {
                return _ownersNames;
            }
        }

        /// <summary>
        /// Before login a new placeholder with zero space, zero credits and empty strings is
        /// returned on every read, so callers never get null.
        /// </summary>
        public UserStatus UserStatus
        {
            get
            {
                if (_userStatus != null)
                    return _userStatus;
                else
                    return new UserStatus()
                    {
                        AvailableSpace = 0.0,
                        Credits = 0.0,
                        Roles = new[]
                        { "" },
                        NickName = "",
                        UsedSpace = 0.0,
                        UserAccountManageLink = ""
                    };
            }
            set
            {
                _userStatus = value;
                OnPropertyChanged("UserStatus");
            }
        }

        /// <summary>
        /// For example, with owner "" or null all projects are returned; after
        /// OwnerSelectionChanged("X") only projects whose Owner is "X".
        /// </summary>
        public ObservableCollection<ProjectInfo> Projects
        {
            get
            {
                if (string.IsNullOrEmpty(_selectedOwner))
                    return _projects;
                else
                    return _projectsFiltered;
            }
        }

        public Boolean IsBusyIndicatorActive
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusyIndicatorActive");
            }
        }

        /// <summary>
        /// Reads and writes through ElementToSave; with no element the getter gives an empty string
        /// and the setter does nothing and raises no notification.
        /// </summary>
        public string Name
        {
            get
            {
                if (ElementToSave != null)
                {
                    return ElementToSave.Name;
                }
                else
                    return string.Empty;
            }

            set
            {
                if (ElementToSave != null)
                {
                    ElementToSave.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Same pass-through as Name, for the element's description.
        /// </summary>
        public string Description
        {
            get
            {
                if (ElementToSave != null)
                {
                    return ElementToSave.Description;
                }
                else
                    return string.Empty;
            }

            set
            {
                if (ElementToSave != null)
                {
                    ElementToSave.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        ProjectInfo _selectedProjectInfo = null;
        /// <summary>
        /// A non-null value enables the add-document command, and InvalidateRequerySuggested makes
        /// WPF re-check AddDocumentCanExecute. The document list is not refreshed here;
        /// ProjectSelectionChanged does that.
        /// </summary>
        public ProjectInfo SelectedProjectInfo
        {
            get
            {
                return _selectedProjectInfo;
            }
            set
            {
                _selectedProjectInfo = value;
                if (value != null)
                {
                    IsAddDocumentButtonActive = true;
                   CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        DocumentInfo _selectedDocumentInfo = null;
        /// <summary>
        /// Null only clears the field. For a document, tag marks are reset on a new thread. The
        /// calculation unit id and then each of the document's own tags are marked as selected, the
        /// save command is enabled and the change is announced. The thread works on a snapshot
        /// list, so later changes to AllTags do not affect its loop.
        /// </summary>
        public DocumentInfo SelectedDocumentInfo
        {
            get
            {
                return _selectedDocumentInfo;
            }
            set
            {
                _selectedDocumentInfo = value;
                if (value != null)
                {
                    var tagsSnapshot = AllTags.ToList();
                    var selectedDocument = value;
                    var thread = new Thread(() =>
                        {
                            //Select all tags of document
                            //(reset the values)
                            foreach (var item in tagsSnapshot)
                            {
                                item.IsSelected = false;
                            }

                            var tag = tagsSnapshot.FirstOrDefault(t => t.TagName == _calcAppId);
                            if (tag != null)
                            {
                                tag.IsSelected = true;
                            }

                            foreach (var item in selectedDocument.Tags)
                            {
                                string tagName = item;
                                tag = tagsSnapshot.FirstOrDefault(t => t.TagName == tagName);
                                if (tag != null)
                                {
                                    tag.IsSelected = true;
                                }
                            }

                            IsSaveButtonActive = true;
                            CommandManager.InvalidateRequerySuggested();
                            OnPropertyChanged("SelectedDocumentInfo");
                        });
                    thread.Start();
                }
            }
            
        }
                                    
        /// <summary>
        /// The element written to the platform; Init reads its calculation unit id, and Name and
        /// Description read and write through it.
        /// </summary>
        internal PlatformElement ElementToSave { get; set; }

        internal bool IsSaveButtonActive { get; set; } = false;

        internal bool IsAddDocumentButtonActive { get; set; } = false;

        public string NewDocumentName { get; set; }

        public string NewDocumentDescription { get; set; }

        internal Action CloseWindowAction { get; set; }

        internal Action CloseAddDocumentWindowAction { get; set; }

        /// <summary>
        /// Pending error code shown by Error(): 0 none, 1 wrong calculator document, 2 connection
        /// failure, 3 no internet, 4 file too large, 5 wrong file, anything else unknown.
        /// </summary>
        private int _error = 0;

        public Window ParentWindow { get; set; }

        private CommandHelper _saveCommand = null;

        public ICommand SaveButtonCommand
        {
            get
            {
                return _saveCommand;
            }
        }

        private bool SaveCanExecute(object obj)
        {
            return IsSaveButtonActive;
        }

        /// <summary>
        /// Saves through a new proxy of its own, not the dialog's _proxy. The tags currently marked
        /// become the document's tags before the upload. If automatic login fails, the thrown
        /// exception reaches the catch, which shows the connection-failure message. The finally
        /// block always closes the window, clears the busy indicator and shows any error code
        /// stored during the save.
        /// </summary>
        private void SaveExecute(object parameter)
        {
            if (IsNetworkAvailable)
            {
                IsBusyIndicatorActive = true;
                try
                {
                    try
                    {
                       
                        PlatformProxy proxy = new PlatformProxy();

                        var tags = from tag in AllTags
                                    where tag.IsSelected
                                    select tag.TagName;

                        string [] tag_array = tags.ToArray<string>();

                        if (tag_array != null)
                        {
                            SelectedDocumentInfo.Tags = tag_array;
                        }

                        // Worked example for the size limit: available 100,000,000 and used
                        // 70,000,000 leave 30,000,000 free, so _size is 30. Any free space of
                        // 64,000,000 or more gives 64.
                        _size = 64;
                        if (proxy.AutoLog())
                        {
                            UserStatus userStatus = proxy.GetStatus();
                            double tmp_size = userStatus.AvailableSpace - userStatus.UsedSpace;
                            _size = tmp_size >= (64 * 1000000) ? 64 : (int)(tmp_size / 1000000);
                            // _error is passed by reference, so the save can set a code that
                            // Error() in the finally block then shows.
                            PlatformHelper.SaveNativeElementToPlatform(proxy, ElementToSave, SelectedDocumentInfo, ref _error);
                        }
                        else
                        {
                            throw new Exception();
                        }
                      
                    }
                    catch
                    {
                        var platformBrowserResources = new ResourceProvider();
                        MessageBox.Show(platformBrowserResources.Labels["ConnectionFail"], platformBrowserResources.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK);
                    }
                }
                finally
                {
                    if (CloseWindowAction != null) CloseWindowAction();
                    IsBusyIndicatorActive = false;
                    Error();
                }
            }
            else
            {
                // Offline, the setter of IsNetworkAvailable has already stored code 3, so this
                // shows the connectivity message and keeps 3 pending.
                Error(3);
            }
        }

        private CommandHelper _addDocumentCommand = null;

        public ICommand AddDocumentButtonCommand
        {
            get
            {
                return _addDocumentCommand;
            }
        }

        private bool AddDocumentCanExecute(object obj)
        {
            return IsAddDocumentButtonActive;
        }

        /// <summary>
        /// Creates a new document in the selected project with the title and description typed in.
        /// A title already in Documents, compared with case-sensitive Equals, only produces a
        /// warning. The new document gets ID "0", the current user's nick name and only the
        /// calculation unit id as a tag. Any exception is swallowed; the busy indicator is cleared
        /// and Error() runs in every case.
        /// </summary>
        private void AddDocumentExecute(object parameter)
        {
            if (IsNetworkAvailable)
            {
                IsBusyIndicatorActive = true;

                try
                {
                    try
                    {
                        if (Documents.Where(doc => doc.Title.Equals(NewDocumentName)).Count() > 0)
                        {
                            NorvaRoMessageBox messageBox = new NorvaRoMessageBox(Labels.AddDocument_AddingUniqueTaskName, Labels.AddDocument_AddingTaskName,
                                                                               MessageBoxButton.OK, MessageBoxImage.Warning);
                            messageBox.ShowDialog();
                        }
                        else
                        {
                            Document document = new Document();

                            document.Info = new BIM.PlatformAccessLayer.NorvaRoPlatform.DocumentInfo()
                            {
                                Author = _userStatus.NickName,
                                Tags = new string[] { _calcAppId },
                                Title = NewDocumentName,
                                ID = "0"
                            };
                            document.Attachments = new Attachment[0];
                            document.Comments = new Comment[0];
                            document.Metadata = string.Empty;
                            document.Description = NewDocumentDescription;
                            document.CreationDate = DateTime.Now;

                            Document doc = _proxy.AddDocument(SelectedProjectInfo, document);

                            // Goes into whichever collection Documents returns at this moment: the
                            // filtered list when a project is selected.
                            Documents.Add(doc.Info);

                            //sort documents
                            BIM.PlatformAccessLayer.NorvaRoPlatform.DocumentInfo[] docs = new BIM.PlatformAccessLayer.NorvaRoPlatform.DocumentInfo[Documents.Count()];
                            // The list is re-sorted by copying it out, clearing it and adding the
                            // items back in title order, so the instance bound to the view stays
                            // the same.
                            Documents.CopyTo(docs, 0);
                            Documents.Clear();
                            foreach (var item in docs.OrderBy(item => item.Title))
                            {
                                Documents.Add(item);
                            }

                            if (CloseAddDocumentWindowAction != null)
                            {
                                CloseAddDocumentWindowAction();
                            }
                        }
                    }
                    catch 
                    {
                    }
                }
                finally
                {
                    IsBusyIndicatorActive = false;
                    Error();
                }
            }
            else
            {
                Error(3);
            }
        }

        public ICommand AddNewTagCommand { get; set; }
            
        /// <summary>
        /// Ignores arguments that are not strings or are blank, and names already present by exact
        /// match. Otherwise the tag is inserted before the first visible tag whose name compares
        /// greater than or equal to it, or appended at the end. Example: with visible "alpha" and
        /// "gamma", "beta" goes at gamma's index. Hidden tags are skipped in this comparison.
        /// </summary>
        private void AddNewTag(object param)
        {
            string newTagName = param as string;
            if (string.IsNullOrWhiteSpace(newTagName)) return;

            bool isTagFit = AllTags.Where(t => t.TagName.Equals(newTagName)).Count() > 0;

            if (!isTagFit)
            {
                //insert new tag in place (alphabetically - ascending order)
                for (var i = 0; i < AllTags.Count; i++)
                {
                    var tag = AllTags[i];
                    if (tag.IsVisible && tag.TagName.CompareTo(newTagName) >= 0)
                    {
                        AllTags.Insert(i, new TagViewModel(newTagName));
                        return;
                    }
                }
                AllTags.Add(new TagViewModel(newTagName));
            }
        }

        public ICommand LogoutCommand { get; set; }

        /// <summary>
        /// Logs out on the dialog's proxy and closes the parent window; Init must have run first.
        /// </summary>
        private void Logout(object param)
        {
            _proxy.Logout();
            ParentWindow.Close();
        }
        #endregion

        /// <summary>
        /// Returns the proxy created by Init, or null before Init and after Close.
        /// </summary>
        internal override PlatformProxy GetProxy()
        {
            return _proxy;
        }

        #region Event Handlers
        internal void DocumentSelectionChanged()
        {
            
        }

        /// <summary>
        /// Does nothing when the owner is unchanged. Otherwise the filtered list is rebuilt from
        /// the full project list. Passing null or "" makes Projects return every project again.
        /// </summary>
        internal void OwnerSelectionChanged(string owner)
        {
            if (_selectedOwner != owner)
            {
                _selectedOwner = owner;
                _projectsFiltered.Clear();
                var projects = _projects.Where(p => p.Owner == owner).Distinct().ToList();

                projects.ForEach(p => _projectsFiltered.Add(p));

                OnPropertyChanged("Projects");
            }
        }

        /// <summary>
        /// Builds the filtered document list from the _selectedProjectInfo field, not from its
        /// argument, so callers set SelectedProjectInfo before calling this. With no project
        /// selected nothing changes.
        /// </summary>
        internal void ProjectSelectionChanged(ProjectInfo project)
        {
            if(_selectedProjectInfo != null)
            { 
                List<DocumentInfo> Documents = _selectedProjectInfo.Documents.ToList();
                _documentsObservationFiltered = new ObservableCollection<DocumentInfo>(Documents);
                OnPropertyChanged("Documents");
            }
        }
        #endregion

        #region Error handling

        /// <summary>
        /// Shows the message for the current _error code and then stores newError as the next
        /// pending code. With code 0 it returns before that assignment, so newError is only kept
        /// after a message has been shown. Example: Error() after a failed upload with code 2 shows
        /// the connection message and resets the code to 0.
        /// </summary>
        public void Error(int newError = 0)
        {
            ResourceProvider resourceProvider = new ResourceProvider();

            switch (_error)
            {
                case 0:
                    return;
                case 1:
                    NorvaRoMessageBox messageBox = new NorvaRoMessageBox(resourceProvider.Labels["OpenFromPlatform_WrongCalculatorDocument"], resourceProvider.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK, MessageBoxImage.Warning);
                    messageBox.ShowDialog();
                    break;
                case 2:
                    NorvaRoMessageBox messageBox2 = new NorvaRoMessageBox(resourceProvider.Labels["ConnectionFail"], resourceProvider.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK, MessageBoxImage.Warning);
                    messageBox2.ShowDialog();
                    break;
                case 3:
                    NorvaRoMessageBox messageBox3 = new NorvaRoMessageBox(resourceProvider.Labels["Info_InternetConnectivity"], resourceProvider.Labels["InvalidLoginCaption"], MessageBoxButton.OK, MessageBoxImage.Warning);
                    messageBox3.ShowDialog();
                    break;
                case 4:
                    // _size from the last SaveExecute completes this message with the size limit
                    // in MB.
                    MessageBox.Show(resourceProvider.Labels["PlatformBrowser_UnableToSaveFile"]+ _size +"MB!", resourceProvider.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK);
                    break;
                case 5:
                    MessageBox.Show(resourceProvider.Labels["Common_WrongFile"], resourceProvider.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK);
                    break;
                default:
                    MessageBox.Show(resourceProvider.Labels["Common_UnknownError"], resourceProvider.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK);
                    break;
            }
            _error = newError;
        }

        /// <summary>
        /// Posted to the parent window's dispatcher without waiting, so callers on other threads
        /// can use it; with no parent window nothing is shown. The message box constructor takes
        /// the message before the caption.
        /// </summary>
        void IDataContext.ShowNorvaRoMessageBox(string caption, string message, MessageBoxButton messageButtons, MessageBoxImage icon)
        {
            if (ParentWindow != null)
            {
                ParentWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var messageBox = new NorvaRoMessageBox(message, caption, messageButtons, icon);
                    messageBox.ShowDialog();
                }
                ));
            }
        }

        /// <summary>
        /// Only Buttons.Open has an effect here, and it controls the save command's state; other
        /// button ids are ignored.
        /// </summary>
        void IDataContext.SetButtonVisibility(Buttons buttonId, Boolean visibility)
        {
            if (buttonId == Buttons.Open)
            { 
            IsSaveButtonActive = visibility;
            }
        }
        #endregion //Event Handlers
    }
}
