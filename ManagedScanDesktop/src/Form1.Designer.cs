namespace ManagedScanDesktop {
    partial class Form1 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStripFormbase = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mniSimsLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniEnterSerialNo = new System.Windows.Forms.ToolStripMenuItem();
            this.mniEnterAuthKey = new System.Windows.Forms.ToolStripMenuItem();
            this.mniSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mniExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mniHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mniAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.Label();
            this.btnMainMenuCancel = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.sStripMain = new System.Windows.Forms.StatusStrip();
            this.btnNext = new System.Windows.Forms.Button();
            this.pnlMainUpper = new System.Windows.Forms.Panel();
            this.lblPersonName = new System.Windows.Forms.Label();
            this.pbHeaderImage = new System.Windows.Forms.PictureBox();
            this.lblHeaderText = new System.Windows.Forms.Label();
            this.pnlMainLower = new System.Windows.Forms.Panel();
            this.rightClickHeaderMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.name = new System.Windows.Forms.ToolStripMenuItem();
            this.view = new System.Windows.Forms.ToolStripMenuItem();
            this.delete = new System.Windows.Forms.ToolStripMenuItem();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuStripFormbase.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlMainUpper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeaderImage)).BeginInit();
            this.rightClickHeaderMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripFormbase
            // 
            this.menuStripFormbase.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStripFormbase.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.menuStripFormbase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.mniHelp});
            this.menuStripFormbase.Location = new System.Drawing.Point(0, 0);
            this.menuStripFormbase.Name = "menuStripFormbase";
            this.menuStripFormbase.Size = new System.Drawing.Size(589, 24);
            this.menuStripFormbase.TabIndex = 8;
            this.menuStripFormbase.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniSimsLogin,
            this.toolStripSeparator1,
            this.mniEnterSerialNo,
            this.mniEnterAuthKey,
            this.mniSettings,
            this.mniExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // mniSimsLogin
            // 
            this.mniSimsLogin.Name = "mniSimsLogin";
            this.mniSimsLogin.Size = new System.Drawing.Size(205, 22);
            this.mniSimsLogin.Text = "Login to SIMS .net";
            this.mniSimsLogin.Click += new System.EventHandler(this.mniSimsLogin_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(202, 6);
            // 
            // mniEnterSerialNo
            // 
            this.mniEnterSerialNo.Name = "mniEnterSerialNo";
            this.mniEnterSerialNo.Size = new System.Drawing.Size(205, 22);
            this.mniEnterSerialNo.Text = "Enter Serial Number";
            this.mniEnterSerialNo.Click += new System.EventHandler(this.mniEnterSerial_Click);
            // 
            // mniEnterAuthKey
            // 
            this.mniEnterAuthKey.Name = "mniEnterAuthKey";
            this.mniEnterAuthKey.Size = new System.Drawing.Size(205, 22);
            this.mniEnterAuthKey.Text = "Enter Authentication Key";
            this.mniEnterAuthKey.Click += new System.EventHandler(this.mniEnterAuthKey_Click);
            // 
            // mniSettings
            // 
            this.mniSettings.Name = "mniSettings";
            this.mniSettings.Size = new System.Drawing.Size(205, 22);
            this.mniSettings.Text = "Settings";
            this.mniSettings.Click += new System.EventHandler(this.mniSettings_Click);
            // 
            // mniExit
            // 
            this.mniExit.Name = "mniExit";
            this.mniExit.Size = new System.Drawing.Size(205, 22);
            this.mniExit.Text = "Exit";
            this.mniExit.Click += new System.EventHandler(this.mniExit_Click);
            // 
            // mniHelp
            // 
            this.mniHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniAbout});
            this.mniHelp.Name = "mniHelp";
            this.mniHelp.Size = new System.Drawing.Size(44, 20);
            this.mniHelp.Text = "Help";
            // 
            // mniAbout
            // 
            this.mniAbout.Name = "mniAbout";
            this.mniAbout.Size = new System.Drawing.Size(107, 22);
            this.mniAbout.Text = "About";
            this.mniAbout.Click += new System.EventHandler(this.mniAbout_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlButtons.Controls.Add(this.toolStripStatusLabel2);
            this.pnlButtons.Controls.Add(this.btnMainMenuCancel);
            this.pnlButtons.Controls.Add(this.btnSelectAll);
            this.pnlButtons.Controls.Add(this.btnBack);
            this.pnlButtons.Controls.Add(this.sStripMain);
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 450);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(589, 72);
            this.pnlButtons.TabIndex = 11;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.AutoSize = true;
            this.toolStripStatusLabel2.Location = new System.Drawing.Point(3, 53);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(4, 14);
            this.toolStripStatusLabel2.TabIndex = 37;
            this.toolStripStatusLabel2.Text = "label1";
            // 
            // btnMainMenuCancel
            // 
            this.btnMainMenuCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMainMenuCancel.Location = new System.Drawing.Point(304, 13);
            this.btnMainMenuCancel.Name = "btnMainMenuCancel";
            this.btnMainMenuCancel.Size = new System.Drawing.Size(90, 25);
            this.btnMainMenuCancel.TabIndex = 3;
            this.btnMainMenuCancel.Text = "Cancel";
            this.btnMainMenuCancel.UseVisualStyleBackColor = true;
            this.btnMainMenuCancel.Click += new System.EventHandler(this.btnMainMenuCancel_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(12, 13);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(90, 25);
            this.btnSelectAll.TabIndex = 0;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Location = new System.Drawing.Point(400, 13);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(90, 25);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // sStripMain
            // 
            this.sStripMain.BackColor = System.Drawing.SystemColors.MenuBar;
            this.sStripMain.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.sStripMain.Location = new System.Drawing.Point(0, 50);
            this.sStripMain.Name = "sStripMain";
            this.sStripMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.sStripMain.Size = new System.Drawing.Size(589, 22);
            this.sStripMain.SizingGrip = false;
            this.sStripMain.TabIndex = 36;
            this.sStripMain.Text = "statusStrip1";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(496, 13);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 25);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // pnlMainUpper
            // 
            this.pnlMainUpper.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlMainUpper.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlMainUpper.Controls.Add(this.lblPersonName);
            this.pnlMainUpper.Controls.Add(this.pbHeaderImage);
            this.pnlMainUpper.Controls.Add(this.lblHeaderText);
            this.pnlMainUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMainUpper.Location = new System.Drawing.Point(0, 24);
            this.pnlMainUpper.Name = "pnlMainUpper";
            this.pnlMainUpper.Size = new System.Drawing.Size(589, 33);
            this.pnlMainUpper.TabIndex = 37;
            // 
            // lblPersonName
            // 
            this.lblPersonName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPersonName.Location = new System.Drawing.Point(381, 11);
            this.lblPersonName.Name = "lblPersonName";
            this.lblPersonName.Size = new System.Drawing.Size(174, 13);
            this.lblPersonName.TabIndex = 1;
            // 
            // pbHeaderImage
            // 
            this.pbHeaderImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbHeaderImage.Image = global::ManagedScanDesktop.Properties.Resources.NewDocumentHS;
            this.pbHeaderImage.Location = new System.Drawing.Point(561, 8);
            this.pbHeaderImage.Name = "pbHeaderImage";
            this.pbHeaderImage.Size = new System.Drawing.Size(16, 16);
            this.pbHeaderImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbHeaderImage.TabIndex = 0;
            this.pbHeaderImage.TabStop = false;
            // 
            // lblHeaderText
            // 
            this.lblHeaderText.AutoSize = true;
            this.lblHeaderText.Location = new System.Drawing.Point(12, 11);
            this.lblHeaderText.Name = "lblHeaderText";
            this.lblHeaderText.Size = new System.Drawing.Size(35, 13);
            this.lblHeaderText.TabIndex = 0;
            this.lblHeaderText.Text = "label1";
            // 
            // pnlMainLower
            // 
            this.pnlMainLower.BackColor = System.Drawing.SystemColors.Window;
            this.pnlMainLower.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMainLower.Location = new System.Drawing.Point(0, 57);
            this.pnlMainLower.Name = "pnlMainLower";
            this.pnlMainLower.Size = new System.Drawing.Size(589, 393);
            this.pnlMainLower.TabIndex = 38;
            // 
            // rightClickHeaderMenu
            // 
            this.rightClickHeaderMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.name});
            this.rightClickHeaderMenu.Name = "rightClickHeaderMenu";
            this.rightClickHeaderMenu.Size = new System.Drawing.Size(121, 26);
            // 
            // name
            // 
            this.name.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.view,
            this.delete});
            this.name.Name = "name";
            this.name.Size = new System.Drawing.Size(120, 22);
            this.name.Text = "filename";
            // 
            // view
            // 
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(107, 22);
            this.view.Text = "View";
            // 
            // delete
            // 
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(107, 22);
            this.delete.Text = "Delete";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "BITS Managed Scan Desktop";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(589, 522);
            this.Controls.Add(this.pnlMainLower);
            this.Controls.Add(this.pnlMainUpper);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.menuStripFormbase);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStripFormbase;
            this.Name = "Form1";
            this.Text = "BITS Managed Scan Desktop";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.Resize += new System.EventHandler(this.menuStripFormbase_Resize);
            this.menuStripFormbase.ResumeLayout(false);
            this.menuStripFormbase.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.pnlMainUpper.ResumeLayout(false);
            this.pnlMainUpper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbHeaderImage)).EndInit();
            this.rightClickHeaderMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStripFormbase;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mniSimsLogin;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mniEnterSerialNo;
        private System.Windows.Forms.ToolStripMenuItem mniEnterAuthKey;
        private System.Windows.Forms.ToolStripMenuItem mniSettings;
        private System.Windows.Forms.ToolStripMenuItem mniExit;
        private System.Windows.Forms.ToolStripMenuItem mniHelp;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Panel pnlMainUpper;
        private System.Windows.Forms.Panel pnlMainLower;
        private System.Windows.Forms.PictureBox pbHeaderImage;
        private System.Windows.Forms.Label lblHeaderText;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.StatusStrip sStripMain;
        private System.Windows.Forms.Button btnMainMenuCancel;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.ToolStripMenuItem mniAbout;
        private System.Windows.Forms.Label toolStripStatusLabel2;
        private System.Windows.Forms.ContextMenuStrip rightClickHeaderMenu;
        private System.Windows.Forms.ToolStripMenuItem name;
        private System.Windows.Forms.ToolStripMenuItem view;
        private System.Windows.Forms.ToolStripMenuItem delete;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Label lblPersonName;
    }
}
