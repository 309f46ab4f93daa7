// Stand-in for the OLE document-properties component, which is COM and not on this machine.
// The summary keywords of a document are kept in a file beside it, "<document>.keywords".
using System.IO;

namespace DSOFile
{
    public enum dsoFileOpenOptions
    {
        dsoOptionOpenReadOnlyIfNoWriteAccess
    }

    public class SummaryProperties
    {
        public string Keywords { get; set; }
    }

    public class OleDocumentProperties
    {
        private string path;

        public SummaryProperties SummaryProperties { get; private set; }

        public void Open(string sFileName, bool readOnly, dsoFileOpenOptions options)
        {
            if (!File.Exists(sFileName)) throw new FileNotFoundException("The document was not found.", sFileName);
            path = sFileName;
            SummaryProperties = new SummaryProperties();
            if (File.Exists(path + ".keywords")) SummaryProperties.Keywords = File.ReadAllText(path + ".keywords");
        }

        public void Close(bool saveBeforeClose)
        {
            if (saveBeforeClose) File.WriteAllText(path + ".keywords", SummaryProperties.Keywords ?? "");
            path = null;
        }
    }
}
