using System;
using System.Drawing;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>
    /// A small notice (330 by 120) shown without taking the focus. Clicking it raises
    /// notificationClicked and closes it.
    /// </summary>
    public class frmNotifications : Form
    {
        private PictureBox pbImage;
        private Label lblTitle;
        private Label lblMessage;

        public event EventHandler notificationClicked;

        public frmNotifications(Image image, string message, string title)
        {
            InitializeComponent();
            pbImage.Image = image;
            lblTitle.Text = title;
            lblMessage.Text = message;
            foreach (Control control in new Control[] { this, pbImage, lblTitle, lblMessage }) control.Click += new EventHandler(this.Notification_Click);
        }

        private void InitializeComponent()
        {
            this.pbImage = new PictureBox();
            this.lblTitle = new Label();
            this.lblMessage = new Label();
            this.SuspendLayout();
            this.pbImage.Location = new Point(10, 10);
            this.pbImage.Size = new Size(32, 32);
            this.pbImage.SizeMode = PictureBoxSizeMode.Zoom;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold);
            this.lblTitle.Location = new Point(52, 10);
            this.lblTitle.Size = new Size(268, 18);
            this.lblMessage.Location = new Point(52, 32);
            this.lblMessage.Size = new Size(268, 78);
            this.BackColor = SystemColors.Info;
            this.ClientSize = new Size(330, 120);
            this.Controls.AddRange(new Control[] { this.pbImage, this.lblTitle, this.lblMessage });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Notification";
            this.ResumeLayout(false);
        }

        private void Notification_Click(object sender, EventArgs e)
        {
            if (notificationClicked != null) notificationClicked(this, e);
            Close();
        }
    }
}
