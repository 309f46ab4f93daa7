using System;
using System.Drawing;
using System.Windows.Forms;
using GenericPluginMasterInterfaceNamespace.Types;

namespace ManagedScanDesktop
{
    /// <summary>
    /// The first panel: the school's details and a button for each destination. A destination is
    /// enabled only while the signed-in user may write to it; choosing one sets PersonType
    /// (0 agent, 1 contact, 2 staff, 3 student) and moves on to the person panel.
    /// </summary>
    public partial class SelectDestination : UserControl
    {
        public UpdatePanel updatePanel;

        /// <summary>The settings, for the demo school's name, text and logo.</summary>
        public Extensions.ConfigurationInformation configurationInformation;

        private AvailablePlugin plug;
        private bool demoData;

        public int PersonType { get; private set; }

        public SelectDestination()
        {
            InitializeComponent();
        }

        private void btnDestination_Click(object sender, EventArgs e)
        {
            PersonType = (int)((Button)sender).Tag;
            updatePanel(Direction.Next);
        }

        public void SetPlugin(AvailablePlugin Plug, bool DemoData)
        {
            plug = Plug;
            demoData = DemoData;
        }

        public void EnableButtonImages()
        {
            foreach (Button button in pnlDestinations.Controls)
            {
                button.Image = Properties.Resources.NewDocumentHS;
            }
        }

        public void DisableButtonImages()
        {
            foreach (Button button in pnlDestinations.Controls)
            {
                button.Image = null;
            }
        }

        /// <summary>Enables each destination the user may write to.</summary>
        public void EnableSIMSButtons()
        {
            btnStudent.Enabled = plug.Instance.IsStudentsAvailable(true);
            btnStaff.Enabled = plug.Instance.IsStaffAvailable(true);
            btnContact.Enabled = plug.Instance.IsContactsAvailable(true);
            btnAgent.Enabled = plug.Instance.IsAgentsAvailable(true);
        }

        public void DisableSIMSButtons()
        {
            foreach (Button button in pnlDestinations.Controls)
            {
                button.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the signed-in school's name, head teacher, numbers and logo. In demo mode the demo school's name,
        /// text and logo (at its saved size) from the settings take their place where they are set.
        /// </summary>
        public void SchoolDetails()
        {
            lblSchoolName.Text = plug.Instance.ReturnSchoolName();
            lblSchoolDetails.Text = "Head teacher: " + plug.Instance.ReturnHeadTeacher() + Environment.NewLine
                + "LEA " + plug.Instance.ReturnLeaNumber() + ", school number " + plug.Instance.ReturnSchoolNumber();
            pbSchoolLogo.Image = plug.Instance.ReturnSchoolLogo();
            if (!demoData) return;
            if (!string.IsNullOrEmpty(configurationInformation.DemoSchoolName)) lblSchoolName.Text = configurationInformation.DemoSchoolName;
            if (!string.IsNullOrEmpty(configurationInformation.DemoSchoolText)) lblSchoolDetails.Text = configurationInformation.DemoSchoolText;
            if (System.IO.File.Exists(configurationInformation.DemoSchoolLogo))
            {
                pbSchoolLogo.Image = Image.FromFile(configurationInformation.DemoSchoolLogo);
                pbSchoolLogo.Size = new Size(configurationInformation.DemoLogoWidth, configurationInformation.DemoLogoHeight);
            }
        }

        /// <summary>Puts the focus on the first enabled destination.</summary>
        public void initialFocus()
        {
            foreach (Button button in pnlDestinations.Controls)
            {
                if (button.Enabled)
                {
                    button.Focus();
                    return;
                }
            }
        }
    }
}
