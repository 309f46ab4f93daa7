/*
 * Lists the people of one destination in a read-only grid, from the plug-in's GetAgents,
 * GetContacts, GetStaff or GetPupils table. The rows are narrowed by a DataView row filter built
 * from the surname box and, for pupils, the group boxes. Setup must run first: it picks the list,
 * fills the pupil filters from setupData and loads the rows. The loading flag keeps the change
 * handlers quiet while the code itself changes controls. RecountRows copies the selected PersonID
 * values into PersonIDs and calls the Next delegates, so the owner must set them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using GenericPluginMasterInterfaceNamespace.Types;
using SimsBridgeInterface;

namespace ManagedScanDesktop
{
    /// <summary>
    /// The second panel: the people of the chosen destination, from the records plug-in, with a
    /// surname search and, for pupils, status and group filters. The selected rows' ids are in
    /// PersonIDs; Next is enabled while at least one row is selected.
    /// </summary>
    public partial class SelectPerson : UserControl
    {
        public UpdatePanel updatePanel;
        public EnableBtnBack enableBtnBack;
        public EnableBtnNext enableBtnNext;
        public DisableBtnBack disableBtnBack;
        public DisableBtnNext disableBtnNext;

        public SimsSetupData setupData;
        public WebClasses.LoginCredentials lc;

        /// <summary>The lists as last loaded, with columns PersonID, Surname, Forename and Title.</summary>
        public DataTable tblStaff;
        public DataTable tblContacts;
        public DataTable tblAgents;

        /// <summary>
        /// Refilled by RecountRows and emptied by Clear. PersonIDs returns this same list, so
        /// callers see later changes.
        /// </summary>
        private readonly List<int> personIDs = new List<int>();
        private AvailablePlugin plug;
        /// <summary>
        /// Holds the value given to Setup. Any value other than 0, 1 or 2 loads pupils.
        /// </summary>
        private int personType;
        private bool pupils;
        private bool loading;

        public List<int> PersonIDs
        {
            get { return personIDs; }
        }

        public SelectPerson()
        {
            InitializeComponent();
        }

        public void SetPlugin(AvailablePlugin Plug)
        {
            plug = Plug;
        }

        /// <summary>Loads the people of a destination: 0 agents, 1 contacts, 2 staff, 3 and 4 pupils.</summary>
        public void Setup(int PersonType, Scanner Scanner, bool DemoData, SqlConnection Conn, AvailablePlugin Plug)
        {
            // Set before the boxes are rebound, because binding raises SelectedIndexChanged, which
            // would otherwise reload or refilter partway through.
            loading = true;
            personType = PersonType;
            plug = Plug;
            pupils = personType == 3 || personType == 4;
            foreach (ComboBox box in new ComboBox[] { cbStatus, cbRegGroup, cbYearGroup, cbHouse })
            {
                box.Visible = pupils;
            }
            tbSearch.Text = "";
            if (pupils)
            {
                Bind(cbStatus, setupData.StatusCodes, null);
                cbStatus.SelectedValue = "Current";
                // The "all" entry has an empty code, which ApplyFilter reads as no group
                // condition.
                Bind(cbRegGroup, Descriptions(setupData.RegistrationGroups), "(All registration groups)");
                Bind(cbYearGroup, Descriptions(setupData.YearGroups), "(All year groups)");
                Bind(cbHouse, Descriptions(setupData.HouseGroups), "(All houses)");
            }
            LoadPeople();
            loading = false;
            // Runs once after loading ends, because the selection changes made during loading were
            // ignored.
            RecountRows();
        }

        private static Dictionary<string, string> Descriptions(Dictionary<string, DescriptionsClass> groups)
        {
            Dictionary<string, string> descriptions = new Dictionary<string, string>();
            foreach (KeyValuePair<string, DescriptionsClass> group in groups)
            {
                descriptions.Add(group.Key, group.Value.Description);
            }
            return descriptions;
        }

        /// <summary>Binds code/description pairs, after an "all" entry with an empty code when one is named.</summary>
        private static void Bind(ComboBox box, Dictionary<string, string> items, string all)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Code");
            table.Columns.Add("Text");
            if (all != null) table.Rows.Add("", all);
            foreach (KeyValuePair<string, string> item in items)
            {
                table.Rows.Add(item.Key, item.Value);
            }
            box.DataSource = table;
            box.DisplayMember = "Text";
            box.ValueMember = "Code";
        }

        /// <summary>
        /// Renames the first columns by position, in place, whatever the plug-in called them. A
        /// table with fewer columns than names throws, and any extra columns keep their names.
        /// </summary>
        private static DataTable Named(DataTable table, params string[] names)
        {
            for (int i = 0; i < names.Length; i++)
            {
                table.Columns[i].ColumnName = names[i];
            }
            return table;
        }

        private void LoadPeople()
        {
            // Saves and restores the flag. A call from Setup leaves loading on, while a call from
            // the status box turns it off again afterwards.
            bool wasLoading = loading;
            loading = true;
            Cursor = Cursors.WaitCursor;
            DataTable people;
            switch (personType)
            {
                case 0:
                    // The table is also kept in tblAgents. Pupil tables are not stored in any
                    // field.
                    people = tblAgents = Named(plug.Instance.GetAgents(), "PersonID", "Surname", "Forename", "Title");
                    break;
                case 1:
                    people = tblContacts = Named(plug.Instance.GetContacts(), "PersonID", "Surname", "Forename", "Title");
                    break;
                case 2:
                    people = tblStaff = Named(plug.Instance.GetStaff(), "PersonID", "Surname", "Forename", "Title", "Code");
                    break;
                default:
                    // Pupils are fetched for the selected status. The group filters act only on
                    // the rows already loaded.
                    people = Named(plug.Instance.GetPupils((string)cbStatus.SelectedValue), "PersonID", "Surname", "Forename", "Admission No", "RegGroup", "YearGroup", "House");
                    break;
            }
            // Binding through a DataView lets ApplyFilter narrow the rows with RowFilter without
            // changing the table.
            dgPeople.DataSource = new DataView(people);
            ApplyFilter();
            Cursor = Cursors.Default;
            loading = wasLoading;
        }

        private void ApplyFilter()
        {
            DataView view = dgPeople.DataSource as DataView;
            if (view == null) return;
            // Quotes are doubled and * and % are bracketed so the typed text matches literally,
            // then a trailing * makes it a prefix match. For example, O'Ne gives Surname LIKE
            // 'O''Ne*', and empty text gives LIKE '*'.
            string filter = "Surname LIKE '" + tbSearch.Text.Replace("'", "''").Replace("*", "[*]").Replace("%", "[%]") + "*'";
            if (pupils)
            {
                // Each chosen group adds an AND condition on its column; year group 7 adds AND
                // YearGroup = '7'. An empty code or no selection adds nothing.
                if (!string.IsNullOrEmpty(cbRegGroup.SelectedValue as string)) filter += " AND RegGroup = '" + cbRegGroup.SelectedValue + "'";
                if (!string.IsNullOrEmpty(cbYearGroup.SelectedValue as string)) filter += " AND YearGroup = '" + cbYearGroup.SelectedValue + "'";
                if (!string.IsNullOrEmpty(cbHouse.SelectedValue as string)) filter += " AND House = '" + cbHouse.SelectedValue + "'";
            }
            view.RowFilter = filter;
            // Refiltering drops the selection. Any resulting SelectionChanged recounts PersonIDs
            // unless loading.
            dgPeople.ClearSelection();
        }

        private void Filter_Changed(object sender, EventArgs e)
        {
            if (!loading) ApplyFilter();
        }

        private void cbStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The status changes the query itself, so it reloads the rows rather than refiltering
            // them.
            if (!loading) LoadPeople();
        }

        public void dgSelectionMode(bool multiSelect)
        {
            dgPeople.MultiSelect = multiSelect;
        }

        /// <summary>Reads the selected rows into PersonIDs, in list order, and enables Next when there are any.</summary>
        public void RecountRows()
        {
            // Walks every row in grid order rather than SelectedRows, so the ids come out in
            // display order.
            personIDs.Clear();
            foreach (DataGridViewRow row in dgPeople.Rows)
            {
                if (row.Selected) personIDs.Add(Convert.ToInt32(row.Cells["PersonID"].Value));
            }
            // Both delegates are called with no null check.
            if (personIDs.Count > 0) enableBtnNext();
            else disableBtnNext();
        }

        public void Clear()
        {
            // Outside loading, this refilters through Filter_Changed, and that clears the
            // selection too.
            tbSearch.Text = "";
            dgPeople.ClearSelection();
            personIDs.Clear();
        }

        public void SelectAllRows()
        {
            dgPeople.SelectAll();
            RecountRows();
        }

        private void dgPeople_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Runs after each binding. It hides the id column, whose cells RecountRows still
            // reads, and leaves no current cell or selection.
            dgPeople.Columns["PersonID"].Visible = false;
            dgPeople.CurrentCell = null;
            dgPeople.ClearSelection();
        }

        private void dgPeople_SelectionChanged(object sender, EventArgs e)
        {
            if (!loading) RecountRows();
        }

        private void dgPeople_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header double click has a row index of -1 and is ignored. Moving to the next panel
            // also needs a selection already counted.
            if (e.RowIndex >= 0 && personIDs.Count > 0) updatePanel(Direction.Next);
        }
    }
}
