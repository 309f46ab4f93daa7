/*
 * Tests the SIMS_Link plug-in through its one entry point, ExecuteFunction, against a fresh copy
 * of the sample school. School.Fresh copies the school and points connect.ini at it before each
 * test, and School.Delete removes it afterwards. Each test goes through Call, which passes a
 * function name, the admin credentials, DataParam name/value pairs and an array of extra
 * arguments. Results come back as ListRecords, as arrays of them or, for the list functions, as an
 * object array that pairs the built tables with one page. Column pulls out one column so that
 * assertions can compare whole columns in row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GenericPluginMasterInterfaceNamespace;
using SecurityInterface;
using WebClasses;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor and Dispose wrap every test in
    /// its own school copy and connect.ini.
    /// </summary>
    public class SimsLinkTests : IDisposable
    {
        /// <summary>
        /// The log assertions read returnLoggingText from this same instance after the calls they
        /// check.
        /// </summary>
        readonly IGenericPluginMasterInterface link = new SIMSInterface.SIMS_Link();
        /// <summary>
        /// The sign-in test changes Password and then sets it back before the connect.ini case, so
        /// that the missing file is the only thing that differs.
        /// </summary>
        readonly LoginCredentials admin = new LoginCredentials { UserName = "admin", Password = "admin", MacAddress = "mac" };

        public SimsLinkTests() { School.Fresh(); }

        public void Dispose() { School.Delete(); }

        /// <summary>
        /// additional carries the arguments that belong to each function, such as tables and paging
        /// or form fields and attachment paths; a new WebConfiguration is passed on every call,
        /// with null in the fourth place.
        /// </summary>
        object Call(string function, object[] additional, params DataParam[] dataParams)
        {
            return link.ExecuteFunction(function, admin, new WebConfiguration(), null, dataParams, additional);
        }

        static DataParam Param(string name, string value) { return new DataParam { Name = name, Value = value }; }

        /// <summary>
        /// Values is indexed by column first and then by row, so Column(list, 1) is the second
        /// column across all rows.
        /// </summary>
        static string[] Column(ListRecords list, int column) { return list.Values[column].Values; }

        ListRecords Pupils(GetListParams page, DataTable[] tables, params DataParam[] dataParams)
        {
            object result = Call("GetPupils", new object[] { tables, page }, dataParams);
            // A call given an empty table array returns object[] { tables, page }, while a call
            // given tables that were already built returns just the ListRecords; this handles both
            // shapes.
            return result is object[] ? (ListRecords)((object[])result)[1] : (ListRecords)result;
        }

        [Fact]
        public void SignInAnswersWithTheLogonResult()
        {
            // Correct credentials, read against the connect.ini that School.Fresh wrote, give
            // LogonSucceeded.
            Assert.Equal(LogonErrors.LogonSucceeded, ((StandaloneLogonResult)Call("Initialize", null)).Response);

            admin.Password = "wrong";
            StandaloneLogonResult refused = (StandaloneLogonResult)Call("Initialize", null);
            // A wrong password gives VaildationError, the enum member's own spelling, with a
            // message containing "not valid".
            Assert.Equal(LogonErrors.VaildationError, refused.Response);
            Assert.Contains("not valid", refused.Message);

            // With connect.ini gone, even correct credentials give NoGroups, and the log names the
            // missing file.
            File.Delete(Path.Combine(School.Base, "connect.ini"));
            admin.Password = "admin";
            Assert.Equal(LogonErrors.NoGroups, ((StandaloneLogonResult)Call("Initialize", null)).Response);
            Assert.Contains("connect.ini", link.returnLoggingText());
        }

        [Fact]
        public void UnknownFunctionGivesNullAndALogLine()
        {
            // An unknown function name returns null rather than throwing, and it leaves a line at
            // the end of the log.
            Assert.Null(Call("GetNothing", null, new DataParam[0]));
            Assert.EndsWith("Function: GetNothing not found", link.returnLoggingText());
        }

        [Fact]
        public void SetupDataListsComeInTheirFixedOrder()
        {
            // The lists are read by position, so any change in order fails here. Index 3 is
            // checked only by its count of six.
            ListRecords[] setup = (ListRecords[])Call("GetSimsSetupData", null);
            Assert.Equal(new[] { "LET", "REP", "MED" }, Column(setup[0], 0));
            Assert.Equal(new[] { "Red House", "Blue House" }, Column(setup[1], 1));
            Assert.Equal(new[] { "R7A", "R7B", "R8A" }, Column(setup[2], 0));
            Assert.Equal(6, setup[3].MatchedRecordCount);
            Assert.Equal(new[] { "Y7", "Y8" }, Column(setup[4], 0));
        }

        [Fact]
        public void PupilsPageThroughTheTableHandedBack()
        {
            // With NumRecords 2 and an empty search, the first page holds two of the three
            // matches, ordered by the name in column 1.
            GetListParams page = new GetListParams { NumRecords = 2, SearchValue = "" };
            // Passing an empty table array makes the link build the tables and hand them back in
            // first[0].
            object[] first = (object[])Call("GetPupils", new object[] { new DataTable[0], page }, new DataParam[0]);
            ListRecords list = (ListRecords)first[1];
            Assert.Equal(3, list.MatchedRecordCount);
            Assert.Equal(new[] { "Bennett Oliver", "Hughes Millie" }, Column(list, 1));

            // Offset 2, given the tables from the first call, returns the one remaining row.
            page.OffsetValue = 2;
            object second = Call("GetPupils", new object[] { first[0], page }, new DataParam[0]);
            Assert.Equal(new[] { "O'Neil Isla" }, Column((ListRecords)second, 1));

            // An offset past the end still reports all three matches but returns no rows.
            page.OffsetValue = 5;
            ListRecords past = Pupils(page, (DataTable[])first[0]);
            Assert.Equal(3, past.MatchedRecordCount);
            Assert.Empty(Column(past, 0));
        }

        [Fact]
        public void PupilFiltersSearchAndStatuses()
        {
            // A search containing an apostrophe still matches, and it finds only pupil 1003.
            GetListParams page = new GetListParams { NumRecords = 10, SearchValue = "o'" };
            Assert.Equal(new[] { "1003" }, Column(Pupils(page, new DataTable[0]), 0));

            page.SearchValue = "";
            // A Status filter of Guest, and then of Leavers, each selects one pupil who is not in
            // the default list.
            page.Filters = new[] { new ListFilterParam { Column = "Status", FilterValue = "Guest" } };
            Assert.Equal(new[] { "1005" }, Column(Pupils(page, new DataTable[0]), 0));
            page.Filters[0].FilterValue = "Leavers";
            Assert.Equal(new[] { "1004" }, Column(Pupils(page, new DataTable[0]), 0));

            // With Filters null in the paging, the Filters DataParam is used instead: four
            // '='-separated fields, where NULL leaves a field unset. "Current=NULL=7=7B" narrows
            // the list to one pupil, while setting only the second field to Red matches two.
            page.Filters = null;
            Assert.Equal(new[] { "1002" }, Column(Pupils(page, new DataTable[0], Param("Filters", "Current=NULL=7=7B")), 0));
            Assert.Equal(new[] { "1001", "1003" }, Column(Pupils(page, new DataTable[0], Param("Filters", "NULL=Red=NULL=NULL")), 0));
        }

        [Fact]
        public void StaffContactsAndAgentsAreListed()
        {
            GetListParams page = new GetListParams { NumRecords = 10, SearchValue = "" };
            object[] staff = (object[])Call("GetStaff", new object[] { new DataTable[0], page });
            Assert.Equal(new[] { "Grant Gary", "Lowe Anna", "Price David" }, Column((ListRecords)staff[1], 1));
            page.SearchValue = "Hu";
            // The same page object is reused; SearchValue "Hu" narrows the contacts to two rows.
            Assert.Equal(new[] { "Hughes Sarah", "Hughes Tom" }, Column((ListRecords)((object[])Call("GetContacts", new object[] { new DataTable[0], page }))[1], 1));
            page.SearchValue = "";
            // Column 2 of the agents holds "" for one row and "Dr" for the other, so a missing
            // value comes back as an empty string, not null.
            Assert.Equal(new[] { "", "Dr" }, Column((ListRecords)((object[])Call("GetAgents", new object[] { new DataTable[0], page }))[1], 2));
        }

        [Fact]
        public void CategoriesForOnePupilAgainstSeveral()
        {
            // A single pupil ID gives the full list of 14 category codes, ending with SENGIFTPROV.
            ListRecords one = ((ListRecords[])Call("GetPupilDocumentCatagories", null, Param("PupilId", "1001")))[0];
            Assert.Equal(14, one.MatchedRecordCount);
            Assert.Equal("SENGIFTPROV", Column(one, 0).Last());
            // IDs joined with #SEP# give a shorter list of three codes, and column 2 is "0" in
            // every row.
            ListRecords several = ((ListRecords[])Call("GetPupilDocumentCatagories", null, Param("PupilId", "1001#SEP#1002")))[0];
            Assert.Equal(new[] { "STUDMED", "PERSON", "SENFDESC" }, Column(several, 0));
            Assert.Equal(new[] { "0", "0", "0" }, Column(several, 2));

            // Sub-categories need both DocumentCatagory and PupilId. Each row pairs a record ID
            // with a description whose parts are separated by three spaces.
            ListRecords gifted = ((ListRecords[])Call("GetPupilSubDocumentCatagories", null, Param("DocumentCatagory", "SENGIFTEVENT"), Param("PupilId", "1001")))[0];
            Assert.Equal(new[] { "82" }, Column(gifted, 0));
            Assert.Equal(new[] { "20/02/2025   Competition   County maths challenge" }, Column(gifted, 1));
            // Without DocumentCatagory the call returns null.
            Assert.Null(Call("GetPupilSubDocumentCatagories", null, Param("PupilId", "1001")));
        }

        /// <summary>
        /// Builds the form fields that AddDocument reads. StudentSelect holds one or more person
        /// IDs joined by #SEP#, and SubDoc is added only when a record is chosen. Type is always
        /// LET.
        /// </summary>
        Dictionary<string, StoredDataElement> Fields(string persons, string type, string category, string subDoc, string summary)
        {
            Dictionary<string, StoredDataElement> fields = new Dictionary<string, StoredDataElement>();
            fields.Add("StudentSelect", new StoredDataElement(0, "", persons));
            fields.Add("typeselect", new StoredDataElement(0, "", type));
            fields.Add("Type", new StoredDataElement(0, "", "LET"));
            fields.Add("Summary", new StoredDataElement(0, "", summary));
            fields.Add("DocCatagorySelect", new StoredDataElement(0, "", category));
            if (subDoc != null) fields.Add("SubDoc", new StoredDataElement(0, "", subDoc));
            return fields;
        }

        [Fact]
        public void AddDocumentFilesForEachPersonAndAgainstRecords()
        {
            // Two people and no sub-record: one document is filed for each person, as PERSON:id,
            // and an empty summary is stored as NONE GIVEN.
            Call("AddDocument", new object[] { Fields("1001#SEP#1002", "3", "STUDMED", null, ""), new[] { School.Attachment("a.pdf") } });
            // With SubDoc set, the document is filed against the record as CATEGORY:subdoc instead
            // of against the person.
            Call("AddDocument", new object[] { Fields("1001", "3", "SENGIFTEVENT", "82", "Gifted"), new[] { School.Attachment("b.pdf") } });
            Call("AddDocument", new object[] { Fields("1002", "3", "STUDMEDCND", "12", "Allergy"), new[] { School.Attachment("c.pdf") } });
            // Type 0 with an empty category still files the document under PERSON:4001.
            Call("AddDocument", new object[] { Fields("4001", "0", "", null, "Agent"), new[] { School.Attachment("d.pdf") } });

            XElement[] documents = School.Documents();
            // The stored order follows the order of the calls, and the order of the IDs within the
            // first call.
            Assert.Equal(new[] { "PERSON:1001", "PERSON:1002", "SENGIFTEVENT:82", "STUDMEDCND:12", "PERSON:4001" }, documents.Select(d => (string)d.Attribute("SubEntity")).ToArray());
            Assert.Equal(new[] { "NONE GIVEN", "NONE GIVEN", "Gifted", "Allergy", "Agent" }, documents.Select(d => (string)d.Attribute("Summary")).ToArray());
        }

        [Fact]
        public void ContactInformationAndLookups()
        {
            // One row whose ten columns hold name, contact details, group name and the address
            // parts, each in its own column.
            ListRecords info = ((ListRecords[])Call("GetPupilContactInformation", null, Param("PupilId", "1001")))[0];
            Assert.Equal(new[] { "Amelia", "Hughes", "amelia.hughes@example.org", "07700900101", "7A Mr Price", "12", "Mill Lane", "Riverside", "Kent", "RV1 2AB" }, info.Values.Select(c => c.Values[0]).ToArray());
            // The function reads PupilId, so a call that passes only PersonId returns null.
            Assert.Null(Call("GetPupilContactInformation", null, Param("PersonId", "1001")));

            ListRecords contacts = ((ListRecords[])Call("GetPupilContacts", null, Param("PupilId", "1001")))[0];
            Assert.Equal(new[] { "Hughes" }, Column(contacts, 2));
            Assert.Equal(new[] { "07700900201" }, Column(((ListRecords[])Call("GetContactPhoneNumber", null, Param("PersonId", "1001")))[0], 0));
            Assert.Equal(new[] { "07700900202" }, Column(((ListRecords[])Call("GetContactPhoneNumber", null, Param("PersonId", "1002")))[0], 0));
            Assert.Equal(new[] { "rachel.bennett@example.org", "tom.hughes@example.org" }, Column(((ListRecords[])Call("GetPersonEmailAddresses", null, Param("PersonId", "1002")))[0], 0));
            // A pupil with no mobile number gives a list with zero matches, not null.
            Assert.Equal(0, ((ListRecords[])Call("GetPupilMobileNumber", null, Param("PupilId", "1003")))[0].MatchedRecordCount);
            Assert.Equal(new[] { "2024" }, Column(((ListRecords[])Call("GetPupilAdmissionYear", null, Param("PupilId", "1001")))[0], 0));
            Assert.Equal(new[] { "1001", "1003" }, Column(((ListRecords[])Call("GetGroupMembers", null, Param("GroupId", "6")))[0], 0));
            // Sarah Hughes is also Oliver's contact, at a lower rank than for Amelia.
            School.LinkContact("1002", "2001", 2);
            // LinkContact adds the new link first among the pupil's elements, at priority 2. The
            // lookup still returns the same single number, so position in the document alone does
            // not choose the contact.
            Assert.Equal(new[] { "07700900202" }, Column(((ListRecords[])Call("GetContactPhoneNumber", null, Param("PersonId", "1002")))[0], 0));
        }

        [Fact]
        public void GroupsPupilInformationAndEmailAddresses()
        {
            // GetGroupInfo returns XML text in its first cell, which is parsed here to find a
            // group by its Code.
            XElement groups = XElement.Parse(((ListRecords[])Call("GetGroupInfo", null))[0].Values[0].Values[0]);
            Assert.Equal("7B Ms Lowe", (string)groups.Elements("Group").Single(g => (string)g.Element("Code") == "R7B").Element("Name"));
            ListRecords pupil = ((ListRecords[])Call("GetPupilInformation", null, Param("PupilId", "1001")))[0];
            // Pupil information is the first five columns of the contact information above.
            Assert.Equal(new[] { "Amelia", "Hughes", "amelia.hughes@example.org", "07700900101", "7A Mr Price" }, pupil.Values.Select(c => c.Values[0]).ToArray());
            Assert.Equal(new[] { "oliver.bennett@example.org" }, Column(((ListRecords[])Call("GetPupilEmailAddresses", null, Param("PupilId", "1002")))[0], 0));
        }
    }
}
