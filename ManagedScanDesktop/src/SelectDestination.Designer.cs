namespace ManagedScanDesktop
{
    partial class SelectDestination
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbSchoolLogo = new System.Windows.Forms.PictureBox();
            this.lblSchoolName = new System.Windows.Forms.Label();
            this.lblSchoolDetails = new System.Windows.Forms.Label();
            this.pnlDestinations = new System.Windows.Forms.FlowLayoutPanel();
            this.btnStudent = new System.Windows.Forms.Button();
            this.btnStaff = new System.Windows.Forms.Button();
            this.btnContact = new System.Windows.Forms.Button();
            this.btnAgent = new System.Windows.Forms.Button();
            this.pnlDestinations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSchoolLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pbSchoolLogo
            // 
            this.pbSchoolLogo.Location = new System.Drawing.Point(12, 12);
            this.pbSchoolLogo.Name = "pbSchoolLogo";
            this.pbSchoolLogo.Size = new System.Drawing.Size(100, 100);
            this.pbSchoolLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbSchoolLogo.TabIndex = 0;
            this.pbSchoolLogo.TabStop = false;
            // 
            // lblSchoolName
            // 
            this.lblSchoolName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblSchoolName.Location = new System.Drawing.Point(124, 12);
            this.lblSchoolName.Name = "lblSchoolName";
            this.lblSchoolName.Size = new System.Drawing.Size(456, 24);
            this.lblSchoolName.TabIndex = 1;
            // 
            // lblSchoolDetails
            // 
            this.lblSchoolDetails.Location = new System.Drawing.Point(124, 40);
            this.lblSchoolDetails.Name = "lblSchoolDetails";
            this.lblSchoolDetails.Size = new System.Drawing.Size(456, 72);
            this.lblSchoolDetails.TabIndex = 2;
            // 
            // pnlDestinations
            // 
            this.pnlDestinations.Controls.Add(this.btnStudent);
            this.pnlDestinations.Controls.Add(this.btnStaff);
            this.pnlDestinations.Controls.Add(this.btnContact);
            this.pnlDestinations.Controls.Add(this.btnAgent);
            this.pnlDestinations.Location = new System.Drawing.Point(12, 124);
            this.pnlDestinations.Name = "pnlDestinations";
            this.pnlDestinations.Size = new System.Drawing.Size(576, 256);
            this.pnlDestinations.TabIndex = 3;
            // 
            // btnStudent
            // 
            this.btnStudent.Enabled = false;
            this.btnStudent.Location = new System.Drawing.Point(3, 3);
            this.btnStudent.Name = "btnStudent";
            this.btnStudent.Size = new System.Drawing.Size(130, 90);
            this.btnStudent.TabIndex = 0;
            this.btnStudent.Tag = 3;
            this.btnStudent.Text = "Student";
            this.btnStudent.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnStudent.UseVisualStyleBackColor = true;
            this.btnStudent.Click += new System.EventHandler(this.btnDestination_Click);
            // 
            // btnStaff
            // 
            this.btnStaff.Enabled = false;
            this.btnStaff.Location = new System.Drawing.Point(139, 3);
            this.btnStaff.Name = "btnStaff";
            this.btnStaff.Size = new System.Drawing.Size(130, 90);
            this.btnStaff.TabIndex = 1;
            this.btnStaff.Tag = 2;
            this.btnStaff.Text = "Staff";
            this.btnStaff.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnStaff.UseVisualStyleBackColor = true;
            this.btnStaff.Click += new System.EventHandler(this.btnDestination_Click);
            // 
            // btnContact
            // 
            this.btnContact.Enabled = false;
            this.btnContact.Location = new System.Drawing.Point(275, 3);
            this.btnContact.Name = "btnContact";
            this.btnContact.Size = new System.Drawing.Size(130, 90);
            this.btnContact.TabIndex = 2;
            this.btnContact.Tag = 1;
            this.btnContact.Text = "Contact";
            this.btnContact.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnContact.UseVisualStyleBackColor = true;
            this.btnContact.Click += new System.EventHandler(this.btnDestination_Click);
            // 
            // btnAgent
            // 
            this.btnAgent.Enabled = false;
            this.btnAgent.Location = new System.Drawing.Point(411, 3);
            this.btnAgent.Name = "btnAgent";
            this.btnAgent.Size = new System.Drawing.Size(130, 90);
            this.btnAgent.TabIndex = 3;
            this.btnAgent.Tag = 0;
            this.btnAgent.Text = "Agent";
            this.btnAgent.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAgent.UseVisualStyleBackColor = true;
            this.btnAgent.Click += new System.EventHandler(this.btnDestination_Click);
            // 
            // SelectDestination
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbSchoolLogo);
            this.Controls.Add(this.lblSchoolName);
            this.Controls.Add(this.lblSchoolDetails);
            this.Controls.Add(this.pnlDestinations);
            this.Name = "SelectDestination";
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.pbSchoolLogo)).EndInit();
            this.pnlDestinations.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pbSchoolLogo;
        private System.Windows.Forms.Label lblSchoolName;
        private System.Windows.Forms.Label lblSchoolDetails;
        private System.Windows.Forms.FlowLayoutPanel pnlDestinations;
        private System.Windows.Forms.Button btnStudent;
        private System.Windows.Forms.Button btnStaff;
        private System.Windows.Forms.Button btnContact;
        private System.Windows.Forms.Button btnAgent;
    }
}
