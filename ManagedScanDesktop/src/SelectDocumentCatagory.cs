/*
 * A user control with one read-only grid that serves as a selection step: it lists either a
 * supplier's invoices read from SQL Server, or a person's document categories and then the
 * subcategories of a chosen category, both fetched through a plugin. Selecting a row copies its
 * values into the public DocType, DocTypeString and DocSubType fields and calls host-assigned
 * delegates to enable or disable Next. A double-click calls displayEvents instead. The isSetup
 * flag mutes selection handling while the grid is refilled. SetPlugin must be called before either
 * category method, and the delegates must be assigned before the user selects rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Data.SqlClient;

using InvuInterface;
using SimsBridgeInterface;

using WebClasses;

using GenericPluginMasterInterfaceNamespace.Types;



namespace ManagedScanDesktop
{
    public class SelectDocumentCatagory : System.Windows.Forms.UserControl
    {

        private System.Windows.Forms.DataGridView dgDocLocation;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgDocLocation = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgDocLocation)).BeginInit();
            this.SuspendLayout();
            // 
            // dgDocLocation
            // 
            this.dgDocLocation.AllowUserToAddRows = false;
            this.dgDocLocation.AllowUserToDeleteRows = false;
            this.dgDocLocation.AllowUserToResizeRows = false;
            this.dgDocLocation.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgDocLocation.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgDocLocation.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDocLocation.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgDocLocation.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgDocLocation.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgDocLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgDocLocation.Location = new System.Drawing.Point(0, 0);
            this.dgDocLocation.Name = "dgDocLocation";
            this.dgDocLocation.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgDocLocation.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgDocLocation.RowHeadersVisible = false;
            this.dgDocLocation.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgDocLocation.Size = new System.Drawing.Size(600, 400);
            this.dgDocLocation.TabIndex = 0;
            this.dgDocLocation.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDocLocation_CellDoubleClick);
            this.dgDocLocation.SelectionChanged += new System.EventHandler(this.dgDocLocation_SelectionChanged);
            // 
            // SelectDocumentCatagory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgDocLocation);
            this.Name = "SelectDocumentCatagory";
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.dgDocLocation)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// While true, both grid handlers return at once, so selection changes and repeat
        /// double-clicks raised during displayEvents are ignored.
        /// </summary>
        public bool isDelegateRunning = false;
        private AvailablePlugin plug;

        public UpdatePanel updatePanel;
        public DisplayEvents displayEvents;
        public EnableBtnBack enableBtnBack;
        public EnableBtnNext enableBtnNext;
        public DisableBtnBack disableBtnBack;
        public DisableBtnNext disableBtnNext;

        /// <summary>
        /// Holds the hidden first-column value of the selected category row. While subcategories
        /// are shown, it is reset from passedDocType.
        /// </summary>
        public string DocType = "";
        public string DocTypeString = "";
        public string DocSubType = "";

        /// <summary>
        /// Set true by DisplayDocumentSubSections and false by DisplayDocumentTypes; decides which
        /// field a selection change writes.
        /// </summary>
        public bool DisplayingSubCatagories = false;

        /// <summary>
        /// Remembers the category passed to GetDocumentSubCatagories so that picking a subcategory
        /// can restore DocType to its parent.
        /// </summary>
        private string passedDocType = "";

        private DataTable docSubCatagories = null;
        private DataTable docCatagories = null;

        /// <summary>
        /// Stored by GetDocumentCatagories and reused by GetDocumentSubCatagories, so categories
        /// must be loaded first for the same person.
        /// </summary>
        private int personID;

        public LoginCredentials lc;
        private WebConfiguration webConfig;

        /// <summary>
        /// True while rows are cleared or added, because those steps raise SelectionChanged and
        /// would otherwise overwrite the chosen values or toggle Next.
        /// </summary>
        public bool isSetup = false;
        private System.ComponentModel.IContainer components = null;

        public SelectDocumentCatagory()
        {
            InitializeComponent();



            // Currently using default database.
            webConfig = new WebConfiguration();
            webConfig.InternetConnection = InternetConnectionType.UseDatabase;
        }

        public void SetPlugin(AvailablePlugin Plug)
        {
            plug = Plug;
        }

        /// <summary>
        /// Rebuilds the grid as a hidden ID, an invoice number and a date column. The date column
        /// is typed DateTime so it sorts by date. The caller's connection is opened here and closed
        /// in finally, so it must be passed in closed. On a SQL error a message box is shown and
        /// the grid keeps the rows read so far.
        /// </summary>
        public void GetSupplierInvoices(int supplierID, SqlConnection conn)
        {
            isSetup = true;
            DocTypeString = "";
            dgDocLocation.Rows.Clear();
            dgDocLocation.Columns.Clear();
            dgDocLocation.Columns.Add("colID", "ID");
            dgDocLocation.Columns.Add("colInvNo", "Invoice Number");
            dgDocLocation.Columns.Add("colDate", "Date");
            dgDocLocation.Columns[0].Visible = false;
            dgDocLocation.Columns[2].Width = 100;
            dgDocLocation.Columns[2].ValueType = typeof(System.DateTime);

            // connect to invoice db and search data using SupplierID
            try
            {
                string sSql = "SELECT invoice_id, inv_date, inv_no FROM invoices WHERE client_id=@clientid";

                conn.Open();
                SqlCommand oCmd = new SqlCommand(sSql, conn);
                oCmd.Parameters.Add("@clientid", System.Data.SqlDbType.Int).Value = supplierID;
                SqlDataReader dr = oCmd.ExecuteReader();

                while (dr.Read())
                {
                    // The reader yields id, date, number; they are reordered to match the grid's
                    // ID, number, date columns.
                    dgDocLocation.Rows.Add(dr[0], dr[2], dr[1]);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Sql Error: " + ex.Message, "Sql Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }

            finally
            {
                conn.Close();
            }


            // Newest invoices first.
            dgDocLocation.Sort(dgDocLocation.Columns["colDate"], System.ComponentModel.ListSortDirection.Descending);

            // Clears the selection left by adding rows, so nothing counts as chosen until the user
            // clicks.
            foreach (DataGridViewRow dr in dgDocLocation.SelectedRows)
            {
                try
                {
                    dr.Selected = false;
                }
                catch
                {
                }
            }

            isSetup = false;


        }




        /// <summary>
        /// Builds a hidden Name column holding the category key and a visible Type column, then
        /// fills them from the first two columns of the plugin's table.
        /// </summary>
        public void GetDocumentCatagories(int PersonID)
        {
            isSetup = true;
            DocTypeString = "";
            DocSubType = "";
            dgDocLocation.Columns.Clear();
            dgDocLocation.Columns.Add("colName", "Name");
            dgDocLocation.Columns.Add("colType", "Type");
            dgDocLocation.Columns[0].Visible = false;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            personID = PersonID;
            // The plugin takes the person id as a one-element string array.
            docCatagories = plug.Instance.GetPupilDocumentCatagories(new string[] { PersonID.ToString() });
            DisplayDocumentTypes();
            this.Cursor = System.Windows.Forms.Cursors.Default;

            isSetup = false;
        }

        public void GetDocumentSubCatagories(string doctype)
        {
            passedDocType = doctype;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            docSubCatagories = plug.Instance.GetPupilSubDocumentCatagories(personID, doctype);
            DisplayDocumentSubSections();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }


        private void DisplayDocumentTypes()
        {
            // Restores the caller's flag in finally. When called from GetDocumentCatagories, which
            // already set it true, it stays true until that method clears it.
            bool wasSetup = isSetup;
            try
            {
                isSetup = true;

                DisplayingSubCatagories = false;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;


                dgDocLocation.DataSource = null;
                dgDocLocation.Rows.Clear();

                // A null table throws here; the catch shows it and leaves the grid empty.
                foreach (DataRow dr in docCatagories.Rows)
                {
                    dgDocLocation.Rows.Add(dr.ItemArray[0], dr.ItemArray[1]);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error : " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                isSetup = wasSetup;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }


            try
            {
                // An empty grid makes Rows[0] throw, and the empty catch ignores it.
                dgDocLocation.Rows[0].Selected = false;
            }
            catch
            {
            }
        }


        private void DisplayDocumentSubSections()
        {
            try
            {
                DisplayingSubCatagories = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;


                dgDocLocation.DataSource = null;
                // Columns are rebuilt because the category view used different ones: a hidden ID
                // and a visible Type.
                dgDocLocation.Columns.Clear();
                dgDocLocation.Rows.Clear();
                dgDocLocation.Columns.Add("colID", "ID");
                dgDocLocation.Columns.Add("colName", "Type");
                dgDocLocation.Columns[0].Visible = false;
                dgDocLocation.Columns[1].Visible = true;

                isSetup = true;
                foreach (DataRow dr in docSubCatagories.Rows)
                {
                    dgDocLocation.Rows.Add(dr.ItemArray[0], dr.ItemArray[1]);
                }

                isSetup = false;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Error : " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }


            try
            {
                // Here isSetup is already false, so deselecting the first row runs the handler
                // with zero selected rows. That clears DocSubType and disables Next until a
                // subcategory is picked.
                dgDocLocation.Rows[0].Selected = false;
            }
            catch
            {
            }
        }

        private void dgDocLocation_SelectionChanged(object sender, EventArgs e)
        {
            if (!isDelegateRunning)
            {
                if (!isSetup)
                {

                    if (dgDocLocation.SelectedRows.Count > 0)
                    {
                        if (DisplayingSubCatagories)
                        {

                            // At subcategory level the hidden ID becomes DocSubType, and DocType
                            // is reset to the parent category passed in earlier.
                            DocSubType = dgDocLocation.SelectedRows[0].Cells[0].Value.ToString();
                            DocType = passedDocType;

                        }
                        else
                        {

                            // At category level the hidden key goes to DocType and the visible
                            // text to DocTypeString.
                            DocType = dgDocLocation.SelectedRows[0].Cells[0].Value.ToString();
                            DocTypeString = dgDocLocation.SelectedRows[0].Cells[1].Value.ToString();
                        }

                        enableBtnNext();
                    }
                    else
                    {
                        // Only the current level's field is cleared. For example, deselecting a
                        // subcategory keeps DocType as its parent category.
                        if (DisplayingSubCatagories)
                        {
                            DocSubType = "";
                        }
                        else
                        {
                            DocType = "";
                        }
                        disableBtnNext();

                    }
                }
            }
        }

        /// <summary>
        /// The flag is raised around displayEvents so that grid changes the host makes while it
        /// runs are not handled as user selections.
        /// </summary>
        private void dgDocLocation_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!isDelegateRunning)
            {
                // Call a function on the delegate.
                isDelegateRunning = true;
                displayEvents();
                isDelegateRunning = false;
            }
        }
    }
}
