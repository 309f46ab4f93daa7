/*
 * Fills the about dialog from the product version and the dealer fields of the given
 * configuration. The dealer logo is shown only when its path is set and the file exists.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    /// <summary>The product and its version, and the dealer's details from config.xml.</summary>
    public partial class frmAbout : Form
    {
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
                // A custom logo size applies only when both sides are positive. With width 0 and
                // height 50, the designer's 100 by 100 zoomed box stays.
                if (configurationInformation.DealerLogoWidth > 0 && configurationInformation.DealerLogoHeight > 0)
                    pbDealerLogo.Size = new Size(configurationInformation.DealerLogoWidth, configurationInformation.DealerLogoHeight);
            }
        }
    }
}
