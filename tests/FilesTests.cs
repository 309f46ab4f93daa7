/*
 * Covers how files reach an upload and what happens to them afterwards: hot-folder files at start,
 * dropped files in the right-click menu, choosing among several pending files, the DeleteFile
 * option, and scanning. Each test has its own temporary hot folder, made in the constructor and
 * deleted in Dispose after Desktop.Stop restores config.xml. Tests that use the hot folder write
 * files into it before Desktop.Start names it in the settings. ToDetails walks the shared window
 * to the details panel, Filed lists what the school stored, and MenuClick calls a menu item's
 * handler directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ManagedScanDesktop;
using Xunit;

namespace Tests
{
    /// <summary>Scanning, the hot folder, dropped files, and what happens to a file after upload.</summary>
    public class FilesTests : IDisposable
    {
        /// <summary>
        /// The GUID keeps folders from different tests apart, and the recursive delete in Dispose
        /// removes any file an upload left behind.
        /// </summary>
        readonly string hot = Path.Combine(Path.GetTempPath(), "hot-" + Guid.NewGuid().ToString("N"));
        Desktop desktop;

        public FilesTests() { Directory.CreateDirectory(hot); }

        public void Dispose()
        {
            Desktop.Stop();
            Directory.Delete(hot, true);
        }

        /// <summary>
        /// The content is just the name; only the file's presence matters.
        /// </summary>
        string HotFile(string name)
        {
            string file = Path.Combine(hot, name);
            File.WriteAllText(file, name);
            return file;
        }

        /// <summary>Goes to the details of a general document for pupil 1002.</summary>
        void ToDetails()
        {
            desktop.Destination("btnStudent");
            desktop.People(1002);
            desktop.Next();
            desktop.Category("PERSON");
            desktop.Next();
        }

        string NextText() { return desktop.Run(() => Private.Get<Button>(desktop.Form, "btnNext").Text); }

        /// <summary>
        /// Drops the first two characters of each stored file name, so the result compares directly
        /// with a dropped file's own name.
        /// </summary>
        string[] Filed() { return School.Documents().Select(d => Path.GetFileName((string)d.Attribute("File")).Substring(2)).ToArray(); }

        /// <summary>Clicks a file's item in the right-click menu.</summary>
        void MenuClick(string file, string item, string handler)
        {
            // If no entry or sub-item matches, no handler runs and nothing fails here. The matched
            // sub-item is passed as the sender, as a real click would pass it.
            desktop.Run(() =>
            {
                foreach (ToolStripItem entry in Private.Get<ContextMenuStrip>(desktop.Form, "contextMenuBase").Items)
                    if (entry.Text == file)
                        foreach (ToolStripItem sub in ((ToolStripMenuItem)entry).DropDownItems)
                            if (sub.Text == item) { Private.Call(desktop.Form, handler, sub, EventArgs.Empty); return; }
            });
        }

        [Fact]
        public void HotFolderFilesAreOfferedAtStart()
        {
            // These values were recorded once, when the shared window was built with a temporary
            // hot folder holding waiting.pdf; Take(4) ignores any items that follow.
            desktop = Desktop.Start();
            Assert.True(desktop.StartupHaveFile);
            Assert.Equal(new[] { "Hot Folder Files", "waiting.pdf", "waiting.pdf > View File", "waiting.pdf > Delete File" }, desktop.StartupMenu.Take(4));
        }

        [Fact]
        public void HotFolderDeleteAsksThenRemovesTheFileFromDiskAndMenu()
        {
            string letter = HotFile("letter.pdf");
            desktop = Desktop.Start("<hotFolderPath>" + hot + "</hotFolderPath><DeleteFile>1</DeleteFile>");
            // With Cancel, the confirmation is shown once and the file stays. The second click,
            // answered OK, deletes it.
            desktop.Reply = DialogResult.Cancel;
            MenuClick("letter.pdf", "Delete File", "delete_Click");
            Assert.Equal("Are you sure you want to delete letter.pdf?", desktop.Messages.Single());
            Assert.True(File.Exists(letter));

            desktop.Reply = DialogResult.OK;
            MenuClick("letter.pdf", "Delete File", "delete_Click");
            Assert.False(File.Exists(letter));
            // letter.pdf was the only hot file, so the menu loses even its header.
            Assert.Empty(desktop.Run(() => desktop.Menu()));
        }

        [Fact]
        public void DroppedFilesAreListedAndRemoveOnlyTakesThemOffTheList()
        {
            desktop = Desktop.Start();
            string letter = School.Attachment("letter.pdf"), report = School.Attachment("report.pdf");
            desktop.Drop(letter);
            desktop.Drop(report);
            string[] names = { Path.GetFileName(letter), Path.GetFileName(report) };
            // Dropped files get View and Remove items in drop order, whereas hot-folder files get
            // Delete.
            Assert.Equal(new[] { "Dropped Files", names[0], names[0] + " > View File", names[0] + " > Remove File", names[1], names[1] + " > View File", names[1] + " > Remove File" }, desktop.Run(() => desktop.Menu()));
            Assert.True(desktop.Run(() => desktop.Form.IsfileAttached()));

            // Remove only takes the entry off the list; the file stays on disk, and removing the
            // last entry leaves no file attached.
            MenuClick(names[0], "Remove File", "remove_Click");
            Assert.Equal(new[] { "Dropped Files", names[1], names[1] + " > View File", names[1] + " > Remove File" }, desktop.Run(() => desktop.Menu()));
            Assert.True(File.Exists(letter));
            MenuClick(names[1], "Remove File", "remove_Click");
            Assert.False(desktop.Run(() => desktop.Form.IsfileAttached()));
        }

        [Fact]
        public void SeveralPendingFilesAreChosenInTheFilesFoundDialog()
        {
            // The hot file and the dropped file make two pending files, so Next opens the
            // files-found dialog.
            string waiting = HotFile("waiting.pdf");
            desktop = Desktop.Start("<hotFolderPath>" + hot + "</hotFolderPath><DeleteFile>0</DeleteFile>");
            string dropped = School.Attachment("dropped.pdf");
            desktop.Drop(dropped);
            ToDetails();
            string[] offered = null;
            desktop.Answer = dialog =>
            {
                CheckedListBox files = ((frmFilesFound)dialog).clbSelectFilesFound;
                offered = files.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                // Only index 1, the dropped file, is checked, because the hot file is listed
                // first.
                files.SetItemChecked(1, true);
                dialog.DialogResult = DialogResult.OK;
                return true;
            };
            desktop.Next();
            Assert.Equal(new[] { waiting, dropped }, offered);
            // Under DeleteFile 0, the filed original is removed without asking.
            Assert.Equal(new[] { Path.GetFileName(dropped) }, Filed());
            Assert.False(File.Exists(dropped));
            Assert.Equal("Upload Again", NextText());

            desktop.Drop(School.Attachment("second.pdf"));
            // Confirming with nothing checked shows the message and files nothing more.
            desktop.Answer = dialog =>
            {
                dialog.DialogResult = DialogResult.OK;
                return true;
            };
            desktop.Next();
            Assert.Contains("No files were selected.", desktop.Messages);
            Assert.Single(Filed());
        }

        [Fact]
        public void AfterUploadTheFileIsDeletedAsTheDeleteOptionSays()
        {
            // DeleteFile 2 asks before deleting, and answering No keeps the file; ReturnToMenu 1
            // sends the window back to the destination panel.
            desktop = Desktop.Start("<DeleteFile>2</DeleteFile><ReturnToMenu>1</ReturnToMenu>");
            string kept = School.Attachment("kept.pdf");
            desktop.Drop(kept);
            ToDetails();
            desktop.Reply = DialogResult.No;
            desktop.Next();
            Assert.Contains("Would you like to delete the document \"" + Path.GetFileName(kept) + "\"?", desktop.Messages);
            Assert.True(File.Exists(kept));
            Assert.Equal("Destination", desktop.Field<object>("visiblepanel").ToString());

            string deleted = School.Attachment("deleted.pdf");
            desktop.Drop(deleted);
            ToDetails();
            desktop.Reply = DialogResult.Yes;
            desktop.Next();
            Assert.False(File.Exists(deleted));

            // Start returns the same window after a reset. Without ReturnToMenu, the window stays
            // on the details panel and the button reads "Upload" again.
            desktop = Desktop.Start("<DeleteFile>0</DeleteFile>");
            string yes = School.Attachment("yes.pdf");
            desktop.Drop(yes);
            ToDetails();
            desktop.Next();
            Assert.False(File.Exists(yes));
            Assert.Equal("Upload", NextText());
            Assert.Equal("Details", desktop.Field<object>("visiblepanel").ToString());

            // A file that the records refuse is kept, and no success is reported.
            desktop.Run(() => Private.Click(desktop.Form, "btnMainMenuCancel_Click"));
            // Cleared, so that Single sees only the error raised by this upload.
            desktop.Messages.Clear();
            string refused = School.Attachment("refused.pdf");
            desktop.Drop(refused);
            ToDetails();
            // An unknown document type makes the save fail, so the file is kept and exactly one
            // error message is shown.
            desktop.Run(() => desktop.Field<DocumentDetails>("documentDetails").DocType = "GONE");
            desktop.Next();
            Assert.True(File.Exists(refused));
            Assert.Equal("Error: The document has no valid document type. - Error when trying to save document", desktop.Messages.Single());
        }

        [Fact]
        public void ScanningFilesABlankPageAndDeletesItWithoutAsking()
        {
            // With scanning allowed and no file waiting, Next reads "Scan". The scanned tif is
            // filed and removed from Temp without the question DeleteFile 2 asks for a file.
            desktop = Desktop.Start("<allowScans>1</allowScans><DeleteFile>2</DeleteFile><destinationType>tif</destinationType>");
            ToDetails();
            Assert.Equal("Scan", NextText());
            desktop.Next();
            string scanned = Filed().Single();
            Assert.EndsWith(".tif", scanned);
            Assert.DoesNotContain(desktop.Messages, m => m.StartsWith("Would you like to delete"));
            Assert.False(File.Exists(Desktop.DataFolder + "Temp/" + scanned));
            Assert.Equal("Scan Again", NextText());

            // Selecting a scanner in settings reports the source in a message box; Last is used
            // because earlier messages may still be recorded.
            desktop.Answer = dialog =>
            {
                Private.Click(dialog, "btnSelectScanner_Click");
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSettings_Click"));
            Assert.Equal("Source: " + Scanner.Source, desktop.Messages.Last());
        }
    }
}
