using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GenericPluginMasterInterfaceNamespace.Types;

namespace ManagedScanDesktop
{
    /// <summary>
    /// Enters an authentication key by hand. The key is checked with CodeValidator against the
    /// school ID and the product name, as Authentication checks the code the service returns, and
    /// only a valid key is written to the licence file.
    /// </summary>
    public class AuthenticationAddKey : Form
    {
        private Label lblSchoolId;
        private Label lblKey;
        private TextBox tbSchoolId;
        private TextBox tbKey;
        private Button btnAddKey;
        private Button btnCancel;

        private bool loginBool;
        private bool demoData;
        private AvailablePlugin plug;

        public AuthenticationAddKey(SqlConnection Conn, bool loginbool, bool DemoData)
        {
            InitializeComponent();
            loginBool = loginbool;
            demoData = DemoData;
        }

        private void InitializeComponent()
        {
            this.lblSchoolId = new Label();
            this.lblKey = new Label();
            this.tbSchoolId = new TextBox();
            this.tbKey = new TextBox();
            this.btnAddKey = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblSchoolId.Text = "School ID:";
            this.lblSchoolId.Location = new Point(12, 15);
            this.lblSchoolId.Size = new Size(110, 20);
            this.tbSchoolId.Name = "tbSchoolId";
            this.tbSchoolId.Location = new Point(125, 12);
            this.tbSchoolId.Size = new Size(250, 20);
            this.lblKey.Text = "Authentication key:";
            this.lblKey.Location = new Point(12, 45);
            this.lblKey.Size = new Size(110, 20);
            this.tbKey.Name = "tbKey";
            this.tbKey.Location = new Point(125, 42);
            this.tbKey.Size = new Size(250, 20);
            this.btnAddKey.Name = "btnAddKey";
            this.btnAddKey.Text = "Add Key";
            this.btnAddKey.Location = new Point(219, 78);
            this.btnAddKey.Click += new EventHandler(this.btnAddKey_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Location = new Point(300, 78);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnAddKey;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(387, 113);
            this.Controls.AddRange(new Control[] { this.lblSchoolId, this.tbSchoolId, this.lblKey, this.tbKey, this.btnAddKey, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Enter Authentication Key";
            this.Load += new EventHandler(this.AuthenticationAddKey_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void SetPlugin(AvailablePlugin Plug)
        {
            plug = Plug;
        }

        private void AuthenticationAddKey_Load(object sender, EventArgs e)
        {
            // Signed in, the school ID is the LEA number followed by the school number.
            if (loginBool) tbSchoolId.Text = plug.Instance.ReturnLeaNumber() + plug.Instance.ReturnSchoolNumber();
        }

        private void btnAddKey_Click(object sender, EventArgs e)
        {
            CodeValidator.FullCodeDetails result = CodeValidator.Validator.ValidateCode(Encoding.ASCII.GetBytes(tbSchoolId.Text), Encoding.ASCII.GetBytes("MANAGEDSCANDESK"), Encoding.ASCII.GetBytes(tbKey.Text));
            if (result.ReturnCode != 0 || (result.ExpiryDate < DateTime.Now && result.ExpiryPeriod > 0) || (result.ProductCode != 28 && result.ProductCode != 21))
            {
                MessageBox.Show("Authentication key is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Extensions.AuthenticationInfo au = Extensions.GetAuthenticationInformation(demoData);
            if (result.ProductCode == 28)
            {
                au.AuthenticationKey = tbKey.Text;
                au.ExpiryDate = result.ExpiryDate;
                au.ExpiryPeriod = result.ExpiryPeriod;
            }
            else
            {
                au.SimsAuthenticationKey = tbKey.Text;
                au.SimsExpiryDate = result.ExpiryDate;
                au.SimsExpiryPeriod = result.ExpiryPeriod;
            }
            if (loginBool)
            {
                au.LeaCode = plug.Instance.ReturnLeaNumber();
                au.SchoolCode = plug.Instance.ReturnSchoolNumber();
                au.SchoolName = plug.Instance.ReturnSchoolName();
            }
            Extensions.WriteAuthenticationInformation(au, demoData);
            MessageBox.Show("Authentication key successfully added.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
        }
    }
}
