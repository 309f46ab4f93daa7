using System.Drawing;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>A "please wait" dialog with a message and a progress bar; its owner closes it.</summary>
    public class ProcessDialog : Form
    {
        private Label lblMessage;
        private ProgressBar pbProgress;

        public ProcessDialog(string title, string message, int value, ProgressBarStyle style, bool controlBox)
        {
            InitializeComponent();
            Text = title;
            lblMessage.Text = message;
            pbProgress.Style = style;
            pbProgress.Value = value;
            ControlBox = controlBox;
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.pbProgress = new ProgressBar();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(320, 20);
            this.pbProgress.Location = new Point(12, 40);
            this.pbProgress.Size = new Size(320, 20);
            this.pbProgress.MarqueeAnimationSpeed = 50;
            this.ClientSize = new Size(344, 74);
            this.Controls.AddRange(new Control[] { this.lblMessage, this.pbProgress });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
