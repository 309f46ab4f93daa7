using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>A "please wait" dialog with a message and a progress bar; its owner closes it.</summary>
    public partial class ProcessDialog : Form
    {
        public ProcessDialog(string title, string message, int value, ProgressBarStyle style, bool controlBox)
        {
            InitializeComponent();
            Text = title;
            lblMessage.Text = message;
            pbProgress.Style = style;
            pbProgress.Value = value;
            ControlBox = controlBox;
        }
    }
}
