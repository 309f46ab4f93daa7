using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Lists the files waiting to be uploaded, from the hot folder and dropped, by full path; the
    /// checked ones are uploaded when the dialog closes with OK.
    /// </summary>
    public partial class frmFilesFound : Form
    {
        public frmFilesFound(string hotFolderPath, Dictionary<string, FileInfo> dragDropFiles, Dictionary<string, FileInfo> hotFolderFiles, bool checkAll)
        {
            InitializeComponent();
            if (!string.IsNullOrEmpty(hotFolderPath) && Directory.Exists(hotFolderPath))
            {
                foreach (FileInfo file in new DirectoryInfo(hotFolderPath).GetFiles())
                {
                    clbSelectFilesFound.Items.Add(file.FullName, checkAll);
                }
            }
            foreach (string file in dragDropFiles.Keys)
            {
                if (!clbSelectFilesFound.Items.Contains(file)) clbSelectFilesFound.Items.Add(file, checkAll);
            }
        }
    }
}
