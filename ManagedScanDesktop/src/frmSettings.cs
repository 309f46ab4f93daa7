/*
 * Loads the settings in configurationInformation into the tabbed controls on Load, lets the user
 * change them, and copies them back into the same object when OK is clicked. The constructor
 * taking only a scanner is for first use: it leaves api unset and disables Cancel. The constructor
 * taking an API logs in at once with the stored encrypted credentials. Enabling the document
 * service loads api from a plugin, after which Get Folders fills dtFolders (bound to
 * ddlRootFolder) and Get Info Types starts a cascade from information type to standard document.
 * The loaded and loadInfoType flags stop change handlers from acting while the code itself fills
 * the combo boxes, and currentStructureValue records which destination type lbItemsAdded currently
 * belongs to.
 */
using ManagedScanDesktop.AuthService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using InvuInterface;


namespace ManagedScanDesktop
{
    public partial class frmSettings : Form
    {
        /// <summary>
        /// Configuration object
        /// </summary>
        /// 
        public Extensions.ConfigurationInformation configurationInformation;
        /// <summary>
        /// Scanner object
        /// </summary>
        private Scanner scanner;
        /// <summary>
        /// Stores invu folders
        /// </summary>
        DataTable dtFolders = new DataTable();
        /// <summary>
        /// Lookup if logged in.
        /// </summary>
        public bool InvuLoggedIn = false;
        /// <summary>
        /// Invu API object
        /// </summary>
        public IInvuInterface api;
        /// <summary>
        /// Item structure combobox index
        /// </summary>
        private int currentStructureValue = 0;
        /// <summary>
        /// Has the form loaded
        /// </summary>
        private bool loaded = false;
        /// <summary>
        /// Plugin management system
        /// </summary>
        private PluginManagment pluginManagment = new PluginManagment();
        /// <summary>
        /// Has the information type combo box been loaded
        /// </summary>
        private bool loadInfoType = false;
        /// <summary>
        /// Temporary image size variable
        /// </summary>
        private int[] dealerimageSize;

        /// <summary>
        /// Settings Constructor
        /// </summary>
        /// <param name="scanner">The scanner object</param>
        /// <param name="firstRun">Whether first run or not</param>
        /// <param name="ConfigurationInformation">Configuration Object</param>
        public frmSettings(Scanner scanner, bool firstRun, Extensions.ConfigurationInformation ConfigurationInformation)
        {
            // Creates the controls and wires their handlers, including frmSettings_Load, so it has
            // to run before Setup binds ddlRootFolder.
            InitializeComponent();


            // Kept in a field so that Load can read it, and so that the OK handler and several
            // selection handlers can write into it.
            configurationInformation = ConfigurationInformation;
            this.scanner = scanner;
            // This constructor does not set api, so no login happens here; api is first assigned
            // when cbInvuEnabled is clicked on.
            Setup();

            //If first run, then disable cancel
            if (firstRun)
            {
                // The designer gives this button DialogResult.Cancel; disabling it leaves OK as
                // the button that closes the dialog.
                btnCancelSettings.Enabled = false;
                // The message runs inside the constructor, so it appears before the form itself is
                // shown.
                MessageBox.Show("Please configure BITS Managed Scan Desktop for first time use.", "Confguration Required", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// List the information types
        /// </summary>
        private void ListInformationTypes()
        {
            //Load information type box.

            loadInfoType = true;
            // loadInfoType is raised before rebinding because changing DataSource, DisplayMember
            // and ValueMember can fire ddlInfoType_SelectedValueChanged, and that handler skips
            // its standard-document lookup while the flag is set. api must already hold a session
            // when this runs.
            DataTable infotypes = api.ListAllInformationTypes();
            this.ddlInfoType.DataSource = infotypes;
            // Columns are read by position: column 1 is the text shown and column 0 is the id that
            // the OK handler parses as an int.
            this.ddlInfoType.DisplayMember = infotypes.Columns[1].ColumnName;
            this.ddlInfoType.ValueMember = infotypes.Columns[0].ColumnName;
            // From here on, a selection made by the user triggers
            // ListStandardDocumentsForInformationType.
            loadInfoType = false;
            
        }

        /// <summary>
        /// Settings constructor
        /// </summary>
        /// <param name="scanner">Scanner Object</param>
        /// <param name="API">The API object</param>
        /// <param name="ConfigurationInformation">The Configuration Object</param>
        public frmSettings(Scanner scanner,IInvuInterface API, Extensions.ConfigurationInformation ConfigurationInformation)
        {
            InitializeComponent();
            configurationInformation = ConfigurationInformation;
            this.scanner = scanner;
            // With api supplied by the caller, a login can be tried straight away, before the form
            // is shown.
            api = API;
            // Setup only builds and binds dtFolders; it does not touch InvuLoggedIn, so the flag
            // is still false on the next line.
            Setup();
            //Only log in again if not already logged in to intance.
            if (!InvuLoggedIn)
            {
                //If domain, username and password has been stored then log in.
                if (!string.IsNullOrEmpty(configurationInformation.InvuDomain) && !string.IsNullOrEmpty(configurationInformation.InvuUsername) && !string.IsNullOrEmpty(configurationInformation.InvuPassword))
                {
                    // The stored username and password are encrypted, so encrypted is true. All
                    // three values must be non-empty. On success InvuLoggedIn becomes true, and
                    // that lets frmSettings_Load list the folders if the feature is on.
                    invuLogin(configurationInformation.InvuDomain, configurationInformation.InvuUsername, configurationInformation.InvuPassword, true);
                }
            }
        }

        /// <summary>
        /// Setup folder data combobox
        /// </summary>
        private void Setup()
        {
            //Setup databinding on the rootfolder combobox.
            dtFolders.Columns.Add("id");
            // Each constructor calls Setup exactly once; adding the same column name a second time
            // would make DataTable throw.
            dtFolders.Columns.Add("name");
            // Binding to the table rather than copying its rows lets ListFolders just clear and
            // refill dtFolders while the combo box follows.
            ddlRootFolder.DataSource = dtFolders;
            ddlRootFolder.DisplayMember = "name";
            ddlRootFolder.ValueMember = "id";
        }

        /// <summary>
        /// Invu Login function using EncryptedUsernames and Passwords
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="EncryptedUsername"></param>
        /// <param name="EncryptedPassword"></param>
        private void invuLogin(string domain, string EncryptedUsername,string EncryptedPassword, bool encrypted)
        {
            // With encrypted false, the arguments are used as given, which is how
            // btnGetFolders_Click passes the plain text from the text boxes.
            string username = EncryptedUsername;
            string password = EncryptedPassword;
            //Decrypt if required
            if (encrypted)
            {
                // The same key literal is used here, in frmSettings_Load and in
                // btnSaveSettings_Click, so values encrypted on save can be decrypted again.
                // Decrypt runs outside the try below, so any exception it raises goes to the
                // caller.
                username = EncDec.Decrypt(EncryptedUsername, "ENCRYPTION_KEY_PLACEHOLDER");
                password = EncDec.Decrypt(EncryptedPassword, "ENCRYPTION_KEY_PLACEHOLDER");
            }

            // Every exception from StartSession is shown to the user and leaves InvuLoggedIn
            // false; callers test that flag instead of catching.
            try
            {
                api.StartSession(domain, username, password);
                // Reached only when StartSession returned without throwing.
                InvuLoggedIn = true;
            }
            catch (Exception ex)
            {
                // The inner message is appended when one exists; otherwise the text ends with an
                // empty inner part.
                string innerException ="";
                if (ex.InnerException != null)
                {
                    innerException = ex.InnerException.Message;
                }
                MessageBox.Show("Invu Error: " + ex.Message+" Inner Exception:"+innerException, "Invu Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Reads this computer's domain through WMI. Any failure, including a missing domain
        /// property whose ToString throws on null, is swallowed, and "" comes back. Load uses the
        /// result to prefill tbInvuDomain when no domain is stored.
        /// </summary>
        private string returnDomain()
        {
            string domain = "";
            try
            {
                // The WMI object path quotes Environment.MachineName; the using block disposes the
                // ManagementObject once the domain has been read.
                using (ManagementObject compObj = new ManagementObject("Win32_ComputerSystem.Name='" + Environment.MachineName + "'"))
                {
                    compObj.Get();
                    domain = compObj["domain"].ToString();
                    if (string.IsNullOrEmpty(domain))
                    {
                        domain = "";
                    }
                }
            }
            catch (Exception) { }

            // domain starts as "" and is reset to "" when empty, so callers always get a non-null
            // string.
            return domain;
        }
        /// <summary>
        /// Save the settings to file
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnSaveSettings_Click(object sender, EventArgs e)
        {
            //Invu Settings

            try
            {
                // Copies control values into configurationInformation; the method writes no file
                // itself. This try covers the dealer, service and structure settings. The settings
                // after it sit outside the try, so they are still copied when something in here
                // throws.
                configurationInformation.DealerEmail = tbDealerEmail.Text;
                configurationInformation.DealerLogo = tbDealerLogo.Text;
                configurationInformation.DealerName = tbDealerName.Text;
                configurationInformation.DealerPhone = tbDealerPhone.Text;
                configurationInformation.DealerWebsite = tbDealerWebsite.Text;

                // dealerimageSize is set only by btnDealerInfoBrowse_Click, so logo dimensions are
                // stored only when a dealer logo was chosen in this session. Index 0 holds the
                // height and index 1 the width.
                if (dealerimageSize != null)
                {
                    configurationInformation.DealerLogoHeight = dealerimageSize[0];
                    configurationInformation.DealerLogoWidth = dealerimageSize[1];
                }

                configurationInformation.HotFolderPath = tbHotFolder.Text;
                // The username and password are encrypted with the same key that Load and
                // invuLogin use to decrypt them; the server and domain below are stored as plain
                // text.
                configurationInformation.InvuUsername = EncDec.Encrypt(tbInvuUsername.Text, "ENCRYPTION_KEY_PLACEHOLDER");
                configurationInformation.InvuPassword = EncDec.Encrypt(tbInvuPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER");
                configurationInformation.InvuServer = tbInvuServer.Text;
                configurationInformation.InvuDomain = tbInvuDomain.Text;
                try
                {
                    // With no selection, SelectedValue is null and ToString throws; text that is
                    // not a number makes int.Parse throw. Either way the empty catch keeps the
                    // previous InformationType. For example, a bound value "12" is stored as 12.
                    configurationInformation.InformationType = int.Parse(ddlInfoType.SelectedValue.ToString());
                }
                catch { }

                try
                {
                    // Same rule as above: a missing or non-numeric selection leaves
                    // StandardDocument unchanged.
                    configurationInformation.StandardDocument = int.Parse(ddlStandardDoc.SelectedValue.ToString());
                }
                catch { }

                // With no folder selected, the root folder is stored as an empty string rather
                // than left at its old value.
                if (ddlRootFolder.SelectedValue != null)
                    configurationInformation.InvuRootFolder = ddlRootFolder.SelectedValue.ToString();
                else
                    configurationInformation.InvuRootFolder = "";
                    
                configurationInformation.HotFolderStart = cbHotFolderStart.Checked;
                configurationInformation.AllowScanning = cbAllowScans.Checked;
                configurationInformation.ReturnToMenu = cbReturnToMenu.Checked;
                configurationInformation.ButtonIcons = cbButtonIcons.Checked;

                //Save items
                SaveTypeComboBox(ddlInvuDestinationType.SelectedIndex);
            }
            catch (Exception ex)
            {
                // Reports any failure from the block above. That block ends with SaveTypeComboBox,
                // which stores lbItemsAdded under the destination type shown now; the other types
                // were stored when the selection changed.
                MessageBox.Show("Error: " + ex.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            

            //SIMS Settings
            #region SIMS Settings
            configurationInformation.SimsPath = tbSIMSFolder.Text;
            
            //Demo Data
            configurationInformation.DemoData = cbDemoData.Checked;
            // The demo texts are copied even when demo mode is off, so they are kept for later
            // use.
            configurationInformation.DemoSchoolName = tbDemoName.Text;
            configurationInformation.DemoSchoolText = tbDemoText.Text;
            configurationInformation.DemoSchoolLogo = tbDemoLogo.Text;
            // Unlike the dealer logo, the demo logo size is read back from pictureBox1, which
            // btnBrowseLogo_Click resized or Load restored.
            configurationInformation.DemoLogoHeight = pictureBox1.Height;
            configurationInformation.DemoLogoWidth = pictureBox1.Width;
            #endregion

            //General Settings
            String deleteOption = ddlDeleteFile.SelectedItem.ToString();

            // The strings must match the designer's item texts exactly. Yes maps to
            // DeleteFile.Yes, No to No, and User Select to UserSelect; any other string falls to
            // default and leaves DeleteFile unchanged.
            switch (deleteOption)
            {
                case "Yes": configurationInformation.DeleteFile = Extensions.DeleteFile.Yes; break;
                case "No": configurationInformation.DeleteFile = Extensions.DeleteFile.No; break;
                case "User Select": configurationInformation.DeleteFile = Extensions.DeleteFile.UserSelect; break;
                default: break;
            }

            // The designer checks PDF by default and Load checks one of the two, so one branch
            // normally applies; if neither is checked, FileOutputType keeps its value.
            if (rbOutputPDF.Checked)
                configurationInformation.FileOutputType = Extensions.DestinationType.pdf;
            else if(rbOutputTIF.Checked)
                configurationInformation.FileOutputType = Extensions.DestinationType.tif;
            
            // After this, DealerPageBool is cleared on every OK click, and Load sets
            // tabDealerInfo.Visible from that flag.
            configurationInformation.MinimizeToTray = cbMinimizeTray.Checked;

            //dealer page
            configurationInformation.DealerPageBool = false;
        }

        /// <summary>
        /// Browse for SIMS folder
        /// </summary>
        /// <param name="sender">The object</param>
        /// <param name="e">The event</param>
        private void btnBrowseSimsFolder_Click(object sender, EventArgs e)
        {
            // Presetting SelectedPath opens the dialog at the current folder; if the dialog is
            // cancelled, the text stays as it was.
            folderBrowserDialog1.SelectedPath = tbSIMSFolder.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                tbSIMSFolder.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Form Loading event
        /// </summary>
        /// <param name="sender">The object</param>
        /// <param name="e">The event</param>
        private void frmSettings_Load(object sender, EventArgs e)
        {
            // Fills the dealer fields from configuration; btnSaveSettings_Click copies them back
            // in the same shape.
            tbDealerEmail.Text = configurationInformation.DealerEmail;
            tbDealerLogo.Text = configurationInformation.DealerLogo;
            tbDealerName.Text = configurationInformation.DealerName;
            tbDealerPhone.Text = configurationInformation.DealerPhone;
            tbDealerWebsite.Text = configurationInformation.DealerWebsite;
            // The dealer tab's visibility follows DealerPageBool, which btnSaveSettings_Click
            // clears.
            tabDealerInfo.Visible = configurationInformation.DealerPageBool;

            // The designer wires cbAllowScans_CheckedChanged to Click, so assigning Checked here
            // does not run it.
            cbAllowScans.Checked = configurationInformation.AllowScanning;
            cbReturnToMenu.Checked = configurationInformation.ReturnToMenu;

            // Several values are assigned only when non-empty, so the designer's blank text stays
            // otherwise.
            if (!string.IsNullOrEmpty(configurationInformation.SimsPath))
            tbSIMSFolder.Text = configurationInformation.SimsPath;

            cbButtonIcons.Checked = configurationInformation.ButtonIcons;
            // When no domain is stored, the machine's own domain from returnDomain is offered
            // instead.
            if (!string.IsNullOrEmpty(configurationInformation.InvuDomain))
            {
                tbInvuDomain.Text = configurationInformation.InvuDomain;
            }
            else
            {
                tbInvuDomain.Text = returnDomain();
            }
            // Stored credentials are decrypted for display, so the text boxes hold plain text,
            // which btnSaveSettings_Click encrypts again.
            if (!string.IsNullOrEmpty(configurationInformation.InvuUsername))
            tbInvuUsername.Text = EncDec.Decrypt(configurationInformation.InvuUsername, "ENCRYPTION_KEY_PLACEHOLDER");

            if (!string.IsNullOrEmpty(configurationInformation.InvuPassword))
            tbInvuPassword.Text = EncDec.Decrypt(configurationInformation.InvuPassword, "ENCRYPTION_KEY_PLACEHOLDER");

            // cbInvuEnabled_CheckedChanged is wired to Click, so assigning Checked on the next
            // line does not load the plugin; the panel's state is set here directly instead.
            panel1.Enabled = configurationInformation.InvuBool;
            cbInvuEnabled.Checked = configurationInformation.InvuBool;

            if (!string.IsNullOrEmpty(configurationInformation.HotFolderPath))
            tbHotFolder.Text = configurationInformation.HotFolderPath;

            if (!string.IsNullOrEmpty(configurationInformation.AuthenticationServiceUrl))
            tbAuthUrl.Text = configurationInformation.AuthenticationServiceUrl;

            cbMinimizeTray.Checked = configurationInformation.MinimizeToTray;
            cbHotFolderStart.Checked = configurationInformation.HotFolderStart;

            // The indexes follow the designer's item order: Yes is 0, No is 1 and User Select is
            // 2. Any other enum value leaves nothing selected.
            switch (configurationInformation.DeleteFile)
            {
                case Extensions.DeleteFile.Yes: ddlDeleteFile.SelectedIndex = 0; break;
                case Extensions.DeleteFile.No: ddlDeleteFile.SelectedIndex = 1; break;
                case Extensions.DeleteFile.UserSelect: ddlDeleteFile.SelectedIndex = 2; break;
                default: break;
            }

            
            cbDemoData.Checked = configurationInformation.DemoData;
            // Setting the index raises ddlInvuDestinationType_SelectedIndexChanged, but loaded is
            // still false, so that handler does nothing. The student list is therefore loaded
            // explicitly, matching currentStructureValue's starting value of 0. LoadTypeComboBox
            // also replaces the available items placed by the designer.
            ddlInvuDestinationType.SelectedIndex = 0;
            LoadTypeComboBox(0);

            //Invu Server is stored in plain text.
            if (!string.IsNullOrEmpty(configurationInformation.InvuServer))
                tbInvuServer.Text = configurationInformation.InvuServer;
                                      
            // The path is shown even if the file is gone; the image is loaded only when the file
            // exists, but the stored height and width are applied in both cases.
            if (!string.IsNullOrEmpty(configurationInformation.DemoSchoolLogo))
            {
                tbDemoLogo.Text = configurationInformation.DemoSchoolLogo;

                if (System.IO.File.Exists(configurationInformation.DemoSchoolLogo))
                    pictureBox1.Image = Image.FromFile(configurationInformation.DemoSchoolLogo);
                pictureBox1.Height = configurationInformation.DemoLogoHeight;
                pictureBox1.Width = configurationInformation.DemoLogoWidth;

               
            }
            
            if (!string.IsNullOrEmpty(configurationInformation.DemoSchoolName))
            {
                tbDemoName.Text = configurationInformation.DemoSchoolName;
            }
            if (!string.IsNullOrEmpty(configurationInformation.DemoSchoolText))
            {
                tbDemoText.Text = configurationInformation.DemoSchoolText;
            }
            

            // Set only after the destination type was preset above, so from now on a change of
            // type saves the current list and loads the next one.
            loaded = true;
            // Folders are listed only when the feature is on and a login already succeeded, which
            // only the API constructor attempts before Load. The stored root folder is then
            // selected by its id value.
            if (configurationInformation.InvuBool)
            {
                if (InvuLoggedIn)
                {
                    ListFolders();
                    if (!string.IsNullOrEmpty(configurationInformation.InvuRootFolder))
                        ddlRootFolder.SelectedValue = configurationInformation.InvuRootFolder;
                }
            }

            // Any value other than pdf checks the TIF button.
            if (configurationInformation.FileOutputType == Extensions.DestinationType.pdf)
                rbOutputPDF.Checked = true;
            else
                rbOutputTIF.Checked = true;

                //Load information type box.
                loadInfoType = true;

                // The two combo boxes are seeded with one row each, built from the stored id and
                // text, so the saved choice shows without contacting the service. Columns named
                // "0" and "1" are added without a type, so they hold strings; for example,
                // InformationType 12 becomes "12", and the OK handler parses it back to 12.
                DataTable infotypes = new DataTable();
                infotypes.Columns.Add("0");
                infotypes.Columns.Add("1");

                // Column 0 holds the id used as the value and column 1 the text shown, the same
                // positions ListInformationTypes reads.
                infotypes.Rows.Add(configurationInformation.InformationType, configurationInformation.InformationTypeText); 
            
                this.ddlInfoType.DataSource = infotypes;
                this.ddlInfoType.DisplayMember = infotypes.Columns[1].ColumnName;
                this.ddlInfoType.ValueMember = infotypes.Columns[0].ColumnName;


                DataTable infostand = new DataTable();
                infostand.Columns.Add("0");
                infostand.Columns.Add("1");

                infostand.Rows.Add(configurationInformation.StandardDocument, configurationInformation.StandardDocumentText);

                // This binding may raise ddlStandardDoc_SelectedIndexChanged, which does not check
                // loadInfoType; when InvuBool is on, it rewrites StandardDocumentText from this
                // row, which holds that same stored text.
                this.ddlStandardDoc.DataSource = infostand;
                this.ddlStandardDoc.DisplayMember = infostand.Columns[1].ColumnName;
                this.ddlStandardDoc.ValueMember = infostand.Columns[0].ColumnName;

                // Reset only after both boxes are bound, so the information-type handler cannot
                // start a template lookup during setup.
                loadInfoType = false;
            
        }
        /// <summary>
        /// Scan for scanners and stores selected scanner
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnSelectScanner_Click(object sender, EventArgs e)
        {
            
            // Scanner selection is left to the scanner object; this form keeps no result from it.
            scanner.SelectScanner();
        }

        /// <summary>
        /// Browse for hot folder
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnHotFolder_Click(object sender, EventArgs e)
        {
            // Same pattern as the other folder browser: start at the current path and change the
            // text only on OK.
            folderBrowserDialog1.SelectedPath = tbHotFolder.Text;
            if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            tbHotFolder.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Checks the authentication service url
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnCheckServiceURL_Click(object sender, EventArgs e)
        {
            // The check counts as passed when Initialize returns without throwing; any exception,
            // such as a bad URL or an unreachable host, is reported as a failed connection.
            try
            {
                // A fresh service object is pointed at the URL as typed, so the check uses
                // whatever is in tbAuthUrl now.
                AuthService.AuthService service = new AuthService.AuthService();
                //Change URL for user
                service.Url = tbAuthUrl.Text;
                service.Initialize();
                //Indicate that connection was made and confirm that it works
                MessageBox.Show("Connection Made", "Test Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("Connection Failed! " + ex.Message.ToString(), "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// item added doubleclick event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void lbItemsAvailable_DoubleClick(object sender, EventArgs e)
        {
            // With nothing selected, SelectedItem is null and ToString throws, which the empty
            // catch swallows. Items are not removed from the available list, so the same field can
            // be added more than once.
            try
            {
                lbItemsAdded.Items.Add(lbItemsAvailable.SelectedItem.ToString());
            }
            catch { }
        }

        /// <summary>
        /// Invu add button pressed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnInvuAdd_Click(object sender, EventArgs e)
        {
            // Same behaviour as the double-click handler: it adds a copy of the selected available
            // item, and does nothing when none is selected.
            try
            {
                lbItemsAdded.Items.Add(lbItemsAvailable.SelectedItem.ToString());
            }
            catch { }
        }

        /// <summary>
        /// On move up pressed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnInvuUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the list with the selected item swapped one place up. For [A,B,C] with
                // C at index 2: i=0 adds A; i=1 equals index-1, so it adds C then B and skips i=2,
                // giving [A,C,B], with index 1 selected. Index 0 changes nothing. With no
                // selection (-1), the list is rebuilt unchanged and setting index -2 throws, which
                // the catch swallows.
                int index = lbItemsAdded.SelectedIndex;
                if (index != 0)
                {
                    // The items are copied out first because Items.Clear below empties the
                    // collection being read.
                    List<string> items = new List<string>();
                    foreach (var item in lbItemsAdded.Items)
                    {
                        items.Add(item.ToString());
                    }

                    int count = lbItemsAdded.Items.Count;
                    lbItemsAdded.Items.Clear();

                    for (int i = 0; i < count; i++)
                    {
                        if (i == (index - 1))
                        {
                            lbItemsAdded.Items.Add(items[i + 1]);
                            lbItemsAdded.Items.Add(items[i]);
                            i++;
                        }
                        else
                        {
                            lbItemsAdded.Items.Add(items[i]);
                        }
                    }

                    lbItemsAdded.SelectedIndex = index - 1;
                }
            }
            catch { }
        }

        /// <summary>
        /// On move down pressed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnInvuDown_Click(object sender, EventArgs e)
        {
            try
            {
                // Swaps the selected item one place down. For [A,B,C] with A at index 0: i=0
                // equals index, so it adds B then A and skips i=1; i=2 adds C, giving [B,A,C],
                // with index 1 selected. The last item does not move. With no selection (-1) in a
                // non-empty list, the list is rebuilt unchanged and index 0 gets selected.
                int index = lbItemsAdded.SelectedIndex;

                if (index + 1 != lbItemsAdded.Items.Count)
                {
                    // Copied first for the same reason as in btnInvuUp_Click: Clear empties the
                    // source.
                    List<string> items = new List<string>();
                    foreach (var item in lbItemsAdded.Items)
                    {
                        items.Add(item.ToString());
                    }

                    int count = lbItemsAdded.Items.Count;
                    lbItemsAdded.Items.Clear();

                    for (int i = 0; i < count; i++)
                    {
                        if (i == (index))
                        {
                            lbItemsAdded.Items.Add(items[i + 1]);
                            lbItemsAdded.Items.Add(items[i]);
                            i++;
                        }
                        else
                        {
                            lbItemsAdded.Items.Add(items[i]);
                        }
                    }

                    lbItemsAdded.SelectedIndex = index + 1;
                }
            }
            catch { }
        }

        /// <summary>
        /// Populates the folder values
        /// </summary>
        private void ListFolders()
        {
            // Rows are cleared first, so a failed query below leaves the folder list empty rather
            // than stale. api needs an active session.
            dtFolders.Rows.Clear();
            DataTable data = api.ListAllEntities(EntityRoot.Documents);

            // Type is compared as text with the enum names: Entity rows are skipped, Folder rows
            // are added as id and title strings, and rows of any other type are dropped.
            foreach (DataRow row in data.Rows)
            {
                //Do not add staff & student for now.

                if (row["Type"].ToString() == EntityType.Entity.ToString())
                { }
                else if (row["Type"].ToString() == EntityType.Folder.ToString())
                {
                    dtFolders.Rows.Add(row["ID"].ToString(), row["Title"].ToString());
                }

            }
        }

        /// <summary>
        /// Invu remove button pressed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnInvuRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, RemoveAt(-1) throws, and the empty catch makes the click
                // do nothing.
                lbItemsAdded.Items.RemoveAt(lbItemsAdded.SelectedIndex);
            }
            catch { }
        }

        /// <summary>
        /// Inuvu enabled checkbox is clicked
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void cbInvuEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Wired to Click; by the time Click fires, the checkbox has already toggled, so
            // Checked reflects the new state.
            if (cbInvuEnabled.Checked)
            {
                panel1.Enabled = true;
                configurationInformation.InvuBool = true;
                try
                {
                    //Load dlls from folder!
                    pluginManagment.FindPlugins(Application.StartupPath+@"\Dlls\");
                    Types.AvailablePlugin apiplugin = pluginManagment.AvailablePlugins.Find("InvuInterfacePlugin");
                    api = apiplugin.Instance;
                    

                   
                }
                catch (Exception ex)
                {
                    Extensions.LogToFile("Exception Caught: " + ex.Message);
                    MessageBox.Show("The Invu plugin could not be loaded from the Dlls folder.", "Invu Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Unchecking here does not raise Click, so this handler is not entered again.
                    cbInvuEnabled.Checked = false;
                }
            }
            else
            {
                panel1.Enabled = false;
                configurationInformation.InvuBool = false;
                // Dropping api means later service calls need the checkbox to be turned on again
                // to reload the plugin.
                api = null;
            }
        }

        /// <summary>
        /// Get the folders of Invu
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnGetFolders_Click(object sender, EventArgs e)
        {
            // A login is tried only when none exists and all four fields are filled. The server is
            // set before invuLogin, so the session starts against tbInvuServer. The text-box
            // credentials are plain, hence encrypted false.
            try            
            {
                //If not logged in, log in now.
                if (!InvuLoggedIn)
                {
                    if (!string.IsNullOrEmpty(tbInvuDomain.Text) && !string.IsNullOrEmpty(tbInvuUsername.Text) && !string.IsNullOrEmpty(tbInvuPassword.Text) && !string.IsNullOrEmpty(tbInvuServer.Text))
                    {
                        //Update Server Address
                        api.SetBusinessServer(tbInvuServer.Text);

                        invuLogin(tbInvuDomain.Text, tbInvuUsername.Text, tbInvuPassword.Text, false);
                    }
                    else
                    {
                        MessageBox.Show("Please enter the domain, username and password for INVU", "Enter Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // Runs after a fresh login succeeded, or straight away if a session already
                // existed; a failed login shows its own message and lists nothing.
                if (InvuLoggedIn) ListFolders();

            }
            catch (Exception ex)
            {
                // Catches failures from SetBusinessServer and ListFolders; login errors are
                // already handled inside invuLogin.
                MessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Invu panel paint event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// On index changed of the structure
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void ddlInvuDestinationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored until Load finishes. The order matters: the list on screen is saved under
            // the previous type before LoadTypeComboBox clears it. For example, going from Student
            // (0) to Staff (1) stores the edits in StudentStructure, sets currentStructureValue to
            // 1, and shows StaffStructure.
            if (loaded)
            {
                //Save entries to configurationInformation
                SaveTypeComboBox(currentStructureValue);

                currentStructureValue = ddlInvuDestinationType.SelectedIndex;
                LoadTypeComboBox(currentStructureValue);
            }

        }

        /// <summary>
        /// Save the node structure
        /// </summary>
        /// <param name="index">The index</param>
        private void SaveTypeComboBox(int index)
        {
            // Indexes 0 to 3 follow the designer's order: Student, Staff, Contact, Agent. Any
            // other index, such as -1 with no selection, saves nothing. Each list is cleared
            // before refilling, so items removed on screen are also removed from configuration,
            // and the saved order is the on-screen order.
            switch (index)
            {
                case 0:
                    {
                        //Student Search!
                        configurationInformation.StudentStructure.Clear();

                        foreach (object item in lbItemsAdded.Items)
                        {
                            string searchvalue = (string)item;
                            configurationInformation.StudentStructure.Add(searchvalue);
                        }
                        break;
                    }
                case 1:
                    {
                        //Staff Search
                        configurationInformation.StaffStructure.Clear();

                        foreach (object item in lbItemsAdded.Items)
                        {
                            string searchvalue = (string)item;
                            configurationInformation.StaffStructure.Add(searchvalue);
                        }
                        break;
                    }
                case 2:
                    {
                        //Contact Search
                        configurationInformation.ContactStructure.Clear();

                        foreach (object item in lbItemsAdded.Items)
                        {
                            string searchvalue = (string)item;
                            configurationInformation.ContactStructure.Add(searchvalue);
                        }
                        break;
                    }
                case 3:
                    {
                        //Agent Search
                        configurationInformation.AgentStructure.Clear();

                        foreach (object item in lbItemsAdded.Items)
                        {
                            string searchvalue = (string)item;
                            configurationInformation.AgentStructure.Add(searchvalue);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Load the structure of the combobox
        /// </summary>
        /// <param name="index">The index</param>
        private void LoadTypeComboBox(int index)
        {
            // Both lists are cleared and rebuilt for the chosen type. Student offers 13 fields,
            // while Staff, Contact and Agent offer the same 6. The added list is restored from
            // configuration in its saved order, and the available list is not filtered against it.
            // An index outside 0 to 3 leaves both lists empty.
            lbItemsAdded.Items.Clear();
            lbItemsAvailable.Items.Clear();
            switch (index)
            {
                case 0:
                    {

                        //Build up available items
                        lbItemsAvailable.Items.Add("Forename");
                        lbItemsAvailable.Items.Add("Surname");
                        lbItemsAvailable.Items.Add("Surname Forename");
                        lbItemsAvailable.Items.Add("Forename Surname");
                        lbItemsAvailable.Items.Add("Registration Group");
                        lbItemsAvailable.Items.Add("Year Group");
                        lbItemsAvailable.Items.Add("House");
                        lbItemsAvailable.Items.Add("UPN");
                        lbItemsAvailable.Items.Add("Admission Number");
                        lbItemsAvailable.Items.Add("Destination");
                        lbItemsAvailable.Items.Add("Event Type");
                        lbItemsAvailable.Items.Add("Year Of Entry");
                        lbItemsAvailable.Items.Add("Document Status");
                        //Student Search!

                        foreach (string item in configurationInformation.StudentStructure)
                        {
                            lbItemsAdded.Items.Add(item);
                        }
                        break;
                    }
                case 1:
                    {

                        //Build up available items
                        lbItemsAvailable.Items.Add("Forename");
                        lbItemsAvailable.Items.Add("Surname");
                        lbItemsAvailable.Items.Add("Surname Forename");
                        lbItemsAvailable.Items.Add("Forename Surname");
                        lbItemsAvailable.Items.Add("Destination");
                        lbItemsAvailable.Items.Add("Document Status");

                        //Staff Search
                        foreach (string item in configurationInformation.StaffStructure)
                        {
                            lbItemsAdded.Items.Add(item);
                        }
                        break;
                    }
                case 2:
                    {
                        //Build up available items
                        lbItemsAvailable.Items.Add("Forename");
                        lbItemsAvailable.Items.Add("Surname");
                        lbItemsAvailable.Items.Add("Surname Forename");
                        lbItemsAvailable.Items.Add("Forename Surname");
                        lbItemsAvailable.Items.Add("Destination");
                        lbItemsAvailable.Items.Add("Document Status");

                        //Contact Search
                        foreach (string item in configurationInformation.ContactStructure)
                        {
                            lbItemsAdded.Items.Add(item);
                        }
                        break;
                    }
                case 3:
                    {
                        
                        //Build up available items
                        lbItemsAvailable.Items.Add("Forename");
                        lbItemsAvailable.Items.Add("Surname");
                        lbItemsAvailable.Items.Add("Surname Forename");
                        lbItemsAvailable.Items.Add("Forename Surname");
                        lbItemsAvailable.Items.Add("Destination");
                        lbItemsAvailable.Items.Add("Document Status");
                        
                        //Agent Search
                        foreach (string item in configurationInformation.AgentStructure)
                        {
                            lbItemsAdded.Items.Add(item);
                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// On form closing, validate all information is entered and correct
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void frmSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Perform Validation
            if(this.DialogResult == DialogResult.OK)
            {
                // When closing with OK while no tbSIMSFolder path is set and demo data is off, the
                // close is cancelled and DialogResult is reset to None so the dialog stays open.
                // btnSaveSettings_Click has already copied the values by then.
                if (tbSIMSFolder.Text.Length == 0 && !cbDemoData.Checked)
                {
                    e.Cancel = true;
                    this.DialogResult = DialogResult.None;
                    MessageBox.Show("Please insert a path to SIMS .Net or use Demo Data.", "Data Insufficient", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Enables or disables selecting a scanner
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void cbAllowScans_CheckedChanged(object sender, EventArgs e)
        {
            // Reads the new state from the sender, which is cbAllowScans, so the scanner button
            // follows the user's click.
            btnSelectScanner.Enabled = ((CheckBox)sender).Checked;
        }

        /// <summary>
        /// Cancel button click
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnCancelSettings_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Browse the logo folder
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnBrowseLogo_Click(object sender, EventArgs e)
        {
            // Opens in the user's Pictures folder; the chosen path is put into tbDemoLogo before
            // the image is checked, so it stays there even if loading fails.
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tbDemoLogo.Text = openFileDialog1.FileName;

                try
                {
                    // The file is opened once just to read its size, then disposed. ImageResize's
                    // result is read as [0] height and [1] width, because Size takes width first:
                    // a result of {100, 80} gives a box 80 wide and 100 high. The designer's 100
                    // by 100 MaximumSize caps the box.
                    Image image = Image.FromFile(tbDemoLogo.Text);

                    int height = image.Size.Height;

                    int width = image.Size.Width;
                    image.Dispose();

                    int[] dimensions = Extensions.ImageResize(height,width);
                    pictureBox1.Size = new Size(dimensions[1],dimensions[0]);
                    pictureBox1.Image = Image.FromFile(tbDemoLogo.Text);

                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not load image. " + ex.Message, "Failed to load Image", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

        /// <summary>
        /// index changed event for infotype
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void ddlInfoType_SelectedValueChanged(object sender, EventArgs e)
        {
            // Acts only when the feature is on and the change was not made by ListInformationTypes
            // or Load. The display text comes from column 1 of the bound row, and the id parsed
            // from SelectedValue picks which templates ddlStandardDoc shows.
            if (configurationInformation.InvuBool)
            {
                if (!loadInfoType)
                    if (ddlInfoType.SelectedValue != null)
                    {
                        //Set information type in object
                        configurationInformation.InformationTypeText = ((DataRowView)ddlInfoType.SelectedItem).Row[1].ToString();
                        //Change document list based on info selction
                        ListStandardDocumentsForInformationType(int.Parse(ddlInfoType.SelectedValue.ToString()));
                        ddlStandardDoc.Enabled = true;
                    }
            }
        }

        /// <summary>
        /// Search templates based on document id
        /// </summary>
        /// <param name="infoTypeID">Document id</param>
        private void ListStandardDocumentsForInformationType(int infoTypeID)
        {
            // Rebinds ddlStandardDoc to the templates for one information type, with column 0 as
            // the id and column 1 as the text, the same positions the OK handler and the selection
            // handler read.
            DataTable infotypes = api.ListTemplatesForInformationType(infoTypeID);

            this.ddlStandardDoc.DataSource = infotypes;
            this.ddlStandardDoc.DisplayMember = infotypes.Columns[1].ColumnName;
            this.ddlStandardDoc.ValueMember = infotypes.Columns[0].ColumnName;
        }

        /// <summary>
        /// index changed event for documents
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void ddlStandardDoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the chosen document's text straight into configuration; its id is stored only
            // when OK parses SelectedValue. The DataRowView cast holds because every source bound
            // to this box is a DataTable.
            if (configurationInformation.InvuBool && ddlStandardDoc.SelectedItem != null)
            {
                //Set standard document in object
                configurationInformation.StandardDocumentText = ((DataRowView)ddlStandardDoc.SelectedItem).Row[1].ToString();
                ddlStandardDoc.SelectedValue.ToString();
            }
        }
        
        /// <summary>
        /// Get information types
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnGetInfoTypes_Click(object sender, EventArgs e)
        {
            // Unlike btnGetFolders_Click, no login is tried here, so a session must already exist
            // from the API constructor or from Get Folders.
            ListInformationTypes();
            ddlInfoType.Enabled = true;
        }

        /// <summary>
        /// Load dealer logo browse
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event</param>
        private void btnDealerInfoBrowse_Click(object sender, EventArgs e)
        {
            // Same flow as btnBrowseLogo_Click, except the scaled size is kept in dealerimageSize
            // so btnSaveSettings_Click can store it.
            openFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tbDealerLogo.Text = openFileDialog1.FileName;

                try
                {
                    // Opened only to read its size and then disposed; the copy shown in
                    // pictureBox2 is loaded again after resizing, with height at index 0 and width
                    // at index 1 as for the demo logo.
                    Image image = Image.FromFile(tbDealerLogo.Text);

                    int height = image.Size.Height;

                    int width = image.Size.Width;
                    image.Dispose();

                    dealerimageSize = Extensions.ImageResize(height, width);
                    pictureBox2.Size = new Size(dealerimageSize[1], dealerimageSize[0]);
                    pictureBox2.Image = Image.FromFile(tbDealerLogo.Text);

                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Could not load image. " + ex.Message, "Failed to load Image", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }

    }
}
