using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Lists the files waiting to be uploaded, from the hot folder and dropped, by full path; the
    /// checked ones are uploaded when the dialog closes with OK.
    /// </summary>
    public class frmFilesFound : Form
    {
        public CheckedListBox clbSelectFilesFound;
        private Label lblFilesFound;
        private Button btnOK;
        private Button btnCancel;

        public frmFilesFound(string hotFolderPath, Dictionary<string, FileInfo> dragDropFiles, Dictionary<string, FileInfo> hotFolderFiles, bool checkAll)
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(hotFolderPath) && Directory.Exists(hotFolderPath))
            {
                foreach (FileInfo file in new DirectoryInfo(hotFolderPath).GetFiles()) clbSelectFilesFound.Items.Add(file.FullName, checkAll);
            }
            foreach (string file in dragDropFiles.Keys)
            {
                if (!clbSelectFilesFound.Items.Contains(file)) clbSelectFilesFound.Items.Add(file, checkAll);
            }
        }

        private void InitializeComponent()
        {
            this.lblFilesFound = new Label();
            this.clbSelectFilesFound = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblFilesFound.Text = "Several files were found. Tick the files to upload:";
            this.lblFilesFound.Location = new Point(12, 9);
            this.lblFilesFound.Size = new Size(460, 20);
            this.clbSelectFilesFound.Name = "clbSelectFilesFound";
            this.clbSelectFilesFound.CheckOnClick = true;
            this.clbSelectFilesFound.Location = new Point(12, 32);
            this.clbSelectFilesFound.Size = new Size(460, 184);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "Upload";
            this.btnOK.Location = new Point(316, 226);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Location = new Point(397, 226);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 261);
            this.Controls.AddRange(new Control[] { this.lblFilesFound, this.clbSelectFilesFound, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Files Found";
            this.ResumeLayout(false);
        }
    }
}
