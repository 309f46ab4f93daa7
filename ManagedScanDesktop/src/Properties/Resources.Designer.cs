namespace ManagedScanDesktop.Properties {
    using System;
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// Strongly-typed access to Resources.resx (placeholder images).
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) resourceMan = new ResourceManager("ManagedScanDesktop.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap NewDocumentHS {
            get { return (Bitmap)ResourceManager.GetObject("NewDocumentHS"); }
        }

        internal static Bitmap OpenFolder {
            get { return (Bitmap)ResourceManager.GetObject("OpenFolder"); }
        }

        internal static Bitmap RO_Mx2_24_delete {
            get { return (Bitmap)ResourceManager.GetObject("RO_Mx2_24_delete"); }
        }

        internal static Bitmap key {
            get { return (Bitmap)ResourceManager.GetObject("key"); }
        }
    }
}
