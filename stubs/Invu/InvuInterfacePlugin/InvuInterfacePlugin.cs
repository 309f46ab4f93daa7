// Stand-in for the document-management system: the plug-in works on a repository folder on this
// machine, which SetBusinessServer names. Its index.xml holds the users, information types with
// their templates and attributes, the groups (folders) and the indexed documents with their
// attribute data; indexed files are copied into its files folder.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InvuInterface;

namespace InvuInterfacePlugin
{
    public class InvuInterfacePlugin : IInvuInterface
    {
        private string folder;
        private XElement index;
        private bool session;
        private readonly Dictionary<int, string> attributeData = new Dictionary<int, string>();

        private XElement Index
        {
            get
            {
                if (!session) throw new InvalidOperationException("No document-management session has been started.");
                return index;
            }
        }

        private static int Id(XElement e) { return (int)e.Attribute("ID"); }

        private static int[] Ids(XElement e, string name)
        {
            return ((string)e.Attribute(name) ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }

        private XElement Group(string id)
        {
            XElement group = Index.Elements("Group").FirstOrDefault(g => (string)g.Attribute("ID") == id);
            if (group == null) throw new ArgumentException("There is no folder " + id + ".");
            return group;
        }

        private int NextId() { return Index.Elements().Where(e => e.Attribute("ID") != null).Select(Id).DefaultIfEmpty(0).Max() + 1; }

        private void Save() { index.Document.Save(Path.Combine(folder, "index.xml")); }

        public void SetBusinessServer(string server)
        {
            string file = Path.Combine(server ?? "", "index.xml");
            if (!File.Exists(file)) throw new DirectoryNotFoundException("There is no document-management repository at " + server + ".");
            folder = server;
            index = XDocument.Load(file).Root;
            session = false;
        }

        public void StartSession(string domain, string userName, string password)
        {
            if (index == null) throw new InvalidOperationException("No business server has been set.");
            session = index.Elements("User").Any(u => string.Equals((string)u.Attribute("Domain"), domain, StringComparison.OrdinalIgnoreCase)
                && (string)u.Attribute("Name") == userName && (string)u.Attribute("Password") == password);
            if (!session) throw new UnauthorizedAccessException("The domain, user name or password is not valid.");
        }

        public DataTable ListAllEntities(EntityRoot root)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Title");
            table.Columns.Add("ParentID", typeof(int));
            table.Columns.Add("Type");
            table.Columns.Add("EntityType");
            table.Columns.Add("SecurityProfileIDs", typeof(int[]));
            table.Columns.Add("MemberIDs", typeof(int[]));
            table.Columns.Add("InfoTypeIDs", typeof(int[]));
            table.Columns.Add("Email");
            foreach (XElement g in Index.Elements("Group"))
            {
                string kind = (string)g.Attribute("Kind");
                table.Rows.Add(Id(g), (string)g.Attribute("Title"), (int)g.Attribute("ParentID"), root == EntityRoot.Groups ? kind : EntityType.Folder.ToString(), kind,
                    Ids(g, "SecurityProfileIDs"), Ids(g, "MemberIDs"), Ids(g, "InfoTypeIDs"), (string)g.Attribute("Email"));
            }
            if (root == EntityRoot.Documents)
                foreach (XElement d in Index.Elements("Document"))
                    table.Rows.Add(Id(d), (string)d.Attribute("Title"), (int)d.Attribute("Folder"), EntityType.Entity.ToString(), EntityType.Entity.ToString(), new int[0], new int[0], new int[0], "");
            return table;
        }

        private static DataTable IdsAndNames(IEnumerable<XElement> items)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name");
            foreach (XElement item in items) table.Rows.Add(Id(item), (string)item.Attribute("Name"));
            return table;
        }

        public DataTable ListAllInformationTypes() { return IdsAndNames(Index.Elements("InformationType")); }

        public DataTable ListTemplatesForInformationType(int informationTypeId)
        {
            return IdsAndNames(Index.Elements("InformationType").Where(t => Id(t) == informationTypeId).Elements("Template"));
        }

        public Dictionary<int, string> ListAttributesForTemplate(int templateId)
        {
            return Index.Descendants("Template").Where(t => Id(t) == templateId).Elements("Attribute").ToDictionary(Id, a => (string)a.Attribute("Name"));
        }

        public int CreateGroupEntity(string title, string rootFolderId, string parentId, int[] securityProfileIds, int[] memberIds, string email, int[] informationTypeIds)
        {
            Group(rootFolderId);
            Group(parentId);
            int id = NextId();
            Index.Add(new XElement("Group", new XAttribute("ID", id), new XAttribute("Title", title), new XAttribute("ParentID", parentId),
                new XAttribute("Kind", EntityType.GroupInstance.ToString()), new XAttribute("SecurityProfileIDs", string.Join(" ", securityProfileIds)),
                new XAttribute("MemberIDs", string.Join(" ", memberIds)), new XAttribute("Email", email ?? ""), new XAttribute("InfoTypeIDs", string.Join(" ", informationTypeIds))));
            Save();
            return id;
        }

        public void AddAttributeIndexData(int attributeId, string value) { attributeData[attributeId] = value; }

        public void ClearAttributeIndexData() { attributeData.Clear(); }

        /// <summary>Copies the file into the repository and indexes it in the folder with the attribute data given so far.</summary>
        public void IndexDocument(string file, int folderId, int informationType, int standardDocument)
        {
            Group(folderId.ToString());
            int id = NextId();
            string stored = Path.Combine("files", id + "_" + Path.GetFileName(file));
            Directory.CreateDirectory(Path.Combine(folder, "files"));
            File.Copy(file, Path.Combine(folder, stored));
            Index.Add(new XElement("Document", new XAttribute("ID", id), new XAttribute("Title", Path.GetFileName(file)), new XAttribute("Folder", folderId),
                new XAttribute("InformationType", informationType), new XAttribute("Template", standardDocument), new XAttribute("File", stored),
                attributeData.Select(a => new XElement("Attribute", new XAttribute("ID", a.Key), new XAttribute("Value", a.Value ?? "")))));
            Save();
        }
    }
}
