/*
 * Carries data between the program and platform documents through the proxy. Loading reads the
 * document's metadata XML into the element. It then finds the first attachment tagged native,
 * downloads it to a fresh temporary folder and copies its bytes into the element's stream. Saving
 * goes the other way: it uploads the stream as a native attachment, then rewrites the document's
 * tags, description and metadata. Comment and attachment uploads share Upload, which also gathers
 * the document's existing attachments that point at the new upload's content link.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using BIM.PlatformAccessLayer;
using BIM.PlatformAccessLayer.NorvaRoPlatform;
using Platform.ViewModel.TreeView;

namespace Platform.Helpers
{
    /// <summary>
    /// Moves calculations, comments and attachments between the program and platform documents. The
    /// calculation itself is the document's attachment of IME "native"; its Metadata is the
    /// document's metadata XML.
    /// </summary>
    internal static class PlatformHelper
    {
        /// <summary>
        /// Tags the attachment that carries the calculation, both when saving it and when finding
        /// it again on load.
        /// </summary>
        private const string NativeIme = "native";

        /// <summary>
        /// Fills the element from the document: metadata first, then the calculation; false when the
        /// document holds no calculation.
        /// </summary>
        internal static bool LoadNativeElementToPlatform(PlatformProxy proxy, PlatformElement element, DocumentViewModel documentViewModel)
        {
            Document document = proxy.GetDocument(documentViewModel);
            element.Description = document.Description;
            // Description and metadata are set before the native check, so the element keeps them
            // even when the method returns false.
            if (!string.IsNullOrEmpty(document.Metadata))
            {
                Metadata metadata = new Metadata();
                using (XmlReader reader = XmlReader.Create(new StringReader(document.Metadata)))
                {
                    // Skips any declaration or whitespace so that ReadXml starts on the root
                    // element.
                    reader.MoveToContent();
                    metadata.ReadXml(reader);
                }
                element.InitMetadata(metadata);
            }

            // A null attachment list counts as empty; when there are several native attachments,
            // the first one wins.
            Attachment native = (document.Attachments ?? new Attachment[0]).FirstOrDefault(a => a.IME == NativeIme);
            if (native == null)
                return false;
            string file = DownloadAttachment(proxy, native);
            if (string.IsNullOrEmpty(file))
                return false;

            element.Name = native.Title;
            byte[] content = File.ReadAllBytes(file);
            // Writes at the stream's current position, then rewinds so the caller reads from the
            // start.
            element.ContentStream.Write(content, 0, content.Length);
            element.ContentStream.Position = 0;
            return true;
        }

        /// <summary>
        /// Stores the element's calculation, metadata, description and the target's tags in the
        /// target document. error: 4 when the calculation outgrows the free space (at most 64 MB),
        /// 5 when there is no calculation.
        /// </summary>
        internal static void SaveNativeElementToPlatform(PlatformProxy proxy, PlatformElement element, DocumentInfo target, ref int error)
        {
            // error is set only on these two failures and is left as passed on success; an empty
            // stream fails before any call to the platform.
            if (element.ContentStream.Length == 0)
            {
                error = 5;
                return;
            }
            UserStatus status = proxy.GetStatus();
            // The limit is AvailableSpace minus UsedSpace, capped at 64,000,000. With 100,000,000
            // available and 90,000,000 used, it is 10,000,000; with ample space it stops at the
            // cap.
            if (element.ContentStream.Length > Math.Min(status.AvailableSpace - status.UsedSpace, 64 * 1000000))
            {
                error = 4;
                return;
            }

            // Rewinds first, since the stream may stand at its end after being filled.
            element.ContentStream.Position = 0;
            Attachment native = proxy.UploadFile(target, NativeIme, element.ContentStream);
            native.IME = NativeIme;
            if (!string.IsNullOrEmpty(element.Name))
                native.Title = element.Name;
            proxy.AddAttachment(target, native);

            Document document = proxy.GetDocument(target);
            document.Info.Tags = target.Tags;
            // A null description keeps the document's own. Metadata is cleared first, so an
            // element without metadata leaves the document with an empty string.
            document.Description = element.Description ?? document.Description;
            document.Metadata = string.Empty;
            if (element.Metadata != null)
            {
                StringBuilder xml = new StringBuilder();
                // Writes no XML declaration and wraps the content in a Metadata element, which
                // becomes the root that the load path hands to Metadata.ReadXml.
                using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("Metadata");
                    element.Metadata.WriteXml(writer);
                    writer.WriteEndElement();
                }
                document.Metadata = xml.ToString();
            }
            proxy.UpdateDocument(document);
        }

        /// <summary>
        /// Uploads the files and adds the comment showing them. overridden gets the document's
        /// attachments whose files the uploads replaced.
        /// </summary>
        internal static Comment AddComment(PlatformProxy proxy, Document document, string[] paths, string author, string title, string text, ref List<Attachment> overridden)
        {
            // All files are uploaded first, in order; an exception from any one of them stops the
            // method before the comment is added.
            List<Attachment> media = new List<Attachment>();
            foreach (string path in paths)
            {
                media.Add(Upload(proxy, document, path, overridden));
            }
            return proxy.AddComment(document.Info, new Comment
            {
                Author = author,
                Title = title,
                Text = text,
                CreationDate = DateTime.Now,
                Media = media.ToArray()
            });
        }

        internal static Attachment AddAttachment(PlatformProxy proxy, DocumentInfo info, string path, ref List<Attachment> overridden)
        {
            // Fetches the document so that Upload can compare the new upload against the
            // document's current attachments.
            Attachment attachment = Upload(proxy, proxy.GetDocument(info), path, overridden);
            return proxy.AddAttachment(info, attachment);
        }

        private static Attachment Upload(PlatformProxy proxy, Document document, string path, List<Attachment> overridden)
        {
            Attachment attachment;
            using (FileStream stream = File.OpenRead(path))
            {
                attachment = proxy.UploadFile(document.Info, Path.GetFileName(path), stream);
            }
            // Matches by content link across the document's attachments and every comment's media,
            // with null lists counted as empty. The list is appended to and never cleared, so it
            // can collect matches across calls.
            overridden.AddRange((document.Attachments ?? new Attachment[0])
                .Concat((document.Comments ?? new Comment[0]).SelectMany(c => c.Media ?? new Attachment[0]))
                .Where(a => a.ContentLink == attachment.ContentLink));
            return attachment;
        }

        /// <summary>
        /// Fetches the attachment's content into a new temporary folder and returns the file's path.
        /// </summary>
        internal static string DownloadAttachment(PlatformProxy proxy, Attachment attachment)
        {
            Uri link = new Uri(attachment.ContentLink);
            // The random folder name lets the file keep its own name without clashing with other
            // downloads.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // The file name is the link's last path segment, unescaped: a link ending in
            // calc%20A.xml gives calc A.xml.
            string file = Path.Combine(folder, Uri.UnescapeDataString(link.Segments.Last()));

            WebRequest request = WebRequest.Create(link);
            request.Timeout = Properties.Settings.Default.attachmentTimeout;
            using (WebResponse response = request.GetResponse())
            using (Stream content = response.GetResponseStream())
            using (FileStream stream = File.Create(file))
            {
                content.CopyTo(stream);
            }
            return file;
        }

        internal static bool RemoveAttachment(PlatformProxy proxy, DocumentInfo info, Attachment attachment)
        {
            return proxy.RemoveAttachment(info, attachment);
        }
    }
}
