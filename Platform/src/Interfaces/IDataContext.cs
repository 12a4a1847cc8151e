/*
 * Defines the contracts a data context offers its view: a base for button visibility and message
 * boxes, a document context whose operations take a DocumentInfo, and a project context that
 * exposes a document context.
 */
using System;
using System.Windows;
using BIM.PlatformAccessLayer.NorvaRoPlatform;
using Platform.ViewModel.TreeView;

namespace Platform.Interfaces {
    internal enum Buttons {
        /// <summary>
        /// Other is 0, so a default Buttons value means Other.
        /// </summary>
        Other = 0,
        Open = 1,
        Save = 2,
        Cancel = 3,
    }

    internal interface IDataContext {
        void SetButtonVisibility(Buttons buttonId, bool visibility);
        void ShowNorvaRoMessageBox(string caption, string message, MessageBoxButton messageButtons, MessageBoxImage icon);
    }

    internal interface IDocumentDataContext : IDataContext {
        void SetSelectedDocument(DocumentViewModel viewModel);
        Document GetDocument(DocumentInfo info);
        Document RenameDocument(DocumentInfo info);
        Comment AddComment(DocumentInfo info);
        Attachment AddAttachement(DocumentInfo info);
        bool RemoveAttachment(DocumentInfo info, Attachment attachment);
        bool OpenAttachment(DocumentInfo info, Attachment attachment);
        /// <summary>
        /// Unlike the other members, removal reports its outcome through the callback, with the
        /// DocumentInfo and a bool, not through a return value.
        /// </summary>
        void RemoveDocument(DocumentInfo info, Action<DocumentInfo, bool> callback);
    }

    internal interface IProjectDataContext : IDataContext {
        IDocumentDataContext DocumentContext { get; }
    }
}
