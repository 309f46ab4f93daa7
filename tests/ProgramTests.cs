using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using ManagedScanDesktop;
using Xunit;

namespace Tests
{
    /// <summary>The program's jobs, driven through Form1 as a user drives them.</summary>
    public class ProgramTests : IDisposable
    {
        public void Dispose() { Desktop.Stop(); }

        Desktop desktop;

        T Part<T>(string name) { return desktop.Field<T>(name); }

        string Panel() { return desktop.Field<object>("visiblepanel").ToString(); }

        void Summary(string text) { desktop.Run(() => Private.Get<TextBox>(Part<DocumentDetails>("documentDetails"), "tbSummary").Text = text); }

        [Fact]
        public void SignInIsRefusedWithTheReasonThenOpensTheDestinations()
        {
            desktop = Desktop.Start();
            desktop.Answer = dialog =>
            {
                if (!(dialog is frmLogin)) return false;
                Private.Get<TextBox>(dialog, "tbUserName").Text = "teacher";
                Private.Get<TextBox>(dialog, "tbPassword").Text = "wrong";
                desktop.SignInWith("teacher", "teacher");
                Private.Click(dialog, "btnLogin_Click");
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSimsLogin_Click"));

            Assert.Equal("Login failed: the user name or password is not valid.", desktop.Messages[0]);
            SelectDestination destinations = Part<SelectDestination>("selectdestination");
            Assert.Equal("Riverside Academy", desktop.Run(() => Private.Get<Label>(destinations, "lblSchoolName").Text));
            Assert.True(desktop.Run(() => Private.Get<Button>(destinations, "btnStudent").Enabled));
            Assert.False(desktop.Run(() => Private.Get<Button>(destinations, "btnStaff").Enabled));
            Assert.False(desktop.Run(() => Private.Get<Button>(destinations, "btnContact").Enabled));
        }

        [Fact]
        public void FilesAnAttachedDocumentAgainstAPupilsRecord()
        {
            desktop = Desktop.Start();
            desktop.Drop(School.Attachment("inhaler.pdf"));
            desktop.Destination("btnStudent");
            Assert.Equal("Person", Panel());
            desktop.People(1001);
            desktop.Next();
            Assert.Equal("Documentarea", Panel());
            desktop.Category("STUDMEDCND");
            desktop.Next();
            desktop.Category("11");
            desktop.Next();
            Assert.Equal("Details", Panel());
            Summary("Inhaler plan");
            desktop.Next();

            Assert.Contains("Document(s) uploaded sucessfully", desktop.Messages);
            XElement document = School.Documents().Single();
            Assert.Equal("PERSON:1001", (string)document.Attribute("MainEntity"));
            Assert.Equal("STUDMEDCND:11", (string)document.Attribute("SubEntity"));
            Assert.Equal("Inhaler plan", (string)document.Attribute("Summary"));
            Assert.Equal("LET", (string)document.Attribute("Type"));
        }

        [Fact]
        public void BackAndMainMenuMoveBetweenTheScreens()
        {
            desktop = Desktop.Start();
            desktop.Destination("btnStudent");
            desktop.People(1002);
            desktop.Next();
            desktop.Category("STUDMEDCND");
            desktop.Next();
            desktop.Run(() => Private.Click(desktop.Form, "btnBack_Click"));
            Assert.False(desktop.Run(() => Part<SelectDocumentCatagory>("selectDocumentCatagory").DisplayingSubCatagories));
            desktop.Run(() => Private.Click(desktop.Form, "btnBack_Click"));
            Assert.Equal("Person", Panel());
            desktop.Run(() => Private.Click(desktop.Form, "btnMainMenuCancel_Click"));
            Assert.Equal("Destination", Panel());
            Assert.Empty(desktop.Run(() => Part<SelectPerson>("selectPerson").PersonIDs));
        }

        [Fact]
        public void FilesAGeneralDocumentForEachSelectedPupilAndForStaffContactsAndAgents()
        {
            desktop = Desktop.Start();
            string letter = School.Attachment("letter.pdf");
            desktop.Drop(letter);
            desktop.Destination("btnStudent");
            desktop.Run(() => Private.Click(desktop.Form, "btnSelectAll_Click"));
            desktop.Next();
            Assert.Equal("Details", Panel());
            desktop.Next();

            foreach (string destination in new[] { "btnStaff", "btnContact", "btnAgent" })
            {
                desktop.Run(() => Private.Click(desktop.Form, "btnMainMenuCancel_Click"));
                desktop.Drop(letter);
                desktop.Destination(destination);
                desktop.Run(() => Private.Click(desktop.Form, "btnSelectAll_Click"));
                desktop.Next();
                desktop.Next();
            }

            string[] filed = School.Documents().Select(d => (string)d.Attribute("SubEntity")).ToArray();
            Assert.Equal(new[] { "PERSON:1001", "PERSON:1002", "PERSON:1003", "PERSON:3001", "PERSON:3002", "PERSON:2001", "PERSON:2002", "PERSON:2003", "PERSON:2004", "PERSON:4001", "PERSON:4002" }, filed);
        }

        [Fact]
        public void DemoModeUsesTheDemoSchoolAndFilesIntoTheDemoData()
        {
            desktop = Desktop.Start("<demoData>1</demoData><DeleteFile>1</DeleteFile>", "anyone");
            string demoData = Path.Combine(Path.GetDirectoryName(typeof(SIMSInterfaceDemo.DemoBridge).Assembly.Location), "SIMSInterfaceDemo.xml");
            int filed = XDocument.Load(demoData).Root.Elements("Document").Count();
            Assert.Equal("Demo School (demo data)", desktop.Run(() => Private.Get<Label>(Part<SelectDestination>("selectdestination"), "lblSchoolName").Text));

            desktop.Drop(School.Attachment("hayfever.pdf"));
            desktop.Destination("btnStudent");
            desktop.People(1);
            desktop.Next();
            desktop.Category("STUDMEDCND");
            desktop.Next();
            desktop.Category("1");
            desktop.Next();
            desktop.Next();

            XElement document = XDocument.Load(demoData).Root.Elements("Document").Last();
            Assert.Equal(filed + 1, document.Parent.Elements("Document").Count());
            Assert.Equal("STUDMEDCND", (string)document.Attribute("Category"));
            Assert.Equal("1", (string)document.Attribute("Sub"));
        }

        [Fact]
        public void SettingsShowAndSaveTheConfiguration()
        {
            desktop = Desktop.Start("<DeleteFile>2</DeleteFile><allowScans>1</allowScans><DealerName>Dealer Ltd</DealerName>");
            desktop.Answer = dialog =>
            {
                Assert.Equal(2, Private.Get<ComboBox>(dialog, "ddlDeleteFile").SelectedIndex);
                Assert.True(Private.Get<CheckBox>(dialog, "cbAllowScans").Checked);
                Private.Get<CheckBox>(dialog, "cbMinimizeTray").Checked = true;
                Private.Get<TextBox>(dialog, "tbHotFolder").Text = "/tmp/hot";
                Private.Get<Button>(dialog, "btnSaveSettings").PerformClick();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSettings_Click"));

            XElement config = XDocument.Load(Desktop.DataFolder + "config.xml").Root;
            Assert.Equal("1", (string)config.Element("MinimizeToTray"));
            Assert.Equal("/tmp/hot", (string)config.Element("hotFolderPath"));
            Assert.Equal("2", (string)config.Element("DeleteFile"));
            Assert.Equal("1", (string)config.Element("allowScans"));
        }

        /// <summary>Minimises the window, as its minimise button does, until it is hidden in the tray.</summary>
        void Minimise()
        {
            // The window manager may still be starting: minimising is asked for again until it is done.
            for (int i = 0; i < 100 && desktop.Run(() => desktop.Form.Visible); i++)
            {
                if (i % 10 == 0) desktop.Run(() => desktop.Form.WindowState = FormWindowState.Minimized);
                Thread.Sleep(100);
            }
            Assert.False(desktop.Run(() => desktop.Form.Visible));
            Assert.True(desktop.Run(() => Private.Get<NotifyIcon>(desktop.Form, "notifyIcon1").Visible));
        }

        /// <summary>Whether the window is shown and restored, and stays so.</summary>
        bool Restored()
        {
            Func<bool> restored = () => desktop.Run(() => desktop.Form.Visible && desktop.Form.WindowState == FormWindowState.Normal);
            for (int i = 0; i < 50 && !restored(); i++) Thread.Sleep(100);
            Thread.Sleep(500);
            return restored();
        }

        [Fact]
        public void MinimisingHidesTheWindowInTheTrayAndDoubleClickOrAHandedFileShowsItAgain()
        {
            desktop = Desktop.Start("<MinimizeToTray>1</MinimizeToTray><DeleteFile>1</DeleteFile>");
            // Minimising needs a window manager, as a desktop has one.
            Process windowManager = Process.Start(new ProcessStartInfo("openbox") { UseShellExecute = false });
            try
            {
                Minimise();
                desktop.Run(() => Private.Click(desktop.Form, "notifyIcon1_DoubleClick"));
                Assert.True(Restored());
                Assert.False(desktop.Run(() => Private.Get<NotifyIcon>(desktop.Form, "notifyIcon1").Visible));

                Minimise();
                string file = School.Attachment("handed.pdf");
                Form1.ProcessParameters(new[] { file });
                Assert.True(Restored());
                Assert.Contains(file, desktop.Field<Dictionary<string, FileInfo>>("dragDropFiles").Keys);
            }
            finally
            {
                windowManager.Kill();
            }
        }

        [Fact]
        public void FirstRunSavesTheSettingsThenRestartsIntoTheSignIn()
        {
            Desktop.Plugins(Path.Combine(School.Base, "Dlls"));
            School.Fresh();
            Desktop.WriteConfig("<simsPath>" + Path.GetDirectoryName(School.DataFile) + "</simsPath><demoData>0</demoData><FirstRun/>");
            string messages = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(messages, "");
            Process first = Host.Start(School.Base, "", messages, true);
            try
            {
                Assert.True(first.WaitForExit(60000));
                for (int i = 0; i < 600 && !File.ReadAllText(messages).Contains("Signed in"); i++) Thread.Sleep(100);
                string[] shown = File.ReadAllLines(messages);
                Assert.Equal("Please configure BITS Managed Scan Desktop for first time use.", shown[0]);
                Assert.Equal("Callisto Managed Scan Desktop will now restart for your changes to take effect.", shown[1]);
                Assert.Equal("Signed in", shown.Last());
                XElement config = XDocument.Load(Desktop.DataFolder + "config.xml").Root;
                Assert.Null(config.Element("FirstRun"));
                Assert.Equal("1", (string)config.Element("MinimizeToTray"));
            }
            finally
            {
                foreach (Process host in Host.Running(Path.Combine(School.Base, "Host.exe"))) host.Kill();
                File.Delete(messages);
                Directory.Delete(Path.Combine(School.Base, "Dlls"), true);
            }
        }

        [Fact]
        public void AboutShowsTheVersionAndTheDealer()
        {
            desktop = Desktop.Start("<DealerName>Acme Education</DealerName><DealerPhone>01632 960000</DealerPhone><DeleteFile>1</DeleteFile>");
            string product = null, dealer = null;
            desktop.Answer = dialog =>
            {
                product = Private.Get<Label>(dialog, "lblProduct").Text;
                dealer = Private.Get<Label>(dialog, "lblDealer").Text;
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniAbout_Click"));
            Assert.Contains("Version " + Application.ProductVersion, product);
            Assert.Contains("Acme Education", dealer);
            Assert.Contains("01632 960000", dealer);
        }

        [Fact]
        public void StartAttachesTheFilesNamedOnTheCommandLine()
        {
            desktop = Desktop.Start();
            // The window was made in this process, whose command line is the test host's.
            Assert.Equal(Environment.GetCommandLineArgs().Skip(1).Select(a => new FileInfo(a).FullName), desktop.StartupAttachments);
        }
    }
}
