// Stand-in for the data contracts of the online platform's client BIM.PlatformAccessLayer: the
// projects, documents, attachments, comments and user status the platform hands out.
using System;
using System.ComponentModel;

namespace BIM.PlatformAccessLayer.NorvaRoPlatform
{
    public class ProjectInfo
    {
        public string Name { get; set; }
        public string Owner { get; set; }
        public DocumentInfo[] Documents { get; set; }
    }

    public class DocumentInfo
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public string[] Tags { get; set; }
    }

    public class Document
    {
        public DocumentInfo Info { get; set; }
        public Attachment[] Attachments { get; set; }
        public Comment[] Comments { get; set; }
        public string Metadata { get; set; }
        public string Description { get; set; }
        public DateTime CreationDate { get; set; }
    }

    public class Attachment
    {
        public string Title { get; set; }
        /// <summary>Where the content is read from: a file URL in the platform's folder.</summary>
        public string ContentLink { get; set; }
        public string IME { get; set; }
    }

    public class Comment
    {
        public string Author { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public DateTime CreationDate { get; set; }
        public Attachment[] Media { get; set; }
    }

    public class UserStatus
    {
        /// <summary>Bytes.</summary>
        public double AvailableSpace { get; set; }
        /// <summary>Bytes.</summary>
        public double UsedSpace { get; set; }
        public double Credits { get; set; }
        public string[] Roles { get; set; }
        public string NickName { get; set; }
        public string UserAccountManageLink { get; set; }
    }

    public class GetUserProjectsCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly ProjectInfo[] _result;

        public GetUserProjectsCompletedEventArgs(ProjectInfo[] result, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            _result = result;
        }

        public ProjectInfo[] Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _result;
            }
        }
    }
}
