/*
 * Collects school details and a serial key, gets an activation code for it from a web service,
 * checks that code and saves it. On load, the school ID is filled from the plugin or from the
 * params table, with a login dialog as the fallback. Either Authenticate button checks its masked
 * box and passes the key to checkSerialKeys. That method starts backgroundWorker1 and blocks on a
 * modal progress dialog until the completion handler stores the reply in authCode and closes the
 * dialog. The reply is then validated against the school ID and written through Extensions, under
 * the main or the SIMS fields depending on product code 28 or 21.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using GenericPluginMasterInterfaceNamespace.Types;
using WebClasses;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml;

namespace ManagedScanDesktop
{
    public partial class Authentication : Form
    {
        private string Machine = "";
        private string Domain = "";
        /// <summary>
        /// Must be set with SetPlugin before the form loads, because Load and checkSerialKeys both
        /// call plug.Instance.
        /// </summary>
        private AvailablePlugin plug;
        /// <summary>
        /// Handed to frmLogin when school details must be gathered, and replaced by the credentials
        /// that dialog returns.
        /// </summary>
        private LoginCredentials lc;
        /// <summary>
        /// Opened and closed around each params query within this form.
        /// </summary>
        private SqlConnection conn;
        /// <summary>
        /// When true, school details come from the plugin; otherwise they come from the params
        /// table.
        /// </summary>
        private bool loginBool;
        /// <summary>
        /// Written by the worker's completion handler and read by checkSerialKeys once the modal
        /// dialog returns.
        /// </summary>
        private string authCode = "";
        /// <summary>
        /// Created once in the constructor and shown modally for each authentication attempt.
        /// </summary>
        private ProcessDialog processDialog = null;
        /// <summary>
        /// Passed through to Extensions when authentication information is read and written.
        /// </summary>
        private bool demoData = false;

        /// <summary>
        /// Instantiates a new authentication form. If constructed without a plugin, set a plugin with SetPlugin()
        /// </summary>
        /// <param name="Conn">Database connection for the system.</param>
        /// <param name="loginbool">Boolean that indicates whether or not the program has been finnicky and lost the connection to SIMS.</param>
        public Authentication(SqlConnection Conn, bool loginbool, bool DemoData)
        {
            InitializeComponent();
            demoData = DemoData;
            lc = new LoginCredentials();
            conn = Conn;
            loginBool = loginbool;
            // Marquee style, since the web call reports no progress.
            processDialog = new ProcessDialog("Authenticating Serial Code", "Authenticating Serial Code. Please Wait.", 0, ProgressBarStyle.Marquee, false);
        }

        /// <summary>
        /// Sets the plugin for the form
        /// </summary>
        /// <param name="Plug">Plugin to retrieve information from</param>
        public void SetPlugin(AvailablePlugin Plug)
        {
            plug = Plug;
        }

        private bool EmailValidation(string email)
        {
            string regex = @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?";
            // Regex.Match searches the whole string, so the pattern only has to occur somewhere in
            // the trimmed text. Case is ignored.
            Match match = Regex.Match(email.Trim(), regex, RegexOptions.IgnoreCase);
            if (match.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void btnAuthManScan_Click(object sender, EventArgs e)
        {
            // Each L in the mask requires a letter, so MaskCompleted is true only when all 26
            // letter positions are filled. Text then includes the hyphens.
            if (!tbManScanSerial.MaskCompleted)
            {
                MessageBox.Show("Serial code is not valid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string code = tbManScanSerial.Text;
            checkSerialKeys(code);
            
        }

        private void btnAuthSims_Click(object sender, EventArgs e)
        {
            if (!tbSimsSerial.MaskCompleted)
            {
                MessageBox.Show("SIMs Serial code is not valid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string code = tbSimsSerial.Text;
            checkSerialKeys(code);
        }

        private void checkSerialKeys(string serial)
        {
            // An empty email is accepted, and only a non-empty one is checked. A school ID that is
            // blank or only whitespace stops the attempt here.
            if (!string.IsNullOrEmpty(tbSchoolContactEmail.Text) && !EmailValidation(tbSchoolContactEmail.Text))
            {
                MessageBox.Show("The contact email address is not valid", "Invalid Email", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (string.IsNullOrEmpty(tbSchoolId.Text.Trim()))
            {

                MessageBox.Show("The server's domain was not found", "Missing Values", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Stays -1 if ValidateSerialCode throws. A null result without an exception selects
            // 28. The value is sent to the service as a string and parsed back in DoWork.
            int product = -1;
            CodeValidator.ShortCodeDetails checkSCD;
            try
            {
                checkSCD = CodeValidator.Validator.ValidateSerialCode(serial);
                if(checkSCD != null)
                    product = checkSCD.ProductCode;
                else
                    product = 28;
            }
            catch
            {
                // Empty catch to keep the service from falling over.
            }
            
            // Activate service method
            try
            {
                
                // The order must match GetCodeFromApp's parameters in backgroundWorker1_DoWork:
                // serial, product, school ID, the app name, school name, contact and email.
                string[] args = { serial, product.ToString(), tbSchoolId.Text, "MANAGEDSCANDESK", tbSchoolName.Text, tbSchoolContact.Text, tbSchoolContactEmail.Text };
                // Cleared first so that a failed or empty reply cannot reuse the code from an
                // earlier attempt.
                authCode = "";
                backgroundWorker1.RunWorkerAsync(args);
                // Blocks this handler while the message loop keeps running. The completion handler
                // closes the dialog on the UI thread, and only then does execution continue with
                // authCode set.
                processDialog.ShowDialog();

                // An empty authCode means the worker failed or returned null. The completion
                // handler has already shown any worker error before this exception is reported.
                if (string.IsNullOrEmpty(authCode))
                {
                    throw new Exception("Invalid return value");
                }

                // The reply is a status prefix followed by text. For example, "0:ABCD" succeeds
                // and leaves authCode as "ABCD", while any other prefix shows the text after the
                // first two characters as the error.
                if (!authCode.StartsWith("0:"))
                {
                    MessageBox.Show(authCode.Substring(2), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                authCode = authCode.Substring(2);
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Loaded first so that only the fields for the validated product are overwritten. The
            // other product's stored values are written back unchanged.
            Extensions.AuthenticationInfo au = Extensions.GetAuthenticationInformation(demoData);
            
            // The returned code is checked against the same school ID and app name that were sent
            // to the service, all as ASCII bytes. ReturnCode 0 means valid.
            CodeValidator.FullCodeDetails result = CodeValidator.Validator.ValidateCode(Encoding.ASCII.GetBytes(tbSchoolId.Text), Encoding.ASCII.GetBytes("MANAGEDSCANDESK"), Encoding.ASCII.GetBytes(authCode));
            
            if (result.ReturnCode == 0)
            {
                // here we are validating against the current date
                // we do not want the users to be able to use a previously issued serial code to get any time
                // see example 28m32 the date/time is set for Jan 1, 2010 (or any date before the expiry)
                // user validates the key... no expiry is stored because it is read from the service
                // user sets the date/time to Oct 1, 2010 but user can continue to use the product with no expiry
                if (result.ExpiryDate < DateTime.Now && result.ExpiryPeriod > 0)
                {
                    MessageBox.Show("Serial code is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The product comes from the validated activation code, not from the button that
                // was pressed, so either box can fill either set of fields.
                if (result.ProductCode == 28)
                {
                    // au is for the database
                    au.AuthenticationKey = authCode;
                    au.ExpiryDate = result.ExpiryDate;
                    au.ExpiryPeriod = result.ExpiryPeriod;
                }
                else if (result.ProductCode == 21)
                {
                    au.SimsAuthenticationKey = authCode;
                    au.SimsExpiryDate = result.ExpiryDate;
                    au.SimsExpiryPeriod = result.ExpiryPeriod;
                }
                else
                {
                    MessageBox.Show("Authentication code is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // School details are taken from the plugin here, not from the text boxes. The
                // contact details come from the form.
                au.LeaCode = plug.Instance.ReturnLeaNumber();
                au.SchoolCode = plug.Instance.ReturnSchoolNumber();
                au.SchoolName = plug.Instance.ReturnSchoolName();
                au.ContactName = tbSchoolContact.Text;
                au.ContactEmail = tbSchoolContactEmail.Text;

                Extensions.WriteAuthenticationInformation(au, demoData);

                tbManScanSerial.Text = "";
                if (result.ProductCode == 28)
                    MessageBox.Show("Contoso Managed Scan Desktop serial code successfully validated.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else if (result.ProductCode == 21)
                    MessageBox.Show("Scan to SIMS .Net serial code successfully validated.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            else
            {
                MessageBox.Show("Serial code is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private string readxml()
        {
            // Stays null if config.xml is missing, unreadable or has no AuthenticationServiceUrl
            // element. In that case the message is shown and null becomes the service Url.
            string authserviceurl=null;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(Extensions.GetAppDataFolder() + "config.xml");
                // Only the first AuthenticationServiceUrl element is used.
                authserviceurl = doc.GetElementsByTagName("AuthenticationServiceUrl").Item(0).InnerText.ToString();

            }
            catch (Exception e)
            {
                MessageBox.Show("Error with config.xml " + e.Message.ToString(),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);

            }
            return authserviceurl;
            }
        

        /// <summary>
        /// Runs off the UI thread. Any exception thrown here reaches
        /// backgroundWorker1_RunWorkerCompleted as e.Error, not the caller.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string[] args = (string[])e.Argument;

            AuthService.AuthService service = new ManagedScanDesktop.AuthService.AuthService();
            service.Url = readxml();
            // Timeout is in milliseconds, so each call may take 20 seconds.
            service.Timeout = 20000;
            string result = service.Initialize();
            // Initialize must return exactly "Initialized" before a code is requested.
            if (!result.Equals("Initialized"))
            {
                throw new Exception("Failed to connect to authentication web service. Please try again.");
            }

            e.Result = service.GetCodeFromApp(args[0], int.Parse(args[1]), args[2], args[3], args[4], args[5],args[6]);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // authCode is set only on success with a non-null result, so errors leave it empty for
            // checkSerialKeys to detect.
            if (e.Error == null && e.Result != null)
                authCode = e.Result.ToString();
            // Closing the dialog is what releases the ShowDialog call in checkSerialKeys, so it
            // must happen on every path, including errors.
            processDialog.Close();
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void encryptFile(string inLocation, string outLocation)
        {
            try
            {
                UnicodeEncoding UE = new UnicodeEncoding();
                byte[] key = UE.GetBytes("CHANGEME");

                FileStream outStreamFile = new FileStream(outLocation, FileMode.Create);
                RijndaelManaged rmCrypto = new RijndaelManaged();
                CryptoStream encStream = new CryptoStream(outStreamFile, rmCrypto.CreateEncryptor(key, key), CryptoStreamMode.Write);

                FileStream inFileStream = new FileStream(inLocation, FileMode.Open);

                int data;
                while ((data = inFileStream.ReadByte()) != -1)
                    encStream.WriteByte((byte)data);

                inFileStream.Close();
                encStream.Close();
                outStreamFile.Close();
            }
            catch
            {
                MessageBox.Show("Encryption failed!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Authentication_Load(object sender, EventArgs e)
        {
            // Runs before the branch below. A database failure in CheckSimsLoggedIn shows its own
            // message and closes the form.
            CheckSimsLoggedIn();
            if (loginBool)
            {
                // The school ID is the LEA number followed by the school number. For example, LEA
                // "123" and school "4567" give "1234567".
                tbSchoolId.Text = plug.Instance.ReturnLeaNumber() + plug.Instance.ReturnSchoolNumber();
                tbSchoolName.Text = plug.Instance.ReturnSchoolName();
            }
            else
            {
                string lea_no = null, sch_no = null;
                try
                {
                    String query = "SELECT school_code, lea_code FROM params";

                    conn.Open();

                    SqlCommand command = new SqlCommand(query, conn);
                    SqlDataReader dr = command.ExecuteReader();

                    // If params holds several rows, the last row read wins.
                    while (dr.Read())
                    {
                        sch_no = dr[0].ToString();
                        lea_no = dr[1].ToString();
                    }

                }
                catch (Exception ex)
                {
                    // Failures are only logged here. Empty values then fall through to the login
                    // prompt below.
                    Extensions.LogToFile("Exception Caught: " + ex.Message);
                }
                finally
                {
                    conn.Close();
                }

                // Either value missing sends the user through frmLogin, after which the plugin is
                // asked for the numbers.
                if (string.IsNullOrEmpty(lea_no) || string.IsNullOrEmpty(sch_no))
                {
                    frmLogin fl = new frmLogin(lc);
                    fl.setPlugin(plug);
                    if (fl.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            lc = fl.lc;
                            lea_no = plug.Instance.ReturnLeaNumber();
                            sch_no = plug.Instance.ReturnSchoolNumber();

                        }
                        catch { }  // if it crashes here, means something with the credentials wasnt right...
                        if (string.IsNullOrEmpty(lea_no) || string.IsNullOrEmpty(sch_no))
                        {
                            MessageBox.Show("Unable to gather school information. Please check your settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Unable to gather school information. Please check your settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Close();
                    }
                }
                tbSchoolId.Text = lea_no + sch_no;
            }
        }

        /// <summary>
        /// Reads the same LEA and school numbers as Authentication_Load but keeps them only in
        /// locals. The caller sees only the error path, where a database failure shows a message
        /// and closes the form.
        /// </summary>
        private void CheckSimsLoggedIn()
        {
            String lea_no = null, sch_no = null;
            if (loginBool)
            {
                lea_no = plug.Instance.ReturnLeaNumber();
                sch_no = plug.Instance.ReturnSchoolNumber();

            }
            else
            {
                try
                {
                    String query = "SELECT school_code, lea_code FROM params";

                    conn.Open();

                    SqlCommand command = new SqlCommand(query, conn);
                    SqlDataReader dr = command.ExecuteReader();

                    while (dr.Read())
                    {
                        sch_no = dr[0].ToString();
                        lea_no = dr[1].ToString();
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Could not get school information. Please check your settings." + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }
                finally
                {
                    conn.Close();
                }
            }
        }
    }
}
