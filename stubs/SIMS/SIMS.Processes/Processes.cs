// Stand-in for the school-records system's API (namespace SIMS.Processes): the processes that
// SimsBridge (003) and SIMS_Link (005) call, working on the data file in SIMS.Entities.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SIMS.Entities;

namespace SIMS.Processes
{
    /// <summary>Signs a user in against the users of the school's data.</summary>
    public class Login
    {
        static XElement User(XElement root, string user, string password)
        {
            return root.Element("Users").Elements("User").FirstOrDefault(u => (string)u.Attribute("Name") == user && (string)u.Attribute("Password") == password);
        }

        /// <summary>Reads connect.ini and the data, and returns the user's signature.</summary>
        public int GetDatabaseSignature(string user, string password, string application, bool thirdParty)
        {
            SchoolData.Root = null;
            Cache.InformationDomains = null;
            SchoolData.Connect();
            XElement found = User(SchoolData.Root, user, password);
            if (found == null)
            {
                SchoolData.Root = null;
                throw new UnauthorizedAccessException("Login failed: the user name or password is not valid.");
            }
            return found.ElementsBeforeSelf().Count() + 1;
        }

        public void Init(int signature, string user, string password)
        {
            XElement found = SchoolData.Root == null ? null : User(SchoolData.Root, user, password);
            if (found == null || found.ElementsBeforeSelf().Count() + 1 != signature)
                throw new UnauthorizedAccessException("Login failed: the database signature does not match.");
            XElement s = SchoolData.Root;
            string logo = Path.Combine(Path.GetDirectoryName(SchoolData.DataFile), (string)s.Attribute("Logo") ?? "");
            Cache.CurrentSchool = new School
            {
                SchoolId = (int)s.Attribute("SchoolId"), LEAId = (int)s.Attribute("LEAId"), SchoolName = (string)s.Attribute("SchoolName"),
                SchoolNumber = (string)s.Attribute("SchoolNumber"), LEANumber = (string)s.Attribute("LEANumber"), HeadTeacher = (string)s.Attribute("HeadTeacher"),
                Logo = File.Exists(logo) ? Image.FromFile(logo) : null
            };
            Cache.InformationDomains = new InformationDomains(found);
        }
    }

    public class DocManagementCache
    {
        /// <summary>Fills the document type and status cache from the data.</summary>
        public static void Populate()
        {
            SIMS.Entities.DocManagementCache.Types.Clear();
            SIMS.Entities.DocManagementCache.Statuses.Clear();
            foreach (XElement t in SchoolData.Section("DocumentTypes").Elements())
                SIMS.Entities.DocManagementCache.Types.Add(new DocumentType(SchoolData.Text(t, "Code"), SchoolData.Text(t, "Description")));
            foreach (XElement t in SchoolData.Section("DocumentStatuses").Elements())
                SIMS.Entities.DocManagementCache.Statuses.Add(new DocumentStatus(SchoolData.Text(t, "Code"), SchoolData.Text(t, "Description")));
        }
    }

    public class DocumentServers { }

    public class MaintainHomeSchool
    {
        public School HomeSchool { get; private set; }

        public void Load(int schoolId, bool readOnly, string entityCode)
        {
            if (Cache.CurrentSchool == null || Cache.CurrentSchool.SchoolId != schoolId)
                throw new ArgumentException("School " + schoolId + " is not the home school.");
            HomeSchool = Cache.CurrentSchool;
        }
    }

    static class Browse
    {
        /// <summary>True when the pattern is the wildcard, empty, or the value itself.</summary>
        internal static bool Match(string value, string pattern)
        {
            return string.IsNullOrEmpty(pattern) || pattern == Cache.WildcardAny || string.Equals(value, pattern, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class StudentBrowseProcess
    {
        // The pupil statuses each browse status covers; null covers every pupil.
        static readonly Dictionary<string, string[]> statuses = new Dictionary<string, string[]>
        {
            { "All", null }, { "Current", new[] { "Current" } }, { "CurrentStudents", new[] { "Current" } }, { "On Roll", new[] { "Current" } },
            { "Ever On Roll", new[] { "Current", "Leaver" } }, { "Leaver", new[] { "Leaver" } }, { "Externals", new[] { "Guest" } },
            { "GuestStudents", new[] { "Guest" } }, { "Future", new[] { "Future" } }
        };

        public AbstractGroups Houses { get; private set; }
        public AbstractGroups RegistrationGroups { get; private set; }
        public AbstractGroups YearGroups { get; private set; }
        public AbstractGroup RegistrationGroupAny { get; private set; }
        public AbstractGroup YearGroupAny { get; private set; }
        public AbstractGroup HouseAny { get; private set; }
        public AbstractGroup TierAny { get; private set; }

        public StudentBrowseProcess()
        {
            Houses = SchoolData.Groups("Houses");
            RegistrationGroups = SchoolData.Groups("RegistrationGroups");
            YearGroups = SchoolData.Groups("YearGroups");
            RegistrationGroupAny = YearGroupAny = HouseAny = TierAny = new AbstractGroup(Cache.WildcardAny, "", "Any");
        }

        /// <summary>Pupils of one status whose names match; the group and tier codes take "any".</summary>
        public StudentSummarys GetStudents(string status, string surname, string forename, string regGroup, string yearGroup, string house, string tier, DateTime effectiveDate, bool includeChosenName)
        {
            string[] covered;
            if (!statuses.TryGetValue(status, out covered))
                throw new ArgumentException("Unknown pupil status: " + status);
            StudentSummarys students = new StudentSummarys();
            students.AddRange(SchoolData.Pupils().Where(s => (covered == null || covered.Contains(s.Status)) && Browse.Match(s.Surname, surname) && Browse.Match(s.Forename, forename)));
            return students;
        }
    }

    public class BrowseAgent
    {
        public List<AgentSummary> Agents { get; private set; }

        public void Browse(string surname, string forename, string code, string town, Agency agency, bool includeOld, DateTime effectiveDate)
        {
            Agents = SchoolData.Agents().Where(a => SIMS.Processes.Browse.Match(a.Surname, surname) && SIMS.Processes.Browse.Match(a.Forename, forename)).ToList();
        }
    }

    public class BrowseContacts
    {
        public List<ContactSummary> ContactSummarys { get; private set; }

        public void Search(string surname, string forename, string town, string postcode)
        {
            ContactSummarys = SchoolData.Contacts().Where(c => Browse.Match(c.Surname, surname) && Browse.Match(c.Forename, forename)).Select(c => new ContactSummary(c)).ToList();
        }
    }

    public enum EmployeeFilter { Current, AllEmployees }

    public class BrowseEmployee
    {
        public List<EmployeeSummary> Employees { get; private set; }

        public void Load(EmployeeFilter filter, string surname, string forename, string code, string role, string department, bool includeSupply, DateTime effectiveDate)
        {
            Employees = SchoolData.Employees().Where(e => (filter == EmployeeFilter.AllEmployees || e.Current) && Browse.Match(e.Surname, surname) && Browse.Match(e.Forename, forename)).ToList();
        }
    }

    public enum StudentEditResult { Loaded, NotFound }

    public class EditStudentInformationReadOnly
    {
        public Student Student { get; private set; }

        public StudentEditResult Load(IIDEntity entity, DateTime effectiveDate)
        {
            Student = SchoolData.Student(entity.ID);
            return Student == null ? StudentEditResult.NotFound : StudentEditResult.Loaded;
        }
    }

    public class EditStudentInformation : EditStudentInformationReadOnly { }

    public class MaintainExclusionDetails
    {
        public IIDEntity StudentSummaryEntity { get; set; }
        public List<StudentExclusion> StudentExclusions { get; private set; }

        public void LoadExclusionDetails() { StudentExclusions = SchoolData.Exclusions(StudentSummaryEntity.ID); }
    }

    public class StudentBehaviour
    {
        public List<Behaviour> NegativeBehaviours { get; internal set; }
        public List<Behaviour> PositiveBehaviours { get; internal set; }
    }

    public class MaintainBehaviourDetails
    {
        public StudentBehaviour StudentBehaviour { get; private set; }

        public void LoadBehaviourDetails(IIDEntity entity)
        {
            StudentBehaviour = new StudentBehaviour { NegativeBehaviours = SchoolData.Behaviours(entity.ID, false), PositiveBehaviours = SchoolData.Behaviours(entity.ID, true) };
        }
    }

    public class EditSENStudent
    {
        public SENStudent Student { get; private set; }

        public void Load(IIDEntity entity, DateTime effectiveDate) { Student = SchoolData.SEN(entity.ID); }
    }

    public class EditSENProvision
    {
        public EditSENProvision(SENStudent student, SENProvision provision) { Provision = provision; }
        public SENProvision Provision { get; private set; }
    }

    public class EditSENEvent
    {
        public EditSENEvent(SENStudent student, SENEvent senEvent) { Event = senEvent; }
        public SENEvent Event { get; private set; }
    }

    public class EditContact
    {
        public Contact Contact { get; private set; }

        public void Populate(IIDEntity entity)
        {
            Contact = SchoolData.Contact(entity.ID);
            if (Contact == null) throw new ArgumentException("Contact " + entity.ID + " was not found.");
        }
    }

    public class EditEmployee
    {
        public EmployeeSummary Employee { get; private set; }

        public void Load(int personId, DateTime effectiveDate)
        {
            Employee = SchoolData.Employees().FirstOrDefault(e => e.PersonID == personId);
            if (Employee == null) throw new ArgumentException("Employee " + personId + " was not found.");
        }
    }

    public class EditAgent
    {
        public AgentSummary Agent { get; private set; }

        public void Load(int personId, DateTime effectiveDate)
        {
            Agent = SchoolData.Agents().FirstOrDefault(a => a.PersonID == personId);
            if (Agent == null) throw new ArgumentException("Agent " + personId + " was not found.");
        }
    }

    public class EntityDocuments
    {
        public readonly List<Document> Documents = new List<Document>();
    }

    /// <summary>Adds documents to an entity; Save files every added document into the data.</summary>
    public class ManageEntityDocuments
    {
        public ManageEntityDocuments(IDocumentLinkedEntity entity) { Entity = new EntityDocuments(); }
        public EntityDocuments Entity { get; private set; }

        public void Save()
        {
            foreach (Document document in Entity.Documents.Where(d => d.State == DocumentState.Add))
                SchoolData.FileDocument(document);
            SchoolData.Save();
            Entity.Documents.Clear();
        }
    }

    /// <summary>Year groups, registration groups and houses as groups of their pupils.</summary>
    public class TPGroupManagement
    {
        static readonly string[] sections = { "YearGroups", "RegistrationGroups", "Houses" };
        static readonly string[] attributes = { "YearGroup", "RegGroup", "House" };

        public string GetXmlGroups(DateTime effectiveDate, string groupUse)
        {
            XElement groups = new XElement("Groups");
            for (int i = 0; i < sections.Length; i++)
                foreach (XElement g in SchoolData.Section(sections[i]).Elements())
                    groups.Add(new XElement("Group", new XElement("BaseGroupID", (string)g.Attribute("ID")), new XElement("Type", attributes[i]),
                        new XElement("Code", (string)g.Attribute("Code")), new XElement("Name", (string)g.Attribute("Description"))));
            return groups.ToString();
        }

        /// <summary>The current pupils of each group that the request's BaseGroupID elements name.</summary>
        public string GetXmlMemberships(DateTime effectiveDate, XmlDocument baseGroups)
        {
            XElement memberships = new XElement("Memberships");
            foreach (XmlNode id in baseGroups.SelectNodes("//BaseGroupID"))
                for (int i = 0; i < sections.Length; i++)
                    foreach (XElement g in SchoolData.Section(sections[i]).Elements().Where(g => (string)g.Attribute("ID") == id.InnerText.Trim()))
                        foreach (XElement p in SchoolData.Section("Pupils").Elements().Where(p => (string)p.Attribute("Status") == "Current" && (string)p.Attribute(attributes[i]) == (string)g.Attribute("ShortName")))
                            memberships.Add(new XElement("Membership", new XElement("BaseGroupID", id.InnerText.Trim()), new XElement("PersonD", (string)p.Attribute("ID"))));
            return memberships.ToString();
        }
    }
}
