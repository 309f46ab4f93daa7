using System;
using System.Drawing;
using System.Windows.Forms;
using GenericPluginMasterInterfaceNamespace.Types;
using WebClasses;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Signs in to the records system through the plug-in. A refused sign-in shows the reason and
    /// closes with DialogResult.Retry, so the caller shows the dialog again.
    /// </summary>
    public class frmLogin : Form
    {
        private Label lblUserName;
        private Label lblPassword;
        private TextBox tbUserName;
        private TextBox tbPassword;
        private Button btnLogin;
        private Button btnCancel;

        public LoginCredentials lc;

        private AvailablePlugin plug;

        public frmLogin(LoginCredentials Lc)
        {
            InitializeComponent();
            lc = Lc;
            tbUserName.Text = lc.UserName;
        }

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.tbUserName = new TextBox();
            this.tbPassword = new TextBox();
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblUserName.Text = "User name:";
            this.lblUserName.Location = new Point(12, 15);
            this.lblUserName.Size = new Size(80, 20);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Location = new Point(100, 12);
            this.tbUserName.Size = new Size(180, 20);
            this.lblPassword.Text = "Password:";
            this.lblPassword.Location = new Point(12, 45);
            this.lblPassword.Size = new Size(80, 20);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Location = new Point(100, 42);
            this.tbPassword.Size = new Size(180, 20);
            this.tbPassword.UseSystemPasswordChar = true;
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Text = "Login";
            this.btnLogin.Location = new Point(124, 78);
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Location = new Point(205, 78);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnLogin;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(292, 113);
            this.Controls.AddRange(new Control[] { this.lblUserName, this.tbUserName, this.lblPassword, this.tbPassword, this.btnLogin, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Login to SIMS .net";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void setPlugin(AvailablePlugin Plug)
        {
            plug = Plug;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                plug.Instance.Initialize(tbUserName.Text, tbPassword.Text);
                lc.UserName = tbUserName.Text;
                lc.Password = tbPassword.Text;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(ex.Message, "Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbPassword.Text = "";
                DialogResult = DialogResult.Retry;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
