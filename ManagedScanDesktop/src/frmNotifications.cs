using System;
using System.Drawing;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>
    /// A small notice (330 by 120) shown without taking the focus. Clicking it raises
    /// notificationClicked and closes it.
    /// </summary>
    public partial class frmNotifications : Form
    {
        public event EventHandler notificationClicked;

        public frmNotifications(Image image, string message, string title)
        {
            InitializeComponent();
            pbImage.Image = image;
            lblTitle.Text = title;
            lblMessage.Text = message;
        }

        private void Notification_Click(object sender, EventArgs e)
        {
            if (notificationClicked != null) notificationClicked(this, e);
            Close();
        }
    }
}
