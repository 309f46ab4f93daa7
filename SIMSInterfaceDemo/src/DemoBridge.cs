/*
 * Serves a school's records from an XML file whose root element is loaded once by Initialize and
 * kept in memory, which every other member reads, so Initialize must be called first. The
 * credentials passed to it are not used. Read methods filter the root's child elements by name and
 * attribute, and shape them into dictionaries or into DataTables with numbered columns that
 * callers read by position. AddDocuments is the only writer: it appends Document elements and then
 * saves the whole document back to the same path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using SimsBridgeInterface;

namespace SIMSInterfaceDemo
{
    /// <summary>
    /// The demo records plug-in. It works on SIMSInterfaceDemo.xml beside it: a demo school with
    /// pupils, contacts, staff and agents. Any user name signs in, and filed documents are
    /// recorded in the data. Its tables have the same columns as SimsBridge's.
    /// </summary>
    public class DemoBridge : ISimsBridgeInterface
    {
        /// <summary>
        /// Path set by Initialize and reused by AddDocuments, so saves go back to the file that was
        /// loaded.
        /// </summary>
        private string file;
        /// <summary>
        /// Root element of the loaded document; it stays null until Initialize runs.
        /// </summary>
        private XElement data;

        /// <summary>
        /// A missing attribute becomes an empty string, so table cells and dictionary keys built
        /// from it are never null.
        /// </summary>
        private static string Text(XElement e, string name) { return (string)e.Attribute(name) ?? ""; }

        private static DataTable Table(int columns)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < columns; i++)
            {
                // Columns are named "0", "1" and so on, and Rows.Add fills them in argument order.
                table.Columns.Add(i.ToString());
            }
            return table;
        }

        private XElement Pupil(int id)
        {
            foreach (XElement p in data.Elements("Pupil"))
            {
                // The explicit int cast throws if a Pupil has no ID attribute or a non-numeric
                // one.
                if ((int)p.Attribute("ID") == id) return p;
            }
            return null;
        }

        public void Initialize(string userName, string password)
        {
            // The file is looked up beside the assembly, not in the working directory.
            file = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "SIMSInterfaceDemo.xml");
            data = XDocument.Load(file).Root;
        }

        public int ReturnSchoolId() { return (int)data.Attribute("SchoolId"); }
        public int ReturnLeaId() { return (int)data.Attribute("LeaId"); }
        public string ReturnSchoolName() { return Text(data, "SchoolName"); }
        public string ReturnSchoolNumber() { return Text(data, "SchoolNumber"); }
        public string ReturnLeaNumber() { return Text(data, "LeaNumber"); }
        public string ReturnHeadTeacher() { return Text(data, "HeadTeacher"); }
        public Image ReturnSchoolLogo() { return null; }

        private Dictionary<string, DescriptionsClass> Groups(string kind)
        {
            Dictionary<string, DescriptionsClass> groups = new Dictionary<string, DescriptionsClass>();
            foreach (XElement g in data.Elements("Group"))
            {
                // Only groups whose Kind matches are kept; Add throws on a second group with the
                // same Code within one kind.
                if (Text(g, "Kind") == kind) groups.Add(Text(g, "Code"), new DescriptionsClass(Text(g, "ShortName"), Text(g, "Description")));
            }
            return groups;
        }

        /// <summary>The code and description of each element of that name.</summary>
        private Dictionary<string, string> Descriptions(string name)
        {
            Dictionary<string, string> descriptions = new Dictionary<string, string>();
            foreach (XElement e in data.Elements(name))
            {
                // Add throws if two elements of this name share a Code.
                descriptions.Add(Text(e, "Code"), Text(e, "Description"));
            }
            return descriptions;
        }

        public SimsSetupData ReturnSetupData()
        {
            SimsSetupData setup = new SimsSetupData();
            setup.DocumentTypes = Descriptions("DocumentType");
            setup.DocumentStatuses = Descriptions("DocumentStatus");
            setup.HouseGroups = Groups("House");
            setup.YearGroups = Groups("Year");
            setup.RegistrationGroups = Groups("Registration");
            return setup;
        }

        /// <summary>
        /// All four sources report as available whether or not write access is asked for.
        /// </summary>
        public bool IsStudentsAvailable(bool writable) { return true; }
        public bool IsContactsAvailable(bool writable) { return true; }
        public bool IsAgentsAvailable(bool writable) { return true; }
        public bool IsStaffAvailable(bool writable) { return true; }

        /// <summary>Person id, surname, forename and title; staff also have an (empty) code column.</summary>
        private DataTable People(int type, int columns)
        {
            DataTable table = Table(columns);
            foreach (XElement p in data.Elements("Person"))
            {
                // Only four values are given, so a fifth column, as for staff, is left empty in
                // every row.
                if ((int)p.Attribute("Type") == type) table.Rows.Add(Text(p, "ID"), Text(p, "Surname"), Text(p, "Forename"), Text(p, "Title"));
            }
            return table;
        }

        /// <summary>
        /// The Type attribute selects the person kind: 0 for agents, 1 for contacts and 2 for
        /// staff.
        /// </summary>
        public DataTable GetAgents() { return People(0, 4); }
        public DataTable GetContacts() { return People(1, 4); }
        public DataTable GetStaff() { return People(2, 5); }

        /// <summary>Pupils of a status (all when none): "Current" and "On Roll" are current pupils, "Ever On Roll" adds leavers.</summary>
        public DataTable GetPupils(string status)
        {
            // For example, "On Roll" gives {Current}, "Ever On Roll" gives {Current, Leavers},
            // "Leavers" gives {Leavers}, and null or "" gives no filter.
            string[] covered = string.IsNullOrEmpty(status) ? null : status == "On Roll" ? new[] { "Current" } : status == "Ever On Roll" ? new[] { "Current", "Leavers" } : new[] { status };
            DataTable table = Table(7);
            foreach (XElement p in data.Elements("Pupil"))
            {
                // The Status match is exact and case-sensitive.
                if (covered == null || Array.IndexOf(covered, Text(p, "Status")) >= 0)
                    table.Rows.Add(Text(p, "ID"), Text(p, "Surname"), Text(p, "Forename"), Text(p, "AdmissionNumber"), Text(p, "RegGroup"), Text(p, "YearGroup"), Text(p, "House"));
            }
            return table;
        }

        /// <summary>The three general categories, and for one pupil each category of its records.</summary>
        public DataTable GetPupilDocumentCatagories(string[] pupilIds)
        {
            DataTable table = Table(3);
            // The third column is "0" for these fixed categories and "1" for categories taken from
            // the pupil's records.
            table.Rows.Add("STUDMED", "Medical Note", "0");
            table.Rows.Add("PERSON", "General Document", "0");
            table.Rows.Add("SENFDESC", "SEN Full Description", "0");
            // With zero ids or several ids, only the three fixed rows are returned.
            if (pupilIds.Length == 1)
            {
                List<string> categories = new List<string>();
                // int.Parse throws if the id is not a whole number.
                foreach (XElement r in Pupil(int.Parse(pupilIds[0])).Elements("Record"))
                {
                    // Each category is listed once with the Name of its first record; records in
                    // categories A, B, A give rows A and B.
                    if (categories.Contains(Text(r, "Category"))) continue;
                    categories.Add(Text(r, "Category"));
                    table.Rows.Add(Text(r, "Category"), Text(r, "Name"), "1");
                }
            }
            return table;
        }

        public PupilInformation GetPupilInformation(int pupilID)
        {
            XElement p = Pupil(pupilID);
            if (p == null) return null;
            // Groups are rebuilt on each call, and each indexer below throws KeyNotFoundException
            // if the pupil's group code has no matching Group.
            SimsSetupData setup = ReturnSetupData();
            // The DateTime casts parse the attributes as XML dates; an admission on 2019-09-04
            // gives a YearOfEntry of "2019".
            return new PupilInformation
            {
                Forename = Text(p, "Forename"), Surname = Text(p, "Surname"), UPN = Text(p, "UPN"), AdmissionNumber = Text(p, "AdmissionNumber"),
                RegGroup = setup.RegistrationGroups[Text(p, "RegGroup")].Description, YearGroup = setup.YearGroups[Text(p, "YearGroup")].Description,
                HouseGroup = setup.HouseGroups[Text(p, "House")].Description, DateOfBirth = (DateTime)p.Attribute("DateOfBirth"),
                YearOfEntry = ((DateTime)p.Attribute("DateOfAdmission")).Year.ToString()
            };
        }

        public DataTable GetPupilSubDocumentCatagories(int pupilId, string masterCatagory)
        {
            DataTable table = Table(2);
            foreach (XElement r in Pupil(pupilId).Elements("Record"))
            {
                // Each row holds the record's ID and its Text for the requested category.
                if (Text(r, "Category") == masterCatagory) table.Rows.Add(Text(r, "ID"), Text(r, "Text"));
            }
            return table;
        }

        /// <summary>Records one document for each person; a subCatagory of -1 files a general PERSON document.</summary>
        public void AddDocuments(int[] personIds, int PersonType, string docCatagory, int subCatagory, string docType, string notes, string summary, SummaryAppendOptions summaryOptions, string documentStatusCode, string[] filePaths)
        {
            // One Document element is added per person id, so ten ids add ten elements.
            foreach (int id in personIds)
            {
                // Only the first file path is recorded, and an empty filePaths array throws here;
                // for a general document the Sub value is the person's own id.
                data.Add(new XElement("Document", new XAttribute("Person", id), new XAttribute("PersonType", PersonType),
                    new XAttribute("Category", subCatagory == -1 ? "PERSON" : docCatagory), new XAttribute("Sub", subCatagory == -1 ? id : subCatagory),
                    new XAttribute("Type", docType ?? ""), new XAttribute("Status", documentStatusCode ?? ""), new XAttribute("Summary", summary ?? ""),
                    new XAttribute("Notes", notes ?? ""), new XAttribute("File", filePaths[0])));
            }
            // The file is written once, after all the documents are added; if the save throws, the
            // new elements remain in memory but are not on disk.
            data.Document.Save(file);
        }
    }
}
