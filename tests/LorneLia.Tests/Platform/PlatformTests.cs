/*
 * Exercises PlatformHelper and the tree view models against a PlatformProxy that keeps its data in
 * a temporary folder. The constructor points PlatformSettings.Folder at a random temp directory,
 * creates one owner's project folder, writes a two-user users.txt and logs in as the first user.
 * Dispose logs out and deletes the folder. The tests cover saving and reopening a calculation with
 * its metadata, refusing empty and oversized saves, listing projects, renaming and removing
 * documents, comments and attachments, reading tables, and login, remember-me and logout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using BIM.PlatformAccessLayer;
using BIM.PlatformAccessLayer.NorvaRoPlatform;
using Platform;
using Platform.Assets.Resources;
using Platform.Helpers;
using Platform.ViewModel.TreeView;
using Xunit;

namespace LorneLia.Tests
{
    /// <summary>
    /// The platform jobs through PlatformHelper and the view models over the platform stand-in,
    /// kept in a temporary folder. One class: the stand-in's folder and session are process-wide.
    /// </summary>
    public class PlatformTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own proxy and its own
        /// folder.
        /// </summary>
        private readonly PlatformProxy _proxy = new PlatformProxy();
        /// <summary>
        /// Names the owner and project folder that the constructor creates under projects.
        /// </summary>
        private readonly ProjectInfo _project = new ProjectInfo { Owner = "Anna", Name = "Harbour" };

        public PlatformTests()
        {
            // The folder is chosen again for each test, so no test sees files that another test
            // left behind.
            PlatformSettings.Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(PlatformSettings.Folder, "projects", "Anna", "Harbour"));
            // The lines are tab-separated. The second user's line has only four fields, and its
            // last value of 10 is what the oversized-save test runs against.
            File.WriteAllLines(Path.Combine(PlatformSettings.Folder, "users.txt"),
                new[] { "anna\tsecret\tAnna K.\t100000000\t5\tdesigner", "tight\tpass\tTight\t10" });
            // Every test starts logged in as the first user. A failed login fails the constructor
            // and with it the test.
            Assert.True(_proxy.Login("anna", "secret"));
        }

        public void Dispose()
        {
            // The session ends before the folder that holds the users and projects is deleted
            // recursively.
            _proxy.Logout();
            Directory.Delete(PlatformSettings.Folder, true);
        }

        /// <summary>A document as SaveToPlatformViewModel adds it.</summary>
        private DocumentInfo AddDocument(string title)
        {
            // The document is given ID "0" and empty attachments, comments and metadata. The
            // returned Info is what later calls use to address the document.
            return _proxy.AddDocument(_project, new Document
            {
                Info = new DocumentInfo { ID = "0", Title = title, Author = "Anna K.", Tags = new[] { "EC7SheetPiles" } },
                Attachments = new Attachment[0],
                Comments = new Comment[0],
                Metadata = string.Empty,
                CreationDate = DateTime.Now
            }).Info;
        }

        private static string TempFile(string name, string text)
        {
            // Each call gets its own random subfolder, so two files with the same name, such as
            // plan.pdf used twice below, keep separate contents.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void SavedCalculationOpensBackWithItsBytesAndMetadata()
        {
            DocumentInfo target = AddDocument("Quay wall");
            var saved = new PlatformElement { CalculationUnitId = "EC7SheetPiles", Name = "quay", Description = "Stage 1" };
            // Holds 0, 254 and 255, so the content must round-trip as raw bytes and not as text.
            byte[] bytes = { 0, 1, 2, 254, 255 };
            saved.ContentStream.Write(bytes, 0, bytes.Length);
            var program = new Platform.Program("TestProgram", "TestVersion");
            // Parameters convert implicitly from string, int, bool and double. Each name is set
            // after the conversion.
            Parameter name = "Harbour";
            name.Name = "ProjectName";
            Parameter layers = 3;
            layers.Name = "LayerCount";
            Parameter water = true;
            water.Name = "IncludeRightWater";
            Parameter zA = 2.5;
            zA.Name = "zA";
            program.Add(name);
            program.Add(layers);
            program.Add(water);
            program.Add(zA);
            // Four parameters stored under one program name and version pair, which is the pair
            // used to read them back below.
            saved.InitMetadata(new Metadata { program });

            int error = 0;
            // error stays 0 on success. The refusal test below shows the values 5 and 4.
            PlatformHelper.SaveNativeElementToPlatform(_proxy, saved, target, ref error);
            Assert.Equal(0, error);

            var opened = new PlatformElement { CalculationUnitId = "EC7SheetPiles" };
            // The document is loaded through a DocumentViewModel built over the same document info
            // that the save targeted.
            Assert.True(PlatformHelper.LoadNativeElementToPlatform(_proxy, opened, new DocumentViewModel(target)));
            Assert.Equal(bytes, opened.ContentStream.ToArray());
            Assert.Equal("quay", opened.Name);
            Assert.Equal("Stage 1", opened.Description);
            Platform.Program read = opened.Metadata.GetProgram("TestProgram", "TestVersion");
            Assert.Equal(4, read.Parameters.Count);
            object value;
            Assert.True(read.TryGetValue("ProjectName", out value));
            Assert.Equal("Harbour", value);
            // Values come back typed: the int and the bool cast directly and the double compares
            // equal to 2.5.
            Assert.Equal(3, (int)read.Parameters["LayerCount"]);
            Assert.True((bool)read.Parameters["IncludeRightWater"]);
            Assert.True(read.TryGetValue("zA", out value));
            Assert.Equal(2.5, value);
            // A name that was never added is reported absent through false; nothing is thrown.
            Assert.False(read.TryGetValue("zD", out value));
        }

        [Fact]
        public void DoubleParameterReadsBackOnAMachineWithADecimalComma()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // pl-PL writes 2.5 as "2,5", so the value reads back as 2.5 only if the parameter's
            // text does not depend on the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("pl-PL");
            try
            {
                Parameter zA = 2.5;
                Assert.Equal(2.5, zA.GetValue());
                Assert.Equal(2.5, (double)zA);
            }
            finally
            {
                // Restored in finally, so a failed assertion does not leave the Polish culture on
                // the thread for later tests.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SaveRefusesAnEmptyCalculationAndOneBeyondTheFreeSpace()
        {
            DocumentInfo target = AddDocument("Quay wall");
            int error = 0;
            // An element whose content stream is empty sets error 5.
            PlatformHelper.SaveNativeElementToPlatform(_proxy, new PlatformElement(), target, ref error);
            Assert.Equal(5, error);

            // The same proxy switches to the second user. The project and the document added above
            // stay in place.
            Assert.True(_proxy.Login("tight", "pass"));
            var element = new PlatformElement();
            // 11 bytes is one more than the 10 on the second user's line, and this save sets error
            // 4.
            element.ContentStream.Write(new byte[11], 0, 11);
            error = 0;
            PlatformHelper.SaveNativeElementToPlatform(_proxy, element, target, ref error);
            Assert.Equal(4, error);
            // A document with no calculation is no document of this program.
            Assert.False(PlatformHelper.LoadNativeElementToPlatform(_proxy, new PlatformElement(), new DocumentViewModel(target)));
        }

        [Fact]
        public void ProjectsLoadSortedAndDocumentsRenameAndRemove()
        {
            DocumentInfo pier = AddDocument("Pier");
            AddDocument("Berth");
            ProjectInfo[] loaded = null;
            var done = new ManualResetEventSlim();
            // The handler is registered before the asynchronous call, so the completion cannot
            // fire unobserved. It stores the result and signals the event.
            _proxy.RegisterGetUserProjectsCompleted((sender, e) => { loaded = e.Result; done.Set(); });
            _proxy.GetUserProjectsAsync();
            // Waits at most 10 seconds. If the completion never fires, loaded stays null and the
            // assertion fails here.
            Assert.True(done.Wait(10000));

            // Single holds because the folder contains only the one project that the constructor
            // created.
            var project = new ProjectViewModel(loaded.Single());
            Assert.Equal("Anna", project.Owner);
            // The documents were added as Pier and then Berth but come out ordered by name.
            Assert.Equal(new[] { "Berth", "Pier" }, project.Documents.Select(d => d.DocumentName));

            Document document = _proxy.GetDocument(pier);
            document.Info.Title = "Jetty";
            Assert.Equal("Jetty", _proxy.UpdateDocument(document).Info.Title);
            // Removal returns true the first time and false for a document that is already gone.
            Assert.True(_proxy.RemoveDocument(pier));
            Assert.False(_proxy.RemoveDocument(pier));
            // Only Berth remains, so the removal also dropped the renamed Jetty.
            Assert.Equal(new[] { "Berth" }, _proxy.GetProjects().Single().Documents.Select(d => d.Title));
        }

        [Fact]
        public void CommentWithFilesAndAttachmentsAddOpenAndRemove()
        {
            DocumentInfo info = AddDocument("Quay wall");
            var overridden = new List<Attachment>();
            // Passes two temp files and the comment's text. overridden collects any attachments
            // that a new file of the same name replaced, and none are replaced here.
            Comment comment = PlatformHelper.AddComment(_proxy, _proxy.GetDocument(info),
                new[] { TempFile("plan.pdf", "plan 1"), TempFile("photo.jpg", "photo") },
                "Anna K.", "Checked", "Anchors fine", ref overridden);
            // Media titles are the bare file names, kept in the order given.
            Assert.Equal(new[] { "plan.pdf", "photo.jpg" }, comment.Media.Select(a => a.Title));
            Assert.Empty(overridden);
            Comment stored = _proxy.GetDocument(info).Comments.Single();
            Assert.Equal("Anchors fine", stored.Text);
            // Both files count as media elements of the stored comment.
            Assert.Equal(2, new CommentViewModel(stored).CountMediaElements);

            // A file of a name already shown replaces it.
            Attachment plan = PlatformHelper.AddAttachment(_proxy, info, TempFile("plan.pdf", "plan 2"), ref overridden);
            // The replaced entry is the comment's first medium, matched by its content link.
            Assert.Equal(comment.Media[0].ContentLink, overridden.Single().ContentLink);
            // IME holds the uploaded file's extension, dot included.
            Assert.Equal(".pdf", plan.IME);
            // DownloadAttachment returns a local path whose file holds the new content.
            Assert.Equal("plan 2", File.ReadAllText(PlatformHelper.DownloadAttachment(_proxy, plan)));
            // The comment keeps one medium after the old plan is replaced.
            Assert.Single(_proxy.GetDocument(info).Comments.Single().Media);

            Assert.True(PlatformHelper.RemoveAttachment(_proxy, info, plan));
            Assert.Empty(_proxy.GetDocument(info).Attachments);
            // A second removal finds nothing and returns false.
            Assert.False(PlatformHelper.RemoveAttachment(_proxy, info, plan));

            // An attachment stored without an IME counts as a file; the native calculation does not.
            var document = new DocumentViewModel(info);
            // The details are set directly: one attachment has no IME and one has the IME
            // "native".
            document.DocumentDetails = new Document { Info = info, Attachments = new[] { new Attachment { Title = "plan.pdf" }, new Attachment { Title = "quay", IME = "native" } } };
            Assert.Equal(1, document.CountAttachments);
        }

        [Fact]
        public void GlobalAndProjectTablesReadAsTheCodeReadsThem()
        {
            // The DataTable's own name differs from the file name, so the label "Soils" that
            // GetTableLabels reports comes from the file Soils.xml.
            var soils = new DataTable("anything");
            soils.Columns.Add("Name", typeof(string));
            soils.Columns.Add("GammaD", typeof(double));
            soils.Rows.Add("Sand", 18.5);
            Directory.CreateDirectory(Path.Combine(PlatformSettings.Folder, "tables"));
            // Written with its schema, so readers get back the column types. The global copy goes
            // under tables and the project copy under the project's own tables folder.
            soils.WriteXml(Path.Combine(PlatformSettings.Folder, "tables", "Soils.xml"), XmlWriteMode.WriteSchema);
            string projectTables = Path.Combine(PlatformSettings.Folder, "projects", "Anna", "Harbour", "tables");
            Directory.CreateDirectory(projectTables);
            soils.WriteXml(Path.Combine(projectTables, "Soils.xml"), XmlWriteMode.WriteSchema);

            Assert.Equal(new[] { "Soils" }, _proxy.GetTableLabels());
            // As PlatformEntry.GetGlobalTable reads it.
            var global = new DataTable("Soils");
            // Read from a string into a table named like the file.
            global.ReadXml(new StringReader(_proxy.GetGlobalTable("Soils")));
            // GammaD comes back as the double 18.5 because the schema was written with the data.
            Assert.Equal(18.5, global.Rows[0]["GammaD"]);
            // As GetTablePerProjectViewModel reads it.
            var perProject = new DataTable();
            // Read through an XmlReader into a table with no name.
            perProject.ReadXml(XmlReader.Create(new StringReader(_proxy.GetProjectTable("Soils", _proxy.GetProjects().Single()))));
            Assert.Equal("Sand", perProject.Rows[0]["Name"]);
        }

        [Fact]
        public void WrongPasswordIsRefusedAndLogoutForgetsTheLogin()
        {
            // A new proxy with a wrong password is refused.
            Assert.False(new PlatformProxy().Login("anna", "wrong"));
            // The label resource and the ResourceProvider lookup give the same text, and that text
            // is not empty.
            Assert.Equal(Labels.InvalidLoginMessage, new ResourceProvider().Labels["InvalidLoginMessage"]);
            Assert.False(string.IsNullOrEmpty(Labels.InvalidLoginMessage));

            var remembered = new PlatformProxy { RememberMe = true };
            Assert.True(remembered.Login("anna", "secret"));
            // With RememberMe set at login, a proxy created afterwards logs in through AutoLog.
            Assert.True(new PlatformProxy().AutoLog());
            Assert.Equal("Anna K.", remembered.GetStatus().NickName);
            remembered.Logout();
            // After Logout the remembered login is gone, so AutoLog fails.
            Assert.False(new PlatformProxy().AutoLog());
            // A proxy with no session throws InvalidOperationException from GetProjects.
            Assert.Throws<InvalidOperationException>(() => new PlatformProxy().GetProjects());
        }
    }
}
