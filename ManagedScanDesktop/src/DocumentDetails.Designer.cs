namespace ManagedScanDesktop
{
    partial class DocumentDetails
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
            this.pnlDdBase = new System.Windows.Forms.Panel();
            this.pnlSIMS = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.tbNotes = new System.Windows.Forms.RichTextBox();
            this.tbSummary = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDocStatus = new System.Windows.Forms.Label();
            this.cbDocStatus = new System.Windows.Forms.ComboBox();
            this.pnlFMS = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnFmsRemove = new System.Windows.Forms.Button();
            this.btnAddFms = new System.Windows.Forms.Button();
            this.tbAddKeywords = new System.Windows.Forms.TextBox();
            this.lbKeywords = new System.Windows.Forms.ListBox();
            this.cbDocType = new System.Windows.Forms.ComboBox();
            this.lblSelectDoc = new System.Windows.Forms.Label();
            this.pnlDdBase.SuspendLayout();
            this.pnlSIMS.SuspendLayout();
            this.pnlFMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDdBase
            // 
            this.pnlDdBase.Controls.Add(this.pnlSIMS);
            this.pnlDdBase.Controls.Add(this.pnlFMS);
            this.pnlDdBase.Controls.Add(this.cbDocType);
            this.pnlDdBase.Controls.Add(this.lblSelectDoc);
            this.pnlDdBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDdBase.Location = new System.Drawing.Point(0, 0);
            this.pnlDdBase.Name = "pnlDdBase";
            this.pnlDdBase.Size = new System.Drawing.Size(600, 400);
            this.pnlDdBase.TabIndex = 26;
            // 
            // pnlSIMS
            // 
            this.pnlSIMS.Controls.Add(this.label2);
            this.pnlSIMS.Controls.Add(this.tbNotes);
            this.pnlSIMS.Controls.Add(this.tbSummary);
            this.pnlSIMS.Controls.Add(this.label3);
            this.pnlSIMS.Controls.Add(this.lblDocStatus);
            this.pnlSIMS.Controls.Add(this.cbDocStatus);
            this.pnlSIMS.Location = new System.Drawing.Point(24, 89);
            this.pnlSIMS.Name = "pnlSIMS";
            this.pnlSIMS.Size = new System.Drawing.Size(553, 277);
            this.pnlSIMS.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Notes";
            // 
            // tbNotes
            // 
            this.tbNotes.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbNotes.Location = new System.Drawing.Point(7, 150);
            this.tbNotes.Name = "tbNotes";
            this.tbNotes.Size = new System.Drawing.Size(537, 118);
            this.tbNotes.TabIndex = 7;
            this.tbNotes.Text = "";
            this.tbNotes.TextChanged += new System.EventHandler(this.tbNotes_TextChanged);

            // 
            // tbSummary
            // 
            this.tbSummary.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tbSummary.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbSummary.Location = new System.Drawing.Point(7, 69);
            this.tbSummary.Multiline = true;
            this.tbSummary.Name = "tbSummary";
            this.tbSummary.Size = new System.Drawing.Size(537, 40);
            this.tbSummary.TabIndex = 6;
            this.tbSummary.TextChanged += new System.EventHandler(this.tbSummary_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 51);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Summary";
            // 
            // lblDocStatus
            // 
            this.lblDocStatus.AutoSize = true;
            this.lblDocStatus.Location = new System.Drawing.Point(7, 8);
            this.lblDocStatus.Name = "lblDocStatus";
            this.lblDocStatus.Size = new System.Drawing.Size(122, 13);
            this.lblDocStatus.TabIndex = 4;
            this.lblDocStatus.Text = "Select Document Status";
            // 
            // cbDocStatus
            // 
            this.cbDocStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocStatus.FormattingEnabled = true;
            this.cbDocStatus.Location = new System.Drawing.Point(7, 26);
            this.cbDocStatus.Name = "cbDocStatus";
            this.cbDocStatus.Size = new System.Drawing.Size(537, 21);
            this.cbDocStatus.TabIndex = 3;
            this.cbDocStatus.SelectedIndexChanged += new System.EventHandler(this.cbDocStatus_SelectedIndexChanged);
            // 
            // pnlFMS
            // 
            this.pnlFMS.Controls.Add(this.label1);
            this.pnlFMS.Controls.Add(this.btnFmsRemove);
            this.pnlFMS.Controls.Add(this.btnAddFms);
            this.pnlFMS.Controls.Add(this.tbAddKeywords);
            this.pnlFMS.Controls.Add(this.lbKeywords);
            this.pnlFMS.Location = new System.Drawing.Point(24, 89);
            this.pnlFMS.Name = "pnlFMS";
            this.pnlFMS.Size = new System.Drawing.Size(554, 277);
            this.pnlFMS.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Add Keywords";
            // 
            // btnFmsRemove
            // 
            this.btnFmsRemove.Location = new System.Drawing.Point(454, 56);
            this.btnFmsRemove.Name = "btnFmsRemove";
            this.btnFmsRemove.Size = new System.Drawing.Size(90, 25);
            this.btnFmsRemove.TabIndex = 3;
            this.btnFmsRemove.Text = "Remove";
            this.btnFmsRemove.UseVisualStyleBackColor = true;
            this.btnFmsRemove.Click += new System.EventHandler(this.kryptonButton3_Click);
            // 
            // btnAddFms
            // 
            this.btnAddFms.Location = new System.Drawing.Point(454, 25);
            this.btnAddFms.Name = "btnAddFms";
            this.btnAddFms.Size = new System.Drawing.Size(90, 25);
            this.btnAddFms.TabIndex = 2;
            this.btnAddFms.Text = "Add";
            this.btnAddFms.UseVisualStyleBackColor = true;
            this.btnAddFms.Click += new System.EventHandler(this.kryptonButton2_Click);
            // 
            // tbAddKeywords
            // 
            this.tbAddKeywords.Location = new System.Drawing.Point(7, 27);
            this.tbAddKeywords.Name = "tbAddKeywords";
            this.tbAddKeywords.Size = new System.Drawing.Size(441, 20);
            this.tbAddKeywords.TabIndex = 1;
            // 
            // lbKeywords
            // 
            this.lbKeywords.FormattingEnabled = true;
            this.lbKeywords.Location = new System.Drawing.Point(7, 53);
            this.lbKeywords.Name = "lbKeywords";
            this.lbKeywords.Size = new System.Drawing.Size(441, 160);
            this.lbKeywords.TabIndex = 0;
            // 
            // cbDocType
            // 
            this.cbDocType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDocType.FormattingEnabled = true;
            this.cbDocType.Location = new System.Drawing.Point(31, 57);
            this.cbDocType.Name = "cbDocType";
            this.cbDocType.Size = new System.Drawing.Size(537, 21);
            this.cbDocType.TabIndex = 5;
            this.cbDocType.SelectedIndexChanged += new System.EventHandler(this.cbDocType_SelectedIndexChanged);
            // 
            // lblSelectDoc
            // 
            this.lblSelectDoc.AutoSize = true;
            this.lblSelectDoc.Location = new System.Drawing.Point(31, 37);
            this.lblSelectDoc.Name = "lblSelectDoc";
            this.lblSelectDoc.Size = new System.Drawing.Size(116, 13);
            this.lblSelectDoc.TabIndex = 4;
            this.lblSelectDoc.Text = "Select Document Type";
            // 
            // DocumentDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlDdBase);
            this.Name = "DocumentDetails";
            this.Size = new System.Drawing.Size(600, 400);
            this.pnlDdBase.ResumeLayout(false);
            this.pnlDdBase.PerformLayout();
            this.pnlSIMS.ResumeLayout(false);
            this.pnlSIMS.PerformLayout();
            this.pnlFMS.ResumeLayout(false);
            this.pnlFMS.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlDdBase = null;
        private System.Windows.Forms.ComboBox cbDocType = null;
        private System.Windows.Forms.Label lblSelectDoc = null;
        private System.Windows.Forms.Panel pnlSIMS;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox tbNotes;
        private System.Windows.Forms.TextBox tbSummary;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDocStatus;
        private System.Windows.Forms.ComboBox cbDocStatus;
        private System.Windows.Forms.Panel pnlFMS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFmsRemove;
        private System.Windows.Forms.Button btnAddFms;
        private System.Windows.Forms.TextBox tbAddKeywords;
        private System.Windows.Forms.ListBox lbKeywords;

    }
}
