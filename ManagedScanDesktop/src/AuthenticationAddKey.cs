using System;
using System.Data.SqlClient;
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
    public partial class AuthenticationAddKey : Form
    {
        private bool loginBool;
        private bool demoData;
        private AvailablePlugin plug;

        public AuthenticationAddKey(SqlConnection Conn, bool loginbool, bool DemoData)
        {
            InitializeComponent();
            loginBool = loginbool;
            demoData = DemoData;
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
