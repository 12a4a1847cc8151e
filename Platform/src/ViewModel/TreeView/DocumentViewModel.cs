namespace Platform.ViewModel.TreeView
{   
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;    
    using System.Linq;   
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using BIM.PlatformAccessLayer;
    using BIM.PlatformAccessLayer.NorvaRoPlatform;    
    using Platform.Assets.Resources;
    using Platform.Interfaces;
    using Platform.Views.Dialogs;

    /// <summary>
    /// Wrapper of Document element of BWs WCF service
    /// </summary>
    internal class DocumentViewModel : BaseViewModel
    {
        /// <summary>
        /// label
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// number of subelements of type Attachment
        /// </summary>
        private int _countAttachments;

        /// <summary>
        /// number of subelements of type Comments
        /// </summary>
        private int _countComments;

        /// <summary>
        /// Holds an instance of the data context object (MVC Controller)
        /// </summary>
        private IDocumentDataContext _context = null;
       
        /// <summary>
        /// Document information entity instance 
        /// </summary>
        private DocumentInfo _documentInfo = null;
        
        /// <summary>
        /// Instance of BimConnect models's document, nested within
        /// got either by getDocument-ServiceRequest , CreateDocument-serviceRequest or RenameDocument-serviceRequest
        /// </summary>
        private Document _doc = null;
                
        /// <summary>
        /// collection of subelems of type comments
        /// initial Elements when Document is configured
        /// </summary>
        private ObservableCollection<CommentViewModel> _comments = new ObservableCollection<CommentViewModel>();

        /// <summary>
        /// collection of subelems of type attachemnts
        /// initial Elements when Document is configured
        /// </summary>
        private ObservableCollection<AttachmentViewModel> _attachments = new ObservableCollection<AttachmentViewModel>();

        /// <summary>
        /// Action for setting button states from ApplicationMVC level of the App
        /// </summary>
        private Action<Buttons, bool> ButtonStateSetterAction = null;

        /// <summary>
        /// Action for setting the selected document
        /// </summary>
        private Action<DocumentViewModel> DocumentSetter = null;

        /// <summary>
        /// Check if document has attachments or comments
        /// </summary>
        private bool? _hasAssetsDoc = true;

        /// <summary>
        /// empty ctor
        /// </summary>
        public DocumentViewModel()
        {
        }

        /// <summary>
        /// default ctor
        /// </summary>
        /// <param name="documentInfo">instance of DocumentInfo</param>
        /// <param name="context">Instance of DocumentMVC_Controller</param>
        public DocumentViewModel(DocumentInfo documentInfo, IDocumentDataContext context)
        {
            // The context is stored before documentInfo is checked.
            _context = context;
            if (documentInfo == null)
            {
                throw new ArgumentNullException("_documentInfo");
            }

            _documentInfo = documentInfo;
            // A null context throws NullReferenceException when these delegates are bound.
            this.ButtonStateSetterAction = new Action<Buttons, bool>(context.SetButtonVisibility);
            this.DocumentSetter = new Action<DocumentViewModel>(context.SetSelectedDocument);

            // Commands are created only in this constructor. Instances from the other constructors
            // have null commands, setters and context.
            this.GetDocumentCommand = new DelegateCommand((obj) => GetDocument(obj), (obj) => { return true; });
            this.RenameDocumentCommand = new DelegateCommand((obj) => RenameDocument(obj), (obj) => { return true; });
            this.AddCommentCommand = new DelegateCommand((obj) => AddComment(obj), (obj) => { return true; });
            this.AddAttachmentCommand = new DelegateCommand((obj) => AddAttachment(obj), (obj) => { return true; });
            this.OpenAttachmentCommand = new DelegateCommand((obj) => OpenAttachment(obj), (obj) => OpenAttachmentCanExecute(obj));
            this.RemoveAttachmentCommand = new DelegateCommand((obj) => RemoveAttachment(obj), (obj) => { return true; });
        }

        /// <summary>
        /// Constructor for computing number of documents within the appropriate project
        /// </summary>
        /// <param name="documentInfo">Instance of DocumentInfo</param>
        public DocumentViewModel(DocumentInfo documentInfo)
        {
            // This constructor wires no context, setters or commands. ProjectViewModel uses it
            // when only the documents need to be listed or counted.
            if (documentInfo == null)
            {
                throw new ArgumentNullException("_documentInfo");
            }

            _documentInfo = documentInfo;
        }

        /// <summary>
        /// Gets or sets the label for current 
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Deselecting only stores the flag. Selecting enables Open and reports this
                // document as the selected one. No PropertyChanged is raised for IsSelected.
                _isSelected = value;
                if (_isSelected)
                {
                    // These null checks cover instances built without a context.
                    if (this.ButtonStateSetterAction != null)
                    {
                        this.ButtonStateSetterAction(Buttons.Open, true);
                    }

                    if (this.DocumentSetter != null)
                    {
                        DocumentSetter(this);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the list of comments inside Document's details
        /// </summary>
        public ObservableCollection<CommentViewModel> Comments
        {
            get
            {
                return _comments;
            }
        }

        /// <summary>
        /// Gets the list of attachments inside Document's details
        /// </summary>
        public ObservableCollection<AttachmentViewModel> Attachments
        {
            get
            {
                return _attachments;
            }
        }

        /// <summary>
        /// Gets the instance of DocumentInfo entity
        /// </summary>
        public DocumentInfo Info
        {
            get
            {
                return _documentInfo;
            }
        }

        /// <summary>
        /// Gets or sets the document name
        /// </summary>
        public string DocumentName
        {
            get
            {
                return _documentInfo.Title;
            }

            set
            {
                if (_documentInfo.Title != value)
                {
                    _documentInfo.Title = value;
                    this.OnPropertyChanged("DocumentName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the document details
        /// </summary>
        public Document DocumentDetails
        {
            get
            {
                return _doc;
            }

            set
            {
                // A null value is ignored, so loaded details are never cleared. GetDocument relies
                // on null meaning "not loaded yet".
                if (value != null)
                {
                    _doc = value;
                    this.OnPropertyChanged("DocumentDetails");

                    // The collections are filled only while empty. A later assignment, such as the
                    // one in RenameDocument, keeps the existing view models and adds neither
                    // duplicates nor new items.
                    if (_doc.Attachments != null && this.Attachments.Count() == 0)
                    {
                        foreach (var a in _doc.Attachments)
                        {
                            this._attachments.Add(new AttachmentViewModel(a));
                        }
                    }
                    // Attachments whose IME contains "native" are left out of the shown count. For
                    // example, three attachments with one IME "native" give 2. A null IME is counted
                    // here. AddAttachment and RemoveAttachment later change the count by one
                    // without this filter.
                    CountAttachments = this.Attachments.Where(a => a.IME == null || !a.IME.Contains("native")).Count();


                    if (_doc.Comments != null && this.Comments.Count() == 0)
                    {
                        // Comments are listed newest first. AddComment inserts at index 0 to keep
                        // that order.
                        foreach (var comment in _doc.Comments.OrderByDescending(c => c.CreationDate).ToList())
                        {
                            this._comments.Add(new CommentViewModel(comment));
                        }
                    }
                    CountComments = this.Comments.Count();
                }
            }
        }

        /// <summary>
        /// Gets the description associated to the _doc instance
        /// </summary>
        public string Description
        {
            get
            {
                return (_doc.Description);
            }
        }

        /// <summary>
        /// Gets or sets when document has been created
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return (_doc.CreationDate);
            }

            set
            {
                if (value != _doc.CreationDate)
                {
                    _doc.CreationDate = value;
                    this.OnPropertyChanged("CreationDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the metadata object contained within _doc 
        /// </summary>
        public string Metadata
        {
            get
            {
                return (_doc.Metadata);
            }

            set
            {
                if (value != _doc.Metadata)
                {
                    _doc.Metadata = value;
                    this.OnPropertyChanged("Metadata");
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of subelements of type Attachment
        /// </summary>
        public int CountAttachments
        {
            get
            {
                return _countAttachments;
            }

            set
            {
                _countAttachments = value;
                this.OnPropertyChanged("CountAttachments");
                // The value assigned is ignored, because the HasAssetsDoc setter recomputes from
                // both counts. The assignment only refreshes it.
                this.HasAssetsDoc = true;
            }
        }

        /// <summary>
        /// Gets or sets the number of subelements of type Comments
        /// </summary>
        public int CountComments
        {
            get
            {
                return _countComments;
            }

            set
            {
                _countComments = value;
                this.OnPropertyChanged("CountComments");
                this.HasAssetsDoc = true;
            }
        }

        /// <summary>
        /// Gets whether document has assets
        /// </summary>
        public bool HasAssetsDoc
        {
            get
            {
                // The field starts as true, so HasAssetsDoc reports true until a count is set,
                // even with no assets.
                if (!_hasAssetsDoc.HasValue)
                {
                    this.HasAssetsDoc = true;
                }

                return (bool)_hasAssetsDoc;
            }

            set
            {
                // The value assigned is ignored. For example, 0 comments and 2 attachments give
                // true, and 0 and 0 give false.
                _hasAssetsDoc = this.CountComments + this.CountAttachments > 0 ? true : false;
                this.OnPropertyChanged("HasAssetsDoc");
            }
        }

        /// <summary>
        /// Gets or sets system command for GetDocument command
        /// </summary>
        public ICommand GetDocumentCommand { get; set; }
        /// <summary>
        /// Get document
        /// </summary>
        /// <param name="param">parameters passed by invoker</param>
        private void GetDocument(object param)
        {
            try
            {
                // The invoker must pass a ToggleButton. Any other or null parameter throws
                // NullReferenceException, which is rethrown.
                ToggleButton item = param as ToggleButton;
                if (item.IsChecked.Value)
                {
                    // Details are fetched only when the button is checked and only once per view
                    // model. Unchecking does nothing.
                    if (DocumentDetails == null)
                    {
                        // The setter runs first, so the attachment view models and the "native"
                        // count exist before the title and IME defaults below are applied.
                        DocumentDetails = _context.GetDocument(this.Info);
                        if(DocumentDetails != null && DocumentDetails.Attachments != null)
                        {
                            // Like the setter, this loop skips a null Attachments list.
                            foreach (var a in DocumentDetails.Attachments)
                            {                                
                                if (string.IsNullOrEmpty(a.Title))
                                { 
                                    // Takes the text after the last "/", so "files/plan.ifc" gives
                                    // "plan.ifc". With no "/", LastIndexOf returns -1 and the
                                    // whole link is used.
                                    a.Title = a.ContentLink.Substring(a.ContentLink.LastIndexOf("/") + 1);
                                }
                                if (string.IsNullOrEmpty(a.IME))
                                { 
                                    // Takes the text after the last ".", so "files/plan.ifc" gives
                                    // "ifc". With no ".", the whole link is used.
                                    a.IME = a.ContentLink.Substring(a.ContentLink.LastIndexOf(".") + 1);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace for the command invoker.
                throw;
            }
        }

        /// <summary>
        /// Gets or sets system command for RenameDocument command
        /// </summary>
        public ICommand RenameDocumentCommand { get;  set; }
        /// <summary>
        /// Renames the document
        /// </summary>
        /// <param name="param">parameters passed by invoker</param>
        private void RenameDocument(object param)
        {            
            if (this._context != null)
            {
                // A null result leaves the name, details and info unchanged.
                Document d = _context.RenameDocument(_documentInfo);
                if (d != null)
                {
                    // If the collections are already filled, the existing comment and attachment
                    // view models are kept.
                    this.DocumentDetails = d;
                    // Later service calls use the returned info. DocumentName is announced
                    // explicitly because its setter is bypassed.
                    _documentInfo = d.Info;
                    this.OnPropertyChanged("DocumentName");
                }
            }
        }

        /// <summary>
        /// Gets or sets system command for AddComment command
        /// </summary>
        public ICommand AddCommentCommand { get;  set; }
        /// <summary>
        /// Adds comment
        /// </summary>
        /// <param name="param">parameters passed by invoker</param>
        private void AddComment(object param)
        {
            if (this._context != null)
            {
                Comment c = _context.AddComment(_documentInfo);
                if (c != null)
                {
                    // Inserting at index 0 keeps the newest-first order.
                    if (c != null) this.Comments.Insert(0, new CommentViewModel(c));
                    // The count is incremented rather than recounted from Comments.
                    this.CountComments += 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets system command for AddAttachment command
        /// </summary>
        public ICommand AddAttachmentCommand { get;  set; }
        /// <summary>
        /// Adds attachment
        /// </summary>
        /// <param name="param">parameters passed by invoker</param>
        private void AddAttachment(object param)
        {
            if(this._context != null)
            {
                Attachment a = _context.AddAttachement(_documentInfo);
                if (a != null)
                {
                    // check title - if null takes it from content link
                    if (string.IsNullOrEmpty(a.Title))
                    { 
                        // Same default as in GetDocument: "files/plan.ifc" gives the title
                        // "plan.ifc".
                        a.Title = a.ContentLink.Substring(a.ContentLink.LastIndexOf("/") + 1);
                    }

                    // check IME - if null takes it from content link
                    if (string.IsNullOrEmpty(a.IME))
                    {
                        // Same default as in GetDocument: "files/plan.ifc" gives the IME "ifc".
                        a.IME = a.ContentLink.Substring(a.ContentLink.LastIndexOf(".") + 1);
                    }

                    // The new attachment goes to the top of the list.
                    Attachments.Insert(0, new AttachmentViewModel(a));
                    // It is counted even if its IME contains "native", unlike the count in
                    // DocumentDetails.
                    CountAttachments += 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets system command for OpenAttachment command
        /// </summary>
        public ICommand OpenAttachmentCommand { get;  set; }
        /// <summary>
        /// Open the attachment
        /// </summary>
        /// <param name="param">parameters passed by invoker</param>
        private void OpenAttachment(object param)
        {
            if (this._context != null)
            {
                // A parameter that is not an AttachmentViewModel becomes null, and the conversion
                // operator then throws NullReferenceException.
                Attachment attachment = (Attachment)(param as AttachmentViewModel);
                bool openingSucceded = this._context.OpenAttachment(this._documentInfo, attachment);
            }           
        }

        /// <summary>
        /// Whether the open attachment command can be executed
        /// </summary>
        /// <param name="obj">generic parameter</param>
        /// <returns>always true</returns>
        private bool OpenAttachmentCanExecute(object obj)
        {
            return true;
        }

        /// <summary>
        /// Gets or sets system command for RemoveAttachment command
        /// </summary>
        public ICommand RemoveAttachmentCommand { get;  set; }
        /// <summary>
        /// Removes the attachment
        /// </summary>
        /// <param name="param">parameters passed by invoker</param>
        private void RemoveAttachment(object param)
        {                        
            Assets.Resources.ResourceProvider rs = new Platform.Assets.Resources.ResourceProvider();
            AttachmentViewModel attachViewModel = param as AttachmentViewModel;
            // The parameter must be an AttachmentViewModel. Otherwise Description throws before
            // any dialog appears.
            string msgContent = rs.Labels["RemoveAttachDialog_AreYouSure"] + attachViewModel.Description + " ?";
            string msgTitle = rs.Labels["RemoveAttachDialog_RemoveDocument"];
            NorvaRoMessageBox messageBox = new NorvaRoMessageBox(msgContent, msgTitle, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Warning);
            // ShowDialog returns a nullable bool, so only an explicit Yes (true) proceeds.
            if (messageBox.ShowDialog() == true)
            {
                if (this._context != null)
                {
                    var attachment = param as AttachmentViewModel;
                    bool isremoved = _context.RemoveAttachment(_documentInfo, attachment);
                    if (isremoved)
                    {
                        // The item leaves the list only after the context reports the removal
                        // succeeded.
                        this.Attachments.Remove(attachment);
                        // The count drops by one whatever the attachment's IME.
                        this.CountAttachments -= 1;
                    }
                }               
            }
        }

        /// <summary>
        /// Casting operator of TreeView.DocumentViewModel into PlatformAccessLayer.BimConnectModels.DocumentInfo instance 
        /// </summary>
        /// <param name="viewModel">Instance of DocumentViewModel</param>
        public static implicit operator DocumentInfo(DocumentViewModel viewModel)
        {
            // Converting a null view model throws NullReferenceException instead of yielding null.
            return viewModel._documentInfo;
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
