using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>The product and its version, and the dealer's details from config.xml.</summary>
    public class frmAbout : Form
    {
        private Label lblProduct;
        private Label lblDealer;
        private PictureBox pbDealerLogo;
        private Button btnOK;

        public frmAbout(Extensions.ConfigurationInformation configurationInformation)
        {
            InitializeComponent();
            lblProduct.Text = "BITS Managed Scan Desktop" + Environment.NewLine + "Version " + Application.ProductVersion;
            lblDealer.Text = "Supplied by: " + configurationInformation.DealerName + Environment.NewLine
                + "Phone: " + configurationInformation.DealerPhone + Environment.NewLine
                + "Email: " + configurationInformation.DealerEmail + Environment.NewLine
                + "Website: " + configurationInformation.DealerWebsite;
            if (!string.IsNullOrEmpty(configurationInformation.DealerLogo) && File.Exists(configurationInformation.DealerLogo))
            {
                pbDealerLogo.Image = Image.FromFile(configurationInformation.DealerLogo);
                if (configurationInformation.DealerLogoWidth > 0 && configurationInformation.DealerLogoHeight > 0)
                    pbDealerLogo.Size = new Size(configurationInformation.DealerLogoWidth, configurationInformation.DealerLogoHeight);
            }
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblDealer = new Label();
            this.pbDealerLogo = new PictureBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold);
            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Size = new Size(300, 40);
            this.lblDealer.Name = "lblDealer";
            this.lblDealer.Location = new Point(12, 60);
            this.lblDealer.Size = new Size(300, 70);
            this.pbDealerLogo.Location = new Point(320, 12);
            this.pbDealerLogo.Size = new Size(100, 100);
            this.pbDealerLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnOK.Text = "OK";
            this.btnOK.Location = new Point(345, 135);
            this.btnOK.DialogResult = DialogResult.OK;
            this.AcceptButton = this.btnOK;
            this.ClientSize = new Size(432, 170);
            this.Controls.AddRange(new Control[] { this.lblProduct, this.lblDealer, this.pbDealerLogo, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }
    }
}
