namespace ManagedScanDesktop
{
    partial class Authentication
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAuthManScan = new System.Windows.Forms.Button();
            this.tbSchoolContactEmail = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbSchoolContact = new System.Windows.Forms.TextBox();
            this.tbSchoolName = new System.Windows.Forms.TextBox();
            this.tbSchoolId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbManScanSerial = new System.Windows.Forms.MaskedTextBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.tbSimsSerial = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnAuthSims = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnAuthManScan
            // 
            this.btnAuthManScan.Location = new System.Drawing.Point(340, 141);
            this.btnAuthManScan.Name = "btnAuthManScan";
            this.btnAuthManScan.Size = new System.Drawing.Size(86, 23);
            this.btnAuthManScan.TabIndex = 6;
            this.btnAuthManScan.Text = "Authenticate";
            this.btnAuthManScan.UseVisualStyleBackColor = true;
            this.btnAuthManScan.Click += new System.EventHandler(this.btnAuthManScan_Click);
            // 
            // tbSchoolContactEmail
            // 
            this.tbSchoolContactEmail.Location = new System.Drawing.Point(148, 94);
            this.tbSchoolContactEmail.Name = "tbSchoolContactEmail";
            this.tbSchoolContactEmail.Size = new System.Drawing.Size(278, 20);
            this.tbSchoolContactEmail.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 146);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Managed Scan Serial Key:";
            // 
            // tbSchoolContact
            // 
            this.tbSchoolContact.Location = new System.Drawing.Point(148, 68);
            this.tbSchoolContact.Name = "tbSchoolContact";
            this.tbSchoolContact.Size = new System.Drawing.Size(278, 20);
            this.tbSchoolContact.TabIndex = 3;
            // 
            // tbSchoolName
            // 
            this.tbSchoolName.Location = new System.Drawing.Point(148, 42);
            this.tbSchoolName.Name = "tbSchoolName";
            this.tbSchoolName.Size = new System.Drawing.Size(278, 20);
            this.tbSchoolName.TabIndex = 2;
            // 
            // tbSchoolId
            // 
            this.tbSchoolId.Location = new System.Drawing.Point(148, 16);
            this.tbSchoolId.Name = "tbSchoolId";
            this.tbSchoolId.Size = new System.Drawing.Size(278, 20);
            this.tbSchoolId.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "School Contact Email:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(114, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "School Contact Name:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "School Name:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "School ID:";
            // 
            // tbManScanSerial
            // 
            this.tbManScanSerial.Location = new System.Drawing.Point(148, 143);
            this.tbManScanSerial.Mask = "LLL-LLLL-LLLL-LLLL-LLLL-LLLL-LLL";
            this.tbManScanSerial.Name = "tbManScanSerial";
            this.tbManScanSerial.Size = new System.Drawing.Size(185, 20);
            this.tbManScanSerial.TabIndex = 5;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // tbSimsSerial
            // 
            this.tbSimsSerial.Location = new System.Drawing.Point(148, 169);
            this.tbSimsSerial.Mask = "LLL-LLLL-LLLL-LLLL-LLLL-LLLL-LLL";
            this.tbSimsSerial.Name = "tbSimsSerial";
            this.tbSimsSerial.Size = new System.Drawing.Size(185, 20);
            this.tbSimsSerial.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 172);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(114, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "SIMS Scan Serial Key:";
            // 
            // btnAuthSims
            // 
            this.btnAuthSims.Location = new System.Drawing.Point(340, 167);
            this.btnAuthSims.Name = "btnAuthSims";
            this.btnAuthSims.Size = new System.Drawing.Size(86, 23);
            this.btnAuthSims.TabIndex = 8;
            this.btnAuthSims.Text = "Authenticate";
            this.btnAuthSims.UseVisualStyleBackColor = true;
            this.btnAuthSims.Click += new System.EventHandler(this.btnAuthSims_Click);
            // 
            // Authentication
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(438, 208);
            this.Controls.Add(this.tbSimsSerial);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.btnAuthSims);
            this.Controls.Add(this.tbManScanSerial);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbSchoolId);
            this.Controls.Add(this.tbSchoolName);
            this.Controls.Add(this.tbSchoolContact);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbSchoolContactEmail);
            this.Controls.Add(this.btnAuthManScan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Authentication";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter Serial Key";
            this.Load += new System.EventHandler(this.Authentication_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnAuthManScan;
        private System.Windows.Forms.TextBox tbSchoolContactEmail;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbSchoolContact;
        private System.Windows.Forms.TextBox tbSchoolName;
        private System.Windows.Forms.TextBox tbSchoolId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox tbManScanSerial;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.MaskedTextBox tbSimsSerial;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnAuthSims;
    }
}
