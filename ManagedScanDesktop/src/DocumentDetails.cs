/*
 * Collects a document's details through two modes chosen by the person type given to Setup. With a
 * person type of 5 it lists folder names as plain strings and shows a keyword panel. Otherwise it
 * binds document types and statuses from the plugin's setup data and shows the status, summary and
 * notes panel. Event handlers copy each choice or edit into the public fields DocType, docStatus,
 * Summary and Notes, and ReturnKeywords copies out the keyword list. Setup must run before these
 * values mean anything, since it loads the lists from the plugin and clears the text boxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using SimsBridgeInterface;
using GenericPluginMasterInterfaceNamespace.Types;


namespace ManagedScanDesktop
{
    public partial class DocumentDetails : UserControl
    {
        /// <summary>
        /// Plugin whose Instance supplies the setup data; each Setup call and SetPlugin replace it.
        /// </summary>
        private GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plug = null;
        
       
        /// <summary>
        /// In bound mode DocType and docStatus hold the key column, not the shown text; in folder
        /// mode DocType holds the folder name itself.
        /// </summary>
        public string DocType = "";
        public string docStatus = "";
        public string Summary = "";
        public string Notes = "";
        /// <summary>
        /// A value of 5 selects folder mode, but only the four-argument Setup and the type handler
        /// check it; the two-argument Setup always binds.
        /// </summary>
        private int personType = 0;
        /// <summary>
        /// True only while a Setup runs, so the status handler ignores selection changes raised by
        /// binding.
        /// </summary>
        private bool isSetup = false;

        public EnableBtnBack enableBtnBack;
        public EnableBtnNext enableBtnNext;
        public DisableBtnBack disableBtnBack;
        public DisableBtnNext disableBtnNext;

        public SimsSetupData setupData;

        public DocumentDetails()
        {
            InitializeComponent();
        }

        public void SetPlugin(AvailablePlugin Plug)
        {
            plug = Plug;
        }

        public void Setup(AvailablePlugin Plug, int PersonType)
        {
            isSetup = true;
            plug = Plug;
            personType = PersonType;
            setupData = plug.Instance.ReturnSetupData();

            // Column "0" holds the key and "1" the display text; for example an entry with key "A"
            // and value "Letter" shows "Letter" and gives SelectedValue "A".
            DataTable dt = new DataTable();
            dt.Columns.Add("0");
            dt.Columns.Add("1");
            foreach (KeyValuePair<string, string> kvp in setupData.DocumentTypes)
            {
                dt.Rows.Add(kvp.Key, kvp.Value);
            }

            // Folder mode leaves sorting on, and a bound combo box cannot be sorted.
            cbDocType.Sorted = false;
            cbDocType.DataSource = dt;
            cbDocType.DisplayMember = "1";
            cbDocType.ValueMember = "0";

            DataTable dt2 = new DataTable();
            dt2.Columns.Add("0");
            dt2.Columns.Add("1");

            // docStatus takes the first status key because the status handler is muted during
            // setup; with no statuses it keeps its previous value.
            bool first = true;
            foreach (KeyValuePair<string, string> kvp in setupData.DocumentStatuses)
            {
                if (first)
                {
                    docStatus = kvp.Key.ToString();
                    first = false;
                }
                dt2.Rows.Add(kvp.Key, kvp.Value);
                first = false;
            }
            cbDocStatus.DataSource = dt2;
            cbDocStatus.DisplayMember = "1";
            cbDocStatus.ValueMember = "0";

            // Clearing raises TextChanged, which resets Summary and Notes to "".
            tbNotes.Text = "";
            tbSummary.Text = "";

            // The type handler can run while DataSource is assigned, before ValueMember is set, so
            // DocType is read again once both members are in place.
            if(cbDocType.SelectedValue != null)
                DocType = cbDocType.SelectedValue.ToString();

           isSetup = false;

        }
        public void switchpanel()
        {
            this.pnlFMS.Visible = false;
            this.pnlSIMS.Visible = true;
        }
        /// <summary>
        /// Chooses a mode from PersonType: folder mode fills cbDocType from folders and selects
        /// defaultItem, while any other value repeats the bound setup and then selects the first
        /// type.
        /// </summary>
        public void Setup(int PersonType, List<string> folders, string defaultItem, AvailablePlugin Plug)
        {
            isSetup = true;
            plug = Plug;
            personType = PersonType;
            SimsSetupData smsSetupData = plug.Instance.ReturnSetupData();
                        
            DataTable dt = new DataTable();

            dt.Columns.Add("0");
            dt.Columns.Add("1");

            cbDocType.Text = "";
            if (personType != 5)
            {                
                cbDocType.Sorted = false;
                foreach (KeyValuePair<string, string> kvp in smsSetupData.DocumentTypes)
                {
                    dt.Rows.Add(kvp.Key, kvp.Value);
                }
                cbDocType.DataSource = dt;
                cbDocType.DisplayMember = "1";
                cbDocType.ValueMember = "0";

                DataTable dt2 = new DataTable();
                dt2.Columns.Add("0");
                dt2.Columns.Add("1");

                bool first = true;
                foreach (KeyValuePair<string, string> kvp in smsSetupData.DocumentStatuses)
                {
                    if (first)
                    {
                        docStatus = kvp.Key.ToString();
                        first = false;                       
                    }
                    dt2.Rows.Add(kvp.Key, kvp.Value);
                    first = false;
                }
                cbDocStatus.DataSource = dt2;
                cbDocStatus.DisplayMember = "1";
                cbDocStatus.ValueMember = "0";

                tbNotes.Text = "";
                tbSummary.Text = "";

                // Swallows the exception when SelectedValue is null, leaving DocType unchanged.
                try
                {
                    DocType = cbDocType.SelectedValue.ToString();
                }
                catch
                { }
                pnlFMS.Visible = false;
                pnlSIMS.Visible = true;

                //Default
                if (cbDocType.Items.Count > 0)
                {
                    // If index 0 is already selected this raises no change event, so the DocType
                    // read just above still holds.
                    cbDocType.SelectedIndex = 0;
                }

            }
            else
            {
                this.GetFolders(folders);
                pnlFMS.Visible = true;
                pnlSIMS.Visible = false;

                tbAddKeywords.Clear();
                lbKeywords.Items.Clear();
                // Items had " (Default)" stripped, so defaultItem is matched against the stripped
                // names; for example "Reports (Default)" must be passed as "Reports".
                cbDocType.SelectedItem = defaultItem;

            }
        
            isSetup = false;
                
        }

        private void GetFolders(List<string> folders)
        {
            // DataSource is cleared first because Items cannot be edited while the combo box is
            // bound.
            this.cbDocType.DataSource = null;
            this.cbDocType.Items.Clear();
            foreach (string s in folders)
            {
                //Hack to remove (Default) from the strings in the list
                string t = s.Replace(" (Default)", "");
                this.cbDocType.Items.Add(t);
            }
            // Sorted is set after filling, which sorts the folder names alphabetically.
            this.cbDocType.Sorted = true;

        }

        private void SetPersonType(int PersonType)
        {
            personType = PersonType;
        }

        private void cbDocType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In folder mode the items are plain strings with no ValueMember, so the shown text
            // becomes DocType, or "" with nothing selected.
            if (personType == 5)
            {
                try
                {
                    DocType = Convert.ToString(cbDocType.SelectedItem);
                }
                catch (Exception)
                { }
            }
            else
            {
                if(cbDocType.SelectedValue!=null)
                    DocType = cbDocType.SelectedValue.ToString();                
            }
        }

        private void cbDocStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isSetup)
                if(cbDocStatus.SelectedValue!=null)
                    docStatus = cbDocStatus.SelectedValue.ToString();
        }

        private void tbSummary_TextChanged(object sender, EventArgs e)
        {
            Summary = tbSummary.Text;
        }

        private void tbNotes_TextChanged(object sender, EventArgs e)
        {
            Notes = tbNotes.Text;
        }

        /// <summary>
        /// Add button: rejects empty text and exact duplicates with a message box, and clears the
        /// input only after a successful add.
        /// </summary>
        private void kryptonButton2_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbAddKeywords.Text))
            {
                if (!lbKeywords.Items.Contains(tbAddKeywords.Text))
                {
                    lbKeywords.Items.Add(tbAddKeywords.Text);
                    tbAddKeywords.Clear();
                }
                else
                {
                    MessageBox.Show("Folder name already exists.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Folder name cannot be empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the list box items in display order into a new list, so callers do not hold the
        /// control's own collection.
        /// </summary>
        public ArrayList ReturnKeywords()
        {
            ArrayList ret = new ArrayList();
            foreach (object o in lbKeywords.Items)
                ret.Add(o);

            return ret;
        }

        /// <summary>
        /// Remove button: removes the selected keyword, and any exception it raises is swallowed.
        /// </summary>
        private void kryptonButton3_Click(object sender, EventArgs e)
        {
            try
            {
                lbKeywords.Items.Remove(lbKeywords.SelectedItem);
            }
            catch
            { }
        }

        private void kryptonButton1_Click(object sender, EventArgs e)
        {
            string test = Convert.ToString(cbDocType.SelectedValue);
            string test2 = DocType.ToString();
        }
    }
}
