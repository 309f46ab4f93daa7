/*
 * Builds the form's right-click menu from two file lists: the top-level files of a chosen hot
 * folder, and files dragged onto the form. Dropping files adds them, keyed by full path, to
 * dragDropFiles, and picking a folder sets hotFolderPath. Both routes end in PopulateContextMenu,
 * which rescans the folder, replaces the ContextMenuStrip and adds one section for each non-empty
 * list. Each file entry stores its path pair in Tag and has a submenu to open the file and then
 * either delete it from disk or remove it from the dropped list. Those handlers rebuild the menu
 * afterwards, and each step shows its errors through displayError.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ManagedScanDesktop
{
    public partial class SelreliaContextMenu: Form
    {
        public SelreliaContextMenu()
        {
            InitializeComponent();
        }

        #region Class Variables

        /// <summary>
        /// Stays empty until a folder is picked, and while it is empty the hot folder section is
        /// skipped.
        /// </summary>
        private string hotFolderPath = string.Empty;

        /// <summary>
        /// Lasts across menu rebuilds and shrinks only through remove_Click. Keying by full path
        /// stops a file from being listed twice.
        /// </summary>
        Dictionary<string, FileInfo> dragDropFiles = new Dictionary<string, FileInfo>();
        /// <summary>
        /// Refilled from disk on every rebuild, so files deleted or added in the folder show up the
        /// next time the menu is built.
        /// </summary>
        Dictionary<string, FileInfo> hotFolderFiles = new Dictionary<string, FileInfo>();

        #endregion // Class Variables

        #region Logic

        /// <summary>
        /// Add the files to the list of dropped files and rebuild the context menu
        /// </summary>
        /// <param name="files">array of the incoming files</param>
        void OutputDragDrop(string[] files)
        {
            try
            {
                foreach (string file in files)
                {
                    // FileInfo resolves a relative path against the current directory, so two
                    // spellings of the same file give the same FullName key.
                    FileInfo fileInfo = new FileInfo(file);
                    string filePath = fileInfo.FullName;
                    // Dropping a.txt twice keeps one entry, and the second drop only triggers a
                    // rebuild.
                    if (!dragDropFiles.ContainsKey(filePath))
                    {
                        dragDropFiles.Add(filePath, fileInfo);
                    }
                }

                PopulateContextMenu();

            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        //Populate the context menu with the hot folder files and the dropped files
        private void PopulateContextMenu()
        {
            // Cleared first so that a folder which is now gone or empty leaves no stale entries.
            hotFolderFiles.Clear();

            try
            {

                // Null on the first call, because the designer code never creates this strip.
                if (contextMenuBase != null)
                {
                    //Remove all internal events added to the context menu
                    foreach (object item in contextMenuBase.Items)
                    {
                        if (item is ToolStripMenuItem)
                        {
                            ((ToolStripMenuItem)item).Click -= view_Click;
                            ((ToolStripMenuItem)item).Click -= delete_Click;
                            ((ToolStripMenuItem)item).Click -= remove_Click;
                        }
                    }

                    // The old strip is replaced below: disposing it releases its items, fonts and handle.
                    contextMenuBase.Dispose();
                    contextMenuBase.Items.Clear();

                    
                }

                // Rebuilt from nothing each time rather than edited in place, so both sections
                // always match the current lists.
                contextMenuBase = new ContextMenuStrip();

                // Attaching the strip to the form is what makes it appear when the user
                // right-clicks the form.
                this.ContextMenuStrip = contextMenuBase;

                if (!string.IsNullOrEmpty(hotFolderPath) && Directory.Exists(Environment.ExpandEnvironmentVariables(hotFolderPath)))
                {
                    // Environment variables in the path are expanded first. GetFiles lists only
                    // the top level; a folder that no longer exists is left out.
                    DirectoryInfo directory = new DirectoryInfo(Environment.ExpandEnvironmentVariables(hotFolderPath));
                    foreach (FileInfo file in directory.GetFiles())
                    {
                        string filePath = file.FullName;
                        if (!hotFolderFiles.ContainsKey(filePath))
                        {
                            hotFolderFiles.Add(filePath, file);
                        }
                    }
                }

                // The hot folder section comes first and the dropped files section follows, and
                // each is skipped when its dictionary is empty.
                AddHotfolderSection(hotFolderFiles, contextMenuBase);
                AddDropfolderSection(dragDropFiles, contextMenuBase);
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        private void AddHotfolderSection(Dictionary<string, FileInfo> attachedFiles, ContextMenuStrip parent)
        {
            try
            {
                // An empty dictionary adds nothing, not even the bold header or the separator.
                if (attachedFiles.Count >= 1)
                {
                    ToolStripMenuItem attachments = new ToolStripMenuItem("Hot Folder Files", null, null, "hotHead");
                    attachments.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
                    // The strip's Name works as a marker that AddDeleteItem reads to choose Delete
                    // or Remove for the entries added next. This is why each section sets it
                    // before adding its files.
                    parent.Name = "hotItem";
                    parent.Items.Add(attachments);
                    parent.Items.Add(new System.Windows.Forms.ToolStripSeparator());

                    foreach (KeyValuePair<string, FileInfo> attachedFile in attachedFiles)
                    {
                        Image fileIcon = global::ManagedScanDesktop.Properties.Resources.NewDocumentHS;
                        string fileName = attachedFile.Value.Name;
                        ToolStripMenuItem docItem = new ToolStripMenuItem(fileName, fileIcon);
                        // The whole key/value pair is kept here, and the click handlers read it
                        // back through OwnerItem.
                        docItem.Tag = attachedFile;

                        AddViewItem(parent, docItem);
                        AddDeleteItem(parent, docItem);
                    }
                }
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        private void AddDropfolderSection(Dictionary<string, FileInfo> attachedFiles, ContextMenuStrip parent)
        {
            try
            {
                if (attachedFiles.Count >= 1)
                {
                    ToolStripMenuItem attachments = new ToolStripMenuItem("Dropped Files", null, null, "droppedHead");
                    attachments.Font = new Font("Microsoft Sans Serif", 9, FontStyle.Bold);
                    // Switches the marker so that dropped entries get Remove File, which only
                    // drops them from the list, instead of Delete File.
                    parent.Name = "dropItem";
                    parent.Items.Add(attachments);
                    parent.Items.Add(new System.Windows.Forms.ToolStripSeparator());

                    foreach (KeyValuePair<string, FileInfo> attachedFile in attachedFiles)
                    {
                        Image fileIcon = global::ManagedScanDesktop.Properties.Resources.NewDocumentHS;
                        string fileName = attachedFile.Value.Name;
                        ToolStripMenuItem docItem = new ToolStripMenuItem(fileName, fileIcon);
                        docItem.Tag = attachedFile;

                        AddViewItem(parent, docItem);
                        AddDeleteItem(parent, docItem);
                    }
                }
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        private void AddViewItem(ContextMenuStrip parent, ToolStripMenuItem attachedFile)
        {
            try
            {
                Image folderIcon = global::ManagedScanDesktop.Properties.Resources.OpenFolder;
                // The handler is attached to this submenu entry, not to the file entry, so the
                // sender in view_Click is this item.
                ToolStripMenuItem view = new ToolStripMenuItem("View File", folderIcon, new EventHandler(this.view_Click), "View");

                attachedFile.DropDownItems.Add(view);
                parent.Items.Add(attachedFile);
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        private void AddDeleteItem(ContextMenuStrip parent, ToolStripMenuItem attachedFile)
        {
            try
            {
                Image deleteIcon = global::ManagedScanDesktop.Properties.Resources.RO_Mx2_24_delete;

                // A Name matching neither marker adds no second submenu entry, but the file entry
                // is still added.
                if (parent.Name == "hotItem")
                {
                    ToolStripMenuItem delete = new ToolStripMenuItem("Delete File", deleteIcon, new EventHandler(delete_Click), "Delete");

                    attachedFile.DropDownItems.Add(delete);

                }
                else if (parent.Name == "dropItem")
                {
                    ToolStripMenuItem delete = new ToolStripMenuItem("Remove File", deleteIcon, new EventHandler(remove_Click), "Remove");

                    attachedFile.DropDownItems.Add(delete);

                }

                parent.Items.Add(attachedFile);
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        #endregion // Logic

        #region Event Controls

        void view_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem clicked = (ToolStripMenuItem)sender;
                // The parent file entry owns the clicked submenu item and holds the path pair in
                // Tag. If the cast fails, the exception goes to displayError.
                ToolStripItem owner = clicked.OwnerItem;
                KeyValuePair<string, FileInfo> attachedFile = (KeyValuePair<string, FileInfo>)owner.Tag;
                string file_path = attachedFile.Value.FullName;

                if (!String.IsNullOrWhiteSpace(file_path))
                {
                    // Opens the file through the Windows shell, which uses the program associated
                    // with its extension.
                    Process.Start(file_path);
                }
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        void delete_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem clicked = (ToolStripMenuItem)sender;
                ToolStripItem owner = clicked.OwnerItem;
                KeyValuePair<string, FileInfo> attachedFile = (KeyValuePair<string, FileInfo>)owner.Tag;
                string file_path = attachedFile.Value.FullName;
                string file_name = attachedFile.Value.Name;
                
                if (!String.IsNullOrWhiteSpace(file_path))
                {
                    switch (MessageBox.Show("Are you sure you want to delete " + file_name + "?", "Confirmation Required", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.OK:
                            // The file is removed from disk. The rebuild then rescans the folder,
                            // so the entry disappears.
                            File.Delete(file_path);
                            PopulateContextMenu();
                            break;
                        case DialogResult.Cancel:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

        void remove_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem clicked = (ToolStripMenuItem)sender;
                ToolStripItem owner = clicked.OwnerItem;
                KeyValuePair<string, FileInfo> attachedFile = (KeyValuePair<string, FileInfo>)owner.Tag;
                string file_path = attachedFile.Value.FullName;
                string file_name = attachedFile.Value.Name;
                // The key is the full path used when the file was added, so it matches the entry
                // in dragDropFiles.
                string file_key = attachedFile.Key;

                if (!String.IsNullOrWhiteSpace(file_path))
                {
                    switch (MessageBox.Show("Are you sure you want to remove " + file_name + "?", "Confirmation Required", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.OK:
                            // Only the list entry goes away, and the file stays on disk.
                            dragDropFiles.Remove(file_key);
                            PopulateContextMenu();
                            break;
                        case DialogResult.Cancel:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                displayError(ex);
            }
        }

/// <summary>
/// Handle the clicking of the Pick Directory button
/// </summary>
void btnPickDir_Click(object sender, EventArgs e)
{
    FolderBrowserDialog pickDirectory = new FolderBrowserDialog();
    // The dialog opens at the user's documents folder.
    pickDirectory.RootFolder = Environment.SpecialFolder.Personal;
    DialogResult result = pickDirectory.ShowDialog();

    if (result == DialogResult.OK)
    {
        // A trailing backslash is added to the chosen path. On Cancel the previous path is kept.
        hotFolderPath = pickDirectory.SelectedPath + "\\";
    }

    // The menu is rebuilt even on Cancel, which rescans the current hot folder.
    PopulateContextMenu();
}

        #endregion // Event Controls

        //handles the DragDrop event, and adds the dropped files to the context menu
        private void Form1_DragDrop(object sender, DragEventArgs e)
        {

                try
                {
                    if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    {
                        // FileDrop data is an array of full paths, one for each dropped file or
                        // folder.
                        string[] f = (string[])e.Data.GetData(DataFormats.FileDrop);
                        
                        OutputDragDrop(f);
                    }
                }
                catch (Exception ex)
                {
                    displayError(ex);
                }

        }

        //handles the DragEnter, sets the effects to copy when files are dragged over the form
        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // The Copy effect lets the drop go through and raises DragDrop. None refuses anything
            // that is not a file list.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Error Notification Method
        /// </summary>
        public void displayError(Exception ex)
        {
            String stackTrace = ex.ToString();
            String exMessage = ex.Message;
            // ex.ToString already includes the message, so the message appears twice: once with
            // the stack trace and once by itself.
            MessageBox.Show(stackTrace + "\r\n" + "\r\n" + exMessage);
        }

    }
}
