namespace Platform.ViewModel.TreeView
{
    using System;
    using BIM.PlatformAccessLayer;
    using NorvaRoPlatform = BIM.PlatformAccessLayer.NorvaRoPlatform;

    /// <summary>
    /// Represents the view model wrapping the attachment facility
    /// </summary>
    internal class AttachmentViewModel : BaseViewModel
    {
        /// <summary>
        /// attrribute containing the wrapped attachment 
        /// </summary>
        private NorvaRoPlatform.Attachment _attachment = null;

        /// <summary>
        /// Constructor for the attachment view model
        /// </summary>
        public AttachmentViewModel()
        {
        }

        /// <summary>
        /// Constructor for the attachment view model
        /// </summary>
        /// <param name="attachment">Specifies the instance of Attachment that must be wrapped</param>
        /// <exception cref="ArgumentNullException">Thrown when parameter-attachment is null</exception>
        public AttachmentViewModel(NorvaRoPlatform.Attachment attachment)
        {
            // Only this constructor sets the wrapped attachment. An instance made with the
            // parameterless constructor has none, and reading any of its properties throws
            // NullReferenceException.
            if (attachment == null)
                throw new ArgumentNullException("attachment");

            _attachment = attachment;
        }

        /// <summary>
        /// Gets the attachment description
        /// </summary>
        public string Description
        {
            get
            {
                // The title is shown as the description. DocumentViewModel fills an empty title
                // from the part of the content link after its last "/".
                return (_attachment.Title);
            }
        }

        /// <summary>
        /// Gets the href to the attachment's content
        /// </summary>
        public string ContentLink
        {
            get
            {
                return (_attachment.ContentLink);
            }
        }

        /// <summary>
        /// Gets or sets the representation encapsulted by the attachment
        /// </summary>
        public string IME
        {
            get
            {
                return (_attachment.IME);
            }

            set
            {
                // Notifies only when the value differs, so assigning the same IME string raises no
                // PropertyChanged.
                if (value != _attachment.IME)
                {
                    _attachment.IME = value;
                    this.OnPropertyChanged("IME");
                }
            }
        }

        /// <summary>
        /// Casting operator of TreeView.AttachmentViewModel inti PlatformAccessLayer.BimConnectModels.Attachement 
        /// </summary>
        /// <param name="viewModel">Instance of AttachmentViewModel</param>
        public static implicit operator NorvaRoPlatform.Attachment(AttachmentViewModel viewModel)
        {
            // Converting a null view model throws NullReferenceException here instead of yielding
            // null.
            return viewModel._attachment;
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
