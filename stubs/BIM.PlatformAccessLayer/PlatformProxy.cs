// Stand-in for the online platform's client BIM.PlatformAccessLayer (PlatformProxy), whose server
// can't be had. It does the platform's work on this machine, in the folder PlatformSettings.Folder
// names (appSettings "PlatformFolder" of the program's config, else the user's local application
// data):
//   users.txt                          one user a line: login, password, nick name, available space
//                                      (bytes), credits, roles (comma separated), tab separated
//   session.txt                        the remembered login (RememberMe)
//   tables/<label>.xml                 the global tables (DataTable or DataSet XML)
//   projects/<owner>/<name>/           a project: its documents <id>.xml and tables/<label>.xml
//   files/<document id>/<file name>    the attachments' content; an attachment links to its file URL
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using BIM.PlatformAccessLayer.NorvaRoPlatform;

namespace BIM.PlatformAccessLayer
{
    public static class PlatformSettings
    {
        /// <summary>The folder that holds the platform's users, projects, documents, files and tables.</summary>
        public static string Folder { get; set; } = ConfigurationManager.AppSettings["PlatformFolder"]
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BIM.PlatformAccessLayer");
    }

    public class PlatformProxy : IDisposable
    {
        private static readonly XmlSerializer DocumentSerializer = new XmlSerializer(typeof(Document));
        private static readonly object StoreLock = new object();
        /// <summary>The login of this process, so that a new proxy logs in silently after a login.</summary>
        private static string[] _session;

        private string[] _user;
        private string _token;
        private EventHandler<GetUserProjectsCompletedEventArgs> _getUserProjectsCompleted;

        public bool RememberMe { get; set; }

        private static string Store(params string[] parts)
        {
            return Path.Combine(new[] { PlatformSettings.Folder }.Concat(parts).ToArray());
        }

        private static string[] FindUser(string login, string password)
        {
            string users = Store("users.txt");
            if (login == null || !File.Exists(users))
                return null;
            return File.ReadAllLines(users).Select(line => line.Split('\t'))
                .FirstOrDefault(u => u.Length > 1 && u[0] == login && u[1] == password);
        }

        private string[] User
        {
            get
            {
                RequireLogin();
                return _user;
            }
        }

        private void RequireLogin()
        {
            if (_user == null)
                throw new InvalidOperationException("Not logged in.");
        }

        public bool Login(string login, string password)
        {
            _user = FindUser(login, password);
            if (_user == null)
                return false;
            _session = _user;
            _token = Guid.NewGuid().ToString("N");
            if (RememberMe)
                File.WriteAllText(Store("session.txt"), login + "\t" + password);
            else if (File.Exists(Store("session.txt")))
                File.Delete(Store("session.txt"));
            return true;
        }

        /// <summary>Logs in with the login of this process or the remembered one.</summary>
        public bool AutoLog()
        {
            string[] remembered = _session;
            if (remembered == null && File.Exists(Store("session.txt")))
                remembered = File.ReadAllText(Store("session.txt")).Split('\t');
            if (remembered == null || remembered.Length < 2)
                return false;
            _user = FindUser(remembered[0], remembered[1]);
            if (_user != null)
                _token = Guid.NewGuid().ToString("N");
            return _user != null;
        }

        public void Logout()
        {
            _user = null;
            _session = null;
            if (File.Exists(Store("session.txt")))
                File.Delete(Store("session.txt"));
        }

        public string GetToken()
        {
            return User[0] + "=" + _token;
        }

        public UserStatus GetStatus()
        {
            string[] user = User;
            string files = Store("files");
            Func<int, string> field = i => user.Length > i ? user[i] : string.Empty;
            double space, credits;
            double.TryParse(field(3), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out space);
            double.TryParse(field(4), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out credits);
            return new UserStatus
            {
                NickName = field(2),
                AvailableSpace = space,
                Credits = credits,
                Roles = field(5).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
                UsedSpace = Directory.Exists(files) ? new DirectoryInfo(files).GetFiles("*", SearchOption.AllDirectories).Sum(f => (double)f.Length) : 0,
                UserAccountManageLink = new Uri(Store("users.txt")).AbsoluteUri
            };
        }

        public void RegisterGetUserProjectsCompleted(EventHandler<GetUserProjectsCompletedEventArgs> handler)
        {
            _getUserProjectsCompleted += handler;
        }

        public void UnregisterGetUserProjectsCompleted(EventHandler<GetUserProjectsCompletedEventArgs> handler)
        {
            _getUserProjectsCompleted -= handler;
        }

        /// <summary>Loads the projects on a worker thread and raises the completion on the caller's synchronisation context.</summary>
        public void GetUserProjectsAsync()
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            ThreadPool.QueueUserWorkItem(state =>
            {
                ProjectInfo[] result = null;
                Exception error = null;
                try
                {
                    result = GetProjects();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                context.Post(args => _getUserProjectsCompleted?.Invoke(this, (GetUserProjectsCompletedEventArgs)args),
                    new GetUserProjectsCompletedEventArgs(result, error, false, null));
            });
        }

        public ProjectInfo[] GetProjects()
        {
            RequireLogin();
            string projects = Store("projects");
            if (!Directory.Exists(projects))
                return new ProjectInfo[0];
            lock (StoreLock)
            {
                return Directory.GetDirectories(projects).SelectMany(Directory.GetDirectories).Select(path => new ProjectInfo
                {
                    Owner = Path.GetFileName(Path.GetDirectoryName(path)),
                    Name = Path.GetFileName(path),
                    Documents = Directory.GetFiles(path, "*.xml").Select(file => Read(file).Info).ToArray()
                }).ToArray();
            }
        }

        private static Document Read(string file)
        {
            using (var stream = File.OpenRead(file))
                return (Document)DocumentSerializer.Deserialize(stream);
        }

        private static void Write(string file, Document document)
        {
            using (var stream = File.Create(file))
                DocumentSerializer.Serialize(stream, document);
        }

        private string DocumentFile(DocumentInfo info)
        {
            RequireLogin();
            string projects = Store("projects");
            return Directory.Exists(projects)
                ? Directory.GetFiles(projects, info.ID + ".xml", SearchOption.AllDirectories).FirstOrDefault()
                : null;
        }

        public Document GetDocument(DocumentInfo info)
        {
            lock (StoreLock)
                return Read(DocumentFile(info));
        }

        public Document UpdateDocument(Document document)
        {
            lock (StoreLock)
            {
                string file = DocumentFile(document.Info);
                Write(file, document);
                return Read(file);
            }
        }

        public Document AddDocument(ProjectInfo project, Document document)
        {
            lock (StoreLock)
            {
                document.Info.ID = Guid.NewGuid().ToString("N");
                string file = Store("projects", project.Owner, project.Name, document.Info.ID + ".xml");
                Write(file, document);
                return Read(file);
            }
        }

        public bool RemoveDocument(DocumentInfo info)
        {
            lock (StoreLock)
            {
                string file = DocumentFile(info);
                if (file == null)
                    return false;
                File.Delete(file);
                if (Directory.Exists(Store("files", info.ID)))
                    Directory.Delete(Store("files", info.ID), true);
                return true;
            }
        }

        /// <summary>
        /// Stores a file of the document and returns its attachment, not yet listed in the document.
        /// A file of the same name replaces the earlier one, whose listings the document drops.
        /// </summary>
        public Attachment UploadFile(DocumentInfo info, string fileName, Stream content)
        {
            lock (StoreLock)
            {
                string documentFile = DocumentFile(info);
                Document document = Read(documentFile);
                Directory.CreateDirectory(Store("files", info.ID));
                string path = Store("files", info.ID, Path.GetFileName(fileName));
                using (var stream = File.Create(path))
                    content.CopyTo(stream);
                string link = new Uri(path).AbsoluteUri;
                document.Attachments = (document.Attachments ?? new Attachment[0]).Where(a => a.ContentLink != link).ToArray();
                foreach (var comment in document.Comments ?? new Comment[0])
                    comment.Media = (comment.Media ?? new Attachment[0]).Where(a => a.ContentLink != link).ToArray();
                Write(documentFile, document);
                return new Attachment { Title = Path.GetFileName(fileName), ContentLink = link, IME = Path.GetExtension(fileName) };
            }
        }

        public Attachment AddAttachment(DocumentInfo info, Attachment attachment)
        {
            lock (StoreLock)
            {
                string file = DocumentFile(info);
                Document document = Read(file);
                document.Attachments = (document.Attachments ?? new Attachment[0]).Concat(new[] { attachment }).ToArray();
                Write(file, document);
                return attachment;
            }
        }

        public Comment AddComment(DocumentInfo info, Comment comment)
        {
            lock (StoreLock)
            {
                string file = DocumentFile(info);
                Document document = Read(file);
                document.Comments = (document.Comments ?? new Comment[0]).Concat(new[] { comment }).ToArray();
                Write(file, document);
                return comment;
            }
        }

        /// <summary>Drops the attachment from the document and its file, unless a comment still shows it.</summary>
        public bool RemoveAttachment(DocumentInfo info, Attachment attachment)
        {
            lock (StoreLock)
            {
                string file = DocumentFile(info);
                Document document = Read(file);
                var attachments = (document.Attachments ?? new Attachment[0]).ToList();
                if (attachments.RemoveAll(a => a.ContentLink == attachment.ContentLink) == 0)
                    return false;
                document.Attachments = attachments.ToArray();
                Write(file, document);
                if (!(document.Comments ?? new Comment[0]).Any(c => (c.Media ?? new Attachment[0]).Any(a => a.ContentLink == attachment.ContentLink)))
                    File.Delete(new Uri(attachment.ContentLink).LocalPath);
                return true;
            }
        }

        public string[] GetTableLabels()
        {
            RequireLogin();
            return Directory.Exists(Store("tables"))
                ? Directory.GetFiles(Store("tables"), "*.xml").Select(Path.GetFileNameWithoutExtension).ToArray()
                : new string[0];
        }

        public string GetGlobalTable(string label)
        {
            RequireLogin();
            return ReadTable(Store("tables", label + ".xml"), label);
        }

        public string GetProjectTable(string label, ProjectInfo project)
        {
            RequireLogin();
            return ReadTable(Store("projects", project.Owner, project.Name, "tables", label + ".xml"), label);
        }

        /// <summary>The table named as its label, as DataTable XML with its schema.</summary>
        private static string ReadTable(string file, string label)
        {
            DataSet set = new DataSet();
            set.ReadXml(file);
            DataTable table = set.Tables[0];
            set.Tables.Remove(table);
            table.TableName = label;
            StringWriter writer = new StringWriter();
            table.WriteXml(writer, XmlWriteMode.WriteSchema);
            return writer.ToString();
        }

        public void Dispose()
        {
            _getUserProjectsCompleted = null;
        }
    }
}
