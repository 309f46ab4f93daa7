/*
 * Checks that uploads, and the settings dialog, make the program write groups and documents into a
 * repository's index.xml under the configured folder structure. Each test gets its own temporary
 * repository seeded with the sample index.xml. Start points config.xml at that repository. Upload
 * drives the shared window from the drop to the upload and then back to the main menu. Assertions
 * then reload index.xml and find folders by title and parent ID. Dispose restores config.xml
 * through Desktop.Stop before deleting the repository folder.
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
    /// <summary>Document management: the settings, sign-in and the indexing of each upload.</summary>
    public class DocumentManagementTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own GUID-named
        /// repository folder; this path is what Start writes as InvuServer.
        /// </summary>
        readonly string repository = Path.Combine(Path.GetTempPath(), "invu-" + Guid.NewGuid().ToString("N"));

        public DocumentManagementTests()
        {
            Directory.CreateDirectory(repository);
            // The uploads are expected to add their groups and documents to this copied index, and
            // the assertions read it back.
            File.Copy(Path.Combine(School.Base, "SampleRepository", "index.xml"), Path.Combine(repository, "index.xml"));
        }

        public void Dispose()
        {
            // Stop runs first because it puts back the config.xml that still names this repository
            // and removes the schools and plug-ins; the folder itself goes afterwards.
            Desktop.Stop();
            Directory.Delete(repository, true);
        }

        /// <summary>
        /// The settings test decrypts the saved password with this same key, so both uses must pass
        /// the identical key string.
        /// </summary>
        static string Encrypted(string text) { return EncDec.Encrypt(text, "ENCRYPTION_KEY_PLACEHOLDER"); }

        /// <summary>
        /// Reloads from disk on every call rather than caching, so each query sees what the program
        /// has written since the last one.
        /// </summary>
        XElement Index() { return XDocument.Load(Path.Combine(repository, "index.xml")).Root; }

        /// <summary>
        /// Single throws when no group matches or when several do, so each call also asserts that
        /// exactly one folder with this title sits under this parent; some lines use it only for
        /// that check.
        /// </summary>
        XElement Folder(string title, int parent)
        {
            return Index().Elements("Group").Single(g => (string)g.Attribute("Title") == title && (int)g.Attribute("ParentID") == parent);
        }

        /// <summary>
        /// The fixed settings are DeleteFile 1, the repository, domain SCHOOL, an encrypted "invu"
        /// user and password, root folder 2, information type 1 and template 11; structure is
        /// appended after them, and Desktop.Start also makes a fresh school and signs in as admin.
        /// </summary>
        Desktop Start(string structure)
        {
            return Desktop.Start("<DeleteFile>1</DeleteFile><InvuBool>true</InvuBool><InvuServer>" + repository + "</InvuServer><invuDomain>SCHOOL</invuDomain>"
                + "<InvuUsername>" + Encrypted("invu") + "</InvuUsername><InvuPassword>" + Encrypted("invu") + "</InvuPassword>"
                + "<InvuRootFolder>2</InvuRootFolder><InformationType>1</InformationType><StandardDocument>11</StandardDocument>" + structure);
        }

        /// <summary>
        /// Steps run in the window's order: destination, person, Next, then category and record,
        /// each followed by Next. A null skips its step, so a staff upload with both null goes
        /// straight from the person to the details. The final Cancel returns to the main menu, so
        /// the next call starts from the destination panel again.
        /// </summary>
        static void Upload(Desktop desktop, string destination, int person, string category, string record)
        {
            desktop.Drop(School.Attachment("upload.pdf"));
            desktop.Destination(destination);
            desktop.People(person);
            desktop.Next();
            foreach (string choice in new[] { category, record })
            {
                if (choice == null) continue;
                desktop.Category(choice);
                desktop.Next();
            }
            // This summary text reappears in every document's attribute value asserted below.
            desktop.Run(() => Private.Get<TextBox>(desktop.Field<DocumentDetails>("documentDetails"), "tbSummary").Text = "Care plan");
            desktop.Next();
            desktop.Run(() => Private.Click(desktop.Form, "btnMainMenuCancel_Click"));
        }

        [Fact]
        public void UploadsAreIndexedUnderTheConfiguredStructure()
        {
            // Four uploads follow: pupil 1001 with category STUDMEDCND and record 11, pupils 1003
            // and 1002 with PERSON and no record, and staff 3001 with no category.
            Desktop desktop = Start("<studentStructure><studentStructureFolder>Year Group</studentStructureFolder><studentStructureFolder>UPN</studentStructureFolder>"
                + "<studentStructureFolder>Surname Forename</studentStructureFolder><studentStructureFolder>Event Type</studentStructureFolder></studentStructure>"
                + "<staffStructure><staffStructureFolder>Destination</staffStructureFolder><staffStructureFolder>Forename Surname</staffStructureFolder></staffStructure>");
            Upload(desktop, "btnStudent", 1001, "STUDMEDCND", "11");
            Upload(desktop, "btnStudent", 1003, "PERSON", null);
            Upload(desktop, "btnStudent", 1002, "PERSON", null);
            Upload(desktop, "btnStaff", 3001, null, null);

            // Folder 2 is the configured root, so year groups are its direct children. The medical
            // upload is traced down year group, UPN, surname-forename, then the event-type folder.
            int year7 = (int)Folder("Year 7", 2).Attribute("ID");
            XElement medical = Folder("Medical Condition", (int)Folder("Hughes Amelia", (int)Folder("A881400100101", year7).Attribute("ID")).Attribute("ID"));
            // The event-type level is a group instance, and it carries member IDs and an email of
            // its own.
            Assert.Equal("GroupInstance", (string)medical.Attribute("Kind"));
            Assert.Equal("7 8", (string)medical.Attribute("MemberIDs"));
            Assert.Equal("pupils@example.org", (string)medical.Attribute("Email"));
            // A pupil without a UPN gets a "No UPN" folder at the UPN level, and the PERSON
            // category ends in a "General Document" folder.
            Folder("General Document", (int)Folder("O'Neil Isla", (int)Folder("No UPN", (int)Folder("Year 8", 2).Attribute("ID")).Attribute("ID")).Attribute("ID"));
            // Only the existence of this name folder under its UPN is checked; no level below it
            // is asserted.
            Folder("Bennett Oliver", (int)Folder("A881400100202", year7).Attribute("ID"));

            // Documents are listed in upload order, so index 0 is the medical upload and index 3
            // is the staff upload.
            XElement[] documents = Index().Elements("Document").ToArray();
            Assert.Equal(4, documents.Length);
            Assert.Equal((int)medical.Attribute("ID"), (int)documents[0].Attribute("Folder"));
            // InformationType 1 and Template 11 come straight from the settings in Start.
            Assert.Equal(new[] { "1", "11" }, new[] { (string)documents[0].Attribute("InformationType"), (string)documents[0].Attribute("Template") });
            Assert.Equal("101", (string)documents[0].Element("Attribute").Attribute("ID"));
            // StartsWith is used because the space-separated value continues past the UPN.
            Assert.StartsWith(" Amelia Hughes 7A Mr Price Year 7 Red House Medical Condition Care plan  A881400100101 ", (string)documents[0].Element("Attribute").Attribute("Value"));
            // The Destination level of the staff structure puts a "Staff" folder under the root,
            // with the forename-surname folder below it.
            Assert.Equal((int)Folder("David Price", (int)Folder("Staff", 2).Attribute("ID")).Attribute("ID"), (int)documents[3].Attribute("Folder"));
            Assert.Equal(" David Price Care plan ", (string)documents[3].Element("Attribute").Attribute("Value"));
            // File is relative to the repository, so the uploaded copy must exist inside it.
            Assert.True(File.Exists(Path.Combine(repository, (string)documents[3].Attribute("File"))));
        }

        [Fact]
        public void SettingsSignInListTheRepositoryAndKeepTheStructure()
        {
            // Default settings leave document management off, so the dialog below has to configure
            // it.
            Desktop desktop = Desktop.Start();
            string[] folders = null, templates = null;
            // This runs on the UI thread once the settings dialog opens modally. It fills in the
            // dialog, saves, and copies the folder and template lists into locals, so the asserts
            // can run after the dialog returns.
            desktop.Answer = dialog =>
            {
                Private.Get<CheckBox>(dialog, "cbInvuEnabled").Checked = true;
                Private.Click(dialog, "cbInvuEnabled_CheckedChanged");
                Private.Get<TextBox>(dialog, "tbInvuServer").Text = repository;
                Private.Get<TextBox>(dialog, "tbInvuDomain").Text = "SCHOOL";
                Private.Get<TextBox>(dialog, "tbInvuUsername").Text = "invu";
                Private.Get<TextBox>(dialog, "tbInvuPassword").Text = "invu";
                Private.Click(dialog, "btnGetFolders_Click");
                ComboBox root = Private.Get<ComboBox>(dialog, "ddlRootFolder");
                folders = ((System.Data.DataTable)root.DataSource).Rows.Cast<System.Data.DataRow>().Select(r => r["name"].ToString()).ToArray();
                // Root value "2" is the value later expected in InvuRootFolder.
                root.SelectedValue = "2";
                Private.Click(dialog, "btnGetInfoTypes_Click");
                ComboBox types = Private.Get<ComboBox>(dialog, "ddlInfoType");
                // Changing the selection away from 0 and back raises SelectedIndexChanged for item
                // 0, which setting index 0 when it is already 0 would not do; the templates read
                // next come from that item.
                types.SelectedIndex = 1;
                types.SelectedIndex = 0;
                templates = ((System.Data.DataTable)Private.Get<ComboBox>(dialog, "ddlStandardDoc").DataSource).Rows.Cast<System.Data.DataRow>().Select(r => r[1].ToString()).ToArray();

                ListBox available = Private.Get<ListBox>(dialog, "lbItemsAvailable");
                ListBox added = Private.Get<ListBox>(dialog, "lbItemsAdded");
                // The added list goes Surname, Year Group, UPN. Moving index 1 up gives Year
                // Group, Surname, UPN, and removing index 2 leaves exactly Year Group, Surname, as
                // asserted.
                foreach (string item in new[] { "Surname", "Year Group", "UPN" })
                {
                    available.SelectedItem = item;
                    Private.Click(dialog, "btnInvuAdd_Click");
                }
                added.SelectedIndex = 1;
                Private.Click(dialog, "btnInvuUp_Click");
                added.SelectedIndex = 2;
                Private.Click(dialog, "btnInvuRemove_Click");
                // With the destination type at index 1, Destination is saved as a
                // staffStructureFolder, not a student one.
                Private.Get<ComboBox>(dialog, "ddlInvuDestinationType").SelectedIndex = 1;
                available.SelectedItem = "Destination";
                Private.Click(dialog, "btnInvuAdd_Click");
                // PerformClick raises the button's Click event, as a real click would.
                Private.Get<Button>(dialog, "btnSaveSettings").PerformClick();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSettings_Click"));

            Assert.Equal(new[] { "School records", "Pupils", "Staff" }, folders);
            Assert.Equal(new[] { "Pupil document" }, templates);
            XElement config = XDocument.Load(Desktop.DataFolder + "config.xml").Root;
            Assert.Equal("True", (string)config.Element("InvuBool"));
            Assert.Equal(new[] { "2", "1", "11" }, new[] { (string)config.Element("InvuRootFolder"), (string)config.Element("InformationType"), (string)config.Element("StandardDocument") });
            Assert.Equal(new[] { "Year Group", "Surname" }, config.Descendants("studentStructureFolder").Select(e => e.Value).ToArray());
            Assert.Equal(new[] { "Destination" }, config.Descendants("staffStructureFolder").Select(e => e.Value).ToArray());
            // The password is saved encrypted, so it only matches after decrypting with the key
            // used in Start.
            Assert.Equal("invu", EncDec.Decrypt((string)config.Element("InvuPassword"), "ENCRYPTION_KEY_PLACEHOLDER"));
            // The program signed in with the stored credentials.
            Assert.Equal(3, desktop.Field<InvuInterface.IInvuInterface>("api").ListAllEntities(InvuInterface.EntityRoot.Groups).Rows.Count);

            // The second opening reads the saved username back into the dialog and then closes it
            // without saving.
            string user = null;
            desktop.Answer = dialog =>
            {
                user = Private.Get<TextBox>(dialog, "tbInvuUsername").Text;
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSettings_Click"));
            Assert.Equal("invu", user);
            // Neither opening showed a message box whose text begins with this prefix.
            Assert.DoesNotContain(desktop.Messages, m => m.StartsWith("Invu"));
        }
    }
}
