// Stand-in for the scanner device, compiled into the program. It has one source; each scan is one
// blank page written into the program's Temp folder as a tif or pdf file, which is handed to
// scanComplete.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ManagedScanDesktop
{
    public delegate void ScanComplete(string[] files);

    public class Scanner
    {
        public const string Source = "Stand-in scanner";

        public ScanComplete scanComplete;

        /// <summary>"tif" or "pdf".</summary>
        public string destinationType = "pdf";

        /// <summary>The window handle parents a device's own dialogs; the stand-in has none.</summary>
        public Scanner(IntPtr hwnd)
        {
        }

        public void SelectScanner()
        {
            MessageBox.Show("Source: " + Source, "Select Scanner", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void Scan(IWin32Window parent, string attachContextProfiles)
        {
            string file = Extensions.GetAppDataFolder() + @"Temp\Scan_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "." + destinationType;
            if (destinationType == "tif")
            {
                using (Bitmap page = new Bitmap(850, 1100))
                using (MemoryStream tif = new MemoryStream())
                {
                    using (Graphics g = Graphics.FromImage(page)) g.Clear(Color.White);
                    page.Save(tif, ImageFormat.Tiff);
                    File.WriteAllBytes(file, tif.ToArray());
                }
            }
            else
            {
                File.WriteAllText(file, BlankPdf(), Encoding.ASCII);
            }
            scanComplete(new string[] { file });
        }

        /// <summary>A one-page PDF with an empty A4 page.</summary>
        private static string BlankPdf()
        {
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] >>"
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            StringBuilder xref = new StringBuilder("xref\n0 4\n0000000000 65535 f \n");
            for (int i = 0; i < objects.Length; i++)
            {
                xref.Append(pdf.Length.ToString("D10") + " 00000 n \n");
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int start = pdf.Length;
            return pdf.Append(xref).Append("trailer\n<< /Size 4 /Root 1 0 R >>\nstartxref\n" + start + "\n%%EOF\n").ToString();
        }
    }
}
