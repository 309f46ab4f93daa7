using System;
using System.Windows.Forms;

namespace UpdateManagedScanDesktop
{
    public partial class SimsLocation : Form
    {

        public bool demoData { get; set; }
        public string selectedSimsPath { get; set; }
        private string AppDataPath;

        /// <summary>
        /// Starts with demo mode off, so the path box and Browse are enabled. The caller may
        /// prefill the box with setPathTxtBx before ShowDialog.
        /// </summary>
        public SimsLocation(string appFolderLocation)
        {
            InitializeComponent();
            AppDataPath = appFolderLocation;
            demoData = false;
            cbDemo.Checked = false;
            textBox1.Enabled = true;
            btnBrowse.Enabled = true;
        }
        private void browse_Click(object sender, EventArgs e)
        {
            DialogResult result = folderBrowserDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                textBox1.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Closes the dialog with OK unless a path is needed and empty. Under Mono a button's
        /// DialogResult closes the dialog before its Click runs, so Accept carries none and the
        /// result is set here. In demo mode the box is disabled and selectedSimsPath stays null.
        /// </summary>
        private void accept_Click(object sender, EventArgs e)
        {
            if (this.textBox1.Enabled == true)
            {
                if (!(string.IsNullOrEmpty(textBox1.Text)))
                {
                    selectedSimsPath = textBox1.Text;
                }
                else
                {
                    MessageBox.Show(
                        "To use Managed Scan Desktop with demo mode disabled SIMS .Net is required. To continue with initial setup please enter the location of your SIMS .Net folder!",
                        "User Input Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Keeps demoData in step with the checkbox. accept_Click treats a disabled box as demo
        /// mode.
        /// </summary>
        private void cbDemo_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDemo.Checked == true)
            {
                textBox1.Enabled = false;
                btnBrowse.Enabled = false;
                demoData = true;
            }
            else
            {
                textBox1.Enabled = true;
                btnBrowse.Enabled = true;
                demoData = false;
            }
        }

        public void setPathTxtBx(string path)
        {
            this.textBox1.Text = path;
        }
    }
}
