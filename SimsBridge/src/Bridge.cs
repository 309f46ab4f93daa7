/*
 * Adapts the SIMS process and entity classes to ISimsBridgeInterface, turning their results into
 * DataTables, dictionaries, arrays and plain strings for the caller. Initialize is the only method
 * that logs in and sets the static SIMS.Entities.Cache flags, so it comes first. The other calls
 * read that static cache, or build fresh SIMS process objects and load each person as of
 * DateTime.Now. The document calls form a chain: GetPupilDocumentCatagories lists category codes,
 * GetPupilSubDocumentCatagories turns one code into record ids, and AddDocuments takes a code and
 * id pair to attach a file. The remaining methods check permissions, list people and groups, and
 * collect phone numbers and email addresses, picking records by codes such as "T", "M", "H", "W"
 * and "O".
 */
using System;
using System.Collections.Generic;
using SimsBridgeInterface;
using Processes = SIMS.Processes;
using Entities = SIMS.Entities;
using System.Data;
using System.Drawing;
using System.Xml;
using System.Collections;

namespace SimsBridge
{
    public class Bridge : ISimsBridgeInterface
    {
        /// <summary>
        /// Login process created by Initialize and kept for the life of this Bridge instance.
        /// </summary>
        private SIMS.Processes.Login loginprocess;
        /// <summary>
        /// Database signature returned by GetDatabaseSignature and handed back to Init; each call
        /// to Initialize overwrites it.
        /// </summary>
        private int signature;
        /// <summary>
        /// Logs in with the given credentials, then sets the cache's database mode and third-party
        /// login flag and fills the document management cache. Calling it again repeats the whole
        /// sequence and replaces both fields.
        /// </summary>
        public void Initialize(string userName, string password)
        {
            loginprocess = new SIMS.Processes.Login();
            // The signature has to be fetched first because Init takes it as its first argument,
            // together with the same user name and password.
            signature = loginprocess.GetDatabaseSignature(userName, password, "ATW", true);
            loginprocess.Init(signature, userName, password);
            
            // A new DatabaseMode built with false is assigned to the cached current database,
            // after both login calls have run.
            SIMS.Entities.DatabaseMode CurrentDatabaseMode = new SIMS.Entities.DatabaseMode(false);
		    SIMS.Entities.Cache.CurrentDatabase.DatabaseMode = CurrentDatabaseMode;
            
            // Marks the cached session as a third-party login before the document cache is filled.
            SIMS.Entities.Cache.ThirdPartyLogin = true;

            Processes.DocManagementCache dmc = new SIMS.Processes.DocManagementCache();
            Processes.DocumentServers docservers = new SIMS.Processes.DocumentServers();


            // Populate is a static call on Processes.DocManagementCache. It runs last, so the
            // login and the cache flags are already in place.
            SIMS.Processes.DocManagementCache.Populate();
        }

        /// <summary>
        /// Each school accessor returns one property of Entities.Cache.CurrentSchool.
        /// ReturnSchoolLogo passes this id on to load the home school record.
        /// </summary>
        public int ReturnSchoolId()
        {
            return Entities.Cache.CurrentSchool.SchoolId;
        }

        public int ReturnLeaId()
        {
            return Entities.Cache.CurrentSchool.LEAId;
        }

        public string ReturnSchoolName()
        {
            return Entities.Cache.CurrentSchool.SchoolName;
        }

        public string ReturnSchoolNumber()
        {
            return Entities.Cache.CurrentSchool.SchoolNumber;
        }

        public string ReturnLeaNumber()
        {
            return Entities.Cache.CurrentSchool.LEANumber;
        }

        public string ReturnHeadTeacher()
        {
            return Entities.Cache.CurrentSchool.HeadTeacher;
        }

        /// <summary>
        /// Unlike the other school accessors, this one loads the home school through
        /// MaintainHomeSchool, using this Bridge's school id, the flag true and the code
        /// "SCH:HOME", and returns its Logo image.
        /// </summary>
        public Image ReturnSchoolLogo()
        {
            SIMS.Processes.MaintainHomeSchool homeSchool = new SIMS.Processes.MaintainHomeSchool();
            homeSchool.Load(ReturnSchoolId(), true, "SCH:HOME");
            return homeSchool.HomeSchool.Logo;
        }

        /// <summary>
        /// Builds setup lookups keyed by code. Document types and statuses map a code to its
        /// description. Houses, registration groups and year groups map a code to a
        /// DescriptionsClass that holds the short name and the description.
        /// </summary>
        public SimsBridgeInterface.SimsSetupData ReturnSetupData()
        {
            SimsBridgeInterface.SimsSetupData setupData = new SimsBridgeInterface.SimsSetupData();  
            Dictionary<string, string> descriptions = new Dictionary<string, string>();
            foreach (Entities.DocumentType documentType in Entities.DocManagementCache.GetDocumentTypes())
            {
                // Dictionary.Add throws ArgumentException when two entries share a code. A
                // duplicate code in any of these lists therefore makes the whole call fail rather
                // than keep one entry.
                descriptions.Add(documentType.Code, documentType.Description);
            }
            setupData.DocumentTypes = descriptions;

            // The variable gets a new dictionary rather than clearing the old one, because
            // setupData.DocumentTypes still holds the previous instance.
            descriptions = new Dictionary<string, string>();
            foreach (Entities.DocumentStatus documentStatus in SIMS.Entities.DocManagementCache.DocumentStatuss)
            {
                descriptions.Add(documentStatus.Code, documentStatus.Description);
            }
            setupData.DocumentStatuses = descriptions;

            // One StudentBrowseProcess supplies all three group lists below.
            SIMS.Processes.StudentBrowseProcess studentBrowse = new SIMS.Processes.StudentBrowseProcess();
            
            Dictionary<string, SimsBridgeInterface.DescriptionsClass> groupData;
            groupData = new Dictionary<string, DescriptionsClass>();
            foreach (Entities.House house in studentBrowse.Houses)
            {
                groupData.Add(house.Code, new DescriptionsClass(house.ShortName, house.Description));
            }
            setupData.HouseGroups = groupData;

            // Again a new dictionary, because HouseGroups still refers to the previous one.
            groupData = new Dictionary<string, DescriptionsClass>();
            foreach (Entities.RegistrationGroup registrationGroup in studentBrowse.RegistrationGroups)
            {
                groupData.Add(registrationGroup.Code, new DescriptionsClass(registrationGroup.ShortName, registrationGroup.Description));
            }
            setupData.RegistrationGroups = groupData;

            groupData = new Dictionary<string, DescriptionsClass>();
            foreach (Entities.YearGroup yearGroup in studentBrowse.YearGroups)
            {
                groupData.Add(yearGroup.Code, new DescriptionsClass(yearGroup.ShortName, yearGroup.Description));
            }
            setupData.YearGroups = groupData;

            return setupData;
        }

        /// <summary>
        /// With writable false, returns true when viewing is permitted on any of five information
        /// domains. With writable true, it needs update permission on any of them. The checks stop
        /// at the first permitted domain, so their order only changes how many calls are made.
        /// </summary>
        public bool IsStudentsAvailable(bool writable)
        {
            if (!writable)
            {
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.STUD_DETS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.STUD_DOCS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.SEN_DETS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.EXCL_DETS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.BEHV_DETS_EDIT)) return true;
                return false;
            }
            else
            {
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.STUD_DETS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.STUD_DOCS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.SEN_DETS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.EXCL_DETS_EDIT)) return true;
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.BEHV_DETS_EDIT)) return true;
                return false;
            }
        }

        /// <summary>
        /// Same pattern as IsStudentsAvailable but with the single domain CONTACT_DETAILS.
        /// IsAgentsAvailable and IsStaffAvailable follow it with AGENT_DETAILS and STAF_DETS_EDIT.
        /// </summary>
        public bool IsContactsAvailable(bool writable)
        {
            if (writable)
            {
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.CONTACT_DETAILS)) return true;
            }
            else
            {
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.CONTACT_DETAILS)) return true;
            }
            return false;
        }

        public bool IsAgentsAvailable(bool writable)
        {
            if (writable)
            {
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.AGENT_DETAILS)) return true;
            }
            else
            {
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.AGENT_DETAILS)) return true;
            }
            return false;
        }

        public bool IsStaffAvailable(bool writable)
        {
            if (writable)
            {
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.STAF_DETS_EDIT)) return true;
            }
            else
            {
                if (SIMS.Entities.Cache.InformationDomains.ViewPermitted(Entities.InformationDomainEnum.STAF_DETS_EDIT)) return true;
            }
            return false;
        }
       

        
        /// <summary>
        /// Returns one row per agent: person id, trimmed surname, forename and title description.
        /// Only the surname is trimmed; the forename is copied as returned.
        /// </summary>
        public DataTable GetAgents()
        {
            DataTable dataTable = new DataTable();
            // Columns are added by name only, so each is typed string and named after its index
            // "0" to "3". Rows are therefore read by position.
            for (int i = 0; i < 4; i++)
            {
                dataTable.Columns.Add(i.ToString());
            }

            SIMS.Processes.BrowseAgent agents = new SIMS.Processes.BrowseAgent();
            // Browse gets a wildcard in each search slot, an empty string, a new blank Agency,
            // false and the current time. The results are then read from agents.Agents.
            agents.Browse(Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, "", Entities.Cache.WildcardAny, new SIMS.Entities.Agency(), false, DateTime.Now);
            foreach (Entities.AgentSummary agent in agents.Agents)
            {
                object[] dataRow = new object[4];

                dataRow[0] = agent.PersonID;
                dataRow[1] = agent.Surname.Trim();
                dataRow[2] = agent.Forename;
                // With no title, column 3 keeps its default null. A non-null title contributes its
                // Description.
                if (agent.Title != null)
                    dataRow[3] = agent.Title.Description;

                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }

        
        /// <summary>
        /// Same four-column layout as GetAgents, filled from a BrowseContacts search with the
        /// wildcard in all four search slots.
        /// </summary>
        public DataTable GetContacts()
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            for (int i = 0; i < 4; i++)
            {
                dataTable.Columns.Add(i.ToString());
            }

            SIMS.Processes.BrowseContacts contacts = new SIMS.Processes.BrowseContacts();
            contacts.Search(Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, Entities.Cache.WildcardAny);
            foreach (Entities.ContactSummary contact in contacts.ContactSummarys)
            {
                object[] dataRow = new object[4];

                dataRow[0] = contact.PersonID;
                dataRow[1] = contact.Surname.Trim();
                dataRow[2] = contact.Forename;
                if (contact.Title != null)
                    dataRow[3] = contact.Title.Description;

                dataTable.Rows.Add(dataRow);
            }
            return dataTable;

        }
		        
        /// <summary>
        /// Five columns: person id, trimmed surname, forename, the Title value itself when present
        /// (not its Description as in GetAgents), and the employee code. Only employees matching
        /// EmployeeFilter.Current are loaded.
        /// </summary>
        public DataTable GetStaff()
        {
            DataTable dataTable = new DataTable();
            for (int i = 0; i < 5; i++)
            {
                dataTable.Columns.Add(i.ToString());
            }

            SIMS.Processes.BrowseEmployee staffs = new SIMS.Processes.BrowseEmployee();
            staffs.Load(Processes.EmployeeFilter.Current, Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, false, DateTime.Now);
            foreach (Entities.EmployeeSummary employee in staffs.Employees)
            {
                object[] dataRow = new object[5];

                dataRow[0] = employee.PersonID;
                dataRow[1] = employee.Surname.Trim();
                dataRow[2] = employee.Forename;
                if (employee.Title != null)
                    dataRow[3] = employee.Title;
                dataRow[4] = employee.EmployeeCode;

                dataTable.Rows.Add(dataRow);
            }
            return dataTable;
        }

        
        /// <summary>
        /// Returns one row per student with seven columns: person id, surname, chosen name or
        /// forename, admission number, and the codes of the registration group, year group and
        /// house. The status text is mapped before it reaches GetStudents.
        /// </summary>
        public DataTable GetPupils(string status)
        {
            DataTable dataTable = new DataTable();
            for (int i = 0; i < 7; i++)
            {
                dataTable.Columns.Add(i.ToString());
            }

            // A null or empty status means all students. "Guest" becomes the Externals filter name
            // and "Leavers" becomes "Leaver". Any other value passes through unchanged, including
            // those words in another case, because Equals compares case-sensitively.
            if (string.IsNullOrEmpty(status))
                status = Entities.StudentFilter.All.ToString();
            else
            {
                if (status.Equals("Guest"))
                    status = Entities.StudentFilter.Externals.ToString();
                else if (status.Equals("Leavers"))
                    status = "Leaver";
            }

            SIMS.Processes.StudentBrowseProcess studentBrowse = new SIMS.Processes.StudentBrowseProcess();
            // Every search slot except status gets a wildcard or the matching Any group code, so
            // status is the only real filter.
            Entities.StudentSummarys students = studentBrowse.GetStudents(status, Entities.Cache.WildcardAny, Entities.Cache.WildcardAny, studentBrowse.RegistrationGroupAny.Code, studentBrowse.YearGroupAny.Code, studentBrowse.HouseAny.Code, studentBrowse.TierAny.Code, System.DateTime.Now, false);

            foreach (Entities.StudentSummary student in students)
            {
                object[] dataRow = new object[7];

                dataRow[0] = student.PersonID;
                dataRow[1] = student.Surname;
                // A non-empty chosen name takes precedence over the forename in column 2.
                if (!string.IsNullOrEmpty(student.ChosenName))
                {
                    dataRow[2] = student.ChosenName;
                }
                else
                {
                    dataRow[2] = student.Forename;
                }
                dataRow[3] = student.AdmissionNumber;
                dataRow[4] = "";
                // The summary carries the group short name, so the code is found by searching
                // registration groups by short name and taking the first match. With no value or
                // no match the column stays an empty string. The year group and house blocks below
                // follow the same steps.
                if (!String.IsNullOrEmpty(student.RegGroupAttribute.Value))
                {
                    Entities.AbstractGroups regGroups = studentBrowse.RegistrationGroups.ItemsByShortName(student.RegGroupAttribute.Value);
                    if (regGroups.Count > 0)
                        dataRow[4] = regGroups.Item(0).Code;
                }
                dataRow[5] = "";
                if (!String.IsNullOrEmpty(student.YearGroupAttribute.Value))
                {
                    Entities.AbstractGroups yearGroups = studentBrowse.YearGroups.ItemsByShortName(student.YearGroupAttribute.Value);
                    if (yearGroups.Count > 0)
                        dataRow[5] = yearGroups.Item(0).Code;
                }
                dataRow[6] = "";
                if (!String.IsNullOrEmpty(student.HouseAttribute.Value))
                {
                    Entities.AbstractGroups houses = studentBrowse.Houses.ItemsByShortName(student.HouseAttribute.Value);
                    if (houses.Count > 0)
                        dataRow[6] = houses.Item(0).Code;
                }

                dataTable.Rows.Add(dataRow);
            }
            return dataTable;			
        }

        
        /* Document Catagory */
        public System.Data.DataTable GetPupilDocumentCatagories(string[] pupilIds)
        {
            // Returns rows of code, description and flag in columns "0" to "2". The three fixed
            // categories are flagged "0". The categories added below are flagged "1", and their
            // codes are the master categories that GetPupilSubDocumentCatagories expands into
            // records.
            System.Data.DataTable dataTable = new System.Data.DataTable();
            for (int i = 0; i < 3; i++)
            {
                dataTable.Columns.Add(i.ToString());
            }

            dataTable.Rows.Add(new object[] { "STUDMED",
                "Medical Note", 
                "0" });
            dataTable.Rows.Add(new object[] { "PERSON",
                "General Document", 
                "0" });
            dataTable.Rows.Add(new object[] { "SENFDESC",
                "SEN Full Description", 
                "0" });

            // Record-based categories are listed only when exactly one pupil id is given. With
            // zero or several ids the table holds just the three fixed rows. A null array throws
            // on Length.
            if (pupilIds.Length == 1)
            {
                // int.Parse throws FormatException for an id that isn't a whole number, and that
                // exception leaves this method.
                int pupilId = int.Parse(pupilIds[0]);
                SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
                SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(pupilId);
                studentInfo.Load(entity, DateTime.Now);

                // Each block needs update permission on its domain plus at least one existing
                // record, so a category appears only when it has records to choose from. For
                // example, a pupil with two medical events and no conditions adds only the
                // STUDMEDEVT row.
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.STUD_DETS_EDIT))
                {
                    if (studentInfo.Student.MedicalConditions.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "STUDMEDCND", 
                            "Medical Condition", "1" });
                    }

                    if (studentInfo.Student.MedicalEvents.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "STUDMEDEVT", 
                            "Medical Event", "1" });
                    }
                }
                
                // Exclusions load the same way as in GetPupilSubDocumentCatagories:
                // StudentSummaryEntity is set first, then LoadExclusionDetails is called.
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.EXCL_DETS_EDIT))
                {
                    SIMS.Processes.MaintainExclusionDetails exclusion = new SIMS.Processes.MaintainExclusionDetails();
                    exclusion.StudentSummaryEntity = new SIMS.Entities.PersonID(pupilId);
                    exclusion.LoadExclusionDetails();
                    if (exclusion.StudentExclusions.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "EXCLUSION", 
                            "Exclusion", "1" });
                    }
                }

                // One behaviour load yields two categories: negative behaviours give BEHAVIOUR and
                // positive ones give ACHIEVE.
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.BEHV_DETS_EDIT))
                {
                    SIMS.Processes.MaintainBehaviourDetails behaviour = new SIMS.Processes.MaintainBehaviourDetails();
                    SIMS.Entities.IIDEntity ent = new SIMS.Entities.PersonID(pupilId);
                    behaviour.LoadBehaviourDetails(ent);

                    if (behaviour.StudentBehaviour.NegativeBehaviours.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "BEHAVIOUR", 
                            "Behaviour", "1" });
                    }

                    if (behaviour.StudentBehaviour.PositiveBehaviours.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "ACHIEVE", 
                            "Achievements", "1" });
                    }
                }

                // The SEN student is loaded once, and each of its six collections adds a row when
                // non-empty. AddDocuments attaches files for the two gifted codes here through
                // CreateNewDocument on the record itself, not through a linked entity pair.
                if (SIMS.Entities.Cache.InformationDomains.UpdatePermitted(Entities.InformationDomainEnum.SEN_DETS_EDIT))
                {
                    SIMS.Processes.EditSENStudent studentSen = new SIMS.Processes.EditSENStudent();
                    SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(pupilId);
                    studentSen.Load(oid, DateTime.Now);

                    if (studentSen.Student.SENReviews.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "SENREVW",
                            "SEN Reviews", "1" });
                    }
                    if (studentSen.Student.SENStatements.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "SENSTMT",
                            "SEN Statements", "1" });

                    }
                    if (studentSen.Student.SENProvisions.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "SENPROV",
                            "SEN Provision", "1" });

                    }
                    if (studentSen.Student.SENEvents.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "SENEVENT",
                            "SEN Events", "1" });

                    }
                    if (studentSen.Student.SENGiftEvents.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "SENGIFTEVENT",
                            "SEN Gifted Events", "1" });

                    }
                    if (studentSen.Student.SENGiftProvisions.Value.Count > 0)
                    {
                        dataTable.Rows.Add(new object[] { "SENGIFTPROV",
                            "SEN Gifted Provision", "1" });
                    }
                
                }
            }

            return dataTable;

        }

        /// <summary>
        /// Returns id and display text in columns "0" and "1" for each record under one master
        /// category code. Column 0 is the value AddDocuments takes as subCatagory. string.Compare
        /// is case-sensitive, so an unknown code, another casing or null gives an empty table
        /// without throwing.
        /// </summary>
        public DataTable GetPupilSubDocumentCatagories(int pupilId, string masterCatagory)
        {
            System.Data.DataTable dataTable = new System.Data.DataTable();
            for (int i = 0; i < 2; i++)
            {
                dataTable.Columns.Add(i.ToString());
            }

            SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
            SIMS.Entities.IIDEntity entity = new SIMS.Entities.Person(pupilId);
            // Loaded before the branch is chosen. Only the STUDMEDCND and STUDMEDEVT branches read
            // it; the other branches load their own process objects.
            studentInfo.Load(entity, DateTime.Now);

            if ((string.Compare(masterCatagory, "STUDMEDCND") == 0))
            {
                foreach (Entities.StudentMedicalCondition medCond in studentInfo.Student.MedicalConditions.Value)
                {
                    // Dates use the fixed pattern dd/MM/yyyy, so day and month order don't follow
                    // the current culture. Fields are joined by runs of spaces whose length varies
                    // between branches.
                    dataTable.Rows.Add(new object[] {medCond.PerMedicalConditionId.ToString(), 
                        medCond.ConditionDescription + "   " + medCond.InformationReceivedOn.ToString("dd/MM/yyyy") });
                }
            }
            else if ((string.Compare(masterCatagory, "STUDMEDEVT") == 0))
            {
                foreach (Entities.StudentMedicalEvent medEvent in studentInfo.Student.MedicalEvents.Value)
                {
                    dataTable.Rows.Add(new object[] {medEvent.PerMedicalEventId.ToString(), 
                        medEvent.EventDate.ToString("dd/MM/yyyy") + "   " + medEvent.EventDescription});
                }
            }
            else if ((string.Compare(masterCatagory, "EXCLUSION") == 0))
            {
                SIMS.Processes.MaintainExclusionDetails exclusion = new SIMS.Processes.MaintainExclusionDetails();
                exclusion.StudentSummaryEntity = new SIMS.Entities.PersonID(pupilId);
                exclusion.LoadExclusionDetails();

                foreach (Entities.StudentExclusion excl in exclusion.StudentExclusions)
                {
                    // Exclusion text shows the start and end dates joined by " - ", followed by
                    // the reason.
                    dataTable.Rows.Add(new object[] { excl.ExclusionId.ToString(), 
                        excl.StartDate.ToString("dd/MM/yyyy") + " - " + excl.EndDate.ToString("dd/MM/yyyy")+ 
                        "   " + excl.ExclusionReason});
                }
            }
            else if ((string.Compare(masterCatagory, "BEHAVIOUR") == 0))
            {
                SIMS.Processes.MaintainBehaviourDetails behaviour = new SIMS.Processes.MaintainBehaviourDetails();
                SIMS.Entities.IIDEntity ent = new SIMS.Entities.PersonID(pupilId);
                behaviour.LoadBehaviourDetails(ent);

                foreach (Entities.Behaviour negativeBehaviour in behaviour.StudentBehaviour.NegativeBehaviours)
                {
                    dataTable.Rows.Add(new object[] { negativeBehaviour.ID.ToString(), 
                        negativeBehaviour.EventDate.ToString("dd/MM/yyyy") + "    " + 
                        negativeBehaviour.BehaviourTypeAttribute.Value.Description + "    " +
                        negativeBehaviour.Description.ToString()});
                }
            }
            else if ((string.Compare(masterCatagory, "ACHIEVE") == 0))
            {
                SIMS.Processes.MaintainBehaviourDetails behaviour = new SIMS.Processes.MaintainBehaviourDetails();
                SIMS.Entities.IIDEntity ent = new SIMS.Entities.PersonID(pupilId);
                behaviour.LoadBehaviourDetails(ent);

                foreach (Entities.Behaviour positiveBehaviour in behaviour.StudentBehaviour.PositiveBehaviours)
                {
                    dataTable.Rows.Add(new object[] { positiveBehaviour.ID.ToString(), 
                        positiveBehaviour.EventDate.ToString("dd/MM/yyyy") + "    " + 
                        positiveBehaviour.BehaviourTypeAttribute.Value.Description + "    " +
                        positiveBehaviour.Description.ToString()});
                }
            }
            else if ((string.Compare(masterCatagory, "SENREVW") == 0))
            {
                SIMS.Processes.EditSENStudent sen = new SIMS.Processes.EditSENStudent();
                SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(pupilId);
                sen.Load(oid, DateTime.Now);
                for (int i = 0; i < sen.Student.SENReviews.Value.Count; i++)
                {
                    // The SEN branches count through Value, read each record with Item(i) and cast
                    // it. The gifted branches cast to SENEvent and SENProvision, the same types as
                    // ordinary SEN events and provisions.
                    Entities.SENReview review = (Entities.SENReview)sen.Student.SENReviews.Item(i);
                    dataTable.Rows.Add(new object[] { review.ReviewID.ToString(), 
                        review.StartDateTime.ToString("dd/MM/yyyy") + "    " +
                        review.ReviewType.Description + "  " +
                        review.ReviewStatus.Description
                    });
                }
            }
            else if ((string.Compare(masterCatagory, "SENSTMT") == 0))
            {
                SIMS.Processes.EditSENStudent sen = new SIMS.Processes.EditSENStudent();
                SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(pupilId);
                sen.Load(oid, DateTime.Now);
                for (int i = 0; i < sen.Student.SENStatements.Value.Count; i++)
                {
                    Entities.SENStatement statement = (Entities.SENStatement)sen.Student.SENStatements.Item(i);
                    dataTable.Rows.Add(new object[] { statement.StatementID.ToString(), 
                        statement.AssessmentRequestDate.ToString("dd/MM/yyyy")+ "    " + statement.StatutoryAssessmentAgreed.Description });
                }
            }
            else if ((string.Compare(masterCatagory, "SENPROV") == 0))
            {
                SIMS.Processes.EditSENStudent sen = new SIMS.Processes.EditSENStudent();
                SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(pupilId);
                sen.Load(oid, DateTime.Now);
                for (int i = 0; i < sen.Student.SENProvisions.Value.Count; i++)
                {
                    Entities.SENProvision provision = (Entities.SENProvision)sen.Student.SENProvisions.Item(i);
                    dataTable.Rows.Add(new object[] { provision.ProvisionID.ToString(),
                        provision.ProvisionType.Description + "   " + provision.StartDate.ToString("dd/MM/yyyy")});
                }
            }
            else if ((string.Compare(masterCatagory, "SENEVENT") == 0))
            {
                SIMS.Processes.EditSENStudent sen = new SIMS.Processes.EditSENStudent();
                SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(pupilId);
                sen.Load(oid, DateTime.Now);
                for (int i = 0; i < sen.Student.SENEvents.Value.Count; i++)
                {
                    Entities.SENEvent senEvent = (Entities.SENEvent)sen.Student.SENEvents.Item(i);
                    dataTable.Rows.Add(new object[] { senEvent.EventID.ToString(),
                        senEvent.EventDate.ToString("dd/MM/yyyy") + "   " + 
                        senEvent.EventType.Description + "   " +
                        senEvent.Comments});

                }
            }
            else if ((string.Compare(masterCatagory, "SENGIFTEVENT") == 0))
            {
                SIMS.Processes.EditSENStudent sen = new SIMS.Processes.EditSENStudent();
                SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(pupilId);
                sen.Load(oid, DateTime.Now);
                for (int i = 0; i < sen.Student.SENGiftEvents.Value.Count; i++)
                {
                    Entities.SENEvent senEvent = (Entities.SENEvent)sen.Student.SENGiftEvents.Item(i);
                    dataTable.Rows.Add(new object[] { senEvent.EventID.ToString(),
                        senEvent.EventDate.ToString("dd/MM/yyyy") + "   " + 
                        senEvent.EventType.Description + "   " +
                        senEvent.Comments});

                }
            }
            else if ((string.Compare(masterCatagory, "SENGIFTPROV") == 0))
            {
                SIMS.Processes.EditSENStudent sen = new SIMS.Processes.EditSENStudent();
                SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(pupilId);
                sen.Load(oid, DateTime.Now);
                for (int i = 0; i < sen.Student.SENGiftProvisions.Value.Count; i++)
                {
                    Entities.SENProvision provision = (Entities.SENProvision)sen.Student.SENGiftProvisions.Item(i);
                    dataTable.Rows.Add(new object[] { provision.ProvisionID.ToString(),
                        provision.ProvisionType.Description + "   " + provision.StartDate.ToString("dd/MM/yyyy")});
                }
            }

            return dataTable;
    
        }

       
        /// <summary>
        /// Attaches the file at filePaths[0] as a new document to each person in personIds, in
        /// order. PersonType picks how the person is loaded: 3 student, 1 contact, 2 employee, 0
        /// agent. docCatagory and subCatagory are a master code and record id from the two category
        /// methods. A subCatagory of -1 files a general PERSON document instead.
        /// </summary>
        public void AddDocuments(int[] personIds, int PersonType, string docCatagory, int subCatagory, string docType, string notes, 
                                 string summary, SimsBridgeInterface.SummaryAppendOptions summaryOptions, string documentStatusCode, 
                                 string[] filePaths)
        {
            bool savingError = false;
            // Decided once, before the loop, because subCatagory is overwritten inside it. Testing
            // for -1 on each pass would miss every person after the first.
            bool noSubCatagory = subCatagory == -1;
            
            for(int i=0; i<personIds.Length; i++)
            {
                if (noSubCatagory) //no sub catagory
                {
                    docCatagory = "PERSON";
                    // With no sub category the person's own id becomes the sub entity id. For ids
                    // 12 and 34, the documents link to PERSON 12 and PERSON 34 respectively.
                    subCatagory = personIds[i];
                }
                try
                {
                    SIMS.Entities.IIDEntity oid = new SIMS.Entities.Person(personIds[i]);
                    Entities.Document document = null;
                    Entities.IDocumentLinkedEntity subEntity = null;
                    Entities.DocumentLinkedEntitys docEntity = null;

                    // A PersonType outside 0 to 3 leaves document null. The first document
                    // property access below then throws NullReferenceException, which the catch
                    // rethrows.
                    switch (PersonType)
                    {
                        
                        case 3:
                            // STUDENT
                            if (docCatagory.Equals("SENGIFTPROV") ||
                                docCatagory.Equals("SENGIFTEVENT"))
                            {
                                // Gifted SEN categories attach the document to the matching
                                // provision or event itself, found by comparing its id with
                                // subCatagory. They don't build a DocumentLinkedEntitys pair.
                                SIMS.Processes.EditSENStudent sen = new SIMS.Processes.EditSENStudent();
                                sen.Load(oid, DateTime.Now);

                                if (docCatagory.Equals("SENGIFTPROV"))
                                {
                                    Processes.EditSENProvision prov = null;
                                    // The loop stops at the first provision whose ProvisionID
                                    // equals subCatagory. With no match prov stays null, the next
                                    // line throws, and the catch rethrows.
                                    for (int k = 0; k < sen.Student.SENGiftProvisions.Value.Count && prov == null; k++)
                                    {
                                        Entities.SENProvision data = (Entities.SENProvision)sen.Student.SENGiftProvisions.Value[k];
                                        if (data.ProvisionID == subCatagory)
                                            prov = new SIMS.Processes.EditSENProvision(sen.Student, data);
                                
                                    }
                                    document = prov.Provision.CreateNewDocument();
                                    subEntity = prov.Provision;
                                }
                                else
                                {
                                    Processes.EditSENEvent sev = null;
                                    for (int k = 0; k < sen.Student.SENGiftEvents.Value.Count && sev == null; k++)
                                    {
                                        Entities.SENEvent data = (Entities.SENEvent)sen.Student.SENGiftEvents.Value[k];
                                        if (data.EventID == subCatagory)
                                            sev = new SIMS.Processes.EditSENEvent(sen.Student, data);

                                    }
                                    document = sev.Event.CreateNewDocument();
                                    subEntity = sev.Event;
                                }
                            }
                            else
                            {
                                // Every other student category links the person as main entity and
                                // the (subCatagory, docCatagory) pair as sub entity, under the
                                // STUD_DOCS_EDIT domain.
                                SIMS.Processes.EditStudentInformation studentInfo = new SIMS.Processes.EditStudentInformation();
                                studentInfo.Load(oid, DateTime.Now);
                                subEntity = new Entities.DocumentLinkedEntity(studentInfo.Student.ID, "PERSON");
                                docEntity = new Entities.DocumentLinkedEntitys();
                                // The main entity is rebuilt from the PERSON link's id and its
                                // entity type code. Contacts, employees and agents repeat this
                                // construction with their own domains.
                                docEntity.MainEntity = new Entities.DocumentLinkedEntity(subEntity.ID, subEntity.EntityType.CodeAttribute.Value);
                                docEntity.SubEntity = new Entities.DocumentLinkedEntity(subCatagory, docCatagory);
                                document = new Entities.Document(docEntity, Entities.InformationDomainEnum.STUD_DOCS_EDIT);
                            }
                            break;
                            
                        case 1:
                            // CONTACT
                            SIMS.Processes.EditContact contact = new SIMS.Processes.EditContact();
                            // Contacts are loaded with Populate on the person entity rather than
                            // with Load and a date.
                            contact.Populate(oid);
                            subEntity = new Entities.DocumentLinkedEntity(contact.Contact.PersonID, "PERSON");
                            docEntity = new Entities.DocumentLinkedEntitys();
                            docEntity.MainEntity = new Entities.DocumentLinkedEntity(subEntity.ID, subEntity.EntityType.CodeAttribute.Value);
                            docEntity.SubEntity = new Entities.DocumentLinkedEntity(subCatagory, docCatagory);
                            document = new Entities.Document(docEntity, Entities.InformationDomainEnum.CONTACT_DETAILS);
                            break;

                        case 2:
                            SIMS.Processes.EditEmployee employee = new SIMS.Processes.EditEmployee();
                            // Employees, and agents below, are loaded by the raw int id and the
                            // current time, not through the IIDEntity built above.
                            employee.Load(personIds[i], DateTime.Now);
                            subEntity = new Entities.DocumentLinkedEntity(employee.Employee.PersonID, "PERSON");
                            docEntity = new Entities.DocumentLinkedEntitys();
                            docEntity.MainEntity = new Entities.DocumentLinkedEntity(subEntity.ID, subEntity.EntityType.CodeAttribute.Value);
                            docEntity.SubEntity = new Entities.DocumentLinkedEntity(subCatagory, docCatagory);
                            document = new Entities.Document(docEntity, Entities.InformationDomainEnum.STAF_DETS_EDIT);
                             
                            break;

                        case 0:
                            SIMS.Processes.EditAgent agent = new SIMS.Processes.EditAgent();
                            agent.Load(personIds[i], DateTime.Now);
                            subEntity = new Entities.DocumentLinkedEntity(agent.Agent.PersonID, "PERSON");
                            docEntity = new Entities.DocumentLinkedEntitys();
                            docEntity.MainEntity = new Entities.DocumentLinkedEntity(subEntity.ID, subEntity.EntityType.CodeAttribute.Value);
                            docEntity.SubEntity = new Entities.DocumentLinkedEntity(subCatagory, docCatagory);
                            document = new Entities.Document(docEntity, Entities.InformationDomainEnum.AGENT_DETAILS);
                            break;
                    }

                    // From here every person type is handled alike. The document is marked for
                    // adding and given an empty attachment name, the first file path and the
                    // document type found by code.
                    document.State = Entities.DocumentState.Add;
                    document.AttachmentNameAttribute.Value = "";
                    document.LocalFilename = filePaths[0];
                    // The type is cast with as, so a code that finds nothing of type DocumentType
                    // leaves DocumentType null rather than throwing here.
                    document.DocumentType = Entities.DocManagementCache.DocumentTypes.ItemByCode(docType) as SIMS.Entities.DocumentType;

                    string tempSummary = "";
                    if (!string.IsNullOrEmpty(summary))
                    {
                        tempSummary = summary;
                    }
                    else
                    {
                        // A null or empty summary is stored as "NONE GIVEN", and a date may still
                        // be added to it below.
                        tempSummary = "NONE GIVEN";
                    }
                    // After places the short date before the summary (the summary comes after
                    // it), and Before places it after. For example, on 3 March After gives
                    // "03/03/2024 Report" in a UK culture, and Before gives "Report 03/03/2024".
                    // Any other option leaves the summary unchanged.
                    if (summaryOptions == SummaryAppendOptions.After)
                    {
                        tempSummary = System.DateTime.Now.ToString("d") + " " + tempSummary;
                    }
                    else if (summaryOptions == SummaryAppendOptions.Before)
                    {
                        tempSummary = tempSummary + " " + System.DateTime.Now.ToString("d");
                    }
                    document.SummaryAttribute.Value = tempSummary;
                    document.NoteAttribute.Value = notes;
                    // The status is set only for a non-empty code. Otherwise the document keeps
                    // the status it was constructed with.
                    if(!string.IsNullOrEmpty(documentStatusCode))
                        document.DocumentStatus = (Entities.DocumentStatus)Entities.DocManagementCache.DocumentStatuss.ItemByCode(documentStatusCode);

                    // The flag is set just before the save steps, so a failure from here on
                    // carries the save suffix. It stays true for any later person in the loop.
                    savingError = true;
                    // The documents manager is built on subEntity. For most categories that is the
                    // person link; for the gifted ones it is the SEN provision or event. The
                    // document is added to its Documents and saved once per person.
                    Processes.ManageEntityDocuments entityDocuments = new Processes.ManageEntityDocuments(subEntity);
                    entityDocuments.Entity.Documents.Add(document);
                    entityDocuments.Save();
                }
                catch (Exception e)
                {
                    // Any failure ends the loop. Persons earlier in personIds have already been
                    // through Save, and later ones are not attempted. The new exception carries
                    // the original message plus the optional suffix.
                    string error = "";
                    if (savingError)
                        error = " - Error when trying to save document";
                    throw new Exception(e.Message + error);
                }
            }
        }

        /// <summary>
        /// personId is loaded as a student. The method looks only at that pupil's contacts marked
        /// for correspondence that have a relationship to the pupil. It returns a phone with
        /// location code "M" from the one with the lowest relationship priority, or null if none
        /// qualifies.
        /// </summary>
        public string GetContactPhoneNumber(int personId)
        {
            SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
            SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(personId);
            studentInfo.Load(entity, DateTime.Now);

            String Tel = null;
            // Starting at 11 means only priorities of 10 or below can be chosen. For example,
            // contacts at priorities 3 and 1 with one M phone each return the priority-1 number,
            // and a contact at 12 is never picked.
            Int32 lowestContactPriority = 11;

            // Loop through each of the people for the pupil looking for the Correspondence contact

            foreach (Entities.StudentContact person in studentInfo.Student.StudentContacts.Value)
            {
                Entities.IIDEntity ent = new Entities.ContactSummary(person.ContactPerson);
                Processes.EditContact edit = new Processes.EditContact();
                edit.Populate(ent);


                Entities.StudentRelationships relationships = null;
                relationships = edit.Contact.Relationships;
                // The contact's relationship with this pupil supplies the priority; a contact with
                // none is skipped.
                Entities.StudentRelationshipExt relationship = null;
                // If several relationships point at this pupil, the last one in the list supplies
                // the priority.
                for (int i = 0; i < relationships.Value.Count; i++)
                    if (((Entities.StudentRelationshipExt)relationships.Value[i]).Student.PersonID == personId)
                        relationship = (Entities.StudentRelationshipExt)relationships.Value[i];
                if (relationship == null) continue;

                // Correspondence is read from the pupil's own contact entry, while the priority
                // comes from the contact's relationship record.
                if (person.Correspondence == true)
                {
                    foreach (Entities.Telephone phone in edit.Contact.Phones.Value)
                    {

                        if ((String.Compare(phone.Location.CodeAttribute.Value, "M")) == 0)
                        {

                            // Strict less-than keeps the first qualifying phone on ties. With two
                            // M phones on one contact the first listed wins, as does the earlier
                            // contact when priorities are equal.
                            if (relationship.Priority < lowestContactPriority)
                            {
                                Tel = phone.Number.ToString();
                                lowestContactPriority = relationship.Priority;
                            }
                        }
                    }
                }
            }
            return Tel;
        }
        
        
        /// <summary>
        /// Returns the group XML that TPGroupManagement produces for the current time and the
        /// string "User", unchanged.
        /// </summary>
        public string GetGroupInfo()
        {
            SIMS.Processes.TPGroupManagement group_management = new Processes.TPGroupManagement();
            return group_management.GetXmlGroups(DateTime.Now, "User");
        }


        /// <summary>
        /// Sends the group id in a small BaseGroups XML document. It then parses the membership XML
        /// that comes back and collects the text of each Membership's PersonD element as a string.
        /// </summary>
        public string[] GetGroupMembers(int groupId)
        {
            XmlDocument base_group_id_xml = new XmlDocument();
            // A null XmlResolver stops XmlDocument from fetching external resources such as DTDs
            // while loading. The request is built by concatenation, which only ever carries digits
            // and a sign because groupId is an int.
            base_group_id_xml.XmlResolver = null;
            base_group_id_xml.LoadXml("<BaseGroups><BaseGroupID>" + groupId + "</BaseGroupID></BaseGroups>");
            SIMS.Processes.TPGroupManagement group_management = new Processes.TPGroupManagement();
            string memberships = group_management.GetXmlMemberships(DateTime.Now, base_group_id_xml);

            // The same XmlDocument is reused: LoadXml replaces the request with the response.
            base_group_id_xml.LoadXml(memberships);
            XmlElement root = base_group_id_xml.DocumentElement;
            XmlNodeList nodes = root.SelectNodes("/Memberships/Membership");
            ArrayList pupilIds = new ArrayList();
            foreach (XmlNode node in nodes)
            {
                // A Membership without a PersonD child makes the indexer return null, and this
                // line throws NullReferenceException.
                pupilIds.Add(node["PersonD"].InnerText.ToString());
            }

            return (String[])pupilIds.ToArray(typeof(string));
        }

        /// <summary>
        /// Returns DateOfAdmission.Year as text. GetPupilInformation reads its year of entry from
        /// AdditionalInformation instead.
        /// </summary>
        public string GetPupilAdmissionYear(int pupilId)
        {
            SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
            SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(pupilId);
            studentInfo.Load(entity, DateTime.Now);

            return studentInfo.Student.DateOfAdmission.Year.ToString();
        }
        
        /// <summary>
        /// Builds rows for the pupil's contacts with the lowest relationship priority number seen,
        /// keeping ties. Values fill columns "0" to "9" in this order: forename, surname, title,
        /// main emails for H, W and O, contact id, main phone with location M, correspondence flag
        /// and priority. Column "10" is left empty.
        /// </summary>
        public DataTable GetPupilContacts(int pupilId)
        {
            /* STUDENT CONTACT RELEATED INFORMATION */
            System.Data.DataTable dataTable = new System.Data.DataTable();
            for (int i = 0; i < 11; i++)
            {
                dataTable.Columns.Add(i.ToString());
            }

            SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
            SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(pupilId);
            studentInfo.Load(entity, DateTime.Now);

            //get contact details
            int maxPriority = 100;
            // maxPriority starts at 100, so priorities above 100 are never added. It falls as
            // lower priorities appear, and each drop clears the rows built so far.
            foreach (Entities.StudentContact person in studentInfo.Student.StudentContacts.Value)
            {
                Entities.IIDEntity ent = new Entities.ContactSummary(person.ContactPerson);
                Processes.EditContact edit = new Processes.EditContact();
                edit.Populate(ent);
                Entities.StudentRelationships relationships = null;
                relationships = edit.Contact.Relationships;
                
                int ID = 0;
                string forename = "";
                string surname = "";
                string title = "";
                string HomeAddr = "";
                string WorkAddr = "";
                string OtherAddr = "";
                string homeTelephone = "";
                string correspondence = "1";
                // Only relationships with this pupil count. The field values above are reset per
                // contact, not per relationship, so a later matching relationship on the same
                // contact overwrites them.
                for (int i = 0; i < relationships.Value.Count; i++)
                {
                    Entities.StudentRelationshipExt relationship = (Entities.StudentRelationshipExt)relationships.Value[i];
                    if (relationship.Student.PersonID == pupilId)
                    {
                        // A number higher than the current best is skipped. break leaves this
                        // contact's relationship loop, and the outer loop moves on to the next
                        // contact.
                        if (relationship.Priority > maxPriority)
                            break;
                        // Trace with priorities 2, 1, 1 in contact order. 2 clears and adds one
                        // row. 1 clears again and adds. The second 1 equals the current value and
                        // adds, leaving two rows at priority 1.
                        if (relationship.Priority != maxPriority)
                        {
                            dataTable.Rows.Clear();
                        }
                        maxPriority = relationship.Priority;
                        ID = edit.Contact.ID;
                        if (!string.IsNullOrEmpty(edit.Contact.Forename))
                        {
                            forename = edit.Contact.Forename.ToString();
                        }
                        if (!string.IsNullOrEmpty(edit.Contact.Surname))
                        {
                            surname = edit.Contact.Surname.ToString();
                        }
                        if (edit.Contact.Title != null)
                        {
                            title = edit.Contact.Title.ToString();
                        }
                        // Emails are read only when the relationship is marked for correspondence;
                        // otherwise each email sets the column 8 flag to "0". Only main entries
                        // (Main code "T") are copied, and a later one for the same location
                        // replaces an earlier one.
                        foreach (Entities.EMail email in edit.Contact.Emails.Value)
                        {
                            if (relationship.Correspondence)
                            {                                
                                switch (email.Location.Code.ToString())
                                {
                                    case "H":
                                        if (email.Main.Code == "T")
                                            HomeAddr = email.Address.ToString();
                                        break;

                                    case "W":
                                        if (email.Main.Code == "T")
                                            WorkAddr = email.Address.ToString();
                                        break;
                                    case "O":
                                        if (email.Main.Code == "T")
                                            OtherAddr = email.Address.ToString();
                                        break;


                                }
                            }
                            else
                            {   
                                correspondence = "0";
                            }
                        }

                        foreach (Entities.Telephone phone in edit.Contact.Phones.Value)
                        {
                            if (relationship.Correspondence)
                            {

                                // The phone slot takes the main phone whose location code is M,
                                // with later matches replacing earlier ones. A non-correspondence
                                // relationship sets the flag to "0" for each phone instead.
                                if (phone.Main.Code == "T")
                                {
                                    if (phone.Location.Code == "M")
                                        homeTelephone = phone.Number.ToString();
                                }
                            }
                            else
                            {
                                correspondence = "0";
                            }
                        }

                        // Values go in column order, with the priority stored as text.
                        dataTable.Rows.Add(new object[] { forename, surname, title, 
                                                HomeAddr, 
                                                WorkAddr, 
                                                OtherAddr,
                                                ID, 
                                                homeTelephone,
                                                correspondence,
                                                relationship.Priority.ToString()
                        });
                    }
                }
            }
            return dataTable;
        }


        /// <summary>
        /// Fills a PupilInformation from the pupil's read-only record, or returns null when the
        /// load leaves Student null. The email and mobile lookups each load the pupil again. Any
        /// exception they throw is swallowed and leaves those fields unset.
        /// </summary>
        public SimsBridgeInterface.PupilInformation GetPupilInformation(int pupilId)
        {
            SimsBridgeInterface.PupilInformation pupilInformation = new SimsBridgeInterface.PupilInformation();

            SIMS.Processes.EditStudentInformationReadOnly studentInfo = null;
            {
                studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
                SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(pupilId);
                studentInfo.Load(entity, DateTime.Now);
                if (studentInfo != null && studentInfo.Student != null)
                {
                    pupilInformation.Forename = studentInfo.Student.Forename;
                    pupilInformation.Surname = studentInfo.Student.Surname;
                    // Group descriptions, UPN and admission number are copied only when present,
                    // so missing ones keep the PupilInformation defaults.
                    if (studentInfo.Student.RegGroup != null)
                        pupilInformation.RegGroup = studentInfo.Student.RegGroup.Description;
                    if (studentInfo.Student.YearGroup != null)
                        pupilInformation.YearGroup = studentInfo.Student.YearGroup.Description;
                    if (studentInfo.Student.House != null)
                        pupilInformation.HouseGroup = studentInfo.Student.House.Description;
                    if (studentInfo.Student.UPN != null)
                        pupilInformation.UPN = studentInfo.Student.UPN;
                    if (studentInfo.Student.AdmissionNumber != null)
                        pupilInformation.AdmissionNumber = studentInfo.Student.AdmissionNumber;
                    // Year of entry and date of birth come from AdditionalInformation, not from
                    // the DateOfAdmission used by GetPupilAdmissionYear.
                    pupilInformation.YearOfEntry = studentInfo.Student.AdditionalInformation.DateOfAdmission.Year.ToString();
                    pupilInformation.DateOfBirth = studentInfo.Student.AdditionalInformation.DateOfBirth;
                    
                    try { 
                    string[] sEmailAddresses;
                        sEmailAddresses = GetPupilEmailAddresses(pupilId);
                        if ((sEmailAddresses != null) && (sEmailAddresses.Length>0))
                        {
                            pupilInformation.HomeEmail = sEmailAddresses[0];
                            // GetPupilEmailAddresses returns three slots, so indexes 1 and 2 exist
                            // once the length check passes. Slots with no match hold empty
                            // strings.
                            pupilInformation.WorkEmail = sEmailAddresses[1];
                            pupilInformation.OtherEmail = sEmailAddresses[2];
                        }
                    }
                    catch { }

                    try
                    {
                        pupilInformation.MobileNumber = GetPupilMobileNumber(pupilId); //Get Mobile Number data
                    }
                    catch { }

                    // Only the first address in the collection is copied. With none, the address
                    // fields stay unset.
                    if ((studentInfo.Student.AddressCollection != null) && (studentInfo.Student.AddressCollection.Count > 0))
                    {
                        pupilInformation.HouseNumber = studentInfo.Student.AddressCollection[0].HouseNumber;
                        pupilInformation.Street = studentInfo.Student.AddressCollection[0].Street;
                        pupilInformation.Town = studentInfo.Student.AddressCollection[0].Town;
                        pupilInformation.County = studentInfo.Student.AddressCollection[0].County;
                        pupilInformation.PostCode = studentInfo.Student.AddressCollection[0].Postcode;
                    }

                    return pupilInformation;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the number of the pupil's own main phone (Main code "T") with location code "M".
        /// If several match, the last one wins; null means none matched.
        /// </summary>
        public string GetPupilMobileNumber(int pupilId)
        {
            SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
            SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(pupilId);
            studentInfo.Load(entity, DateTime.Now);

            SIMS.Entities.TelephoneCollection phones = studentInfo.Student.Communication.Phones;
            string sPhoneNumber = null;

            foreach (Entities.Telephone phone in phones.Value)
            {
                if ((String.Compare(phone.Location.CodeAttribute.Value, "M")) == 0)
                {
                    if (phone.Main.Code == "T")
                        sPhoneNumber = phone.Number.ToString();
                }
            }

            return sPhoneNumber;

        }

        /// <summary>
        /// Loads personId as a student and collects the main emails of each contact whose
        /// relationship to that student is marked for correspondence. A contact with two such
        /// relationships contributes its emails twice. With no matches the result is an empty
        /// array.
        /// </summary>
        public string[] GetPersonEmailAddresses(int personId)
        {
            SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
            SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(personId);
            studentInfo.Load(entity, DateTime.Now);
            System.Collections.ArrayList emailAddresses = new System.Collections.ArrayList();
             //get contact details
            foreach (Entities.StudentContact person in studentInfo.Student.StudentContacts.Value)
            {
                Entities.IIDEntity ent = new Entities.ContactSummary(person.ContactPerson);
                Processes.EditContact edit = new Processes.EditContact();
                edit.Populate(ent);

                Entities.StudentRelationships relationships = null;
                relationships = edit.Contact.Relationships;

                for (int i = 0; i < relationships.Value.Count; i++)
                {
                    Entities.StudentRelationshipExt relationship = (Entities.StudentRelationshipExt)relationships.Value[i];
                    if (relationship.Correspondence && relationship.Student.PersonID == personId)
                    {
                        for (int j = 0; j < edit.Contact.Emails.Value.Count; j++)
                        {
                            if (edit.Contact.Emails.Item(j).Main.Code == "T")
                            {
                                // Every main address is added, whatever its location
                                emailAddresses.Add(edit.Contact.Emails.Item(j).Address);
                            }
                        }
                    }
                }
            }
            return (String[])emailAddresses.ToArray(typeof(string));
        }

        /// <summary>
        /// Returns three strings holding the pupil's main email for location codes H, W and O, in
        /// that order. A slot with no match stays empty, and a later main email for the same code
        /// replaces an earlier one.
        /// </summary>
        public string[] GetPupilEmailAddresses(int pupilId)
        {
            SIMS.Processes.EditStudentInformationReadOnly studentInfo = new SIMS.Processes.EditStudentInformationReadOnly();
            SIMS.Entities.IIDEntity entity = new SIMS.Entities.PersonID(pupilId);
            studentInfo.Load(entity, DateTime.Now);

            SIMS.Entities.EMailCollection emails = studentInfo.Student.Communication.Emails;
            string[] emailAddresses = new string[3];
            emailAddresses[0] = "";
            emailAddresses[1] = "";
            emailAddresses[2] = "";
            foreach (Entities.EMail email in emails.Value)
            {
                if (email.Main.Code.ToString() == "T")
                {
                    // Codes other than H, W and O are ignored, and non-main emails never reach
                    // this switch.
                    switch (email.Location.Code.ToString())
                    {
                        case "H":
                            emailAddresses[0] = email.Address;
                            break;

                        case "W":
                            emailAddresses[1] = email.Address;
                            break;
                        case "O":
                            emailAddresses[2] = email.Address;
                            break;
                    }
                }
            }
            return emailAddresses;
        }

    }
}
