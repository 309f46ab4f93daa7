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
    public class SelectDestination : UserControl
    {
        private Label lblSchoolName;
        private Label lblSchoolDetails;
        private PictureBox pbSchoolLogo;
        private FlowLayoutPanel pnlDestinations;
        private Button btnStudent;
        private Button btnStaff;
        private Button btnContact;
        private Button btnAgent;

        public UpdatePanel updatePanel;

        private AvailablePlugin plug;
        private bool demoData;

        public int PersonType { get; private set; }

        public SelectDestination()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblSchoolName = new Label();
            this.lblSchoolDetails = new Label();
            this.pbSchoolLogo = new PictureBox();
            this.pnlDestinations = new FlowLayoutPanel();
            this.btnStudent = Destination("Student", 3);
            this.btnStaff = Destination("Staff", 2);
            this.btnContact = Destination("Contact", 1);
            this.btnAgent = Destination("Agent", 0);
            this.SuspendLayout();
            this.pbSchoolLogo.Location = new Point(12, 12);
            this.pbSchoolLogo.Size = new Size(64, 64);
            this.pbSchoolLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.lblSchoolName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.lblSchoolName.Location = new Point(88, 12);
            this.lblSchoolName.Size = new Size(480, 24);
            this.lblSchoolDetails.Location = new Point(88, 40);
            this.lblSchoolDetails.Size = new Size(480, 40);
            this.pnlDestinations.Location = new Point(12, 100);
            this.pnlDestinations.Size = new Size(576, 280);
            this.pnlDestinations.Controls.AddRange(new Control[] { this.btnStudent, this.btnStaff, this.btnContact, this.btnAgent });
            this.Controls.AddRange(new Control[] { this.pbSchoolLogo, this.lblSchoolName, this.lblSchoolDetails, this.pnlDestinations });
            this.Name = "SelectDestination";
            this.Size = new Size(600, 400);
            this.ResumeLayout(false);
        }

        private Button Destination(string text, int personType)
        {
            Button button = new Button();
            button.Text = text;
            button.Name = "btn" + text;
            button.Tag = personType;
            button.Size = new Size(130, 90);
            button.Enabled = false;
            button.TextImageRelation = TextImageRelation.ImageAboveText;
            button.Click += new EventHandler(this.btnDestination_Click);
            return button;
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
            foreach (Button button in pnlDestinations.Controls) button.Image = Properties.Resources.NewDocumentHS;
        }

        public void DisableButtonImages()
        {
            foreach (Button button in pnlDestinations.Controls) button.Image = null;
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
            foreach (Button button in pnlDestinations.Controls) button.Enabled = false;
        }

        /// <summary>Shows the signed-in school's name, head teacher, numbers and logo.</summary>
        public void SchoolDetails()
        {
            lblSchoolName.Text = plug.Instance.ReturnSchoolName() + (demoData ? " (demo data)" : "");
            lblSchoolDetails.Text = "Head teacher: " + plug.Instance.ReturnHeadTeacher() + Environment.NewLine
                + "LEA " + plug.Instance.ReturnLeaNumber() + ", school number " + plug.Instance.ReturnSchoolNumber();
            pbSchoolLogo.Image = plug.Instance.ReturnSchoolLogo();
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
