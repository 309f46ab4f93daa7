namespace ManagedScanDesktop
{
    partial class AuthenticationAddKey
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
            this.lblSchoolId = new System.Windows.Forms.Label();
            this.tbSchoolId = new System.Windows.Forms.TextBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.tbKey = new System.Windows.Forms.TextBox();
            this.btnAddKey = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSchoolId
            // 
            this.lblSchoolId.Location = new System.Drawing.Point(12, 15);
            this.lblSchoolId.Name = "lblSchoolId";
            this.lblSchoolId.Size = new System.Drawing.Size(110, 20);
            this.lblSchoolId.TabIndex = 0;
            this.lblSchoolId.Text = "School ID:";
            // 
            // tbSchoolId
            // 
            this.tbSchoolId.Location = new System.Drawing.Point(125, 12);
            this.tbSchoolId.Name = "tbSchoolId";
            this.tbSchoolId.Size = new System.Drawing.Size(250, 20);
            this.tbSchoolId.TabIndex = 1;
            // 
            // lblKey
            // 
            this.lblKey.Location = new System.Drawing.Point(12, 45);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(110, 20);
            this.lblKey.TabIndex = 2;
            this.lblKey.Text = "Authentication key:";
            // 
            // tbKey
            // 
            this.tbKey.Location = new System.Drawing.Point(125, 42);
            this.tbKey.Name = "tbKey";
            this.tbKey.Size = new System.Drawing.Size(250, 20);
            this.tbKey.TabIndex = 3;
            // 
            // btnAddKey
            // 
            this.btnAddKey.Location = new System.Drawing.Point(219, 78);
            this.btnAddKey.Name = "btnAddKey";
            this.btnAddKey.Size = new System.Drawing.Size(75, 23);
            this.btnAddKey.TabIndex = 4;
            this.btnAddKey.Text = "Add Key";
            this.btnAddKey.UseVisualStyleBackColor = true;
            this.btnAddKey.Click += new System.EventHandler(this.btnAddKey_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(300, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // AuthenticationAddKey
            // 
            this.AcceptButton = this.btnAddKey;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(387, 113);
            this.Controls.Add(this.lblSchoolId);
            this.Controls.Add(this.tbSchoolId);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.tbKey);
            this.Controls.Add(this.btnAddKey);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthenticationAddKey";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter Authentication Key";
            this.Load += new System.EventHandler(this.AuthenticationAddKey_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSchoolId;
        private System.Windows.Forms.TextBox tbSchoolId;
        private System.Windows.Forms.Label lblKey;
        private System.Windows.Forms.TextBox tbKey;
        private System.Windows.Forms.Button btnAddKey;
        private System.Windows.Forms.Button btnCancel;
    }
}
