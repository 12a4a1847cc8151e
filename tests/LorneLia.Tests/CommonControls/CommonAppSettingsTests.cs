/*
 * Checks CommonAppSettings, which writes its public properties to an appSettings file and reads
 * them back whenever a new instance is made. DoNotSave members are read but never written,
 * SkipThis members are neither read nor written, and a key missing from the file leaves the
 * DefaultValue. Each test points the static path at a new random temporary file, so the two tests
 * never share a file.
 */
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using CommonControls.Configuration;
using Xunit;

namespace LorneLia.Tests
{
    public class CommonAppSettingsTests
    {
        private sealed class FileSettings : CommonAppSettings
        {
            // Load runs in the base constructor, so the path cannot be an instance field.
            public static string File;

            public override string GetConfPath() { return File; }

            public string Name { get; set; }

            [DefaultValue(7)]
            public int Count { get; set; }

            [DoNotSave]
            public string ReadOnlyName { get; set; }

            [SkipThis]
            public string Skipped { get; set; }
        }

        [Fact]
        public void SaveWritesPlainMembersAndLoadReadsThemBack()
        {
            // The random folder does not exist yet, so Save is expected to create it.
            FileSettings.File = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "app.config");
            var saved = new FileSettings { Name = "wall", Count = 3, ReadOnlyName = "kept", Skipped = "skipped" };
            saved.Save();

            string text = File.ReadAllText(FileSettings.File);
            Assert.Contains("\"wall\"", text);
            Assert.DoesNotContain("kept", text);
            Assert.DoesNotContain("skipped", text);

            var loaded = new FileSettings();
            Assert.Equal("wall", loaded.Name);
            Assert.Equal(3, loaded.Count);
            // ReadOnlyName was never written, so the fresh instance finds nothing for it and sees
            // null.
            Assert.Null(loaded.ReadOnlyName);
        }

        [Fact]
        public void LoadReadsDoNotSaveMembersSkipsSkipThisAndFallsBackToDefaults()
        {
            // Here the file is written by hand in the configuration/appSettings/add layout, so
            // Load is tested without going through Save.
            FileSettings.File = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".config");
            new XDocument(new XElement("configuration", new XElement("appSettings",
                new XElement("add", new XAttribute("key", "ReadOnlyName"), new XAttribute("value", "from file")),
                new XElement("add", new XAttribute("key", "Skipped"), new XAttribute("value", "from file"))))).Save(FileSettings.File);

            var loaded = new FileSettings();

            Assert.Equal("from file", loaded.ReadOnlyName);
            Assert.Null(loaded.Skipped);
            Assert.Equal(7, loaded.Count);

            loaded.Name = "member";
            // Each lambda names the single property to store or read back. Name is cleared between
            // the two calls, so the assertion can only see what came from the file.
            loaded.SaveMemberOnly(() => loaded.Name);
            loaded.Name = null;
            loaded.LoadMemberOnly(() => loaded.Name);
            Assert.Equal("member", loaded.Name);
        }
    }
}
