/*
 * Connects a generic plugin host to a SIMS school database through the SIMS.Processes and
 * SIMS.Entities classes. ExecuteFunction takes a function name and parameter arrays, logs in again
 * unless told not to, and hands off to one private reader or to AddDocument. The pupil, contact,
 * staff and agent lists build a DataTable snapshot on first use and return it with the first page.
 * On later calls they filter and page the table the caller sends back instead of browsing SIMS
 * again. The per-person readers load one record and return ListRecords of parallel string columns.
 * Failures in several readers go to an in-memory log that returnLoggingText exposes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WebClasses;
using SIMS.Processes;
using SIMS.Entities;
using System.Collections;
using System.Xml;
using SecurityInterface;

namespace SIMSInterface
{
    /// <summary>
    /// The host calls ExecuteFunction by name and reads returnName and returnLoggingText. One
    /// instance keeps its login fields and log text across calls, while cache settings made during
    /// login live on static SIMS classes.
    /// </summary>
    public class SIMS_Link : GenericPluginMasterInterfaceNamespace.IGenericPluginMasterInterface
    {
        #region instances
        /// <summary>
        /// Set by Initialize on each successful login, which runs before most calls unless the
        /// caller opts out.
        /// </summary>
        SIMS.Processes.Login loginprocess;
        int signature;
        String SchoolName;
        #endregion

        #region Fields
        /// <summary>
        /// The list builders reallocate StudentDetails, ContactsDetails, StaffDetails and
        /// AgentDetails to the size of each fresh browse whenever they rebuild their cached table.
        /// Calls that reuse a table leave the arrays as they were.
        /// </summary>
        public SimsStudentDetail[] StudentDetails;
        public SimsYearGroup[] YearGroups;
        public SimsRegGroup[] RegGroups;
        public SimsDocType[] DocTypes;
        public SimsHouseGroup[] HouseGroups;
        public SimsStatusCode[] StatusCodes;
        public SimsContactDetail[] ContactsDetails;
        public SimsStaffDetail[] StaffDetails;
        public SimsPerson[] PersonDetails;
        public SimsAgentDetail[] AgentDetails;
        /// <summary>
        /// Holds every Log entry for the life of the instance. It only grows through Log, and
        /// returnLoggingText returns the whole text at once.
        /// </summary>
        private String loggingContent = "";
        #endregion

        /// <summary>
        /// Appends one entry as a day/month/year 24-hour timestamp, " : " and the message. A
        /// newline goes only between entries, so the text has no leading or trailing newline.
        /// </summary>
        private void Log(string value)
        {
            if (!string.IsNullOrEmpty(this.loggingContent))
                this.loggingContent += "\n";

            this.loggingContent += DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " : " + value;
        }

        /// <summary>
        /// Dispatches by exact function name and returns the chosen reader's result as object. The
        /// result is null when the name is unknown or a required data parameter is missing. Ids are
        /// read with int.Parse, so a non-numeric value throws a FormatException out of this method
        /// instead of returning null.
        /// </summary>
        public object ExecuteFunction(String functionName, LoginCredentials logonCredentials, WebConfiguration webConfig, DataLinkParam[] dataLinkParams, DataParam[] dataParams, object[] additionalParams)
        {
            #region Initialize
            // "Initialize" returns the StandaloneLogonResult itself, so the caller can check
            // whether the login succeeded. All other names ignore that result.
            if (String.Compare(functionName, "Initialize") == 0)
            {
                return Initialize(logonCredentials);
            }
            
            // The default is to log in again before every call. Only a data parameter named
            // "Initialize" with value "0" skips it, and the first such parameter decides.
            bool initialized = true;
            bool found = false;
            int i = 0;
            // A null dataParams is allowed here. The per-function lookups below read
            // dataParams.Length, so every function that needs an id also needs a non-null array.
            if (dataParams != null)
            {
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "Initialize") == 0)
                    {
                        if (dataParams[i].Value.Equals("0"))
                            initialized = false;
                        else
                            initialized = true;

                        found = true;
                    }

                    i++;
                }
            }

            // The login result is not checked on this path, so the requested reader runs even if
            // the login just failed.
            if(initialized)
                Initialize(logonCredentials);
            #endregion

            #region Group Functions
            // The five lookup lists take no parameters; their order inside the returned array is
            // fixed by GetSimsSetupData.
            if (functionName.Equals("GetSimsSetupData"))
            {
                return GetSimsSetupData();
            }
            #endregion

            #region School Functions

            // Returns the group structure as one XML string. GetGroupMembers takes one numeric
            // group id.
            if (functionName.Equals("GetGroupInfo"))
            {
                return GetGroupInfo();
            }

            // Each list function reads additionalParams[0] as the caller's cached DataTable array
            // and additionalParams[1] as the search and paging settings. Each returns either a
            // ListRecords or, when it built a new table, an object[2] holding a DataTable array
            // and the ListRecords.
            if (String.Compare(functionName, "GetPupils") == 0)
            {
                // Only GetPupils also receives dataParams, because its filters can arrive as a
                // "Filters" data parameter when the list settings carry none.
                return GetPupils(logonCredentials.MacAddress, (DataTable[])additionalParams[0], dataParams, (GetListParams)additionalParams[1]);
            }

            if (String.Compare(functionName, "GetAgents") == 0)
            {
                return GetAgents(logonCredentials.MacAddress, (DataTable[])additionalParams[0], (GetListParams)additionalParams[1]);
            }

            if (String.Compare(functionName, "GetContacts") == 0)
            {
                return GetContacts(logonCredentials.MacAddress, (DataTable[])additionalParams[0], (GetListParams)additionalParams[1]);
            }

            if (String.Compare(functionName, "GetStaff") == 0)
            {
                return GetStaff(logonCredentials.MacAddress, (DataTable[])additionalParams[0], (GetListParams)additionalParams[1]);
            }

            if (String.Compare(functionName, "GetPupilDocumentCatagories") == 0)
            {
                // PupilId may hold several ids joined by "#SEP#". For example "12#SEP#40" gives
                // two ids, and only a single id gets the record-dependent categories.
                found = false;
                i = 0;
                string[] pupilIds = null;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        string[] pupilsData = dataParams[i].Value.Split(new string[] { "#SEP#" }, System.StringSplitOptions.None);
                        pupilIds = pupilsData;
                        found = true;
                    }
                    i++;
                }
                if (!found)
                    return null;

                return GetPupilDocumentCatagories(pupilIds);
            }

    
            // Same lookup as most functions below: the first "PupilId" parameter wins and the loop
            // stops. With no such parameter the function returns null.
            if (String.Compare(functionName, "GetPupilInformation") == 0)
            {
                found = false;
                i = 0;
                int pupilId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        pupilId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetPupilInformation(pupilId);
            }



            if (String.Compare(functionName, "GetPupilSubDocumentCatagories") == 0)
            {
                i = 0;
                int pupilId = -1;
                string masterCatagory = null;
                // The loop runs until both values are seen, in either order. A PupilId parsed as
                // -1 counts as missing, so "-1" returns null just as an absent id does.
                while ((pupilId == -1 || masterCatagory == null) && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        pupilId = int.Parse(dataParams[i].Value);
                    }
                    else if (String.Compare(dataParams[i].Name, "DocumentCatagory") == 0)
                    {
                        masterCatagory = dataParams[i].Value;
                    }
                    i++;
                }

                if (pupilId == -1 || masterCatagory == null)
                    return null;

                return GetPupilSubDocumentCatagories(pupilId, masterCatagory);
            }

            // additionalParams[0] carries the form fields by key and additionalParams[1] the file
            // names, of which AddDocument uses the first. The call returns null, and failures
            // surface only as exceptions.
            if (String.Compare(functionName, "AddDocument") == 0)
            {
                AddDocument((Dictionary<String, StoredDataElement>)additionalParams[0], (String[])additionalParams[1]);
                return null;
            }

            // Returns the admission year as text in one cell, parsed from the single PupilId
            // parameter.
            if (String.Compare(functionName, "GetPupilAdmissionYear") == 0)
            {
                found = false;
                i = 0;
                int pupilId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        pupilId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetPupilAdmissionYear(pupilId);
            }

            // Returns all of the pupil's own email addresses, not those of the pupil's contacts.
            if (String.Compare(functionName, "GetPupilEmailAddresses") == 0)
            {
                found = false;
                i = 0;
                int pupilId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        pupilId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetPupilEmailAddresses(pupilId);
            }


            // The reply's single column holds member person ids as strings.
            if (String.Compare(functionName, "GetGroupMembers") == 0)
            {
                found = false;
                i = 0;
                int groupId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "GroupId") == 0)
                    {
                        groupId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetGroupMembers(groupId);
            }

            // Lists contacts marked for correspondence with this pupil as title, forename and
            // surname columns.
            if (String.Compare(functionName, "GetPupilContacts") == 0)
            {
                found = false;
                i = 0;
                int pupilId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        pupilId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetPupilContacts(pupilId);
            }

            // Returns forename, surname, email, mobile, registration group and the first address
            // in one row.
            if (String.Compare(functionName, "GetPupilContactInformation") == 0)
            {
                found = false;
                i = 0;
                int pupilId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        pupilId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                // Only this function logs the missing-id case; the others return null without a
                // log entry.
                if (!found)
                {
                    Log("Pupil id not found");
                    return null;
                }

                return GetPupilContactInformation(pupilId);
            }


            // Returns at most one number: the pupil's own mobile, not a contact's.
            if (String.Compare(functionName, "GetPupilMobileNumber") == 0)
            {
                found = false;
                i = 0;
                int pupilId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PupilId") == 0)
                    {
                        pupilId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetPupilMobileNumber(pupilId);
            }

            // PersonId goes to GetContactPhoneNumber, which loads it as a student and searches
            // that student's contacts.
            if (String.Compare(functionName, "GetContactPhoneNumber") == 0)
            {
                found = false;
                i = 0;
                int personId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PersonId") == 0)
                    {
                        personId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetContactPhoneNumber(personId);
            }

            // Like the phone lookup, PersonId is loaded as a student, and the emails come from
            // that student's correspondence contacts.
            if (String.Compare(functionName, "GetPersonEmailAddresses") == 0)
            {
                found = false;
                i = 0;
                int personId = -1;
                while (!found && i < dataParams.Length)
                {
                    if (String.Compare(dataParams[i].Name, "PersonId") == 0)
                    {
                        personId = int.Parse(dataParams[i].Value);
                        found = true;
                    }
                    i++;
                }

                if (!found)
                    return null;

                return GetPersonEmailAddresses(personId);
            }
            #endregion
            // Unknown names are logged and yield null, the same value a missing parameter gives,
            // so only the log tells the two apart.
            Log("Function: " + functionName + " not found");
            return null;
        }

        /// <summary>
        /// This name is part of every cached table name (MAC address, this name and a "SIMSn"
        /// suffix). Changing it means tables the caller already holds are no longer recognised.
        /// </summary>
        public string returnName()
        {
            return "Scan2Sims";
        }

        /// <summary>
        /// Returns the accumulated log text without clearing it.
        /// </summary>
        public string returnLoggingText()
        {
            return this.loggingContent;
        }


        #region HelperFunctions

        /// <summary>
        /// Doubles single quotes so a value stays inside the quoted literal of a DataTable.Select
        /// expression, for example O'Neil becomes O''Neil. Null passes through as null, and C#
        /// concatenates null as empty text, so a null search becomes LIKE '*'.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Gets a database signature for the user name and password, initialises the login with it,
        /// and sets the database mode and third-party-login flag on the static cache. It then reads
        /// the school name and populates the document-management cache. The result is
        /// LogonSucceeded unless any of these steps throws.
        /// </summary>
        private StandaloneLogonResult Initialize(LoginCredentials credentials)
        {
            StandaloneLogonResult result = new StandaloneLogonResult();
            // Starts as success; only the catch block changes it, so Credentials is filled only
            // when every step above completes.
            result.Response = LogonErrors.LogonSucceeded;
            try
            {
                loginprocess = new SIMS.Processes.Login();

            
                signature = loginprocess.GetDatabaseSignature(credentials.UserName, credentials.Password, "ATW", true);
                loginprocess.Init(signature, credentials.UserName, credentials.Password);

                // The mode and flag are written to static Cache members, so they apply to every
                // later SIMS call in the process, not only to this instance.
                SIMS.Entities.DatabaseMode mode = new SIMS.Entities.DatabaseMode(false);
                SIMS.Entities.Cache.CurrentDatabase.DatabaseMode = mode;

                SIMS.Entities.Cache.ThirdPartyLogin = true;

                // The school name is read only after Init, since the current school comes from the
                // cache that the login fills.
                SchoolName = SIMS.Entities.Cache.CurrentSchool.SchoolName;

                SIMS.Processes.DocManagementCache docManCache = new SIMS.Processes.DocManagementCache();
                SIMS.Processes.DocumentServers servers = new DocumentServers();
                // Populate is called on the class itself; the two objects created just before are
                // not used further in this method.
                SIMS.Processes.DocManagementCache.Populate();

                result.Credentials = credentials;
            }
            catch (Exception exp)
            {
                // Failures are sorted by message text. A message mentioning connect.ini or a
                // failed assembly load maps to NoGroups and is logged. Any other exception maps to
                // VaildationError with no log entry, and in every case the message is copied into
                // result.Message.
                if (exp.Message.IndexOf("connect.ini", StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    result.Response = LogonErrors.NoGroups;
                    Log(exp.Message);
                }
                else if (exp.Message.IndexOf("Could not load file or assembly", StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    result.Response = LogonErrors.NoGroups;
                    Log(exp.Message);
                }
                else
                {
                    result.Response = LogonErrors.VaildationError;
                }
                result.Message = exp.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns five lookup lists in fixed slots: 0 document types, 1 houses, 2 registration
        /// groups, 3 pupil statuses, 4 year groups. Each list has two columns, code then
        /// description, and row i of both describes the same item. Nothing labels the slots, so
        /// callers depend on this order.
        /// </summary>
        private ListRecords[] GetSimsSetupData()
        {
            ListRecords[] group = new ListRecords[5];

            // Houses, registration groups and year groups all come from this one browse process.
            SIMS.Processes.StudentBrowseProcess processes = new StudentBrowseProcess();
            
            // The switch on j only picks the data source for slot j; i restarts at zero for each
            // list and indexes rows within it.
            for (int j = 0; j < 5; j++)
            {
                ListRecords list = new ListRecords();
                int i = 0;
                switch (j)
                {
                    #region DocType
                    case 0:
                        AbstractCollection coll = SIMS.Entities.DocManagementCache.GetDocumentTypes();
                        // Both columns are sized to the collection count before filling. An empty
                        // collection gives two zero-length columns and MatchedRecordCount 0.
                        list.MatchedRecordCount = coll.Count;
                        list.Values = new Column[2];
                        for (int z = 0; z < list.Values.Length; z++)
                        {
                            list.Values[z] = new Column();
                            list.Values[z].OriginalIndex = z;
                            list.Values[z].Values = new string[coll.Count];
                        }

                        // Each item writes its code into column 0 and its description into column
                        // 1 at the same row index, then advances i.
                        foreach (DocumentType docType in coll)
                        {
                            for (int y = 0; y < list.Values.Length; y++)
                            {
                                if (y == 0)
                                    list.Values[y].Values[i] = docType.Code;
                                else
                                    list.Values[y].Values[i] = docType.Description;
                            }
                            i++;
                        }
                        group[j] = list;

                        break;
                    #endregion

                    #region House
                    case 1:
                        // The Count read here also sizes the columns below, so the row index i
                        // runs from 0 to Count - 1.
                        list.MatchedRecordCount = processes.Houses.Count;
                        list.Values = new Column[2];
                        for (int z = 0; z < list.Values.Length; z++)
                        {
                            list.Values[z] = new Column();
                            list.Values[z].OriginalIndex = z;
                            list.Values[z].Values = new string[processes.Houses.Count];
                        }

                        foreach (House a in processes.Houses)
                        {

                            for (int y = 0; y < list.Values.Length; y++)
                            {
                                if (y == 0)
                                    list.Values[y].Values[i] = a.Code;
                                else
                                    list.Values[y].Values[i] = a.Description;
                            }
                            i++;
                        }
                        group[j] = list;

                        break;
                    #endregion

                    #region Registration Group
                    case 2:
                        list.MatchedRecordCount = processes.RegistrationGroups.Count;
                        list.Values = new Column[2];
                        for (int z = 0; z < list.Values.Length; z++)
                        {
                            list.Values[z] = new Column();
                            list.Values[z].OriginalIndex = z;
                            list.Values[z].Values = new string[processes.RegistrationGroups.Count];
                        }

                        foreach (RegistrationGroup a in processes.RegistrationGroups)
                        {
                            
                            for (int y = 0; y < list.Values.Length; y++)
                            {
                                if (y == 0)
                                    list.Values[y].Values[i] = a.Code;
                                else
                                    list.Values[y].Values[i] = a.Description;
                            }
                            i++;
                        }
                        group[j] = list;

                        break;
                    #endregion
                    
                    #region Status
                    // Status values are fixed text, not read from SIMS. Column 0 is what GetPupils
                    // receives as its Status filter, where "Guest" and "Leavers" are translated
                    // and the others reach the SIMS browse as written.
                    case 3:
                        list.MatchedRecordCount = 6;
                        list.Values = new Column[2];
                        for (int z = 0; z < list.Values.Length; z++)
                        {
                            list.Values[z] = new Column();
                            list.Values[z].OriginalIndex = z;
                            list.Values[z].Values = new string[6];
                        }
                        list.Values[0].Values[0] = "On Roll";
                        list.Values[1].Values[0] = "Students on Roll";

                        list.Values[0].Values[1] = "Current";
                        list.Values[1].Values[1] = "Current Students";

                        list.Values[0].Values[2] = "Ever On Roll";
                        list.Values[1].Values[2] = "Students Ever on Roll";

                        list.Values[0].Values[3] = "Guest";
                        list.Values[1].Values[3] = "Guest Students";

                        list.Values[0].Values[4] = "Leavers";
                        list.Values[1].Values[4] = "Leavers";

                        list.Values[0].Values[5] = "Future";
                        list.Values[1].Values[5] = "Future Students";

                        group[j] = list;

                        break;
                    #endregion

                    #region Year
                    case 4:
                        // Year groups are filled like houses and registration groups: code in
                        // column 0, description in column 1.
                        list.MatchedRecordCount = processes.YearGroups.Count;
                        list.Values = new Column[2];
                        for (int z = 0; z < list.Values.Length; z++)
                        {
                            list.Values[z] = new Column();
                            list.Values[z].OriginalIndex = z;
                            list.Values[z].Values = new string[processes.YearGroups.Count];
                        }

                        foreach (YearGroup a in processes.YearGroups)
                        {
                            for (int y = 0; y < list.Values.Length; y++)
                            {
                                if (y == 0)
                                    list.Values[y].Values[i] = a.Code;
                                else
                                    list.Values[y].Values[i] = a.Description;
                            }
                            i++;
                        }
                        group[j] = list;

                        break;
                    #endregion
                }
                
            }
            return group;
        }

        /// <summary>
        /// Returns one page of contacts, found by surname prefix. The caller's table named MAC
        /// address + returnName() + "SIMS1" is reused; otherwise a fresh table is built from a
        /// wildcard contact browse and returned with the page for the caller to keep. The output
        /// columns are person id, "surname forename" and title.
        /// </summary>
        private object GetContacts(String macAddress, DataTable[] tables, GetListParams listParams)
        {
            ListRecords list = new ListRecords();

            // After filtering this holds the total number of matches, not the page size, so the
            // caller can page with OffsetValue and NumRecords.
            list.MatchedRecordCount = -1;
            list.Values = new Column[3];

            bool found = false;
            int i = 0;
            DataTable dynamicTable = null;
            // found is never set inside this loop, so every table is checked, and if two share the
            // name the last one is used.
            while (!found && i < tables.Length)
            {
                if (String.Compare(tables[i].TableName, macAddress + returnName() + "SIMS1") == 0)
                    dynamicTable = tables[i];
                
                i++;
            }

            // Records whether the table came from the caller; a newly built table must be sent
            // back, which decides the return shape at the end.
            bool dynamicTableExists = true;
            if (dynamicTable == null)
            {
                dynamicTableExists = false;
                SIMS.Processes.BrowseContacts browseContacts = new SIMS.Processes.BrowseContacts();
                // All four arguments are the wildcard, so the table holds every contact and later
                // searches need no new browse.
                browseContacts.Search(Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny);

                // Columns are added by name only, so all four hold strings: 0 forename, 1 trimmed
                // surname, 2 person id, 3 title description (null with no title). The Select and
                // output code index these positions.
                dynamicTable = new DataTable(macAddress + returnName() + "SIMS1");
                for (int z = 0; z < 4; z++)
                {
                    dynamicTable.Columns.Add(z.ToString());
                }

                ContactsDetails = new SimsContactDetail[browseContacts.ContactSummarys.Count];
                foreach (ContactSummary a in browseContacts.ContactSummarys)
                {
                    //important that the order matches the below
                    object[] temp = new object[4];
                    temp[0] = a.Forename;
                    temp[1] = a.Surname.Trim();
                    temp[2] = a.PersonID;
                    if (a.Title != null)
                        temp[3] = a.Title.Description;
                    dynamicTable.Rows.Add(temp);
                }
            }

            DataRow[] data;
            // The columns start empty so that an early return for an out-of-range offset still
            // sends three valid zero-length columns.
            for (int m = 0; m < 3; m++)
            {
                list.Values[m] = new Column();
                list.Values[m].OriginalIndex = m;
                list.Values[m].Values = new string[0];
            }

            // Prefix match on column "1" (surname), sorted by surname as text. For example
            // SearchValue "Sm" selects Smith and Smyth; an empty or null search becomes LIKE '*'
            // and selects every row with a surname.
            data = dynamicTable.Select("[" + dynamicTable.Columns[1].ColumnName + "] LIKE '" + EscapeFilterValue(listParams.SearchValue) + "*'", "[" + dynamicTable.Columns[1].ColumnName + "] ASC");
            list.MatchedRecordCount = data.Length;

            if (listParams.OffsetValue >= data.Length) // no more data, will not throw errors, just will not return any more data
                return list;

            // Page size is what remains after the offset, capped at NumRecords. For example 25
            // matches, offset 20 and NumRecords 10 give count = 5, rows 20 to 24. An offset of 30
            // returned above with MatchedRecordCount 25 and empty columns.
            int count = data.Length - listParams.OffsetValue;

            if (count > listParams.NumRecords)
                count = listParams.NumRecords;

            for (int j = 0; j < 3; j++)
            {
                list.Values[j].Values = new string[count];
            }
            
            // Row offset + l fills output row l: id from table column 2, "surname forename" from
            // columns 1 and 0, and title from column 3.
            for (int l = 0; l < count; l++)
            {
                for (int k = 0; k < list.Values.Length; k++)
                {
                    list.Values[0].Values[l] = data[listParams.OffsetValue + l][2].ToString();
                    list.Values[1].Values[l] = data[listParams.OffsetValue + l][1].ToString() + " " + data[listParams.OffsetValue + l][0].ToString();
                    list.Values[2].Values[l] = data[listParams.OffsetValue + l][3].ToString();
                }
            }

            if (!dynamicTableExists) // if the table was just made send back two values else send back 1
                return new object[2] { new DataTable[] { dynamicTable }, list };

            return list;
        }

        /// <summary>
        /// Uses the same caching, search and paging as GetContacts, with table suffix "SIMS2" and
        /// an all-employees browse. The table has a fifth column for the employee code, which is
        /// stored but not sent.
        /// </summary>
        private object GetStaff(String macAddress, DataTable[] tables, GetListParams listParams)
        {
            ListRecords list = new ListRecords();

            list.MatchedRecordCount = -1;
            list.Values = new Column[3];

            bool found = false;
            int i = 0;
            DataTable dynamicTable = null;
            while (!found && i < tables.Length)
            {
                if (tables[i].TableName.Equals(macAddress + returnName() + "SIMS2"))
                    dynamicTable = tables[i];

                i++;
            }

            bool dynamicTableExists = true;
            if (dynamicTable == null)
            {
                dynamicTableExists = false;

                SIMS.Processes.BrowseEmployee browseStaff = new SIMS.Processes.BrowseEmployee();
                // Every name argument is the wildcard and the date is now, so the table holds all
                // employees as of the call that built it.
                browseStaff.Load(EmployeeFilter.AllEmployees, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, Cache.WildcardAny, false, System.DateTime.Now);
     
                // Columns are 0 forename, 1 trimmed surname, 2 person id, 3 the Title value
                // itself, 4 employee code. Output reads only columns 0 to 3, in the same layout as
                // contacts.
                dynamicTable = new DataTable(macAddress + returnName() + "SIMS2");
                for (int z = 0; z < 5; z++)
                {
                    dynamicTable.Columns.Add(z.ToString());
                }

                StaffDetails = new SimsStaffDetail[browseStaff.Employees.Count];
                foreach (EmployeeSummary a in browseStaff.Employees)
                {
                    //important that the order matches the below
                    object[] temp = new object[5];
                    temp[0] = a.Forename;
                    temp[1] = a.Surname.Trim();
                    temp[2] = a.PersonID;
                    if (a.Title != null)
                        temp[3] = a.Title;
                    temp[4] = a.EmployeeCode;
                    dynamicTable.Rows.Add(temp);
                }
            }

            DataRow[] data;
            for (int m = 0; m < 3; m++)
            {
                list.Values[m] = new Column();
                list.Values[m].OriginalIndex = m;
                list.Values[m].Values = new string[0];
            }

            // Surname prefix match sorted by surname, exactly as for contacts.
            data = dynamicTable.Select("[" + dynamicTable.Columns[1].ColumnName + "] LIKE '" + EscapeFilterValue(listParams.SearchValue) + "*'", "[" + dynamicTable.Columns[1].ColumnName + "] ASC");
            list.MatchedRecordCount = data.Length;

            if (listParams.OffsetValue >= data.Length) // no more data, will not throw errors, just will not return any more data
                return list;

            int count = data.Length - listParams.OffsetValue;

            if (count > listParams.NumRecords)
                count = listParams.NumRecords;

            for (int j = 0; j < 3; j++)
            {
                list.Values[j].Values = new string[count];
            }
            
            for (int l = 0; l < count; l++)
            {
                for (int k = 0; k < list.Values.Length; k++)
                {
                    list.Values[0].Values[l] = data[listParams.OffsetValue + l][2].ToString();
                    list.Values[1].Values[l] = data[listParams.OffsetValue + l][1].ToString() + " " + data[listParams.OffsetValue + l][0].ToString();
                    list.Values[2].Values[l] = data[listParams.OffsetValue + l][3].ToString();
                }
            }

            if (!dynamicTableExists) // if the table was just made send back two values else send back 1
                return new object[2] { new DataTable[] { dynamicTable }, list };

            return list;
        }

        /// <summary>
        /// Same as GetContacts, with table suffix "SIMS0" and an agent browse. Columns 0 to 3 hold
        /// forename, trimmed surname, person id and title description.
        /// </summary>
        private object GetAgents(String macAddress, DataTable[] tables, GetListParams listParams)
        {
            ListRecords list = new ListRecords();
            list.MatchedRecordCount = -1;
            list.Values = new Column[3];
            bool found = false;
            int i = 0;
            DataTable dynamicTable = null;
            while (!found && i < tables.Length)
            {
                if (tables[i].TableName.Equals(macAddress + returnName() + "SIMS0"))
                    dynamicTable = tables[i];

                i++;
            }

            bool dynamicTableExists = true;
            if (dynamicTable == null)
            {
                dynamicTableExists = false;
                SIMS.Processes.BrowseAgent browseAgent = new SIMS.Processes.BrowseAgent();
                browseAgent.Browse(Cache.WildcardAny, Cache.WildcardAny, "", Cache.WildcardAny, new Agency(), false, System.DateTime.Now);
     
                dynamicTable = new DataTable(macAddress + returnName() + "SIMS0");
                for (int z = 0; z < 4; z++)
                {
                    dynamicTable.Columns.Add(z.ToString());
                }

                // Sized to the browse count each time the agent table is rebuilt.
                AgentDetails = new SimsAgentDetail[browseAgent.Agents.Count];
                foreach (AgentSummary a in browseAgent.Agents)
                {
                    //important that the order matches the below
                    object[] temp = new object[4];
                    temp[0] = a.Forename;
                    temp[1] = a.Surname.Trim();
                    temp[2] = a.PersonID;
                    if (a.Title != null)
                        temp[3] = a.Title.Description;
                    dynamicTable.Rows.Add(temp);
                }
            }

            DataRow[] data;
            for (int m = 0; m < 3; m++)
            {
                list.Values[m] = new Column();
                list.Values[m].OriginalIndex = m;
                list.Values[m].Values = new string[0];
            }

            // Prefix search on surname; output is person id, "surname forename" and title, as for
            // contacts.
            data = dynamicTable.Select("[" + dynamicTable.Columns[1].ColumnName + "] LIKE '" + EscapeFilterValue(listParams.SearchValue) + "*'", "[" + dynamicTable.Columns[1].ColumnName + "] ASC");
            list.MatchedRecordCount = data.Length;

            if (listParams.OffsetValue >= data.Length) // no more data, will not throw errors, just will not return any more data
                return list;

            int count = data.Length - listParams.OffsetValue;

            if (count > listParams.NumRecords)
                count = listParams.NumRecords;

            for (int j = 0; j < 3; j++)
            {
                list.Values[j].Values = new string[count];
            }
            
            for (int l = 0; l < count; l++)
            {
                for (int k = 0; k < list.Values.Length; k++)
                {
                    list.Values[0].Values[l] = data[listParams.OffsetValue + l][2].ToString();
                    list.Values[1].Values[l] = data[listParams.OffsetValue + l][1].ToString() + " " + data[listParams.OffsetValue + l][0].ToString();
                    list.Values[2].Values[l] = data[listParams.OffsetValue + l][3].ToString();
                }
            }

            if (!dynamicTableExists) // if the table was just made send back two values else send back 1
                return new object[2] { new DataTable[] { dynamicTable }, list };

            return list;
        }

        /// <summary>
        /// Returns one page of pupils in five columns: person id, "surname name", admission number,
        /// registration group and year group. The SIMS browse filters only by status; house,
        /// registration and year filters become extra Select conditions on the cached "SIMS3"
        /// table, so changing them needs no new browse. Status takes effect only when the table is
        /// rebuilt, which happens when none is cached or RefreshData is set.
        /// </summary>
        private object GetPupils(String macAddress, DataTable[] tables, DataParam[] dataParams, GetListParams listParams)
        {
            ListRecords list = new ListRecords();
            list.MatchedRecordCount = -1;
            list.Values = new Column[5];

            bool found = false;
            int i = 0;
            String status = null;
            String house = null;
            String reg = null;
            String year = null;
            String sqlFilter = null; 

            // Filters from listParams take precedence; the "Filters" data parameter is read only
            // when that array is null or empty. A filter with a null FilterValue is ignored, and
            // with duplicate columns the later one wins.
            if(listParams.Filters != null && listParams.Filters.Length != 0)
            {
                for (i = 0; i < listParams.Filters.Length; i++)
                {
                    if (listParams.Filters[i].Column.Equals("House") && listParams.Filters[i].FilterValue != null)
                        house = listParams.Filters[i].FilterValue;
                    else if (listParams.Filters[i].Column.Equals("Reg") && listParams.Filters[i].FilterValue != null)
                        reg = listParams.Filters[i].FilterValue;
                    else if (listParams.Filters[i].Column.Equals("Year") && listParams.Filters[i].FilterValue != null)
                        year = listParams.Filters[i].FilterValue;
                    else if (listParams.Filters[i].Column.Equals("Status") && listParams.Filters[i].FilterValue != null)
                        status = listParams.Filters[i].FilterValue;
                }
            }
            else
            {
                i = 0;
                // The data parameter holds four '='-separated fields in the order status, house,
                // year, registration group, with "NULL" meaning none. For example
                // "Guest=NULL=NULL=7A" sets status Guest and reg 7A. Fewer than four fields throw
                // IndexOutOfRangeException.
                while (i < dataParams.Length && !found)
                {
                    if (dataParams[i].Name.Equals("Filters"))
                    {
                        found = true;
                        string[] filters = dataParams[i].Value.Split('=');
                        if (!filters[0].Equals("NULL"))
                            status = filters[0];
                        if (!filters[1].Equals("NULL"))
                            house = filters[1];
                        if(!filters[3].Equals("NULL"))
                            reg = filters[3];
                        if(!filters[2].Equals("NULL"))
                            year = filters[2];
                    }
                    i++;
                }
            }

            // Turns the status into the browse's filter text. Empty becomes current students,
            // "Guest" the guest filter and "Leavers" becomes "Leaver"; any other value, such as
            // "On Roll", goes to the browse unchanged.
            if (String.IsNullOrEmpty(status))
                status = StudentFilter.CurrentStudents.ToString();
            else if (status.Equals("Guest"))
                status = StudentFilter.GuestStudents.ToString();
            else if (status.Equals("Leavers"))
                status = "Leaver";

            // House starts the filter string, while reg and year use +=. Appending to a null
            // string in C# gives just the appended text, so a year-only filter is " AND [5] =
            // '9'". The column numbers refer to the table built below: 4 reg, 5 year, 6 house.
            if (house != null)
                sqlFilter = " AND [6] = '" + EscapeFilterValue(house) + "'";
            if (reg != null)
                sqlFilter += " AND [4] = '" + EscapeFilterValue(reg) + "'";
            if (year != null)
                sqlFilter += " AND [5] = '" + EscapeFilterValue(year) + "'";

            i = 0;
            found = false;
            DataTable dynamicTable = null;
            // RefreshData skips the cache lookup, forcing a new browse and a new table that is
            // returned to the caller.
            if (!listParams.RefreshData)
            {
                while (!found && i < tables.Length)
                {
                    if (tables[i].TableName.Equals(macAddress + returnName() + "SIMS3"))
                        dynamicTable = tables[i];

                    i++;
                }
            }

            bool dynamicTableExists = true;
            if (dynamicTable == null)
            {
                dynamicTableExists = false;
                SIMS.Processes.StudentBrowseProcess studentBrowse = new SIMS.Processes.StudentBrowseProcess();

                SIMS.Entities.StudentSummarys studentSummaries;

                // Registration, year, house and tier use their "Any" codes, so the table holds
                // every pupil of the chosen status regardless of group.
                studentSummaries = studentBrowse.GetStudents(status, Cache.WildcardAny, Cache.WildcardAny, studentBrowse.RegistrationGroupAny.Code, studentBrowse.YearGroupAny.Code, studentBrowse.HouseAny.Code, studentBrowse.TierAny.Code, System.DateTime.Now, false);

                // Seven string columns: 0 person id, 1 surname, 2 chosen name or else forename, 3
                // admission number, 4 reg group, 5 year group, 6 house. The filter text above and
                // the output below index these positions.
                dynamicTable = new DataTable(macAddress + returnName() + "SIMS3");
                for (int z = 0; z < 7; z++)
                {
                    dynamicTable.Columns.Add(z.ToString());
                }

                StudentDetails = new SimsStudentDetail[studentSummaries.Count];
                foreach (StudentSummary a in studentSummaries)
                {
                    //important that the order matches the below
                    object[] temp = new object[7];
                    temp[0] = a.PersonID;
                    temp[1] = a.Surname;
                    // A non-empty chosen name replaces the forename, so both display and output
                    // show the name the pupil goes by.
                    if (!String.IsNullOrEmpty(a.ChosenName))
                        temp[2] = a.ChosenName;
                    else
                        temp[2] = a.Forename;
                    
                    temp[3] = a.AdmissionNumber;
                    temp[4] = a.RegGroup;
                    temp[5] = a.YearGroup;
                    temp[6] = a.House;

                    dynamicTable.Rows.Add(temp);
                }
            }
            DataRow[] data;
            for (int m = 0; m < 5; m++)
            {
                list.Values[m] = new Column();
                list.Values[m].OriginalIndex = m;
                list.Values[m].Values = new string[0];
            }
            // Without filters only the surname prefix applies. With filters the AND clauses follow
            // the LIKE, for example "[1] LIKE 'Sm*'  AND [6] = 'Red'", and every condition must
            // hold.
            if (sqlFilter == null)
            {
                data = dynamicTable.Select("[" + dynamicTable.Columns[1].ColumnName + "] LIKE '" + EscapeFilterValue(listParams.SearchValue) + "*'", "[" + dynamicTable.Columns[1].ColumnName + "] ASC");
            }
            else
            {
                data = dynamicTable.Select("[" + dynamicTable.Columns[1].ColumnName + "] LIKE '" + EscapeFilterValue(listParams.SearchValue) + "*' " + sqlFilter, "[" + dynamicTable.Columns[1].ColumnName + "] ASC");
            }
            list.MatchedRecordCount = data.Length;

            if (listParams.OffsetValue >= data.Length) // no more data, will not throw errors, just will not return any more data
                return list;

            int count = data.Length - listParams.OffsetValue;

            if (count > listParams.NumRecords)
                count = listParams.NumRecords;

            for (int j = 0; j < 5; j++)
            {
                list.Values[j].Values = new string[count];
            }
            
            // Output takes the id from column 0, joins surname and name, then adds admission
            // number, reg and year; house in column 6 serves only as a filter.
            for (int l = 0; l < count; l++)
            {
                for (int k = 0; k < list.Values.Length; k++)
                {
                    list.Values[0].Values[l] = data[listParams.OffsetValue + l][0].ToString();
                    list.Values[1].Values[l] = data[listParams.OffsetValue + l][1].ToString() + " " + data[listParams.OffsetValue + l][2].ToString();
                    list.Values[2].Values[l] = data[listParams.OffsetValue + l][3].ToString();
                    list.Values[3].Values[l] = data[listParams.OffsetValue + l][4].ToString();
                    list.Values[4].Values[l] = data[listParams.OffsetValue + l][5].ToString();
                }
            }

            // Whether a new table goes back depends only on whether one was built; a RefreshData
            // call always returns the pair.
            if (!dynamicTableExists) // if the table was just made send back two values else send back 1
                return new object[2] { new DataTable[] { dynamicTable }, list };

            return list;
        }

        /// <summary>
        /// Loads the pupil as of now and returns one column with one value, the year of the
        /// admission date as text. A failed load throws to the caller.
        /// </summary>
        private ListRecords[] GetPupilAdmissionYear(int pupilId)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[1];
            list[0].Values[0] = new Column();
            list[0].MatchedRecordCount = -1;

            SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
            IIDEntity studentId = new PersonID(pupilId);
            student.Load(studentId, System.DateTime.Now);
            
            list[0].Values[0].Values = new String[] { student.Student.DateOfAdmission.Year.ToString() };
            list[0].MatchedRecordCount = 1;

            return list;
        }

        /// <summary>
        /// Returns every email address on the pupil's own communication record, one per row in
        /// collection order. MatchedRecordCount equals the number found, 0 when there are none.
        /// </summary>
        private ListRecords[] GetPupilEmailAddresses(int pupilId)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[1];
            list[0].Values[0] = new Column();
            list[0].MatchedRecordCount = -1;

            SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
            IIDEntity studentId = new PersonID(pupilId);
            student.Load(studentId, System.DateTime.Now);

            EMailCollection emails = student.Student.Communication.Emails;

            ArrayList addresses = new ArrayList();
            foreach (EMail email in emails.Value)
            {
                addresses.Add(email.Address);
            }

            // The ArrayList holds only the Address values, so the typed ToArray gives the string
            // column directly.
            list[0].Values[0].Values = (String[])addresses.ToArray(typeof(String));
            list[0].MatchedRecordCount = addresses.Count;

            return list;
        }

        /// <summary>
        /// Returns the groups as one XML string in a single cell, fetched for now with the "User"
        /// argument. On failure the exception is logged, the column's Values stays null and
        /// MatchedRecordCount stays -1, which callers must handle.
        /// </summary>
        private ListRecords[] GetGroupInfo()
        {
            ListRecords[] returnVal = new ListRecords[1];
            returnVal[0] = new ListRecords();
            returnVal[0].MatchedRecordCount = -1;
            returnVal[0].Values = new Column[1];
            returnVal[0].Values[0] = new Column();
           
            try
            {
                SIMS.Processes.TPGroupManagement groupManagement = new SIMS.Processes.TPGroupManagement();

                returnVal[0].Values[0].Values = new string[] { groupManagement.GetXmlGroups(DateTime.Now, "User") };

                returnVal[0].MatchedRecordCount = 1;
            }
            catch (Exception exp)
            {
                Log(exp.Message);
            }

            return returnVal;
        }

        /// <summary>
        /// Loads personId as a student and picks one phone number from that student's contacts,
        /// preferring a mobile (location code "M") over any other number. Within each kind the
        /// number comes from the contact whose relationship to this student has the lowest priority
        /// value. Ties keep the first number met, because the comparison is strict.
        /// </summary>
        private ListRecords[] GetContactPhoneNumber(int personId)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[1];
            list[0].Values[0] = new Column();

            SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
            IIDEntity studentId = new PersonID(personId);
            student.Load(studentId, System.DateTime.Now);

            // Starting at 11 means a priority must be 10 or lower to be chosen; a contact with
            // priority 11 or more never supplies a number.
            int mobilePriority = 11;
            String mobileNumber = null;
            int otherPriority = 11;
            String otherNumber = null;
            foreach (StudentContact contact in student.Student.StudentContacts.Value)
            {
                // Each contact is loaded in full through EditContact, since its relationships and
                // phones are read from the populated contact.
                ContactSummary summary = new ContactSummary(contact.ContactPerson);
                EditContact editContact = new EditContact();
                editContact.Populate(summary);
                StudentRelationships relationships = null;
                relationships = editContact.Contact.Relationships;
                // The contact's relationship with this pupil supplies the priority; a contact with
                // none is skipped.
                StudentRelationshipExt relation = null;
                // There is no break, so if several relationships point to this student the last
                // one supplies the priority.
                for (int i = 0; i < relationships.Value.Count; i++)
                    if (((StudentRelationshipExt)relationships.Value[i]).Student.PersonID == personId)
                        relation = (StudentRelationshipExt)relationships.Value[i];
                if (relation == null) continue;

                // Example: contact A (priority 2) has a landline, and contact B (priority 1) has a
                // mobile and a landline. A's landline becomes the other number, B's mobile the
                // mobile, and B's landline replaces A's because 1 < 2. The mobile is returned.
                foreach (Telephone telephone in editContact.Contact.Phones.Value)
                {
                    if (String.Compare(telephone.Location.CodeAttribute.Value, "M") == 0)
                    {
                        if (relation.Priority < mobilePriority)
                        {
                            mobileNumber = telephone.Number.ToString();
                            mobilePriority = relation.Priority;
                        }
                    }
                    else
                    {
                        if (relation.Priority < otherPriority)
                        {
                            otherNumber = telephone.Number.ToString();
                            otherPriority = relation.Priority;                        
                        }
                    }
                }
            }

            // A mobile wins even when the other number came from a contact of higher priority.
            // With neither, an empty column and count 0 are returned.
            if (otherNumber != null || mobileNumber != null)
            {
                if (mobileNumber != null)
                    list[0].Values[0].Values = new String[] { mobileNumber };
                else
                    list[0].Values[0].Values = new String[] { otherNumber };
                    
                list[0].MatchedRecordCount = 1;
            }
            else
            {
                list[0].Values[0].Values = new String[] { };
                list[0].MatchedRecordCount = 0;
            }
            return list;
        }

        /// <summary>
        /// Loads personId as a student and gathers the email addresses of contacts flagged for
        /// correspondence with that student. Only emails whose Main code is "T" are kept, in
        /// contact order.
        /// </summary>
        private ListRecords[] GetPersonEmailAddresses(int personId)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[1];
            list[0].Values[0] = new Column();

            SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
            IIDEntity studentId = new PersonID(personId);
            student.Load(studentId, System.DateTime.Now);

            ArrayList addresses = new ArrayList();
            foreach (StudentContact contact in student.Student.StudentContacts.Value)
            {
                ContactSummary summary = new ContactSummary(contact.ContactPerson);
                EditContact editContact = new EditContact();
                editContact.Populate(summary);
                StudentRelationships relationships = null;
                relationships = editContact.Contact.Relationships;

                for (int i = 0; i < relationships.Value.Count; i++)
                {
                    StudentRelationshipExt relation = (StudentRelationshipExt)relationships.Value[i];
                    // A contact with several matching relationships adds its emails once per
                    // relationship, so the same address can appear more than once.
                    if (relation.Correspondence)
                    {
                        if (relation.Student.PersonID == personId)
                        {
                            for (int j = 0; j < editContact.Contact.Emails.Value.Count; j++)
                            {
                                if (editContact.Contact.Emails.Item(j).Main.Code == "T")
                                    addresses.Add(editContact.Contact.Emails.Item(j).Address);
                            }
                        }
                    }
                }
            }

            // An empty result gives a zero-length column and count 0, not null.
            list[0].Values[0].Values = (String[])addresses.ToArray(typeof(String));
            list[0].MatchedRecordCount = addresses.Count;
            
            return list;
        }

        /// <summary>
        /// Asks for the memberships of one group by sending a small XML request, and reads each
        /// membership's "PersonD" child as a member id.
        /// </summary>
        private ListRecords[] GetGroupMembers(int groupID)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].MatchedRecordCount = -1;

            ArrayList ids = new ArrayList();
            try
            {

                XmlDocument doc = new XmlDocument();
                // With no resolver, loading these strings fetches no external DTDs or entities.
                doc.XmlResolver = null;
                // The id is an int, so it enters the XML as plain digits and needs no escaping.
                doc.LoadXml("<BaseGroups><BaseGroupID>" + groupID + "</BaseGroupID></BaseGroups>");
                SIMS.Processes.TPGroupManagement groupManagement = new SIMS.Processes.TPGroupManagement();
                String result;
                result = groupManagement.GetXmlMemberships(System.DateTime.Now, doc);

                // The same XmlDocument is reused, so the reply replaces the request document.
                doc.LoadXml(result);
                XmlElement elem = doc.DocumentElement;
                // This is an absolute path, so only Membership elements directly under a root
                // named Memberships are read.
                XmlNodeList nl = elem.SelectNodes("/Memberships/Membership");

                foreach (XmlNode node in nl)
                {
                    // A membership without a "PersonD" child makes the indexer return null and
                    // throws. The catch logs it and the method returns with Values unset.
                    ids.Add(node["PersonD"].InnerText.ToString());
                }

                list[0].Values = new Column[1];
                list[0].Values[0] = new Column();
                list[0].Values[0].Values = (String[])ids.ToArray(typeof(String));
                // Set to 1 whatever the member count; the number of members is the length of the
                // single column.
                list[0].MatchedRecordCount = 1;
            }
            catch (Exception exp)
            {
                Log(exp.Message);
            }
            return list;
        }

        /// <summary>
        /// Returns one row of five columns: forename, surname, first email, mobile number and
        /// registration group description. If the load throws or yields no student, the row comes
        /// back with null cells and MatchedRecordCount -1. A missing email, phone or reg group
        /// leaves its cell null while the count becomes 1.
        /// </summary>
        private ListRecords[] GetPupilInformation(int pupilId)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].MatchedRecordCount = -1;
            // Each column gets a one-element array up front, so early returns still carry five
            // cells, all null.
            list[0].Values = new Column[5];
            for (int i = 0; i < list[0].Values.Length; i++)
            {
                list[0].Values[i] = new Column();
                list[0].Values[i].Values = new string[1];
            }
            
            SIMS.Processes.EditStudentInformationReadOnly student = null;
            try
            {
                student = new SIMS.Processes.EditStudentInformationReadOnly();
                IIDEntity studentId = new PersonID(pupilId);
                student.Load(studentId, System.DateTime.Now);

                if (student == null || student.Student == null)
                    return list;
            }
            catch (Exception exp)
            {
                Log(exp.Message);
                return list;
            }

            list[0].Values[0].Values[0] = student.Student.Forename;
            list[0].Values[1].Values[0] = student.Student.Surname;
           
            if(student.Student.RegGroup != null)
                list[0].Values[4].Values[0] = student.Student.RegGroup.Description;

            if (student.Student.Communication != null && student.Student.Communication.Emails != null)
            {
                EMailCollection emails = student.Student.Communication.Emails;
                String address = null;
                // address is checked before assignment, so the first email is kept. If its Address
                // is null the loop moves on to the next one.
                foreach (EMail email in emails.Value)
                {
                    if (address != null)
                        break;
                    
                    address = email.Address;
                }
                list[0].Values[2].Values[0] = address;
            }

            if (student.Student.Communication != null && student.Student.Communication.Phones != null)
            {
                TelephoneCollection phones = student.Student.Communication.Phones;
                String number = null;
                // There is no break, so with several mobiles the last one in the collection is
                // returned.
                foreach (Telephone a in phones.Value)
                {
                    if (String.Compare(a.Location.CodeAttribute.Value, "M") == 0)
                    {
                        number = a.Number.ToString();
                    }
                }
                list[0].Values[3].Values[0] = number;
            }

            list[0].MatchedRecordCount = 1;

            return list;
        }

        /// <summary>
        /// Returns the pupil's mobile ("M" location) number, the last one if there are several, as
        /// one value with count 1, or an empty column with count 0. Load failures and a missing
        /// communication record throw to the caller; GetPupilContactInformation catches them.
        /// </summary>
        private ListRecords[] GetPupilMobileNumber(int pupilId)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[1];
            list[0].Values[0] = new Column();
            list[0].MatchedRecordCount = -1;
            
            SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
            IIDEntity studentId = new PersonID(pupilId);
            student.Load(studentId, System.DateTime.Now);

            TelephoneCollection phones = student.Student.Communication.Phones;
            String number = null;
            foreach (Telephone a in phones.Value)
            {
                if (String.Compare(a.Location.CodeAttribute.Value, "M") == 0)
                {
                    number = a.Number.ToString();
                }
            }
            
            if (number == null)
            {
                list[0].Values[0].Values = new String[] { };
                list[0].MatchedRecordCount = 0;
            }
            else
            {
                list[0].Values[0].Values = new String[] { number };
                list[0].MatchedRecordCount = 1;
            }

            return list;
        }

        /// <summary>
        /// Returns one row of ten columns: 0 forename, 1 surname, 2 email, 3 mobile, 4 reg group,
        /// then house number, street, town, county and postcode from the first address. Email and
        /// mobile come from GetPupilEmailAddresses and GetPupilMobileNumber, each of which loads
        /// the pupil again.
        /// </summary>
        private ListRecords[] GetPupilContactInformation(int pupilId)
        {
            SIMS.Processes.EditStudentInformationReadOnly student = null;
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].MatchedRecordCount = -1;

            try
            {

                student = new SIMS.Processes.EditStudentInformationReadOnly();
                IIDEntity studentId = new PersonID(pupilId);
                student.Load(studentId, System.DateTime.Now);

                // Returning before Values is allocated means a missing student gives a record with
                // null Values and count -1, unlike the filled row below.
                if (student == null || student.Student == null)
                    return list;

                list[0].Values = new Column[10];
                for (int i = 0; i < list[0].Values.Length; i++)
                {
                    list[0].Values[i] = new Column();
                    list[0].Values[i].OriginalIndex = i;
                    list[0].Values[i].Values = new string[1];
                }
                // The count is set before any field is read, so a later failure still returns a
                // count of 1 with the cells filled so far.
                list[0].MatchedRecordCount = 1;
                
                list[0].Values[0].Values[0] = student.Student.Forename;
                list[0].Values[1].Values[0] = student.Student.Surname;

                if (student.Student.RegGroup != null)
                    list[0].Values[4].Values[0] = student.Student.RegGroup.Description;
                
                ListRecords[] tempList;
                try
                {
                    tempList = GetPupilEmailAddresses(pupilId);
                    // With no addresses the [0] index throws, and the empty catch leaves the cell
                    // null. The mobile below follows the same pattern.
                    list[0].Values[2].Values[0] = tempList[0].Values[0].Values[0].ToString();
                }
                catch { }


                try
                {
                    tempList = GetPupilMobileNumber(pupilId);
                    list[0].Values[3].Values[0] = tempList[0].Values[0].Values[0].ToString();
                }
                catch { }


                // Only the first address is used; with none, columns 5 to 9 stay null.
                if (student.Student.AddressCollection != null && student.Student.AddressCollection.Count > 0)
                {
                    list[0].Values[5].Values[0] = student.Student.AddressCollection[0].HouseNumber;
                    list[0].Values[6].Values[0] = student.Student.AddressCollection[0].Street;
                    list[0].Values[7].Values[0] = student.Student.AddressCollection[0].Town;
                    list[0].Values[8].Values[0] = student.Student.AddressCollection[0].County;
                    list[0].Values[9].Values[0] = student.Student.AddressCollection[0].Postcode;
                }

            }
            catch (Exception exp)
            {
                // Any other failure is logged, and whatever was filled so far is still returned.
                Log(exp.Message);
            }
            return list;
        }
        
        /// <summary>
        /// Returns the document categories for the given pupils as three parallel columns: category
        /// id, display name, and "1" when the category has records GetPupilSubDocumentCatagories
        /// can list, else "0". The ids flagged "1" are the same strings that method branches on.
        /// </summary>
        private ListRecords[] GetPupilDocumentCatagories(String[] pupilIds)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[3];

            ArrayList ids = new ArrayList();
            ArrayList names = new ArrayList();
            ArrayList more = new ArrayList();
            // These three are offered whatever the pupils' records hold. Each Add triple keeps
            // ids, names and flags aligned by index.
            names.Add("Medical Note");
            ids.Add("STUDMED");
            more.Add("0");
            names.Add("General Document");
            ids.Add("PERSON");
            more.Add("0");
            names.Add("SEN Full Description");
            ids.Add("SENFDESC");
            more.Add("0");

            //Only do the SIMS checks when there is only one pupil
            if (pupilIds.Length == 1)
            {
                // For one pupil each further category is added only when it has at least one
                // record. For example, a pupil with two medical events and no exclusions gets
                // "STUDMEDEVT" but not "EXCLUSION".
                int pupilId = int.Parse(pupilIds[0]);
                SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
                IIDEntity studentId = new PersonID(pupilId);
                student.Load(studentId, System.DateTime.Now);

                if (student.Student.MedicalConditions.Value.Count > 0)
                {
                    names.Add("Medical Condition");
                    ids.Add("STUDMEDCND");
                    more.Add("1");
                }

                if (student.Student.MedicalEvents.Value.Count > 0)
                {
                    names.Add("Medical Event");
                    ids.Add("STUDMEDEVT");
                    more.Add("1");
                }

                // Exclusions and behaviour are loaded through their own process classes, separate
                // from the student record loaded above.
                SIMS.Processes.MaintainExclusionDetails exclusionList = new MaintainExclusionDetails();
                exclusionList.StudentSummaryEntity = new PersonID(pupilId);
                exclusionList.LoadExclusionDetails();
                if (exclusionList.StudentExclusions.Count > 0)
                {
                    names.Add("Exclusion");
                    ids.Add("EXCLUSION");
                    more.Add("1");
                }

                SIMS.Processes.MaintainBehaviourDetails behaviourInfo = new MaintainBehaviourDetails();
                IIDEntity StudentIDEntity = new PersonID(pupilId);
                behaviourInfo.LoadBehaviourDetails(StudentIDEntity);

                // One behaviour load feeds two categories: negative behaviours become "BEHAVIOUR"
                // and positive ones "ACHIEVE".
                if (behaviourInfo.StudentBehaviour.NegativeBehaviours.Count > 0)
                {
                    names.Add("Behaviour");
                    ids.Add("BEHAVIOUR");
                    more.Add("1");
                }
                if (behaviourInfo.StudentBehaviour.PositiveBehaviours.Count > 0)
                {
                    names.Add("Achievements");
                    ids.Add("ACHIEVE");
                    more.Add("1");
                }

                // One SEN load covers all six SEN categories that follow.
                SIMS.Processes.EditSENStudent senDetails = new EditSENStudent();
                IIDEntity StudentSummaryEntity = new Person(pupilId);
                senDetails.Load(StudentSummaryEntity, System.DateTime.Now);
                if (senDetails.Student.SENReviews.Value.Count > 0)
                {
                    names.Add("SEN Reviews");
                    ids.Add("SENREVW");
                    more.Add("1");
                }

                if (senDetails.Student.SENStatements.Value.Count > 0)
                {
                    names.Add("SEN Statements");
                    ids.Add("SENSTMT");
                    more.Add("1");
                }

                if (senDetails.Student.SENProvisions.Value.Count > 0)
                {
                    names.Add("SEN Provision");
                    ids.Add("SENPROV");
                    more.Add("1");
                }
                if (senDetails.Student.SENEvents.Value.Count > 0)
                {
                    names.Add("SEN Events");
                    ids.Add("SENEVENT");
                    more.Add("1");
                }
                if (senDetails.Student.SENGiftEvents.Value.Count > 0)
                {
                    names.Add("SEN Gifted Events");
                    ids.Add("SENGIFTEVENT");
                    more.Add("1");
                }
                if (senDetails.Student.SENGiftProvisions.Value.Count > 0)
                {
                    names.Add("SEN Gifted Provision");
                    ids.Add("SENGIFTPROV");
                    more.Add("1");
                }
            }
            // The switch places ids, names and flags into columns 0, 1 and 2, each with
            // OriginalIndex equal to its position.
            for (int j = 0; j < 3; j++)
            {
                list[0].Values[j] = new Column();
                list[0].Values[j].OriginalIndex = j;
                switch (j)
                {
                    case 0:
                        list[0].Values[j].Values = (String[])ids.ToArray(typeof(String));
                        break;
                    case 1:
                        list[0].Values[j].Values = (String[])names.ToArray(typeof(String));
                        break;
                    case 2:
                        list[0].Values[j].Values = (String[])more.ToArray(typeof(String));
                        break;
                }
            }
            // The count equals the number of categories, never fewer than three.
            list[0].MatchedRecordCount = ids.Count;
            return list;
        }

        /// <summary>
        /// Lists the individual records within one category as two parallel columns: record id and
        /// a display line built from day/month/year dates and descriptions. An unrecognised
        /// category gives two empty columns and count 0. For the gifted SEN categories the ids are
        /// the provision and event ids that AddDocument matches against SubDoc.
        /// </summary>
        private ListRecords[] GetPupilSubDocumentCatagories(int pupilId, String masterCatagory)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[2];

            ArrayList ids = new ArrayList();
            ArrayList names = new ArrayList();

            SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
            IIDEntity studentId = new Person(pupilId);
            student.Load(studentId, System.DateTime.Now);

            if (String.Compare(masterCatagory, "STUDMEDCND") == 0)
            {
                foreach (StudentMedicalCondition element in student.Student.MedicalConditions.Value)
                {
                    // The display line is the condition description, three spaces, then the date
                    // the information was received.
                    names.Add(element.ConditionDescription.ToString() + "   " + element.InformationReceivedOn.ToString("dd/MM/yyyy"));
                    ids.Add(element.PerMedicalConditionId.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "STUDMEDEVT") == 0)
            {
                foreach (StudentMedicalEvent element in student.Student.MedicalEvents.Value)
                {
                    names.Add(element.EventDate.ToString("dd/MM/yyyy") + "   " + element.EventDescription.ToString());
                    ids.Add(element.PerMedicalEventId.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "EXCLUSION") == 0)
            {
                MaintainExclusionDetails exclusionList = new MaintainExclusionDetails();
                exclusionList.StudentSummaryEntity = new PersonID(pupilId);
                exclusionList.LoadExclusionDetails();
                foreach (StudentExclusion exclusion in exclusionList.StudentExclusions)
                {
                    // Each exclusion shows start and end dates joined by " - ", then the reason.
                    names.Add(exclusion.StartDate.ToString("dd/MM/yyyy") + " - " + exclusion.EndDate.ToString("dd/MM/yyyy") + "   " + exclusion.ExclusionReason.ToString());
                    ids.Add(exclusion.ExclusionId.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "BEHAVIOUR") == 0)
            {
                MaintainBehaviourDetails studentBehaviourInfo = new MaintainBehaviourDetails();
                IIDEntity StudentIDEntity = new PersonID(pupilId);
                studentBehaviourInfo.LoadBehaviourDetails(StudentIDEntity);
                // Only negative behaviours are listed here; positive ones come under ACHIEVE with
                // the same line layout.
                foreach (Behaviour negativeBehaviour in studentBehaviourInfo.StudentBehaviour.NegativeBehaviours)
                {
                    names.Add(negativeBehaviour.EventDate.ToString("dd/MM/yyyy") + "    " + negativeBehaviour.BehaviourTypeAttribute.Value.Description + "    " + negativeBehaviour.Description.ToString());
                    ids.Add(negativeBehaviour.ID.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "ACHIEVE") == 0)
            {
                MaintainBehaviourDetails studentBehaviourInfo = new MaintainBehaviourDetails();
                IIDEntity StudentIDEntity = new PersonID(pupilId);
                studentBehaviourInfo.LoadBehaviourDetails(StudentIDEntity);
                foreach (Behaviour positiveBehaviour in studentBehaviourInfo.StudentBehaviour.PositiveBehaviours)
                {
                    names.Add(positiveBehaviour.EventDate.ToString("dd/MM/yyyy") + "    " + positiveBehaviour.BehaviourTypeAttribute.Value.Description + "    " + positiveBehaviour.Description.ToString());
                    ids.Add(positiveBehaviour.ID.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "SENREVW") == 0)
            {
                SIMS.Processes.EditSENStudent senDetails = new EditSENStudent();
                IIDEntity StudentSummaryEntity = new Person(pupilId);
                senDetails.Load(StudentSummaryEntity, System.DateTime.Now);
                // Reviews are read by index with Item(i). Each line shows start date, review type
                // and review status.
                for (int i = 0; i < senDetails.Student.SENReviews.Value.Count; i++)
                {
                    SENReview review = senDetails.Student.SENReviews.Item(i);
                    names.Add(review.StartDateTime.ToString("dd/MM/yyyy") + "    " + review.ReviewType.Description + "  " + review.ReviewStatus.Description);
                    ids.Add(review.ReviewID.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "SENSTMT") == 0)
            {
                SIMS.Processes.EditSENStudent senDetails = new EditSENStudent();
                IIDEntity StudentSummaryEntity = new Person(pupilId);
                senDetails.Load(StudentSummaryEntity,System.DateTime.Now);
                for (int i = 0; i < senDetails.Student.SENStatements.Value.Count; i++)
                {
                    SENStatement statement = senDetails.Student.SENStatements.Item(i);
                    names.Add(statement.AssessmentRequestDate.ToString("dd/MM/yyyy") + "    " + statement.StatutoryAssessmentAgreed.Description);
                    ids.Add(statement.StatementID.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "SENPROV") == 0)
            {
                SIMS.Processes.EditSENStudent senDetails = new EditSENStudent();
                IIDEntity StudentSummaryEntity = new Person(pupilId);
                senDetails.Load(StudentSummaryEntity, DateTime.Now);
                for (int i = 0; i < senDetails.Student.SENProvisions.Value.Count; i++)
                {
                    SENProvision provision = senDetails.Student.SENProvisions.Item(i);
                    // Provisions put the type first and the start date after it, unlike the event
                    // lines.
                    names.Add(provision.ProvisionType.Description + "   " + provision.StartDate.ToString("dd/MM/yyyy"));
                    ids.Add(provision.ProvisionID.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "SENEVENT") == 0)
            {
                SIMS.Processes.EditSENStudent senDetails = new EditSENStudent();
                IIDEntity StudentSummaryEntity = new Person(pupilId);
                senDetails.Load(StudentSummaryEntity,System.DateTime.Now);
                for (int i = 0; i < senDetails.Student.SENEvents.Value.Count; i++)
                {
                    SENEvent senEvent = senDetails.Student.SENEvents.Item(i);
                    names.Add(senEvent.EventDate.ToString("dd/MM/yyyy") + "   " + senEvent.EventType.Description + "   " + senEvent.Comments);
                    ids.Add(senEvent.EventID.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "SENGIFTEVENT") == 0)
            {
                SIMS.Processes.EditSENStudent senDetails = new EditSENStudent();
                IIDEntity StudentSummaryEntity = new Person(pupilId);
                senDetails.Load(StudentSummaryEntity,System.DateTime.Now);
                for (int i = 0; i < senDetails.Student.SENGiftEvents.Value.Count; i++)
                {
                    SENEvent senEvent = senDetails.Student.SENGiftEvents.Item(i);
                    // Gifted events use the SENEvent layout: date, type and comments.
                    names.Add(senEvent.EventDate.ToString("dd/MM/yyyy") + "   " + senEvent.EventType.Description + "   " + senEvent.Comments);
                    ids.Add(senEvent.EventID.ToString());
                }
            }
            else if (String.Compare(masterCatagory, "SENGIFTPROV") == 0)
            {
                SIMS.Processes.EditSENStudent senDetails = new EditSENStudent();
                IIDEntity StudentSummaryEntity = new Person(pupilId);
                senDetails.Load(StudentSummaryEntity,System.DateTime.Now);
                for (int i = 0; i < senDetails.Student.SENGiftProvisions.Value.Count; i++)
                {
                    SENProvision provision = senDetails.Student.SENGiftProvisions.Item(i);
                    names.Add(provision.ProvisionType.Description + "   " + provision.StartDate.ToString("dd/MM/yyyy"));
                    ids.Add(provision.ProvisionID.ToString());
                }
            }

            // Column 0 holds ids and column 1 display lines, aligned by row.
            for (int j = 0; j < 2; j++)
            {
                list[0].Values[j] = new Column();
                list[0].Values[j].OriginalIndex = j;
                switch (j)
                {
                    case 0:
                        list[0].Values[j].Values = (String[])ids.ToArray(typeof(String));
                        break;
                    case 1:
                        list[0].Values[j].Values = (String[])names.ToArray(typeof(String));
                        break;
                }
            }
            list[0].MatchedRecordCount = ids.Count;
            return list;
        }

        /// <summary>
        /// Lists the pupil's correspondence contacts in three columns: title, forename, surname.
        /// An empty name or title is sent as "", which keeps the three columns the same length.
        /// </summary>
        private ListRecords[] GetPupilContacts(int pupilId)
        {
            ListRecords[] list = new ListRecords[1];
            list[0] = new ListRecords();
            list[0].Values = new Column[3];
            list[0].Values[0] = new Column();
            
            ArrayList surnames = new ArrayList();
            ArrayList titles = new ArrayList();
            ArrayList forenames = new ArrayList();

            SIMS.Processes.EditStudentInformationReadOnly student = new SIMS.Processes.EditStudentInformationReadOnly();
            IIDEntity studentId = new PersonID(pupilId);
            student.Load(studentId, System.DateTime.Now);
            foreach (StudentContact contact in student.Student.StudentContacts.Value)
            {
                ContactSummary summary = new ContactSummary(contact.ContactPerson);
                EditContact editContact = new EditContact();
                editContact.Populate(summary);
                StudentRelationships relationships = null;
                relationships = editContact.Contact.Relationships;
                // A contact is listed once for each relationship marked for correspondence that
                // points at this pupil. Contacts without such a relationship are skipped.
                for (int i = 0; i < relationships.Value.Count; i++)
                {
                    StudentRelationshipExt relation = (StudentRelationshipExt)relationships.Value[i];
                    if (relation.Correspondence)
                    {
                        if (relation.Student.PersonID == pupilId)
                        {
                            if (!string.IsNullOrEmpty(editContact.Contact.Forename))
                                forenames.Add(editContact.Contact.Forename.ToString());
                            else
                                forenames.Add("");

                            if (!string.IsNullOrEmpty(editContact.Contact.Surname))
                                surnames.Add(editContact.Contact.Surname.ToString());
                            else
                                surnames.Add("");

                            // The title is converted with ToString, not read through a Description
                            // property as in the contact browse.
                            if (editContact.Contact.Title != null)
                                titles.Add(editContact.Contact.Title.ToString());
                            else
                                titles.Add("");
                        }
                    }
                }
            }
            
            for (int j = 0; j < 3; j++)
            {
                list[0].Values[j] = new Column();
                list[0].Values[j].OriginalIndex = j;
                switch (j)
                {
                    case 0:
                        list[0].Values[j].Values = (String[])titles.ToArray(typeof(String));
                        break;
                    case 1:
                        list[0].Values[j].Values = (String[])forenames.ToArray(typeof(String));
                        break;
                    case 2:
                        list[0].Values[j].Values = (String[])surnames.ToArray(typeof(String));
                        break;
                }
            }
            // All three lists grow together, so titles.Count is also the forename and surname
            // count.
            list[0].MatchedRecordCount = titles.Count;
            return list;
        }

        /// <summary>
        /// Files the document named by fullFileName[0] against each person id in the
        /// selected-person field. For each id it builds a document linked to the person, and
        /// optionally to a sub-record, then saves it through ManageEntityDocuments. TypeSelect
        /// chooses the person kind: 0 agent, 1 contact, 2 staff, 3 student.
        /// </summary>
        private void AddDocument(Dictionary<String, StoredDataElement> dataFields, String[] fullFileName)
        {
            String documentType = "";
            String note = "";
            String summary = "";
            int selectedPerson = -1;
            int idPerson = -1;
            String catagory = "";
            int subId = -1;

            StoredDataElement value = null;
            // The first of StudentSelect, AgentSelect, ContactSelect and StaffSelect that is
            // present supplies the ids, checked in that order. The && chain stops at the first key
            // found, so value keeps that element; if none is present the method throws.
            if (!dataFields.TryGetValue("StudentSelect", out value)
             && !dataFields.TryGetValue("AgentSelect", out value)
             && !dataFields.TryGetValue("ContactSelect", out value)
             && !dataFields.TryGetValue("StaffSelect", out value)
             )
            {
                throw new Exception("No Person ID found");
            }
            String idPersonString = value.Value;
            // Several ids may be joined by "#SEP#"; for example "12#SEP#40" files the same
            // document for both people.
            String[] ids = idPersonString.Split(new string[] { "#SEP#" }, System.StringSplitOptions.None);

            // These keys are compared ignoring case. A missing TypeSelect leaves selectedPerson at
            // -1, which matches no case below, so doc stays null and the first property set
            // throws.
            foreach (KeyValuePair<String, StoredDataElement> element in dataFields)
            {
                if (String.Compare(element.Key, "TypeSelect", true) == 0)
                {
                    selectedPerson = int.Parse(element.Value.Value);
                }
                else if (String.Compare(element.Key, "Type", true) == 0)
                {
                    documentType = element.Value.Value;
                }
                else if (String.Compare(element.Key, "Summary", true) == 0)
                {
                    summary = element.Value.Value;
                }
                else if (String.Compare(element.Key, "Notes", true) == 0)
                {
                    note = element.Value.Value;
                }
                else if (String.Compare(element.Key, "SubDoc", true) == 0)
                {
                    // SubDoc must be numeric. If it is absent, subId stays -1, which the check
                    // below turns into per-person filing.
                    subId = int.Parse(element.Value.Value);
                }
                else if (String.Compare(element.Key, "DocCatagorySelect", true) == 0)
                {
                    catagory = element.Value.Value;
                }
            }

            // Decided once, before the loop: once the first person has set subId to their own
            // id, every later person would otherwise be filed against the first person's id.
            bool noSubId = subId == -1;
            for (int i = 0; i < ids.Length; i++)
            {
                // Each id must be numeric; a bad one throws before any SIMS call for that person.
                idPerson = int.Parse(ids[i]);
                // With no SubDoc the document is filed against the person itself. It uses the
                // "PERSON" category, and the person id stands in as the sub-entity id.
                if (noSubId)
                {
                    catagory = "PERSON";
                    subId = idPerson;
                }

                try
                {
                    IIDEntity person = new Person(idPerson);
                    Document doc = null;
                    IDocumentLinkedEntity linkedEntity = null;
                    DocumentLinkedEntitys LinkedEntitys = null;
                    switch (selectedPerson)
                    {
                        case 3: //Student
                            // Gifted provisions and events are filed on the matching SEN record
                            // itself. Every other student category is filed with the person as
                            // main entity and (subId, category) as sub-entity.
                            if (catagory.Equals("SENGIFTPROV") || catagory.Equals("SENGIFTEVENT"))
                            {
                                EditSENStudent senDetails = new EditSENStudent();
                                senDetails.Load(person, DateTime.Now);

                                if (catagory.Equals("SENGIFTPROV"))
                                {
                                    EditSENProvision editProvision = null;
                                    // The loop stops at the first record whose id equals subId,
                                    // because the match makes editProvision non-null.
                                    for (int p = 0; p < senDetails.Student.SENGiftProvisions.Value.Count && editProvision == null; p++)
                                    {
                                        SENProvision temp = (SENProvision)senDetails.Student.SENGiftProvisions.Value[p];
                                        if (temp.ProvisionID == subId)
                                        {
                                            editProvision = new EditSENProvision(senDetails.Student, temp);
                                        }
                                    }
                                    // If no gifted provision has ProvisionID equal to subId,
                                    // editProvision stays null and this line throws, and the catch
                                    // rethrows the exception.
                                    doc = editProvision.Provision.CreateNewDocument();
                                    linkedEntity = editProvision.Provision;
                                }
                                else
                                {
                                    EditSENEvent editEvent = null;
                                    for (int p = 0; p < senDetails.Student.SENGiftEvents.Value.Count && editEvent == null; p++)
                                    {
                                        SENEvent temp = (SENEvent)senDetails.Student.SENGiftEvents.Value[p];
                                        if (temp.EventID == subId)
                                        {
                                            editEvent = new EditSENEvent(senDetails.Student, temp);
                                        }
                                    }
                                    // As with provisions, an unmatched subId leaves editEvent null
                                    // and the call throws.
                                    doc = editEvent.Event.CreateNewDocument();
                                    linkedEntity = editEvent.Event;
                                }
                            }
                            else
                            {
                                EditStudentInformation student = new EditStudentInformation();
                                student.Load(person, System.DateTime.Now);
                                // The main entity is the person with entity type "PERSON". The
                                // sub-entity is (subId, category), which with no SubDoc is the
                                // person again under "PERSON".
                                linkedEntity = new DocumentLinkedEntity(student.Student.ID, "PERSON");
                                LinkedEntitys = new DocumentLinkedEntitys();
                                LinkedEntitys.MainEntity = new DocumentLinkedEntity(linkedEntity.ID, linkedEntity.EntityType.CodeAttribute.Value);
                                LinkedEntitys.SubEntity = new DocumentLinkedEntity(subId, catagory);
                                doc = new Document(LinkedEntitys, InformationDomainEnum.StudentAttendance);
                            }
                            break;
                        case 1: //Contact
                            // Contacts, staff and agents build the same main/sub link as students,
                            // differing only in how the person is loaded and which information
                            // domain the document gets.
                            EditContact contact = new EditContact();
                            contact.Populate(person);
                            linkedEntity = new DocumentLinkedEntity(contact.Contact.PersonID, "PERSON");
                            LinkedEntitys = new DocumentLinkedEntitys();
                            LinkedEntitys.MainEntity = new DocumentLinkedEntity(linkedEntity.ID, linkedEntity.EntityType.CodeAttribute.Value);
                            LinkedEntitys.SubEntity = new DocumentLinkedEntity(subId, catagory);
                            doc = new Document(LinkedEntitys, InformationDomainEnum.Academics);
                            break;
                        case 2: //Staff
                            EditEmployee employee = new EditEmployee();
                            employee.Load(idPerson, System.DateTime.Now);
                            linkedEntity = new DocumentLinkedEntity(employee.Employee.PersonID, "PERSON");
                            LinkedEntitys = new DocumentLinkedEntitys();
                            LinkedEntitys.MainEntity = new DocumentLinkedEntity(linkedEntity.ID, linkedEntity.EntityType.CodeAttribute.Value);
                            LinkedEntitys.SubEntity = new DocumentLinkedEntity(subId, catagory);
                            doc = new Document(LinkedEntitys, InformationDomainEnum.HumanResources);
                            break;
                        case 0: //Agent
                            EditAgent agent = new EditAgent();
                            agent.Load(idPerson, System.DateTime.Now);
                            linkedEntity = new DocumentLinkedEntity(agent.Agent.PersonID, "PERSON");
                            LinkedEntitys = new DocumentLinkedEntitys();
                            LinkedEntitys.MainEntity = new DocumentLinkedEntity(linkedEntity.ID, linkedEntity.EntityType.CodeAttribute.Value);
                            LinkedEntitys.SubEntity = new DocumentLinkedEntity(subId, catagory);
                            doc = new Document(LinkedEntitys, InformationDomainEnum.AgentsAgencies);
                            break;
                    }
                    // Every kind then gets the same settings: state Added, an empty attachment
                    // name, the first file name as the local file, and the document type looked up
                    // by code. The as cast yields null if the item found is not a DocumentType.
                    doc.State = DocumentState.Added;
                    doc.AttachmentNameAttribute.Value = "";
                    doc.LocalFilename = fullFileName[0];
                    doc.DocumentType = SIMS.Entities.DocManagementCache.DocumentTypes.ItemByCode(documentType) as DocumentType;
                    // An empty summary is replaced with "NONE GIVEN". The note is stored as given,
                    // and is empty when the Notes field is absent.
                    if (!string.IsNullOrEmpty(summary))
                    {
                        doc.SummaryAttribute.Value = summary;
                    }
                    else
                    {
                        doc.SummaryAttribute.Value = "NONE GIVEN";
                    }
                    doc.NoteAttribute.Value = note;

                    // Saving goes through the linked entity: the gifted SEN record for those
                    // categories, otherwise the person entity built above.
                    ManageEntityDocuments manageDocs = new ManageEntityDocuments(linkedEntity);
                    manageDocs.Entity.Documents.Add(doc);
                    manageDocs.Save();
                }
                catch (Exception ex)
                {
                    // The new exception carries the original message and stack trace as text.
                    // Throwing ends the loop, so later ids are not filed while earlier ones stay
                    // saved.
                    throw new Exception(ex.Message + "\n" + ex.StackTrace);
                }
            }
        }
        #endregion
    }
}
