namespace ManagedScanDesktop
{
    partial class SelectPerson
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
            this.lblSearch = new System.Windows.Forms.Label();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.cbStatus = new System.Windows.Forms.ComboBox();
            this.cbRegGroup = new System.Windows.Forms.ComboBox();
            this.cbYearGroup = new System.Windows.Forms.ComboBox();
            this.cbHouse = new System.Windows.Forms.ComboBox();
            this.dgPeople = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgPeople)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSearch
            // 
            this.lblSearch.Location = new System.Drawing.Point(8, 11);
            this.lblSearch.Name = "lblSearch";
            this.lblSearch.Size = new System.Drawing.Size(60, 20);
            this.lblSearch.TabIndex = 0;
            this.lblSearch.Text = "Surname:";
            // 
            // tbSearch
            // 
            this.tbSearch.Location = new System.Drawing.Point(70, 8);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(180, 20);
            this.tbSearch.TabIndex = 1;
            this.tbSearch.TextChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // cbStatus
            // 
            this.cbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStatus.Location = new System.Drawing.Point(260, 8);
            this.cbStatus.Name = "cbStatus";
            this.cbStatus.Size = new System.Drawing.Size(150, 21);
            this.cbStatus.TabIndex = 2;
            this.cbStatus.SelectedIndexChanged += new System.EventHandler(this.cbStatus_SelectedIndexChanged);
            // 
            // cbRegGroup
            // 
            this.cbRegGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRegGroup.Location = new System.Drawing.Point(8, 36);
            this.cbRegGroup.Name = "cbRegGroup";
            this.cbRegGroup.Size = new System.Drawing.Size(150, 21);
            this.cbRegGroup.TabIndex = 3;
            this.cbRegGroup.SelectedIndexChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // cbYearGroup
            // 
            this.cbYearGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYearGroup.Location = new System.Drawing.Point(164, 36);
            this.cbYearGroup.Name = "cbYearGroup";
            this.cbYearGroup.Size = new System.Drawing.Size(120, 21);
            this.cbYearGroup.TabIndex = 4;
            this.cbYearGroup.SelectedIndexChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // cbHouse
            // 
            this.cbHouse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHouse.Location = new System.Drawing.Point(290, 36);
            this.cbHouse.Name = "cbHouse";
            this.cbHouse.Size = new System.Drawing.Size(120, 21);
            this.cbHouse.TabIndex = 5;
            this.cbHouse.SelectedIndexChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // dgPeople
            // 
            this.dgPeople.AllowUserToAddRows = false;
            this.dgPeople.AllowUserToDeleteRows = false;
            this.dgPeople.AllowUserToResizeRows = false;
            this.dgPeople.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgPeople.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgPeople.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgPeople.Location = new System.Drawing.Point(0, 64);
            this.dgPeople.Name = "dgPeople";
            this.dgPeople.ReadOnly = true;
            this.dgPeople.RowHeadersVisible = false;
            this.dgPeople.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPeople.Size = new System.Drawing.Size(600, 336);
            this.dgPeople.TabIndex = 6;
            this.dgPeople.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPeople_CellDoubleClick);
            this.dgPeople.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgPeople_DataBindingComplete);
            this.dgPeople.SelectionChanged += new System.EventHandler(this.dgPeople_SelectionChanged);
            // 
            // SelectPerson
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSearch);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.cbStatus);
            this.Controls.Add(this.cbRegGroup);
            this.Controls.Add(this.cbYearGroup);
            this.Controls.Add(this.cbHouse);
            this.Controls.Add(this.dgPeople);
            this.Name = "SelectPerson";
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dgPeople)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.ComboBox cbStatus;
        private System.Windows.Forms.ComboBox cbRegGroup;
        private System.Windows.Forms.ComboBox cbYearGroup;
        private System.Windows.Forms.ComboBox cbHouse;
        private System.Windows.Forms.DataGridView dgPeople;
    }
}
