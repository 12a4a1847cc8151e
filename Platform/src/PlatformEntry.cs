/*
 * Gathers static entry points that open the platform's modal dialogs and fetch table data through
 * a PlatformProxy, plus an XML-serializable Metadata list of Program entries. Data-fetching
 * methods create a fresh proxy per call, sign in through LoginHelper.Login, and return null when
 * login is declined or fails or when the proxy call throws. Dialog methods that produce a value
 * pass it on only when ShowDialog returns true. Metadata reads its wrapping element itself, hands
 * each Program child to Program.ReadXml, and offers lookups by program name and module.
 */
using Platform;
using Platform.Views.Dialogs;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using BIM.PlatformAccessLayer;
using System.Windows.Controls;
using Platform.Helpers;
using Platform.Assets.Resources;

namespace Platform
{
    /// <summary>
    /// ReadXml consumes the Metadata start and end tags, while WriteXml emits only the Program
    /// children and leaves the outer element to the serializer.
    /// </summary>
    public class Metadata : List<Program>, System.Xml.Serialization.IXmlSerializable
    {
        #region IXmlSerializable Members

        public Metadata()
        {

        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // An empty Metadata element has no end tag, so the reader is moved past it and the
            // list stays empty instead of running the start/end pair below.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.ReadStartElement("Metadata");
            // Each Program.ReadXml call must advance the reader past its own element or this loop
            // never ends. The loop stops at the first node not named Program, which should be the
            // closing Metadata tag.
            while (reader.Name == "Program")
            {

                Program program = new Program();
                program.ReadXml(reader);
                this.Add(program);
            }
            reader.ReadEndElement();

        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {

            foreach (Program program in this)
            {
                program.WriteXml(writer);
            }
        }
        #endregion


        public IEnumerable<Program> GetProgram(string programName)
        {

            // Returns a lazy query that is re-evaluated on each enumeration and yields every entry
            // with that name, whatever its module. Unlike the overload below, it does not skip
            // null entries.
            return from program in this where program.Name == programName select program;
        }

        public Program GetProgram(string programName, string moduleName)
        {

            // When several entries share both name and module, the one added last is returned;
            // null means no match.
            return (from program in this
                    where program != null &&
                    program.Name == programName &&
                    program.Module == moduleName
                    select program).LastOrDefault();
        }

        public Program GetProgram(Program program)
        {
            // Matching uses only Name and Module, so the result may be a different instance from
            // the argument.
            return GetProgram(program.Name, program.Module);
        }


    }

    public static class PlatformEntry
    {

        internal static void AddComments()
        {
            AddComments dialog = new AddComments();
            dialog.ShowDialog();
        }

        internal static void AddImageAttachment()
        {
            AddImgAttachments dialog = new AddImgAttachments();
            dialog.ShowDialog();

        }
        internal static void ManageTags()
        {
            // ManageTags is hosted as the content of a plain Window created for this call.
            Window dialog = new Window { Content = new Views.ManageTags() };
            dialog.ShowDialog();

        }
        internal static void CreateDuplicateRename()
        {
            CreateDuplicateRename dialog = new CreateDuplicateRename();
            dialog.ShowDialog();
        }

        public static bool SaveToPlatform(PlatformElement element)
        {
            // A null element or an empty CalculationUnitId returns false without showing any
            // dialog. True requires the save dialog to be confirmed.
            if (element != null)
            {
                if (!string.IsNullOrEmpty(element.CalculationUnitId))
                {
                    SaveToPlatformDialogWindow saveToPlatformDialog = new SaveToPlatformDialogWindow(element);
                    if (saveToPlatformDialog.ShowDialog() == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static PlatformElement LoadFromPlatform(string calculationUnitId)
        {
            OpenFromPlatformDialogWindow openFromPlatformDialog = new OpenFromPlatformDialogWindow(calculationUnitId);
            // Result is read only after confirmation; cancelling or closing returns null.
            if (openFromPlatformDialog.ShowDialog() == true)
                return openFromPlatformDialog.Result;

            return null;
        }

        public static PlatformElement BrowsePlatform()
        {
            PlatformBrowserDialogWindow fileBrowser = new PlatformBrowserDialogWindow();

            fileBrowser.ShowDialog();

            return null;
        }

        public static void ShowUserStatus()
        {
            PlatformUserStatus fileBrowser = new PlatformUserStatus();
            fileBrowser.ShowDialog();
        }

        public static string[] GetAllTableLabels()
        {
            // No owner is passed, so a login dialog shown by this call has no owner window.
            return GetAlltableLabels(null);
        }

        public static string[] GetAlltableLabels(Window owner)
        {
            PlatformProxy proxy = new PlatformProxy();
            // A declined login and a failed fetch both return null, so callers cannot tell them
            // apart.
            if (LoginHelper.Login(proxy, owner))
            {
                try
                {
                    return proxy.GetTableLabels();
                }
                catch
                {
                }
            }
            return null;
        }

        public static DataTable GetGlobalTable(string tableLabel)
        {
            return GetGlobalTable(null, tableLabel);
        }

        public static void ShowNorvaRoMessageBox()
        {         
          NorvaRoMessageBox norvaRoMessageBox = new NorvaRoMessageBox
                ("Jestes pewnien że chcesz to zrobić?", "Usuwanie katalogu",MessageBoxButton.OKCancel, MessageBoxImage.Exclamation);

          bool? dialogResult = norvaRoMessageBox.ShowDialog();

          if (dialogResult == true)
            {
            }
        }
        public static void ShowNorvaRoMessageBox2()
        {
            NorvaRoMessageBox norvaRoMessageBox = new NorvaRoMessageBox
                ("Jestes pewnien że chcesz to zrobić? Jestes pewnien że chcesz to zrobić? Jestes pewnien że chcesz to zrobić?", "Usuwanie katalogu", MessageBoxImage.Question);

            bool? dialogResult = norvaRoMessageBox.ShowDialog();

            if (dialogResult == true)
            {
            }
        }
        public static void ShowNorvaRoMessageBox3()
        {
            NorvaRoMessageBox norvaRoMessageBox = new NorvaRoMessageBox
                ("Jestes pewnien że chcesz to zrobić?", "Usuwanie katalogu", MessageBoxImage.Hand);

            bool? dialogResult = norvaRoMessageBox.ShowDialog();

            if (dialogResult == true)
            {
            }
        }
        public static void ShowNorvaRoMessageBox4()
        {
            NorvaRoMessageBox norvaRoMessageBox = new NorvaRoMessageBox
                ("Jestes pewnien że chcesz to zrobić?", "Usuwanie katalogu", MessageBoxImage.Asterisk);

            bool? dialogResult = norvaRoMessageBox.ShowDialog();

            if (dialogResult == true)
            {
            }
        }



        public static DataTable GetGlobalTable(Window owner, string tableLabel)
        {
            PlatformProxy proxy = new PlatformProxy();

            if (LoginHelper.Login(proxy, owner))
            {
                try
                {
                    // The proxy returns the table as an XML string, which is loaded into a
                    // DataTable named after the label. For example, the label "Rates" gives a
                    // table whose TableName is "Rates".
                    string globalTable = proxy.GetGlobalTable(tableLabel);

                    DataTable dataTable = new DataTable(tableLabel);
                    StringReader xmlTable = new StringReader(globalTable);
                    dataTable.ReadXml(xmlTable);
                    return dataTable;
                }
                catch (Exception)
                {
                }

            }
            return null;
        }

        public static DataTable GetTablePerProject(string tableLabel)
        {
            GetTablePerProject window = new GetTablePerProject(tableLabel);
            if (window.ShowDialog() == true)
            {
                // ReturnValue is used only when the window is confirmed; otherwise the caller gets
                // null.
                return window.ReturnValue;
            }
            return null;
        }

        public static void ShowLoginScreen()
        {
            // Nothing entered in this dialog is read back, and no proxy login happens here.
            LoginDialog loginDialog = new LoginDialog();
            loginDialog.ShowDialog();
        }
    }
}
