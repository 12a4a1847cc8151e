namespace Platform.ViewModel.TreeView
{   
    using System;    
    using System.Collections.ObjectModel;
    using BIM.PlatformAccessLayer;
    using NorvaRoPlatform = BIM.PlatformAccessLayer.NorvaRoPlatform;

    /// <summary>
    /// represents the view model under the comment entity of the NorvaRoa WCF Service
    /// </summary>
    internal class CommentViewModel : BaseViewModel
    {
        /// <summary>
        /// Attribute refering the appropriate comment entity
        /// </summary>
        private NorvaRoPlatform.Comment _comment = null;
        
        /// <summary>
        /// attribute hold the collection of all media elements
        /// </summary>
        public ObservableCollection<NorvaRoPlatform.Attachment> _media = new ObservableCollection<NorvaRoPlatform.Attachment>();

        /// <summary>
        /// attribute hold the collection of all media elements
        /// but in form AttachmentViewModel instances
        /// </summary>
        private ObservableCollection<AttachmentViewModel> _mediaElements = new ObservableCollection<AttachmentViewModel>();

        /// <summary>
        /// Constructor for any new comment view model
        /// </summary>
        public CommentViewModel()
        {
            // default ctor 
        }

        /// <summary>
        /// Constructor for any new comment view model
        /// </summary>
        /// <param name="comment">The appropriate incstance of comment to be wrapped</param>
        /// <exception cref="ArgumentNullException">Thrown when parameter-comment is null</exception>
        public CommentViewModel(NorvaRoPlatform.Comment comment)
        {
            // Every property reads _comment without a check, so a null comment is rejected here.
            // The parameterless constructor leaves _comment null.
            if (comment == null)
                throw new ArgumentNullException("comment");
           
            _comment = comment;
            // The comment's media items are wrapped once, at construction. Later changes to
            // comment.Media do not show in MediaElements, and a null Media throws.
            foreach (var m in comment.Media)
            {
                this.MediaElements.Add(new AttachmentViewModel(m));
            }
        }

        /// <summary>
        /// Gets the collections of attachements of the specified commnet (comment's media elements)
        /// </summary>
        public ObservableCollection<NorvaRoPlatform.Attachment> Media
        {
            get 
            {
                return _media;
            }
        }

        /// <summary>
        /// Gets or sets the collections of attachements of the specified commnet (comment's media elements)
        /// stored in form AttachmentViewModel
        /// </summary>
        public ObservableCollection<AttachmentViewModel> MediaElements
        {
            get
            {
                return _mediaElements;
            }

            set
            {
                _mediaElements = value;
                // Only the derived HasMediaElements and CountMediaElements are announced here.
                // Adding to or removing from the collection in place raises neither.
                this.OnPropertyChanged("HasMediaElements");
                this.OnPropertyChanged("CountMediaElements");
            }
        }

        /// <summary>
        /// Gets true if comment has elements in its MediaElements collection
        /// </summary>
        public bool HasMediaElements
        {
            get
            {
                // Computed from the collection on every read. Only the MediaElements setter raises
                // a change for it, and CountMediaElements behaves the same way.
                return MediaElements.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets the name/labelof the app/processwhich took care for creationg the appropriate comment
        /// </summary>
        public string Author
        {
            get
            {
                return _comment.Author;
            }

            set
            {
                // Notifies only on a real change, so rebinding the same author raises nothing.
                if (value != _comment.Author)
                {
                    _comment.Author = value;
                    this.OnPropertyChanged("Author");
                }
            }
        }

        /// <summary>
        /// Gets when the comment has been created
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                return _comment.CreationDate;
            }
        }

        /// <summary>
        /// Gets the count od media elements 
        /// </summary>
        public int CountMediaElements
        {
            get
            {
                return this.MediaElements.Count;
            }
        }

        /// <summary>
        /// gets or sets the comment text
        /// </summary>
        public string CommentText
        {
            get
            {
                return _comment.Text;
            }

            set
            {
                // Notifies only on a real change, so rebinding the same text raises nothing.
                if (value != _comment.Text)
                {
                    _comment.Text = value;
                    this.OnPropertyChanged("CommentText");
                }
            }
        }

        /// <summary>
        /// gets the title/labelof the appropriate comment
        /// </summary>
        public string CommentTitle
        {
            get
            {
                return _comment.Title;
            }
        }

        /// <summary>
        /// Gets the proxy that store the data
        /// </summary>
        /// <returns>Instance of the proxy stored data</returns>
        internal override PlatformProxy GetProxy()
        {
            // we don't need to work with PlatformProxy in context of TreeView at all, so returing nulls
            return null;
        }
    }
}
