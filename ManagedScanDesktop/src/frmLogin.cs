using System;
using System.Windows.Forms;
using GenericPluginMasterInterfaceNamespace.Types;
using WebClasses;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Signs in to the records system through the plug-in. A refused sign-in shows the reason and
    /// closes with DialogResult.Retry, so the caller shows the dialog again.
    /// </summary>
    public partial class frmLogin : Form
    {
        public LoginCredentials lc;

        private AvailablePlugin plug;

        public frmLogin(LoginCredentials Lc)
        {
            InitializeComponent();
            lc = Lc;
            tbUserName.Text = lc.UserName;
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
