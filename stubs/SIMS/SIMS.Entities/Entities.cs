// Stand-in for the school-records system's API (namespace SIMS.Entities): only the types and
// members that SimsBridge (003) and SIMS_Link (005) call. It works on one XML data file of a
// school, which connect.ini in the application's folder names (see SchoolData).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SIMS.Entities
{
    public interface IIDEntity
    {
        int ID { get; }
    }

    public class Person : IIDEntity
    {
        public Person(int id) { ID = id; }
        public int ID { get; private set; }
    }

    public class PersonID : IIDEntity
    {
        public PersonID(int id) { ID = id; }
        public int ID { get; private set; }
    }

    public class DatabaseMode
    {
        public DatabaseMode(bool readOnly) { }
    }

    public class Database
    {
        public DatabaseMode DatabaseMode { get; set; }
    }

    public class School
    {
        public int SchoolId { get; internal set; }
        public int LEAId { get; internal set; }
        public string SchoolName { get; internal set; }
        public string SchoolNumber { get; internal set; }
        public string LEANumber { get; internal set; }
        public string HeadTeacher { get; internal set; }
        /// <summary>The logo file beside the data, or null when there is none.</summary>
        public Image Logo { get; internal set; }
    }

    /// <summary>The signed-in user's view and update rights; update implies view.</summary>
    public class InformationDomains
    {
        private readonly Dictionary<InformationDomainEnum, string> access = new Dictionary<InformationDomainEnum, string>();

        internal InformationDomains(XElement user)
        {
            foreach (XElement permission in user.Elements("Permission"))
                access[(InformationDomainEnum)Enum.Parse(typeof(InformationDomainEnum), (string)permission.Attribute("Domain"))] = (string)permission.Attribute("Access");
        }

        public bool ViewPermitted(InformationDomainEnum domain) { return access.ContainsKey(domain); }

        public bool UpdatePermitted(InformationDomainEnum domain) { string a; return access.TryGetValue(domain, out a) && a == "Update"; }
    }

    public static class Cache
    {
        public const string WildcardAny = "*";
        public static readonly Database CurrentDatabase = new Database();
        public static bool ThirdPartyLogin { get; set; }
        public static School CurrentSchool { get; internal set; }
        public static InformationDomains InformationDomains { get; internal set; }
    }

    /// <summary>
    /// Both callers' names are members: StudentAttendance, Academics, HumanResources and
    /// AgentsAgencies are the same domains as STUD_DOCS_EDIT, CONTACT_DETAILS, STAF_DETS_EDIT and
    /// AGENT_DETAILS.
    /// </summary>
    public enum InformationDomainEnum
    {
        STUD_DETS_EDIT, STUD_DOCS_EDIT, SEN_DETS_EDIT, EXCL_DETS_EDIT, BEHV_DETS_EDIT, CONTACT_DETAILS, AGENT_DETAILS, STAF_DETS_EDIT,
        StudentAttendance = STUD_DOCS_EDIT, Academics = CONTACT_DETAILS, HumanResources = STAF_DETS_EDIT, AgentsAgencies = AGENT_DETAILS
    }

    /// <summary>Pupil browse filters; the name is what GetStudents receives as its status.</summary>
    public enum StudentFilter { All, CurrentStudents, Externals, GuestStudents }

    public enum DocumentState { Unchanged, Add, Added = Add }

    public class EntityAttribute<T>
    {
        public EntityAttribute(T value) { Value = value; }
        public T Value { get; set; }
    }

    /// <summary>A coded value with its description, such as a title, a location or a group.</summary>
    public class Lookup
    {
        public Lookup(string code, string description)
        {
            CodeAttribute = new EntityAttribute<string>(code);
            Description = description;
        }
        public EntityAttribute<string> CodeAttribute { get; private set; }
        public string Code { get { return CodeAttribute.Value; } }
        public string Description { get; internal set; }
        public override string ToString() { return Description; }
    }

    public class EntityList<T>
    {
        public readonly ArrayList Value = new ArrayList();
        public T Item(int index) { return (T)Value[index]; }
    }

    public class TelephoneCollection : EntityList<Telephone> { }

    public class EMailCollection : EntityList<EMail> { }

    public class AbstractGroup : Lookup
    {
        public AbstractGroup(string code, string shortName, string description) : base(code, description) { ShortName = shortName; }
        public string ShortName { get; private set; }
    }

    public class House : AbstractGroup { public House(string c, string s, string d) : base(c, s, d) { } }
    public class RegistrationGroup : AbstractGroup { public RegistrationGroup(string c, string s, string d) : base(c, s, d) { } }
    public class YearGroup : AbstractGroup { public YearGroup(string c, string s, string d) : base(c, s, d) { } }

    public class AbstractGroups : List<AbstractGroup>
    {
        public AbstractGroup Item(int index) { return this[index]; }

        public AbstractGroups ItemsByShortName(string shortName)
        {
            AbstractGroups found = new AbstractGroups();
            found.AddRange(this.Where(g => g.ShortName == shortName));
            return found;
        }
    }

    public class DocumentType : Lookup { public DocumentType(string c, string d) : base(c, d) { } }
    public class DocumentStatus : Lookup { public DocumentStatus(string c, string d) : base(c, d) { } }

    public class AbstractCollection : ArrayList
    {
        /// <summary>The item with that code, or null.</summary>
        public object ItemByCode(string code)
        {
            foreach (Lookup item in this)
                if (item.Code == code) return item;
            return null;
        }
    }

    public static class DocManagementCache
    {
        internal static readonly AbstractCollection Types = new AbstractCollection();
        internal static readonly AbstractCollection Statuses = new AbstractCollection();
        public static AbstractCollection GetDocumentTypes() { return Types; }
        public static AbstractCollection DocumentTypes { get { return Types; } }
        public static AbstractCollection DocumentStatuss { get { return Statuses; } }
    }

    public class Agency { }

    public class AgentSummary
    {
        public int PersonID { get; internal set; }
        public string Surname { get; internal set; }
        public string Forename { get; internal set; }
        public Lookup Title { get; internal set; }
    }

    public class EmployeeSummary
    {
        public int PersonID { get; internal set; }
        public string Surname { get; internal set; }
        public string Forename { get; internal set; }
        public string Title { get; internal set; }
        public string EmployeeCode { get; internal set; }
        internal bool Current;
    }

    public class ContactSummary : IIDEntity
    {
        public ContactSummary(Contact contactPerson)
        {
            PersonID = contactPerson.PersonID;
            Surname = contactPerson.Surname;
            Forename = contactPerson.Forename;
            if (contactPerson.Title != null) Title = new Lookup(contactPerson.Title, contactPerson.Title);
        }
        public int ID { get { return PersonID; } }
        public int PersonID { get; private set; }
        public string Surname { get; private set; }
        public string Forename { get; private set; }
        public Lookup Title { get; private set; }
    }

    public class Contact
    {
        public int PersonID { get; internal set; }
        public int ID { get { return PersonID; } }
        public string Forename { get; internal set; }
        public string Surname { get; internal set; }
        public string Title { get; internal set; }
        public EMailCollection Emails { get; internal set; }
        public TelephoneCollection Phones { get; internal set; }
        public StudentRelationships Relationships { get; internal set; }
    }

    public class StudentRelationships
    {
        public readonly ArrayList Value = new ArrayList();
    }

    public class StudentRelationshipExt
    {
        public int Priority { get; internal set; }
        public bool Correspondence { get; internal set; }
        public StudentSummary Student { get; internal set; }
    }

    public class StudentContact
    {
        public Contact ContactPerson { get; internal set; }
        public bool Correspondence { get; internal set; }
    }

    public class Telephone
    {
        public Lookup Location { get; internal set; }
        public Lookup Main { get; internal set; }
        public string Number { get; internal set; }
    }

    public class EMail
    {
        public Lookup Location { get; internal set; }
        public Lookup Main { get; internal set; }
        public string Address { get; internal set; }
    }

    /// <summary>One pupil of a browse. The group values are short names.</summary>
    public class StudentSummary
    {
        public int PersonID { get; internal set; }
        public string Surname { get; internal set; }
        public string Forename { get; internal set; }
        public string ChosenName { get; internal set; }
        public string AdmissionNumber { get; internal set; }
        public EntityAttribute<string> RegGroupAttribute { get; internal set; }
        public EntityAttribute<string> YearGroupAttribute { get; internal set; }
        public EntityAttribute<string> HouseAttribute { get; internal set; }
        public string RegGroup { get { return RegGroupAttribute.Value; } }
        public string YearGroup { get { return YearGroupAttribute.Value; } }
        public string House { get { return HouseAttribute.Value; } }
        internal string Status;
    }

    public class StudentSummarys : List<StudentSummary> { }

    public class Address
    {
        public string HouseNumber { get; internal set; }
        public string Street { get; internal set; }
        public string Town { get; internal set; }
        public string County { get; internal set; }
        public string Postcode { get; internal set; }
    }

    public class Communication
    {
        public TelephoneCollection Phones { get; internal set; }
        public EMailCollection Emails { get; internal set; }
    }

    public class AdditionalInformation
    {
        public DateTime DateOfAdmission { get; internal set; }
        public DateTime DateOfBirth { get; internal set; }
    }

    /// <summary>A pupil's record as the student information processes load it.</summary>
    public class Student
    {
        public int ID { get; internal set; }
        public string Forename { get; internal set; }
        public string Surname { get; internal set; }
        public Lookup RegGroup { get; internal set; }
        public Lookup YearGroup { get; internal set; }
        public Lookup House { get; internal set; }
        public string UPN { get; internal set; }
        public string AdmissionNumber { get; internal set; }
        public DateTime DateOfAdmission { get { return AdditionalInformation.DateOfAdmission; } }
        public AdditionalInformation AdditionalInformation { get; internal set; }
        public List<Address> AddressCollection { get; internal set; }
        public Communication Communication { get; internal set; }
        public EntityList<StudentMedicalCondition> MedicalConditions { get; internal set; }
        public EntityList<StudentMedicalEvent> MedicalEvents { get; internal set; }
        public EntityList<StudentContact> StudentContacts { get; internal set; }
    }

    public class StudentMedicalCondition
    {
        public int PerMedicalConditionId { get; internal set; }
        public string ConditionDescription { get; internal set; }
        public DateTime InformationReceivedOn { get; internal set; }
    }

    public class StudentMedicalEvent
    {
        public int PerMedicalEventId { get; internal set; }
        public DateTime EventDate { get; internal set; }
        public string EventDescription { get; internal set; }
    }

    public class StudentExclusion
    {
        public int ExclusionId { get; internal set; }
        public DateTime StartDate { get; internal set; }
        public DateTime EndDate { get; internal set; }
        public string ExclusionReason { get; internal set; }
    }

    public class Behaviour
    {
        public int ID { get; internal set; }
        public DateTime EventDate { get; internal set; }
        public EntityAttribute<Lookup> BehaviourTypeAttribute { get; internal set; }
        public string Description { get; internal set; }
    }

    public class SENReview
    {
        public int ReviewID { get; internal set; }
        public DateTime StartDateTime { get; internal set; }
        public Lookup ReviewType { get; internal set; }
        public Lookup ReviewStatus { get; internal set; }
    }

    public class SENStatement
    {
        public int StatementID { get; internal set; }
        public DateTime AssessmentRequestDate { get; internal set; }
        public Lookup StatutoryAssessmentAgreed { get; internal set; }
    }

    /// <summary>An SEN provision or event, to which documents can be filed directly.</summary>
    public class SENRecord : IDocumentLinkedEntity
    {
        internal int PupilId;
        internal string Category;
        public int ID { get; internal set; }
        public Lookup EntityType { get { return new Lookup(Category, Category); } }

        public Document CreateNewDocument()
        {
            DocumentLinkedEntitys entities = new DocumentLinkedEntitys();
            entities.MainEntity = new DocumentLinkedEntity(PupilId, "PERSON");
            entities.SubEntity = new DocumentLinkedEntity(ID, Category);
            return new Document(entities, InformationDomainEnum.SEN_DETS_EDIT);
        }
    }

    public class SENProvision : SENRecord
    {
        public int ProvisionID { get { return ID; } }
        public Lookup ProvisionType { get; internal set; }
        public DateTime StartDate { get; internal set; }
    }

    public class SENEvent : SENRecord
    {
        public int EventID { get { return ID; } }
        public DateTime EventDate { get; internal set; }
        public Lookup EventType { get; internal set; }
        public string Comments { get; internal set; }
    }

    public class SENStudent
    {
        public int ID { get; internal set; }
        public EntityList<SENReview> SENReviews { get; internal set; }
        public EntityList<SENStatement> SENStatements { get; internal set; }
        public EntityList<SENProvision> SENProvisions { get; internal set; }
        public EntityList<SENEvent> SENEvents { get; internal set; }
        public EntityList<SENEvent> SENGiftEvents { get; internal set; }
        public EntityList<SENProvision> SENGiftProvisions { get; internal set; }
    }

    public interface IDocumentLinkedEntity
    {
        int ID { get; }
        Lookup EntityType { get; }
    }

    public class DocumentLinkedEntity : IDocumentLinkedEntity
    {
        public DocumentLinkedEntity(int id, string entityTypeCode)
        {
            ID = id;
            EntityType = new Lookup(entityTypeCode, entityTypeCode);
        }
        public int ID { get; private set; }
        public Lookup EntityType { get; private set; }
        public override string ToString() { return EntityType.Code + ":" + ID; }
    }

    public class DocumentLinkedEntitys
    {
        public DocumentLinkedEntity MainEntity { get; set; }
        public DocumentLinkedEntity SubEntity { get; set; }
    }

    /// <summary>A document to be filed; it starts with the first document status.</summary>
    public class Document
    {
        public Document(DocumentLinkedEntitys linkedEntities, InformationDomainEnum domain)
        {
            LinkedEntities = linkedEntities;
            Domain = domain;
            AttachmentNameAttribute = new EntityAttribute<string>("");
            SummaryAttribute = new EntityAttribute<string>("");
            NoteAttribute = new EntityAttribute<string>("");
            if (DocManagementCache.Statuses.Count > 0) DocumentStatus = (DocumentStatus)DocManagementCache.Statuses[0];
        }
        internal readonly DocumentLinkedEntitys LinkedEntities;
        internal readonly InformationDomainEnum Domain;
        public DocumentState State { get; set; }
        public EntityAttribute<string> AttachmentNameAttribute { get; private set; }
        public string LocalFilename { get; set; }
        public DocumentType DocumentType { get; set; }
        public EntityAttribute<string> SummaryAttribute { get; private set; }
        public EntityAttribute<string> NoteAttribute { get; private set; }
        public DocumentStatus DocumentStatus { get; set; }
    }

    /// <summary>
    /// The school's data file. connect.ini in the application's folder names it with a line
    /// "DataFile=path"; a relative path is taken from that folder.
    /// </summary>
    internal static class SchoolData
    {
        internal static XElement Root;
        internal static string DataFile;

        internal static void Connect()
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "connect.ini");
            if (!File.Exists(ini))
                throw new FileNotFoundException("connect.ini was not found in " + AppDomain.CurrentDomain.BaseDirectory + "; copy it from the SIMS .net folder.", ini);
            string line = File.ReadAllLines(ini).FirstOrDefault(l => l.Trim().StartsWith("DataFile=", StringComparison.OrdinalIgnoreCase));
            if (line == null)
                throw new InvalidDataException("connect.ini names no DataFile.");
            DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, line.Trim().Substring("DataFile=".Length).Trim());
            Root = XDocument.Load(DataFile).Root;
        }

        internal static void Save() { Root.Document.Save(DataFile); }

        internal static XElement Section(string name)
        {
            if (Root == null) throw new InvalidOperationException("Not logged in to SIMS .net.");
            return Root.Element(name) ?? new XElement(name);
        }

        internal static string Text(XElement e, string name) { return (string)e.Attribute(name); }
        internal static int Int(XElement e, string name) { return (int)e.Attribute(name); }
        internal static DateTime Date(XElement e, string name) { return DateTime.Parse((string)e.Attribute(name), CultureInfo.InvariantCulture); }
        internal static bool Flag(XElement e, string name) { return (string)e.Attribute(name) == "true"; }

        static Lookup Coded(XElement e, string name) { string v = Text(e, name); return v == null ? null : new Lookup(v, v); }

        static XElement Find(string section, int id) { return Section(section).Elements().FirstOrDefault(e => Int(e, "ID") == id); }

        internal static AbstractGroups Groups(string section)
        {
            AbstractGroups groups = new AbstractGroups();
            foreach (XElement g in Section(section).Elements())
            {
                string c = Text(g, "Code"), s = Text(g, "ShortName"), d = Text(g, "Description");
                AbstractGroup group = section == "Houses" ? new House(c, s, d) : section == "YearGroups" ? (AbstractGroup)new YearGroup(c, s, d) : new RegistrationGroup(c, s, d);
                groups.Add(group);
            }
            return groups;
        }

        static Lookup Group(string section, string shortName)
        {
            return shortName == null ? null : Groups(section).ItemsByShortName(shortName).FirstOrDefault();
        }

        static void Add<T>(EntityList<T> list, IEnumerable<T> items)
        {
            foreach (T item in items) list.Value.Add(item);
        }

        static TelephoneCollection Phones(XElement owner)
        {
            TelephoneCollection phones = new TelephoneCollection();
            Add(phones, owner.Elements("Phone").Select(p => new Telephone { Location = Coded(p, "Location"), Main = Coded(p, "Main"), Number = Text(p, "Number") }));
            return phones;
        }

        static EMailCollection Emails(XElement owner)
        {
            EMailCollection emails = new EMailCollection();
            Add(emails, owner.Elements("Email").Select(m => new EMail { Location = Coded(m, "Location"), Main = Coded(m, "Main"), Address = Text(m, "Address") }));
            return emails;
        }

        internal static StudentSummary Summary(XElement p)
        {
            return new StudentSummary
            {
                PersonID = Int(p, "ID"), Surname = Text(p, "Surname"), Forename = Text(p, "Forename"), ChosenName = Text(p, "ChosenName"),
                AdmissionNumber = Text(p, "AdmissionNumber"), Status = Text(p, "Status"),
                RegGroupAttribute = new EntityAttribute<string>(Text(p, "RegGroup")),
                YearGroupAttribute = new EntityAttribute<string>(Text(p, "YearGroup")),
                HouseAttribute = new EntityAttribute<string>(Text(p, "House"))
            };
        }

        internal static IEnumerable<StudentSummary> Pupils() { return Section("Pupils").Elements().Select(Summary); }

        internal static XElement Pupil(int id) { return Find("Pupils", id); }

        /// <summary>The pupil's record, or null when there is no such pupil.</summary>
        internal static Student Student(int id)
        {
            XElement p = Pupil(id);
            if (p == null) return null;
            Student s = new Student
            {
                ID = id, Forename = Text(p, "Forename"), Surname = Text(p, "Surname"), UPN = Text(p, "UPN"), AdmissionNumber = Text(p, "AdmissionNumber"),
                RegGroup = Group("RegistrationGroups", Text(p, "RegGroup")), YearGroup = Group("YearGroups", Text(p, "YearGroup")), House = Group("Houses", Text(p, "House")),
                AdditionalInformation = new AdditionalInformation { DateOfAdmission = Date(p, "DateOfAdmission"), DateOfBirth = Date(p, "DateOfBirth") },
                AddressCollection = p.Elements("Address").Select(a => new Address { HouseNumber = Text(a, "HouseNumber"), Street = Text(a, "Street"), Town = Text(a, "Town"), County = Text(a, "County"), Postcode = Text(a, "Postcode") }).ToList(),
                Communication = new Communication { Phones = Phones(p), Emails = Emails(p) },
                MedicalConditions = new EntityList<StudentMedicalCondition>(), MedicalEvents = new EntityList<StudentMedicalEvent>(), StudentContacts = new EntityList<StudentContact>()
            };
            Add(s.MedicalConditions, p.Elements("MedicalCondition").Select(m => new StudentMedicalCondition { PerMedicalConditionId = Int(m, "ID"), ConditionDescription = Text(m, "Description"), InformationReceivedOn = Date(m, "Date") }));
            Add(s.MedicalEvents, p.Elements("MedicalEvent").Select(m => new StudentMedicalEvent { PerMedicalEventId = Int(m, "ID"), EventDate = Date(m, "Date"), EventDescription = Text(m, "Description") }));
            Add(s.StudentContacts, p.Elements("Contact").Select(c => new StudentContact { ContactPerson = Contact(Int(c, "ID")), Correspondence = Flag(c, "Correspondence") }));
            return s;
        }

        /// <summary>The contact with the relationships of every pupil it is linked to, or null.</summary>
        internal static Contact Contact(int id)
        {
            XElement c = Find("Contacts", id);
            if (c == null) return null;
            Contact contact = new Contact { PersonID = id, Title = Text(c, "Title"), Forename = Text(c, "Forename"), Surname = Text(c, "Surname"), Emails = Emails(c), Phones = Phones(c), Relationships = new StudentRelationships() };
            foreach (XElement link in Section("Pupils").Elements().SelectMany(p => p.Elements("Contact")).Where(l => Int(l, "ID") == id))
                contact.Relationships.Value.Add(new StudentRelationshipExt { Priority = Int(link, "Priority"), Correspondence = Flag(link, "Correspondence"), Student = Summary(link.Parent) });
            return contact;
        }

        internal static IEnumerable<XElement> Records(int pupilId, string name)
        {
            XElement p = Pupil(pupilId);
            return p == null ? Enumerable.Empty<XElement>() : p.Elements(name);
        }

        internal static List<StudentExclusion> Exclusions(int pupilId)
        {
            return Records(pupilId, "Exclusion").Select(x => new StudentExclusion { ExclusionId = Int(x, "ID"), StartDate = Date(x, "Start"), EndDate = Date(x, "End"), ExclusionReason = Text(x, "Reason") }).ToList();
        }

        internal static List<Behaviour> Behaviours(int pupilId, bool positive)
        {
            return Records(pupilId, "Behaviour").Where(b => Flag(b, "Positive") == positive)
                .Select(b => new Behaviour { ID = Int(b, "ID"), EventDate = Date(b, "Date"), BehaviourTypeAttribute = new EntityAttribute<Lookup>(Coded(b, "Type")), Description = Text(b, "Description") }).ToList();
        }

        /// <summary>The pupil's SEN record, or null when there is no such pupil.</summary>
        internal static SENStudent SEN(int pupilId)
        {
            if (Pupil(pupilId) == null) return null;
            SENStudent s = new SENStudent
            {
                ID = pupilId, SENReviews = new EntityList<SENReview>(), SENStatements = new EntityList<SENStatement>(), SENProvisions = new EntityList<SENProvision>(),
                SENEvents = new EntityList<SENEvent>(), SENGiftEvents = new EntityList<SENEvent>(), SENGiftProvisions = new EntityList<SENProvision>()
            };
            Add(s.SENReviews, Records(pupilId, "SENReview").Select(r => new SENReview { ReviewID = Int(r, "ID"), StartDateTime = Date(r, "Date"), ReviewType = Coded(r, "Type"), ReviewStatus = Coded(r, "Status") }));
            Add(s.SENStatements, Records(pupilId, "SENStatement").Select(r => new SENStatement { StatementID = Int(r, "ID"), AssessmentRequestDate = Date(r, "Date"), StatutoryAssessmentAgreed = Coded(r, "Agreed") }));
            foreach (XElement r in Records(pupilId, "SENProvision"))
                (Flag(r, "Gifted") ? s.SENGiftProvisions : s.SENProvisions).Value.Add(new SENProvision { ID = Int(r, "ID"), PupilId = pupilId, Category = Flag(r, "Gifted") ? "SENGIFTPROV" : "SENPROV", ProvisionType = Coded(r, "Type"), StartDate = Date(r, "Start") });
            foreach (XElement r in Records(pupilId, "SENEvent"))
                (Flag(r, "Gifted") ? s.SENGiftEvents : s.SENEvents).Value.Add(new SENEvent { ID = Int(r, "ID"), PupilId = pupilId, Category = Flag(r, "Gifted") ? "SENGIFTEVENT" : "SENEVENT", EventDate = Date(r, "Date"), EventType = Coded(r, "Type"), Comments = Text(r, "Comments") });
            return s;
        }

        internal static IEnumerable<EmployeeSummary> Employees()
        {
            return Section("Staff").Elements().Select(e => new EmployeeSummary { PersonID = Int(e, "ID"), Title = Text(e, "Title"), Forename = Text(e, "Forename"), Surname = Text(e, "Surname"), EmployeeCode = Text(e, "Code"), Current = Flag(e, "Current") });
        }

        internal static IEnumerable<AgentSummary> Agents()
        {
            return Section("Agents").Elements().Select(a => new AgentSummary { PersonID = Int(a, "ID"), Title = Coded(a, "Title"), Forename = Text(a, "Forename"), Surname = Text(a, "Surname") });
        }

        internal static IEnumerable<Contact> Contacts() { return Section("Contacts").Elements().Select(c => Contact(Int(c, "ID"))); }

        /// <summary>
        /// Files the document: the attached file is copied into the Documents folder beside the
        /// data, and the document is added to the data with its entities, type, status, summary
        /// and note.
        /// </summary>
        internal static void FileDocument(Document document)
        {
            if (!Cache.InformationDomains.UpdatePermitted(document.Domain))
                throw new UnauthorizedAccessException("You do not have permission to add documents (" + document.Domain + ").");
            if (document.DocumentType == null)
                throw new ArgumentException("The document has no valid document type.");
            XElement documents = Root.Element("Documents");
            if (documents == null) Root.Add(documents = new XElement("Documents"));
            int id = documents.Elements().Select(d => Int(d, "ID")).DefaultIfEmpty(0).Max() + 1;
            string folder = Path.Combine(Path.GetDirectoryName(DataFile), "Documents");
            Directory.CreateDirectory(folder);
            string stored = id + "_" + Path.GetFileName(document.LocalFilename);
            File.Copy(document.LocalFilename, Path.Combine(folder, stored));
            documents.Add(new XElement("Document",
                new XAttribute("ID", id),
                new XAttribute("MainEntity", document.LinkedEntities.MainEntity.ToString()),
                new XAttribute("SubEntity", document.LinkedEntities.SubEntity.ToString()),
                new XAttribute("Type", document.DocumentType.Code),
                new XAttribute("Status", document.DocumentStatus == null ? "" : document.DocumentStatus.Code),
                new XAttribute("Summary", document.SummaryAttribute.Value ?? ""),
                new XAttribute("Note", document.NoteAttribute.Value ?? ""),
                new XAttribute("File", "Documents/" + stored)));
        }
    }
}
