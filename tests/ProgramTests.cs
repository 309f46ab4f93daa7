/*
 * Runs the program's jobs through Form1 the way a user does: sign-in, filing attached documents
 * against pupils, staff, contacts and agents, moving back and to the main menu, demo mode,
 * settings, hiding in the tray and the About box. Most tests start a Desktop, steer it with its
 * helpers and private handlers on the UI thread, and read the outcome from the school's stored
 * documents, from config.xml or from the messages shown. Two tests instead run the whole program
 * in the test host process and read the messages and report it writes to a file. Dispose stops the
 * Desktop after each test.
 */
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

        /// <summary>
        /// Set at the start of each test; Part, Panel, Summary, Minimise and Restored all read it.
        /// </summary>
        Desktop desktop;

        T Part<T>(string name) { return desktop.Field<T>(name); }

        /// <summary>
        /// The name of the panel in view, such as Person, Documentarea, Details or Destination.
        /// </summary>
        string Panel() { return desktop.Field<object>("visiblepanel").ToString(); }

        void Summary(string text) { desktop.Run(() => Private.Get<TextBox>(Part<DocumentDetails>("documentDetails"), "tbSummary").Text = text); }

        [Fact]
        public void SignInIsRefusedWithTheReasonThenOpensTheDestinations()
        {
            desktop = Desktop.Start();
            desktop.Answer = dialog =>
            {
                // Only the sign-in form is answered. The typed password differs from the pair
                // given to SignInWith, so the click is refused with its reason.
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
            // After the refusal, the destinations show the school, with Student enabled and Staff
            // and Contact not.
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
            // Choosing the Student destination leads to the person list.
            Assert.Equal("Person", Panel());
            desktop.People(1001);
            desktop.Next();
            Assert.Equal("Documentarea", Panel());
            // There are two category steps, the main category and then, after Next, its
            // subcategory, before the details panel.
            desktop.Category("STUDMEDCND");
            desktop.Next();
            desktop.Category("11");
            desktop.Next();
            Assert.Equal("Details", Panel());
            Summary("Inhaler plan");
            // The last Next files the document.
            desktop.Next();

            Assert.Contains("Document(s) uploaded sucessfully", desktop.Messages);
            // Single also requires that exactly one document was filed.
            XElement document = School.Documents().Single();
            // MainEntity names the person, and SubEntity joins category and subcategory with a
            // colon, so STUDMEDCND and 11 give STUDMEDCND:11.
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
            // The first Back leaves the subcategories for the main categories; the second goes
            // back to the person list.
            desktop.Run(() => Private.Click(desktop.Form, "btnBack_Click"));
            Assert.False(desktop.Run(() => Part<SelectDocumentCatagory>("selectDocumentCatagory").DisplayingSubCatagories));
            desktop.Run(() => Private.Click(desktop.Form, "btnBack_Click"));
            Assert.Equal("Person", Panel());
            desktop.Run(() => Private.Click(desktop.Form, "btnMainMenuCancel_Click"));
            Assert.Equal("Destination", Panel());
            // Going to the main menu also empties the person selection.
            Assert.Empty(desktop.Run(() => Part<SelectPerson>("selectPerson").PersonIDs));
        }

        [Fact]
        public void FilesAGeneralDocumentForEachSelectedPupilAndForStaffContactsAndAgents()
        {
            desktop = Desktop.Start();
            string letter = School.Attachment("letter.pdf");
            desktop.Drop(letter);
            desktop.Destination("btnStudent");
            // With no category chosen, Next goes from the selection straight to the details panel,
            // and the next Next files one document for each selected person.
            desktop.Run(() => Private.Click(desktop.Form, "btnSelectAll_Click"));
            desktop.Next();
            Assert.Equal("Details", Panel());
            desktop.Next();

            foreach (string destination in new[] { "btnStaff", "btnContact", "btnAgent" })
            {
                desktop.Run(() => Private.Click(desktop.Form, "btnMainMenuCancel_Click"));
                // The same letter is dropped again before each destination.
                desktop.Drop(letter);
                desktop.Destination(destination);
                desktop.Run(() => Private.Click(desktop.Form, "btnSelectAll_Click"));
                desktop.Next();
                desktop.Next();
            }

            XElement[] documents = School.Documents();
            string[] filed = documents.Select(d => (string)d.Attribute("SubEntity")).ToArray();
            // Eleven documents in filing order: three pupils, then two staff, four contacts and
            // two agents.
            Assert.Equal(new[] { "PERSON:1001", "PERSON:1002", "PERSON:1003", "PERSON:3001", "PERSON:3002", "PERSON:2001", "PERSON:2002", "PERSON:2003", "PERSON:2004", "PERSON:4001", "PERSON:4002" }, filed);
            // For these general documents, MainEntity equals SubEntity in each one.
            Assert.Equal(filed, documents.Select(d => (string)d.Attribute("MainEntity")).ToArray());
            // A blank summary is stored as NONE GIVEN.
            Assert.All(documents, d => Assert.Equal("NONE GIVEN", (string)d.Attribute("Summary")));
            Assert.All(documents, d => Assert.Equal("CUR", (string)d.Attribute("Status")));
            // The File attribute is relative to the folder of the school's data file.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(School.DataFile), (string)documents[1].Attribute("File"))));
        }

        [Fact]
        public void DemoModeShowsTheConfiguredDemoSchoolAndFilesIntoTheDemoData()
        {
            desktop = Desktop.Start("<demoData>1</demoData><DeleteFile>1</DeleteFile><DemoSchoolName>Hillside Primary</DemoSchoolName><DemoSchoolText></DemoSchoolText>"
                + "<DemoSchoolLogo>" + Path.Combine(School.Base, "SampleSchool", "logo.png") + "</DemoSchoolLogo><DemoSchoolLogoHeight>40</DemoSchoolLogoHeight><DemoSchoolLogoWidth>60</DemoSchoolLogoWidth>", "anyone");
            // The demo data beside the plug-in that the window loaded, put back afterwards.
            string demoData = Path.Combine(Path.GetDirectoryName(typeof(SIMSInterfaceDemo.DemoBridge).Assembly.Location), "SIMSInterfaceDemo.xml");
            // Read before anything is filed, so the finally can write it back whatever happens.
            string saved = File.ReadAllText(demoData);
            try
            {
                SelectDestination destinations = Part<SelectDestination>("selectdestination");
                Assert.Equal("Hillside Primary", desktop.Run(() => Private.Get<Label>(destinations, "lblSchoolName").Text));
                Assert.Equal("Head teacher: Mr A Head" + Environment.NewLine + "LEA 999, school number 9999", desktop.Run(() => Private.Get<Label>(destinations, "lblSchoolDetails").Text));
                PictureBox logo = desktop.Run(() => Private.Get<PictureBox>(destinations, "pbSchoolLogo"));
                Assert.NotNull(desktop.Run(() => logo.Image));
                // Size takes the width first, so 60 by 40 matches DemoSchoolLogoWidth 60 and
                // DemoSchoolLogoHeight 40.
                Assert.Equal(new System.Drawing.Size(60, 40), desktop.Run(() => logo.Size));

                desktop.Drop(School.Attachment("hayfever.pdf"));
                desktop.Destination("btnStudent");
                desktop.People(1);
                desktop.Next();
                desktop.Category("STUDMEDCND");
                desktop.Next();
                desktop.Category("1");
                desktop.Next();
                desktop.Next();

                // Single expects exactly one Document element after the upload, so the demo file
                // has to hold none beforehand.
                XElement document = XDocument.Load(demoData).Root.Elements("Document").Single();
                Assert.Equal("STUDMEDCND", (string)document.Attribute("Category"));
                Assert.Equal("1", (string)document.Attribute("Sub"));
            }
            finally
            {
                File.WriteAllText(demoData, saved);
            }
        }

        [Fact]
        public void SettingsShowAndSaveTheConfiguration()
        {
            // The demo logo was moved away since it was chosen.
            string logo = Path.Combine(Path.GetTempPath(), "moved-logo.png");
            desktop = Desktop.Start("<DeleteFile>2</DeleteFile><allowScans>1</allowScans><DealerName>Dealer Ltd</DealerName><DemoSchoolLogo>" + logo + "</DemoSchoolLogo>");
            desktop.Answer = dialog =>
            {
                // DeleteFile 2 shows as the third entry of the box, at index 2.
                Assert.Equal(2, Private.Get<ComboBox>(dialog, "ddlDeleteFile").SelectedIndex);
                Assert.True(Private.Get<CheckBox>(dialog, "cbAllowScans").Checked);
                Private.Get<CheckBox>(dialog, "cbMinimizeTray").Checked = true;
                Private.Get<TextBox>(dialog, "tbHotFolder").Text = Path.GetDirectoryName(School.DataFile);
                // Saving writes config.xml, which is read back below.
                Private.Get<Button>(dialog, "btnSaveSettings").PerformClick();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSettings_Click"));

            XElement config = XDocument.Load(Desktop.DataFolder + "config.xml").Root;
            Assert.Equal("1", (string)config.Element("MinimizeToTray"));
            Assert.Equal(Path.GetDirectoryName(School.DataFile), (string)config.Element("hotFolderPath"));
            Assert.Equal("2", (string)config.Element("DeleteFile"));
            Assert.Equal("1", (string)config.Element("allowScans"));
            // The logo path is kept as written, even though no file is at that path.
            Assert.Equal(logo, (string)config.Element("DemoSchoolLogo"));
        }

        /// <summary>Minimises the window, as its minimise button does, until it is hidden in the tray.</summary>
        void Minimise()
        {
            // The window manager may still be starting: minimising is asked for again until it is done.
            for (int i = 0; i < 100 && desktop.Run(() => desktop.Form.Visible); i++)
            {
                // Asked again on every tenth pass, about once a second, for up to some 10 seconds.
                if (i % 10 == 0) desktop.Run(() => desktop.Form.WindowState = FormWindowState.Minimized);
                Thread.Sleep(100);
            }
            Assert.False(desktop.Run(() => desktop.Form.Visible));
            // Hidden in the tray means the window is not visible and the tray icon is.
            Assert.True(desktop.Run(() => Private.Get<NotifyIcon>(desktop.Form, "notifyIcon1").Visible));
        }

        /// <summary>Whether the window is shown and restored, and stays so.</summary>
        bool Restored()
        {
            Func<bool> restored = () => desktop.Run(() => desktop.Form.Visible && desktop.Form.WindowState == FormWindowState.Normal);
            // Polls up to 50 times at 100 ms, then waits half a second and checks once more, so a
            // window that shows and then hides again does not count.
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
                // The tray double-click restores the window and hides the icon again.
                desktop.Run(() => Private.Click(desktop.Form, "notifyIcon1_DoubleClick"));
                Assert.True(Restored());
                Assert.False(desktop.Run(() => Private.Get<NotifyIcon>(desktop.Form, "notifyIcon1").Visible));

                Minimise();
                string file = School.Attachment("handed.pdf");
                // Called from the test thread, not through desktop.Run, as a second start calls
                // it; it restores the window and attaches the file.
                Form1.ProcessParameters(new[] { file });
                Assert.True(Restored());
                Assert.Contains(file, desktop.Field<Dictionary<string, FileInfo>>("dragDropFiles").Keys);
            }
            finally
            {
                windowManager.Kill();
            }
        }

        /// <summary>
        /// Runs the program in the test host with these arguments and settings on the fresh school, as a
        /// user starts it, and returns the messages it showed and its report (see Host\Program.cs).
        /// </summary>
        static string[] Run(string arguments, string settings)
        {
            // The plug-in folder placed for the host is deleted in the finally.
            Desktop.Plugins(Path.Combine(School.Base, "Dlls"));
            // The records path is the fresh school's data folder and demo data is off, with the
            // test's settings added after.
            Desktop.WriteConfig("<simsPath>" + Path.GetDirectoryName(School.DataFile) + "</simsPath><demoData>0</demoData>" + settings);
            string messages = Path.Combine(Path.GetDirectoryName(School.DataFile), "messages");
            // Emptied first, so only this run's lines are read.
            File.WriteAllText(messages, "");
            try
            {
                // The started process has to exit within 60 seconds. Its report can come later, so
                // the file is polled up to 600 times at 100 ms for the Signed in line.
                Assert.True(Host.Start(School.Base, arguments, messages, true).WaitForExit(60000));
                for (int i = 0; i < 600 && !File.ReadAllText(messages).Contains("Signed in: "); i++) Thread.Sleep(100);
                return File.ReadAllLines(messages);
            }
            finally
            {
                // Kills any host process still running under that path.
                foreach (Process host in Host.Running(Path.Combine(School.Base, "Host.exe"))) host.Kill();
                Directory.Delete(Path.Combine(School.Base, "Dlls"), true);
            }
        }

        [Fact]
        public void FirstRunSavesTheSettingsThenRestartsIntoTheSignIn()
        {
            School.Fresh();
            string[] shown = Run("", "<FirstRun/>");
            // A FirstRun element asks for the settings first and then announces a restart; the
            // host saves them with the tray box ticked and then signs in.
            Assert.Equal("Please configure BITS Managed Scan Desktop for first time use.", shown[0]);
            Assert.Equal("Callisto Managed Scan Desktop will now restart for your changes to take effect.", shown[1]);
            Assert.Contains("Signed in: True", shown);
            XElement config = XDocument.Load(Desktop.DataFolder + "config.xml").Root;
            // Saving drops the FirstRun element, and MinimizeToTray holds the box the host ticked.
            Assert.Null(config.Element("FirstRun"));
            Assert.Equal("1", (string)config.Element("MinimizeToTray"));
        }

        [Fact]
        public void AMinimisedStartAttachesTheFileOnItsCommandLineWithoutSigningIn()
        {
            School.Fresh();
            string file = School.Attachment("named.pdf");
            // The whole file is exactly these three report lines: no message box was shown, no
            // sign-in took place and the named file was attached.
            Assert.Equal(new[] { "Signed in: False", "Student enabled: False", "Attached: " + file }, Run("/minimize \"" + file + "\"", ""));
        }

        [Fact]
        public void AboutShowsTheProgramsVersionAndTheDealer()
        {
            desktop = Desktop.Start("<DealerName>Acme Education</DealerName><DealerPhone>01632 960000</DealerPhone><DeleteFile>1</DeleteFile>");
            Label product = null;
            string dealer = null;
            desktop.Answer = dialog =>
            {
                product = Private.Get<Label>(dialog, "lblProduct");
                dealer = Private.Get<Label>(dialog, "lblDealer").Text;
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniAbout_Click"));
            // The program's own version, in full view in its label.
            Assert.Contains("Version " + FileVersionInfo.GetVersionInfo(typeof(Form1).Assembly.Location).ProductVersion, product.Text);
            // Measured with word wrap at the label's width; fitting within the label's size means
            // no part of the text is cut off.
            System.Drawing.Size needed = TextRenderer.MeasureText(product.Text, product.Font, new System.Drawing.Size(product.Width, int.MaxValue), TextFormatFlags.WordBreak);
            Assert.True(needed.Width <= product.Width && needed.Height <= product.Height);
            Assert.Contains("Acme Education", dealer);
            // The dealer label shows both the name and the phone number from the config.
            Assert.Contains("01632 960000", dealer);
        }
    }
}
