namespace ManagedScanDesktop
{
    partial class frmSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSettings));
            this.tabSettingsContainer = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblHotFolder = new System.Windows.Forms.Label();
            this.lblSIMSFolder = new System.Windows.Forms.Label();
            this.tbAuthUrl = new System.Windows.Forms.TextBox();
            this.ddlDeleteFile = new System.Windows.Forms.ComboBox();
            this.tbHotFolder = new System.Windows.Forms.TextBox();
            this.tbSIMSFolder = new System.Windows.Forms.TextBox();
            this.rbOutputTIF = new System.Windows.Forms.RadioButton();
            this.rbOutputPDF = new System.Windows.Forms.RadioButton();
            this.cbMinimizeTray = new System.Windows.Forms.CheckBox();
            this.cbReturnToMenu = new System.Windows.Forms.CheckBox();
            this.cbAllowScans = new System.Windows.Forms.CheckBox();
            this.cbHotFolderStart = new System.Windows.Forms.CheckBox();
            this.cbButtonIcons = new System.Windows.Forms.CheckBox();
            this.btnCheckServiceURL = new System.Windows.Forms.Button();
            this.btnBrowseHotFolder = new System.Windows.Forms.Button();
            this.btnSelectScanner = new System.Windows.Forms.Button();
            this.btnBrowseSimsFolder = new System.Windows.Forms.Button();
            this.tabDemoData = new System.Windows.Forms.TabPage();
            this.btnBrowseLogo = new System.Windows.Forms.Button();
            this.tbDemoLogo = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblDemoLogo = new System.Windows.Forms.Label();
            this.tbDemoText = new System.Windows.Forms.TextBox();
            this.lblDemoSchool = new System.Windows.Forms.Label();
            this.tbDemoName = new System.Windows.Forms.TextBox();
            this.lblDemoName = new System.Windows.Forms.Label();
            this.cbDemoData = new System.Windows.Forms.CheckBox();
            this.tabInvu = new System.Windows.Forms.TabPage();
            this.cbInvuEnabled = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblStandardDoc = new System.Windows.Forms.Label();
            this.lblInfoType = new System.Windows.Forms.Label();
            this.lblInvuRoot = new System.Windows.Forms.Label();
            this.lblInvuPassword = new System.Windows.Forms.Label();
            this.lblInvuUser = new System.Windows.Forms.Label();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblInvuServer = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnInvuDown = new System.Windows.Forms.Button();
            this.btnInvuUp = new System.Windows.Forms.Button();
            this.btnInvuRemove = new System.Windows.Forms.Button();
            this.btnInvuAdd = new System.Windows.Forms.Button();
            this.lbItemsAvailable = new System.Windows.Forms.ListBox();
            this.lbItemsAdded = new System.Windows.Forms.ListBox();
            this.ddlInvuDestinationType = new System.Windows.Forms.ComboBox();
            this.btnGetInfoTypes = new System.Windows.Forms.Button();
            this.btnGetFolders = new System.Windows.Forms.Button();
            this.ddlStandardDoc = new System.Windows.Forms.ComboBox();
            this.ddlInfoType = new System.Windows.Forms.ComboBox();
            this.ddlRootFolder = new System.Windows.Forms.ComboBox();
            this.tbInvuPassword = new System.Windows.Forms.TextBox();
            this.tbInvuUsername = new System.Windows.Forms.TextBox();
            this.tbInvuDomain = new System.Windows.Forms.TextBox();
            this.tbInvuServer = new System.Windows.Forms.TextBox();
            this.tabDealerInfo = new System.Windows.Forms.TabPage();
            this.btnDealerInfoBrowse = new System.Windows.Forms.Button();
            this.lblDealerLogo = new System.Windows.Forms.Label();
            this.lblDealerWebsite = new System.Windows.Forms.Label();
            this.lblDealerEmail = new System.Windows.Forms.Label();
            this.lblDealerTelephone = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tbDealerLogo = new System.Windows.Forms.TextBox();
            this.tbDealerEmail = new System.Windows.Forms.TextBox();
            this.tbDealerWebsite = new System.Windows.Forms.TextBox();
            this.tbDealerPhone = new System.Windows.Forms.TextBox();
            this.tbDealerName = new System.Windows.Forms.TextBox();
            this.lblDealerName = new System.Windows.Forms.Label();
            this.btnCancelSettings = new System.Windows.Forms.Button();
            this.btnSaveSettings = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabSettingsContainer.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabDemoData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabInvu.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabDealerInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // tabSettingsContainer
            // 
            this.tabSettingsContainer.Controls.Add(this.tabGeneral);
            this.tabSettingsContainer.Controls.Add(this.tabDemoData);
            this.tabSettingsContainer.Controls.Add(this.tabInvu);
            this.tabSettingsContainer.Controls.Add(this.tabDealerInfo);
            this.tabSettingsContainer.ItemSize = new System.Drawing.Size(49, 20);
            this.tabSettingsContainer.Location = new System.Drawing.Point(13, 13);
            this.tabSettingsContainer.Name = "tabSettingsContainer";
            this.tabSettingsContainer.SelectedIndex = 0;
            this.tabSettingsContainer.Size = new System.Drawing.Size(399, 503);
            this.tabSettingsContainer.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.label4);
            this.tabGeneral.Controls.Add(this.label3);
            this.tabGeneral.Controls.Add(this.label2);
            this.tabGeneral.Controls.Add(this.lblHotFolder);
            this.tabGeneral.Controls.Add(this.lblSIMSFolder);
            this.tabGeneral.Controls.Add(this.tbAuthUrl);
            this.tabGeneral.Controls.Add(this.ddlDeleteFile);
            this.tabGeneral.Controls.Add(this.tbHotFolder);
            this.tabGeneral.Controls.Add(this.tbSIMSFolder);
            this.tabGeneral.Controls.Add(this.rbOutputTIF);
            this.tabGeneral.Controls.Add(this.rbOutputPDF);
            this.tabGeneral.Controls.Add(this.cbMinimizeTray);
            this.tabGeneral.Controls.Add(this.cbReturnToMenu);
            this.tabGeneral.Controls.Add(this.cbAllowScans);
            this.tabGeneral.Controls.Add(this.cbHotFolderStart);
            this.tabGeneral.Controls.Add(this.cbButtonIcons);
            this.tabGeneral.Controls.Add(this.btnCheckServiceURL);
            this.tabGeneral.Controls.Add(this.btnBrowseHotFolder);
            this.tabGeneral.Controls.Add(this.btnSelectScanner);
            this.tabGeneral.Controls.Add(this.btnBrowseSimsFolder);
            this.tabGeneral.Location = new System.Drawing.Point(4, 24);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(391, 475);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 419);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(139, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Authentication Service URL";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "Output file type:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Delete file after transfer";
            // 
            // lblHotFolder
            // 
            this.lblHotFolder.AutoSize = true;
            this.lblHotFolder.Location = new System.Drawing.Point(14, 52);
            this.lblHotFolder.Name = "lblHotFolder";
            this.lblHotFolder.Size = new System.Drawing.Size(102, 13);
            this.lblHotFolder.TabIndex = 16;
            this.lblHotFolder.Text = "Select the hot folder";
            // 
            // lblSIMSFolder
            // 
            this.lblSIMSFolder.AutoSize = true;
            this.lblSIMSFolder.Location = new System.Drawing.Point(14, 10);
            this.lblSIMSFolder.Name = "lblSIMSFolder";
            this.lblSIMSFolder.Size = new System.Drawing.Size(121, 13);
            this.lblSIMSFolder.TabIndex = 15;
            this.lblSIMSFolder.Text = "Select SIMS .Net Folder";
            // 
            // tbAuthUrl
            // 
            this.tbAuthUrl.Location = new System.Drawing.Point(11, 435);
            this.tbAuthUrl.Name = "tbAuthUrl";
            this.tbAuthUrl.Size = new System.Drawing.Size(245, 20);
            this.tbAuthUrl.TabIndex = 14;
            // 
            // ddlDeleteFile
            // 
            this.ddlDeleteFile.FormattingEnabled = true;
            this.ddlDeleteFile.Items.AddRange(new object[] {
            "Yes",
            "No",
            "User Select"});
            this.ddlDeleteFile.Location = new System.Drawing.Point(11, 147);
            this.ddlDeleteFile.Name = "ddlDeleteFile";
            this.ddlDeleteFile.Size = new System.Drawing.Size(245, 21);
            this.ddlDeleteFile.TabIndex = 13;
            // 
            // tbHotFolder
            // 
            this.tbHotFolder.BackColor = System.Drawing.SystemColors.Window;
            this.tbHotFolder.Location = new System.Drawing.Point(11, 68);
            this.tbHotFolder.Name = "tbHotFolder";
            this.tbHotFolder.ReadOnly = true;
            this.tbHotFolder.Size = new System.Drawing.Size(245, 20);
            this.tbHotFolder.TabIndex = 12;
            // 
            // tbSIMSFolder
            // 
            this.tbSIMSFolder.BackColor = System.Drawing.SystemColors.Window;
            this.tbSIMSFolder.Location = new System.Drawing.Point(11, 26);
            this.tbSIMSFolder.Name = "tbSIMSFolder";
            this.tbSIMSFolder.ReadOnly = true;
            this.tbSIMSFolder.Size = new System.Drawing.Size(245, 20);
            this.tbSIMSFolder.TabIndex = 11;
            // 
            // rbOutputTIF
            // 
            this.rbOutputTIF.AutoSize = true;
            this.rbOutputTIF.Location = new System.Drawing.Point(84, 193);
            this.rbOutputTIF.Name = "rbOutputTIF";
            this.rbOutputTIF.Size = new System.Drawing.Size(41, 17);
            this.rbOutputTIF.TabIndex = 8;
            this.rbOutputTIF.Text = "TIF";
            this.rbOutputTIF.UseVisualStyleBackColor = true;
            // 
            // rbOutputPDF
            // 
            this.rbOutputPDF.AutoSize = true;
            this.rbOutputPDF.Checked = true;
            this.rbOutputPDF.Location = new System.Drawing.Point(32, 193);
            this.rbOutputPDF.Name = "rbOutputPDF";
            this.rbOutputPDF.Size = new System.Drawing.Size(46, 17);
            this.rbOutputPDF.TabIndex = 7;
            this.rbOutputPDF.TabStop = true;
            this.rbOutputPDF.Text = "PDF";
            this.rbOutputPDF.UseVisualStyleBackColor = true;
            // 
            // cbMinimizeTray
            // 
            this.cbMinimizeTray.AutoSize = true;
            this.cbMinimizeTray.Location = new System.Drawing.Point(11, 285);
            this.cbMinimizeTray.Name = "cbMinimizeTray";
            this.cbMinimizeTray.Size = new System.Drawing.Size(139, 17);
            this.cbMinimizeTray.TabIndex = 8;
            this.cbMinimizeTray.Text = "Minimize to System Tray";
            this.cbMinimizeTray.UseVisualStyleBackColor = true;
            // 
            // cbReturnToMenu
            // 
            this.cbReturnToMenu.AutoSize = true;
            this.cbReturnToMenu.Location = new System.Drawing.Point(11, 308);
            this.cbReturnToMenu.Name = "cbReturnToMenu";
            this.cbReturnToMenu.Size = new System.Drawing.Size(205, 17);
            this.cbReturnToMenu.TabIndex = 7;
            this.cbReturnToMenu.Text = "Return to menu once task is complete";
            this.cbReturnToMenu.UseVisualStyleBackColor = true;
            // 
            // cbAllowScans
            // 
            this.cbAllowScans.AutoSize = true;
            this.cbAllowScans.Checked = true;
            this.cbAllowScans.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllowScans.Location = new System.Drawing.Point(11, 331);
            this.cbAllowScans.Name = "cbAllowScans";
            this.cbAllowScans.Size = new System.Drawing.Size(99, 17);
            this.cbAllowScans.TabIndex = 6;
            this.cbAllowScans.Text = "Allow Scanning";
            this.cbAllowScans.UseVisualStyleBackColor = true;
            this.cbAllowScans.Click += new System.EventHandler(this.cbAllowScans_CheckedChanged);
            // 
            // cbHotFolderStart
            // 
            this.cbHotFolderStart.AutoSize = true;
            this.cbHotFolderStart.Location = new System.Drawing.Point(11, 112);
            this.cbHotFolderStart.Name = "cbHotFolderStart";
            this.cbHotFolderStart.Size = new System.Drawing.Size(174, 17);
            this.cbHotFolderStart.TabIndex = 5;
            this.cbHotFolderStart.Text = "Scan hot folder at program start";
            this.cbHotFolderStart.UseVisualStyleBackColor = true;
            // 
            // cbButtonIcons
            // 
            this.cbButtonIcons.AutoSize = true;
            this.cbButtonIcons.Checked = true;
            this.cbButtonIcons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbButtonIcons.Location = new System.Drawing.Point(11, 262);
            this.cbButtonIcons.Name = "cbButtonIcons";
            this.cbButtonIcons.Size = new System.Drawing.Size(120, 17);
            this.cbButtonIcons.TabIndex = 4;
            this.cbButtonIcons.Text = "Enable button icons";
            this.cbButtonIcons.UseVisualStyleBackColor = true;
            // 
            // btnCheckServiceURL
            // 
            this.btnCheckServiceURL.Location = new System.Drawing.Point(271, 432);
            this.btnCheckServiceURL.Name = "btnCheckServiceURL";
            this.btnCheckServiceURL.Size = new System.Drawing.Size(90, 25);
            this.btnCheckServiceURL.TabIndex = 3;
            this.btnCheckServiceURL.Text = "Check";
            this.btnCheckServiceURL.UseVisualStyleBackColor = true;
            this.btnCheckServiceURL.Click += new System.EventHandler(this.btnCheckServiceURL_Click);
            // 
            // btnBrowseHotFolder
            // 
            this.btnBrowseHotFolder.Location = new System.Drawing.Point(271, 65);
            this.btnBrowseHotFolder.Name = "btnBrowseHotFolder";
            this.btnBrowseHotFolder.Size = new System.Drawing.Size(90, 25);
            this.btnBrowseHotFolder.TabIndex = 2;
            this.btnBrowseHotFolder.Text = "Browse";
            this.btnBrowseHotFolder.UseVisualStyleBackColor = true;
            this.btnBrowseHotFolder.Click += new System.EventHandler(this.btnHotFolder_Click);
            // 
            // btnSelectScanner
            // 
            this.btnSelectScanner.Location = new System.Drawing.Point(26, 358);
            this.btnSelectScanner.Name = "btnSelectScanner";
            this.btnSelectScanner.Size = new System.Drawing.Size(90, 25);
            this.btnSelectScanner.TabIndex = 1;
            this.btnSelectScanner.Text = "SelectScanner";
            this.btnSelectScanner.UseVisualStyleBackColor = true;
            this.btnSelectScanner.Click += new System.EventHandler(this.btnSelectScanner_Click);
            // 
            // btnBrowseSimsFolder
            // 
            this.btnBrowseSimsFolder.Location = new System.Drawing.Point(271, 23);
            this.btnBrowseSimsFolder.Name = "btnBrowseSimsFolder";
            this.btnBrowseSimsFolder.Size = new System.Drawing.Size(90, 25);
            this.btnBrowseSimsFolder.TabIndex = 0;
            this.btnBrowseSimsFolder.Text = "Browse";
            this.btnBrowseSimsFolder.UseVisualStyleBackColor = true;
            this.btnBrowseSimsFolder.Click += new System.EventHandler(this.btnBrowseSimsFolder_Click);
            // 
            // tabDemoData
            // 
            this.tabDemoData.Controls.Add(this.btnBrowseLogo);
            this.tabDemoData.Controls.Add(this.tbDemoLogo);
            this.tabDemoData.Controls.Add(this.pictureBox1);
            this.tabDemoData.Controls.Add(this.lblDemoLogo);
            this.tabDemoData.Controls.Add(this.tbDemoText);
            this.tabDemoData.Controls.Add(this.lblDemoSchool);
            this.tabDemoData.Controls.Add(this.tbDemoName);
            this.tabDemoData.Controls.Add(this.lblDemoName);
            this.tabDemoData.Controls.Add(this.cbDemoData);
            this.tabDemoData.Location = new System.Drawing.Point(4, 24);
            this.tabDemoData.Name = "tabDemoData";
            this.tabDemoData.Padding = new System.Windows.Forms.Padding(3);
            this.tabDemoData.Size = new System.Drawing.Size(391, 475);
            this.tabDemoData.TabIndex = 1;
            this.tabDemoData.Text = "Demo Data";
            this.tabDemoData.UseVisualStyleBackColor = true;
            // 
            // btnBrowseLogo
            // 
            this.btnBrowseLogo.Location = new System.Drawing.Point(288, 308);
            this.btnBrowseLogo.Name = "btnBrowseLogo";
            this.btnBrowseLogo.Size = new System.Drawing.Size(75, 23);
            this.btnBrowseLogo.TabIndex = 8;
            this.btnBrowseLogo.Text = "Browse";
            this.btnBrowseLogo.UseVisualStyleBackColor = true;
            this.btnBrowseLogo.Click += new System.EventHandler(this.btnBrowseLogo_Click);
            // 
            // tbDemoLogo
            // 
            this.tbDemoLogo.Location = new System.Drawing.Point(28, 311);
            this.tbDemoLogo.Name = "tbDemoLogo";
            this.tbDemoLogo.Size = new System.Drawing.Size(245, 20);
            this.tbDemoLogo.TabIndex = 7;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox1.Location = new System.Drawing.Point(28, 203);
            this.pictureBox1.MaximumSize = new System.Drawing.Size(100, 100);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(82, 98);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // lblDemoLogo
            // 
            this.lblDemoLogo.AutoSize = true;
            this.lblDemoLogo.Location = new System.Drawing.Point(25, 187);
            this.lblDemoLogo.Name = "lblDemoLogo";
            this.lblDemoLogo.Size = new System.Drawing.Size(98, 13);
            this.lblDemoLogo.TabIndex = 5;
            this.lblDemoLogo.Text = "Demo School Logo";
            // 
            // tbDemoText
            // 
            this.tbDemoText.Location = new System.Drawing.Point(28, 122);
            this.tbDemoText.Name = "tbDemoText";
            this.tbDemoText.Size = new System.Drawing.Size(245, 20);
            this.tbDemoText.TabIndex = 4;
            // 
            // lblDemoSchool
            // 
            this.lblDemoSchool.AutoSize = true;
            this.lblDemoSchool.Location = new System.Drawing.Point(25, 106);
            this.lblDemoSchool.Name = "lblDemoSchool";
            this.lblDemoSchool.Size = new System.Drawing.Size(95, 13);
            this.lblDemoSchool.TabIndex = 3;
            this.lblDemoSchool.Text = "Demo School Text";
            // 
            // tbDemoName
            // 
            this.tbDemoName.Location = new System.Drawing.Point(28, 77);
            this.tbDemoName.Name = "tbDemoName";
            this.tbDemoName.Size = new System.Drawing.Size(245, 20);
            this.tbDemoName.TabIndex = 2;
            // 
            // lblDemoName
            // 
            this.lblDemoName.AutoSize = true;
            this.lblDemoName.Location = new System.Drawing.Point(25, 61);
            this.lblDemoName.Name = "lblDemoName";
            this.lblDemoName.Size = new System.Drawing.Size(102, 13);
            this.lblDemoName.TabIndex = 1;
            this.lblDemoName.Text = "Demo School Name";
            // 
            // cbDemoData
            // 
            this.cbDemoData.AutoSize = true;
            this.cbDemoData.Location = new System.Drawing.Point(28, 25);
            this.cbDemoData.Name = "cbDemoData";
            this.cbDemoData.Size = new System.Drawing.Size(148, 17);
            this.cbDemoData.TabIndex = 0;
            this.cbDemoData.Text = "Enable SIMS Demo mode";
            this.cbDemoData.UseVisualStyleBackColor = true;
            // 
            // tabInvu
            // 
            this.tabInvu.Controls.Add(this.cbInvuEnabled);
            this.tabInvu.Controls.Add(this.panel1);
            this.tabInvu.Location = new System.Drawing.Point(4, 24);
            this.tabInvu.Name = "tabInvu";
            this.tabInvu.Padding = new System.Windows.Forms.Padding(3);
            this.tabInvu.Size = new System.Drawing.Size(391, 475);
            this.tabInvu.TabIndex = 2;
            this.tabInvu.Text = "Invu Settings";
            this.tabInvu.UseVisualStyleBackColor = true;
            // 
            // cbInvuEnabled
            // 
            this.cbInvuEnabled.AutoSize = true;
            this.cbInvuEnabled.Location = new System.Drawing.Point(15, 15);
            this.cbInvuEnabled.Name = "cbInvuEnabled";
            this.cbInvuEnabled.Size = new System.Drawing.Size(89, 17);
            this.cbInvuEnabled.TabIndex = 1;
            this.cbInvuEnabled.Text = "Invu Enabled";
            this.cbInvuEnabled.UseVisualStyleBackColor = true;
            this.cbInvuEnabled.Click += new System.EventHandler(this.cbInvuEnabled_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblStandardDoc);
            this.panel1.Controls.Add(this.lblInfoType);
            this.panel1.Controls.Add(this.lblInvuRoot);
            this.panel1.Controls.Add(this.lblInvuPassword);
            this.panel1.Controls.Add(this.lblInvuUser);
            this.panel1.Controls.Add(this.lblDomain);
            this.panel1.Controls.Add(this.lblInvuServer);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnInvuDown);
            this.panel1.Controls.Add(this.btnInvuUp);
            this.panel1.Controls.Add(this.btnInvuRemove);
            this.panel1.Controls.Add(this.btnInvuAdd);
            this.panel1.Controls.Add(this.lbItemsAvailable);
            this.panel1.Controls.Add(this.lbItemsAdded);
            this.panel1.Controls.Add(this.ddlInvuDestinationType);
            this.panel1.Controls.Add(this.btnGetInfoTypes);
            this.panel1.Controls.Add(this.btnGetFolders);
            this.panel1.Controls.Add(this.ddlStandardDoc);
            this.panel1.Controls.Add(this.ddlInfoType);
            this.panel1.Controls.Add(this.ddlRootFolder);
            this.panel1.Controls.Add(this.tbInvuPassword);
            this.panel1.Controls.Add(this.tbInvuUsername);
            this.panel1.Controls.Add(this.tbInvuDomain);
            this.panel1.Controls.Add(this.tbInvuServer);
            this.panel1.Location = new System.Drawing.Point(6, 38);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(380, 424);
            this.panel1.TabIndex = 0;
            // 
            // lblStandardDoc
            // 
            this.lblStandardDoc.AutoSize = true;
            this.lblStandardDoc.Location = new System.Drawing.Point(9, 172);
            this.lblStandardDoc.Name = "lblStandardDoc";
            this.lblStandardDoc.Size = new System.Drawing.Size(105, 13);
            this.lblStandardDoc.TabIndex = 23;
            this.lblStandardDoc.Text = "Standard Document:";
            // 
            // lblInfoType
            // 
            this.lblInfoType.AutoSize = true;
            this.lblInfoType.Location = new System.Drawing.Point(9, 145);
            this.lblInfoType.Name = "lblInfoType";
            this.lblInfoType.Size = new System.Drawing.Size(89, 13);
            this.lblInfoType.TabIndex = 22;
            this.lblInfoType.Text = "Information Type:";
            // 
            // lblInvuRoot
            // 
            this.lblInvuRoot.AutoSize = true;
            this.lblInvuRoot.Location = new System.Drawing.Point(9, 117);
            this.lblInvuRoot.Name = "lblInvuRoot";
            this.lblInvuRoot.Size = new System.Drawing.Size(65, 13);
            this.lblInvuRoot.TabIndex = 21;
            this.lblInvuRoot.Text = "Root Folder:";
            // 
            // lblInvuPassword
            // 
            this.lblInvuPassword.AutoSize = true;
            this.lblInvuPassword.Location = new System.Drawing.Point(9, 89);
            this.lblInvuPassword.Name = "lblInvuPassword";
            this.lblInvuPassword.Size = new System.Drawing.Size(80, 13);
            this.lblInvuPassword.TabIndex = 20;
            this.lblInvuPassword.Text = "Invu Password:";
            // 
            // lblInvuUser
            // 
            this.lblInvuUser.AutoSize = true;
            this.lblInvuUser.Location = new System.Drawing.Point(9, 62);
            this.lblInvuUser.Name = "lblInvuUser";
            this.lblInvuUser.Size = new System.Drawing.Size(82, 13);
            this.lblInvuUser.TabIndex = 19;
            this.lblInvuUser.Text = "Invu Username:";
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(9, 35);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(46, 13);
            this.lblDomain.TabIndex = 18;
            this.lblDomain.Text = "Domain:";
            // 
            // lblInvuServer
            // 
            this.lblInvuServer.AutoSize = true;
            this.lblInvuServer.Location = new System.Drawing.Point(9, 9);
            this.lblInvuServer.Name = "lblInvuServer";
            this.lblInvuServer.Size = new System.Drawing.Size(65, 13);
            this.lblInvuServer.TabIndex = 17;
            this.lblInvuServer.Text = "Invu Server:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 230);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Destination Type:";
            // 
            // btnInvuDown
            // 
            this.btnInvuDown.Location = new System.Drawing.Point(148, 333);
            this.btnInvuDown.Name = "btnInvuDown";
            this.btnInvuDown.Size = new System.Drawing.Size(90, 25);
            this.btnInvuDown.TabIndex = 15;
            this.btnInvuDown.Text = "Move Down";
            this.btnInvuDown.UseVisualStyleBackColor = true;
            this.btnInvuDown.Click += new System.EventHandler(this.btnInvuDown_Click);
            // 
            // btnInvuUp
            // 
            this.btnInvuUp.Location = new System.Drawing.Point(148, 306);
            this.btnInvuUp.Name = "btnInvuUp";
            this.btnInvuUp.Size = new System.Drawing.Size(90, 25);
            this.btnInvuUp.TabIndex = 14;
            this.btnInvuUp.Text = "MoveUp";
            this.btnInvuUp.UseVisualStyleBackColor = true;
            this.btnInvuUp.Click += new System.EventHandler(this.btnInvuUp_Click);
            // 
            // btnInvuRemove
            // 
            this.btnInvuRemove.Location = new System.Drawing.Point(148, 395);
            this.btnInvuRemove.Name = "btnInvuRemove";
            this.btnInvuRemove.Size = new System.Drawing.Size(90, 25);
            this.btnInvuRemove.TabIndex = 13;
            this.btnInvuRemove.Text = "Remove";
            this.btnInvuRemove.UseVisualStyleBackColor = true;
            this.btnInvuRemove.Click += new System.EventHandler(this.btnInvuRemove_Click);
            // 
            // btnInvuAdd
            // 
            this.btnInvuAdd.Location = new System.Drawing.Point(148, 247);
            this.btnInvuAdd.Name = "btnInvuAdd";
            this.btnInvuAdd.Size = new System.Drawing.Size(90, 25);
            this.btnInvuAdd.TabIndex = 12;
            this.btnInvuAdd.Text = "Add";
            this.btnInvuAdd.UseVisualStyleBackColor = true;
            this.btnInvuAdd.Click += new System.EventHandler(this.btnInvuAdd_Click);
            // 
            // lbItemsAvailable
            // 
            this.lbItemsAvailable.FormattingEnabled = true;
            this.lbItemsAvailable.Items.AddRange(new object[] {
            "Forename",
            "Surname",
            "Registration Group",
            "Year Group",
            "House",
            "UPN",
            "Admission Number"});
            this.lbItemsAvailable.Location = new System.Drawing.Point(240, 247);
            this.lbItemsAvailable.Name = "lbItemsAvailable";
            this.lbItemsAvailable.Size = new System.Drawing.Size(137, 173);
            this.lbItemsAvailable.TabIndex = 11;
            // 
            // lbItemsAdded
            // 
            this.lbItemsAdded.FormattingEnabled = true;
            this.lbItemsAdded.Location = new System.Drawing.Point(9, 247);
            this.lbItemsAdded.Name = "lbItemsAdded";
            this.lbItemsAdded.Size = new System.Drawing.Size(137, 173);
            this.lbItemsAdded.TabIndex = 10;
            // 
            // ddlInvuDestinationType
            // 
            this.ddlInvuDestinationType.FormattingEnabled = true;
            this.ddlInvuDestinationType.Items.AddRange(new object[] {
            "Student",
            "Staff",
            "Contact",
            "Agent"});
            this.ddlInvuDestinationType.Location = new System.Drawing.Point(125, 222);
            this.ddlInvuDestinationType.Name = "ddlInvuDestinationType";
            this.ddlInvuDestinationType.Size = new System.Drawing.Size(252, 21);
            this.ddlInvuDestinationType.TabIndex = 9;
            this.ddlInvuDestinationType.SelectedIndexChanged += new System.EventHandler(this.ddlInvuDestinationType_SelectedIndexChanged);
            // 
            // btnGetInfoTypes
            // 
            this.btnGetInfoTypes.Location = new System.Drawing.Point(287, 138);
            this.btnGetInfoTypes.Name = "btnGetInfoTypes";
            this.btnGetInfoTypes.Size = new System.Drawing.Size(90, 25);
            this.btnGetInfoTypes.TabIndex = 8;
            this.btnGetInfoTypes.Text = "Get Info Types";
            this.btnGetInfoTypes.UseVisualStyleBackColor = true;
            this.btnGetInfoTypes.Click += new System.EventHandler(this.btnGetInfoTypes_Click);
            // 
            // btnGetFolders
            // 
            this.btnGetFolders.Location = new System.Drawing.Point(287, 109);
            this.btnGetFolders.Name = "btnGetFolders";
            this.btnGetFolders.Size = new System.Drawing.Size(90, 25);
            this.btnGetFolders.TabIndex = 7;
            this.btnGetFolders.Text = "Get Folders";
            this.btnGetFolders.UseVisualStyleBackColor = true;
            this.btnGetFolders.Click += new System.EventHandler(this.btnGetFolders_Click);
            // 
            // ddlStandardDoc
            // 
            this.ddlStandardDoc.FormattingEnabled = true;
            this.ddlStandardDoc.Location = new System.Drawing.Point(125, 168);
            this.ddlStandardDoc.Name = "ddlStandardDoc";
            this.ddlStandardDoc.Size = new System.Drawing.Size(156, 21);
            this.ddlStandardDoc.TabIndex = 6;
            this.ddlStandardDoc.SelectedIndexChanged += new System.EventHandler(this.ddlStandardDoc_SelectedIndexChanged);
            // 
            // ddlInfoType
            // 
            this.ddlInfoType.FormattingEnabled = true;
            this.ddlInfoType.Location = new System.Drawing.Point(125, 140);
            this.ddlInfoType.Name = "ddlInfoType";
            this.ddlInfoType.Size = new System.Drawing.Size(156, 21);
            this.ddlInfoType.TabIndex = 5;
            this.ddlInfoType.SelectedIndexChanged += new System.EventHandler(this.ddlInfoType_SelectedValueChanged);
            // 
            // ddlRootFolder
            // 
            this.ddlRootFolder.FormattingEnabled = true;
            this.ddlRootFolder.Location = new System.Drawing.Point(125, 112);
            this.ddlRootFolder.Name = "ddlRootFolder";
            this.ddlRootFolder.Size = new System.Drawing.Size(156, 21);
            this.ddlRootFolder.TabIndex = 4;
            // 
            // tbInvuPassword
            // 
            this.tbInvuPassword.Location = new System.Drawing.Point(125, 85);
            this.tbInvuPassword.Name = "tbInvuPassword";
            this.tbInvuPassword.Size = new System.Drawing.Size(156, 20);
            this.tbInvuPassword.TabIndex = 3;
            // 
            // tbInvuUsername
            // 
            this.tbInvuUsername.Location = new System.Drawing.Point(125, 58);
            this.tbInvuUsername.Name = "tbInvuUsername";
            this.tbInvuUsername.Size = new System.Drawing.Size(156, 20);
            this.tbInvuUsername.TabIndex = 2;
            // 
            // tbInvuDomain
            // 
            this.tbInvuDomain.Location = new System.Drawing.Point(125, 31);
            this.tbInvuDomain.Name = "tbInvuDomain";
            this.tbInvuDomain.Size = new System.Drawing.Size(156, 20);
            this.tbInvuDomain.TabIndex = 1;
            // 
            // tbInvuServer
            // 
            this.tbInvuServer.Location = new System.Drawing.Point(125, 4);
            this.tbInvuServer.Name = "tbInvuServer";
            this.tbInvuServer.Size = new System.Drawing.Size(156, 20);
            this.tbInvuServer.TabIndex = 0;
            // 
            // tabDealerInfo
            // 
            this.tabDealerInfo.Controls.Add(this.btnDealerInfoBrowse);
            this.tabDealerInfo.Controls.Add(this.lblDealerLogo);
            this.tabDealerInfo.Controls.Add(this.lblDealerWebsite);
            this.tabDealerInfo.Controls.Add(this.lblDealerEmail);
            this.tabDealerInfo.Controls.Add(this.lblDealerTelephone);
            this.tabDealerInfo.Controls.Add(this.pictureBox2);
            this.tabDealerInfo.Controls.Add(this.tbDealerLogo);
            this.tabDealerInfo.Controls.Add(this.tbDealerEmail);
            this.tabDealerInfo.Controls.Add(this.tbDealerWebsite);
            this.tabDealerInfo.Controls.Add(this.tbDealerPhone);
            this.tabDealerInfo.Controls.Add(this.tbDealerName);
            this.tabDealerInfo.Controls.Add(this.lblDealerName);
            this.tabDealerInfo.Location = new System.Drawing.Point(4, 24);
            this.tabDealerInfo.Name = "tabDealerInfo";
            this.tabDealerInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabDealerInfo.Size = new System.Drawing.Size(391, 475);
            this.tabDealerInfo.TabIndex = 4;
            this.tabDealerInfo.Text = "Dealer Information";
            this.tabDealerInfo.UseVisualStyleBackColor = true;
            // 
            // btnDealerInfoBrowse
            // 
            this.btnDealerInfoBrowse.Location = new System.Drawing.Point(281, 359);
            this.btnDealerInfoBrowse.Name = "btnDealerInfoBrowse";
            this.btnDealerInfoBrowse.Size = new System.Drawing.Size(90, 25);
            this.btnDealerInfoBrowse.TabIndex = 11;
            this.btnDealerInfoBrowse.Text = "Browse";
            this.btnDealerInfoBrowse.UseVisualStyleBackColor = true;
            this.btnDealerInfoBrowse.Click += new System.EventHandler(this.btnDealerInfoBrowse_Click);
            // 
            // lblDealerLogo
            // 
            this.lblDealerLogo.AutoSize = true;
            this.lblDealerLogo.Location = new System.Drawing.Point(20, 239);
            this.lblDealerLogo.Name = "lblDealerLogo";
            this.lblDealerLogo.Size = new System.Drawing.Size(34, 13);
            this.lblDealerLogo.TabIndex = 10;
            this.lblDealerLogo.Text = "Logo:";
            // 
            // lblDealerWebsite
            // 
            this.lblDealerWebsite.AutoSize = true;
            this.lblDealerWebsite.Location = new System.Drawing.Point(19, 161);
            this.lblDealerWebsite.Name = "lblDealerWebsite";
            this.lblDealerWebsite.Size = new System.Drawing.Size(49, 13);
            this.lblDealerWebsite.TabIndex = 9;
            this.lblDealerWebsite.Text = "Website:";
            // 
            // lblDealerEmail
            // 
            this.lblDealerEmail.AutoSize = true;
            this.lblDealerEmail.Location = new System.Drawing.Point(19, 117);
            this.lblDealerEmail.Name = "lblDealerEmail";
            this.lblDealerEmail.Size = new System.Drawing.Size(35, 13);
            this.lblDealerEmail.TabIndex = 8;
            this.lblDealerEmail.Text = "Email:";
            // 
            // lblDealerTelephone
            // 
            this.lblDealerTelephone.AutoSize = true;
            this.lblDealerTelephone.Location = new System.Drawing.Point(19, 73);
            this.lblDealerTelephone.Name = "lblDealerTelephone";
            this.lblDealerTelephone.Size = new System.Drawing.Size(61, 13);
            this.lblDealerTelephone.TabIndex = 7;
            this.lblDealerTelephone.Text = "Telephone:";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBox2.Location = new System.Drawing.Point(22, 255);
            this.pictureBox2.MaximumSize = new System.Drawing.Size(100, 100);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(82, 98);
            this.pictureBox2.TabIndex = 6;
            this.pictureBox2.TabStop = false;
            // 
            // tbDealerLogo
            // 
            this.tbDealerLogo.Location = new System.Drawing.Point(22, 362);
            this.tbDealerLogo.Name = "tbDealerLogo";
            this.tbDealerLogo.Size = new System.Drawing.Size(245, 20);
            this.tbDealerLogo.TabIndex = 5;
            // 
            // tbDealerEmail
            // 
            this.tbDealerEmail.Location = new System.Drawing.Point(22, 133);
            this.tbDealerEmail.Name = "tbDealerEmail";
            this.tbDealerEmail.Size = new System.Drawing.Size(245, 20);
            this.tbDealerEmail.TabIndex = 3;
            // 
            // tbDealerWebsite
            // 
            this.tbDealerWebsite.Location = new System.Drawing.Point(22, 177);
            this.tbDealerWebsite.Name = "tbDealerWebsite";
            this.tbDealerWebsite.Size = new System.Drawing.Size(245, 20);
            this.tbDealerWebsite.TabIndex = 4;
            // 
            // tbDealerPhone
            // 
            this.tbDealerPhone.Location = new System.Drawing.Point(22, 89);
            this.tbDealerPhone.Name = "tbDealerPhone";
            this.tbDealerPhone.Size = new System.Drawing.Size(245, 20);
            this.tbDealerPhone.TabIndex = 2;
            // 
            // tbDealerName
            // 
            this.tbDealerName.Location = new System.Drawing.Point(22, 45);
            this.tbDealerName.Name = "tbDealerName";
            this.tbDealerName.Size = new System.Drawing.Size(245, 20);
            this.tbDealerName.TabIndex = 1;
            // 
            // lblDealerName
            // 
            this.lblDealerName.AutoSize = true;
            this.lblDealerName.Location = new System.Drawing.Point(19, 29);
            this.lblDealerName.Name = "lblDealerName";
            this.lblDealerName.Size = new System.Drawing.Size(85, 13);
            this.lblDealerName.TabIndex = 0;
            this.lblDealerName.Text = "Company Name:";
            // 
            // btnCancelSettings
            // 
            this.btnCancelSettings.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelSettings.Location = new System.Drawing.Point(315, 522);
            this.btnCancelSettings.Name = "btnCancelSettings";
            this.btnCancelSettings.Size = new System.Drawing.Size(90, 25);
            this.btnCancelSettings.TabIndex = 4;
            this.btnCancelSettings.Text = "&Cancel";
            this.btnCancelSettings.UseVisualStyleBackColor = true;
            this.btnCancelSettings.Click += new System.EventHandler(this.btnCancelSettings_Click);
            // 
            // btnSaveSettings
            // 
            this.btnSaveSettings.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSaveSettings.Location = new System.Drawing.Point(219, 522);
            this.btnSaveSettings.Name = "btnSaveSettings";
            this.btnSaveSettings.Size = new System.Drawing.Size(90, 25);
            this.btnSaveSettings.TabIndex = 5;
            this.btnSaveSettings.Text = "&Ok";
            this.btnSaveSettings.UseVisualStyleBackColor = true;
            this.btnSaveSettings.Click += new System.EventHandler(this.btnSaveSettings_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 552);
            this.Controls.Add(this.btnCancelSettings);
            this.Controls.Add(this.btnSaveSettings);
            this.Controls.Add(this.tabSettingsContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSettings";
            this.Text = "BITS Managed Scan Settings";
            this.Load += new System.EventHandler(this.frmSettings_Load);
            this.tabSettingsContainer.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabDemoData.ResumeLayout(false);
            this.tabDemoData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabInvu.ResumeLayout(false);
            this.tabInvu.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabDealerInfo.ResumeLayout(false);
            this.tabDealerInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabSettingsContainer;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabDemoData;
        private System.Windows.Forms.TabPage tabInvu;
        private System.Windows.Forms.TabPage tabDealerInfo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblHotFolder;
        private System.Windows.Forms.Label lblSIMSFolder;
        private System.Windows.Forms.TextBox tbAuthUrl;
        private System.Windows.Forms.ComboBox ddlDeleteFile;
        private System.Windows.Forms.TextBox tbHotFolder;
        private System.Windows.Forms.TextBox tbSIMSFolder;
        private System.Windows.Forms.RadioButton rbOutputTIF;
        private System.Windows.Forms.RadioButton rbOutputPDF;
        private System.Windows.Forms.CheckBox cbMinimizeTray;
        private System.Windows.Forms.CheckBox cbReturnToMenu;
        private System.Windows.Forms.CheckBox cbAllowScans;
        private System.Windows.Forms.CheckBox cbHotFolderStart;
        private System.Windows.Forms.CheckBox cbButtonIcons;
        private System.Windows.Forms.Button btnCheckServiceURL;
        private System.Windows.Forms.Button btnBrowseHotFolder;
        private System.Windows.Forms.Button btnSelectScanner;
        private System.Windows.Forms.Button btnBrowseSimsFolder;
        private System.Windows.Forms.Button btnCancelSettings;
        private System.Windows.Forms.Button btnSaveSettings;
        private System.Windows.Forms.Button btnBrowseLogo;
        private System.Windows.Forms.TextBox tbDemoLogo;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblDemoLogo;
        private System.Windows.Forms.TextBox tbDemoText;
        private System.Windows.Forms.Label lblDemoSchool;
        private System.Windows.Forms.TextBox tbDemoName;
        private System.Windows.Forms.Label lblDemoName;
        private System.Windows.Forms.CheckBox cbDemoData;
        private System.Windows.Forms.CheckBox cbInvuEnabled;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblStandardDoc;
        private System.Windows.Forms.Label lblInfoType;
        private System.Windows.Forms.Label lblInvuRoot;
        private System.Windows.Forms.Label lblInvuPassword;
        private System.Windows.Forms.Label lblInvuUser;
        private System.Windows.Forms.Label lblDomain;
        private System.Windows.Forms.Label lblInvuServer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnInvuDown;
        private System.Windows.Forms.Button btnInvuUp;
        private System.Windows.Forms.Button btnInvuRemove;
        private System.Windows.Forms.Button btnInvuAdd;
        private System.Windows.Forms.ListBox lbItemsAvailable;
        private System.Windows.Forms.ListBox lbItemsAdded;
        private System.Windows.Forms.ComboBox ddlInvuDestinationType;
        private System.Windows.Forms.Button btnGetInfoTypes;
        private System.Windows.Forms.Button btnGetFolders;
        private System.Windows.Forms.ComboBox ddlStandardDoc;
        private System.Windows.Forms.ComboBox ddlInfoType;
        private System.Windows.Forms.ComboBox ddlRootFolder;
        private System.Windows.Forms.TextBox tbInvuPassword;
        private System.Windows.Forms.TextBox tbInvuUsername;
        private System.Windows.Forms.TextBox tbInvuDomain;
        private System.Windows.Forms.TextBox tbInvuServer;
        private System.Windows.Forms.Button btnDealerInfoBrowse;
        private System.Windows.Forms.Label lblDealerLogo;
        private System.Windows.Forms.Label lblDealerWebsite;
        private System.Windows.Forms.Label lblDealerEmail;
        private System.Windows.Forms.Label lblDealerTelephone;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.TextBox tbDealerLogo;
        private System.Windows.Forms.TextBox tbDealerEmail;
        private System.Windows.Forms.TextBox tbDealerWebsite;
        private System.Windows.Forms.TextBox tbDealerPhone;
        private System.Windows.Forms.TextBox tbDealerName;
        private System.Windows.Forms.Label lblDealerName;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
