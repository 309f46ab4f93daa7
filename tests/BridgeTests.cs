/*
 * Tests that sign in to Bridge as a given user and then check what its methods return: DataTable
 * rows, setup dictionaries, pupil information, e-mail arrays and XML text, plus what AddDocuments
 * writes, read back through School.Documents. xUnit builds a new BridgeTests, and so a new Bridge,
 * for each test, and calls Dispose after it, which calls School.Delete. SignIn always calls
 * School.Fresh before Bridge.Initialize. The assembly attribute that turns off parallel runs keeps
 * tests from overlapping on the shared data.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SimsBridge;
using SimsBridgeInterface;
using Xunit;

namespace Tests
{
    public class BridgeTests : IDisposable
    {
        /// <summary>
        /// A test may sign in twice on this one Bridge, as
        /// CategoriesNeedOnePupilRecordsAndUpdateRights does, to switch users.
        /// </summary>
        readonly Bridge bridge = new Bridge();

        public void Dispose() { School.Delete(); }

        /// <summary>
        /// Passes the same string as both user name and password. The default user is admin.
        /// </summary>
        Bridge SignIn(string user = "admin")
        {
            School.Fresh();
            bridge.Initialize(user, user);
            return bridge;
        }

        /// <summary>
        /// Returns one column of every row as strings, in row order, so the assertions also check
        /// order. A DBNull cell becomes an empty string through ToString.
        /// </summary>
        static string[] Column(DataTable table, int column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void SetupListsAreReadFromTheSchool()
        {
            SignIn();
            SimsSetupData setup = bridge.ReturnSetupData();
            Assert.Equal("Letter", setup.DocumentTypes["LET"]);
            // The keys are compared as an array, so the order CUR then ARC is checked too.
            Assert.Equal(new[] { "CUR", "ARC" }, setup.DocumentStatuses.Keys.ToArray());
            Assert.Equal("7A", setup.RegistrationGroups["R7A"].ShortName);
            Assert.Equal("Year 8", setup.YearGroups["Y8"].Description);
            Assert.Equal(2, setup.HouseGroups.Count);
        }

        [Fact]
        public void ViewRightsFollowTheUsersRights()
        {
            // The same false argument goes to both checks, yet the teacher gets contacts and not
            // agents.
            SignIn("teacher");
            Assert.True(bridge.IsContactsAvailable(false));
            Assert.False(bridge.IsAgentsAvailable(false));
        }

        [Fact]
        public void PeopleListsMapStatusesAndGroupShortNamesToCodes()
        {
            SignIn();
            // A null status gives all 6 pupils, while "Guest" gives only 1005.
            Assert.Equal(6, bridge.GetPupils(null).Rows.Count);
            Assert.Equal(new[] { "1005" }, Column(bridge.GetPupils("Guest"), 0));

            DataRow millie = bridge.GetPupils("Current").Rows.Cast<DataRow>().Single(r => r[0].ToString() == "1001");
            // The row holds ID, surname, forename and a six-digit number, then the registration,
            // year and house codes. The browse forename here differs from the one
            // GetPupilInformation returns for 1001.
            Assert.Equal(new object[] { "1001", "Hughes", "Millie", "001001", "R7A", "Y7", "H1" }, millie.ItemArray);

            Assert.Equal(new[] { "3001", "3002" }, Column(bridge.GetStaff(), 0));
            Assert.Equal(4, bridge.GetContacts().Rows.Count);
            // Column 3 of the agents holds "Dr" for the first and an empty string for the second.
            Assert.Equal(new[] { "Dr", "" }, Column(bridge.GetAgents(), 3));
        }

        [Fact]
        public void CategoriesNeedOnePupilRecordsAndUpdateRights()
        {
            SignIn();
            // As admin, one pupil gets 14 categories, but two pupils, or pupil 1003 alone, get
            // only the first three. As teacher, 1001 gets those three plus two medical ones.
            Assert.Equal(14, bridge.GetPupilDocumentCatagories(new[] { "1001" }).Rows.Count);
            Assert.Equal(new[] { "STUDMED", "PERSON", "SENFDESC" }, Column(bridge.GetPupilDocumentCatagories(new[] { "1001", "1002" }), 0));
            Assert.Equal(new[] { "STUDMED", "PERSON", "SENFDESC" }, Column(bridge.GetPupilDocumentCatagories(new[] { "1003" }), 0));

            SignIn("teacher");
            Assert.Equal(new[] { "STUDMED", "PERSON", "SENFDESC", "STUDMEDCND", "STUDMEDEVT" }, Column(bridge.GetPupilDocumentCatagories(new[] { "1001" }), 0));
        }

        [Fact]
        public void SubCategoriesListTheRecordsWithTheirText()
        {
            SignIn();
            // Each row pairs the record ID, as a string, with its text. The category code is
            // case-sensitive: the lower-case "studmedcnd" gives no rows.
            DataTable conditions = bridge.GetPupilSubDocumentCatagories(1001, "STUDMEDCND");
            Assert.Equal(new object[] { "11", "Asthma   05/09/2024" }, conditions.Rows[0].ItemArray);
            Assert.Equal("03/02/2025 - 04/02/2025   Persistent disruption", bridge.GetPupilSubDocumentCatagories(1001, "EXCLUSION").Rows[0][1]);
            Assert.Equal("10/03/2025    Disruption    Talking in assembly", bridge.GetPupilSubDocumentCatagories(1001, "BEHAVIOUR").Rows[0][1]);
            Assert.Equal(new object[] { "72", "Maths extension   01/11/2024" }, bridge.GetPupilSubDocumentCatagories(1001, "SENGIFTPROV").Rows[0].ItemArray);
            Assert.Equal(0, bridge.GetPupilSubDocumentCatagories(1001, "studmedcnd").Rows.Count);
        }

        [Fact]
        public void FilesAgainstRecordsWithSummaryDateAndStatus()
        {
            SignIn();
            // The short date pattern of the current culture, which the summaries are expected to
            // use.
            string today = DateTime.Now.ToString("d");
            // SubEntity is stored as category and record ID joined by a colon. With After, the
            // summary reads date then text; with Before, text then date.
            bridge.AddDocuments(new[] { 1001 }, 3, "STUDMEDCND", 11, "REP", "", "Inhaler plan", SummaryAppendOptions.After, "ARC", new[] { School.Attachment("b.pdf") });
            bridge.AddDocuments(new[] { 1001 }, 3, "SENGIFTPROV", 72, "REP", "", "Extension", SummaryAppendOptions.Before, "", new[] { School.Attachment("c.pdf") });

            // The indexes assume documents come back in the order they were filed.
            XElement[] documents = School.Documents();
            Assert.Equal("STUDMEDCND:11", (string)documents[0].Attribute("SubEntity"));
            Assert.Equal(today + " Inhaler plan", (string)documents[0].Attribute("Summary"));
            Assert.Equal("ARC", (string)documents[0].Attribute("Status"));
            Assert.Equal("SENGIFTPROV:72", (string)documents[1].Attribute("SubEntity"));
            Assert.Equal("Extension " + today, (string)documents[1].Attribute("Summary"));
        }

        [Fact]
        public void FilingWithoutRightsIsRefusedAsASavingError()
        {
            SignIn("teacher");
            // Assert.Throws needs exactly Exception, not a subclass. The refused filing must also
            // leave no documents behind.
            Exception e = Assert.Throws<Exception>(() => bridge.AddDocuments(new[] { 3001 }, 2, "", -1, "LET", "", "", SummaryAppendOptions.None, "", new[] { School.Attachment("e.pdf") }));
            Assert.EndsWith(" - Error when trying to save document", e.Message);
            Assert.Empty(School.Documents());
        }

        [Fact]
        public void PupilInformationReadsTheRecordAndOwnContactDetails()
        {
            SignIn();
            PupilInformation pupil = bridge.GetPupilInformation(1001);
            Assert.Equal("Amelia", pupil.Forename);
            Assert.Equal("7A Mr Price", pupil.RegGroup);
            Assert.Equal("Red House", pupil.HouseGroup);
            Assert.Equal("2024", pupil.YearOfEntry);
            Assert.Equal("amelia.hughes@example.org", pupil.HomeEmail);
            // A missing work e-mail comes back as an empty string, not null.
            Assert.Equal("", pupil.WorkEmail);
            Assert.Equal("07700900101", pupil.MobileNumber);
            Assert.Equal("RV1 2AB", pupil.PostCode);
            // An unknown pupil gives null rather than throwing, and pupil 1002 has no mobile
            // number.
            Assert.Null(bridge.GetPupilInformation(9999));
            Assert.Null(bridge.GetPupilMobileNumber(1002));
        }

        [Fact]
        public void ContactLookupsFollowPriorityMainFlagAndCorrespondence()
        {
            SignIn();
            DataTable best = bridge.GetPupilContacts(1001);
            // Pupil 1001 gets a single contact row, whose last column is DBNull.
            Assert.Equal(new object[] { "Sarah", "Hughes", "Mrs", "sarah.hughes@example.org", "s.hughes@work.example.com", "", "2001", "07700900201", "1", "1", DBNull.Value }, best.Rows.Cast<DataRow>().Single().ItemArray);
            // Column 6 holds contact IDs, and for 1002 they come back as 2003 before 2002.
            Assert.Equal(new[] { "2003", "2002" }, Column(bridge.GetPupilContacts(1002), 6));

            Assert.Equal(new[] { "sarah.hughes@example.org", "s.hughes@work.example.com" }, bridge.GetPersonEmailAddresses(1001));
            Assert.Equal(new[] { "rachel.bennett@example.org", "tom.hughes@example.org" }, bridge.GetPersonEmailAddresses(1002));
            Assert.Equal("07700900201", bridge.GetContactPhoneNumber(1001));
            // Sarah Hughes is also Oliver's contact, at a lower rank than for Amelia.
            School.LinkContact("1002", "2001", 2);
            // Signs in again so that Bridge reads the links after LinkContact has changed them.
            bridge.Initialize("admin", "admin");
            // For 1002 the contact's number is "07700900202", not the "07700900201" returned for
            // 1001.
            Assert.Equal("07700900202", bridge.GetContactPhoneNumber(1002));
            // Group 1 holds pupils 1001 and 1002, in that order.
            Assert.Equal(new[] { "1001", "1002" }, bridge.GetGroupMembers(1));
        }

        [Fact]
        public void AdmissionYearAndGroupsAreReadFromTheRecords()
        {
            SignIn();
            Assert.Equal("2023", bridge.GetPupilAdmissionYear(1003));
            XElement groups = XElement.Parse(bridge.GetGroupInfo());
            // Group names come back as year groups first, then registration groups, then houses.
            Assert.Equal(new[] { "Year 7", "Year 8", "7A Mr Price", "7B Ms Lowe", "8A Mr Grant", "Red House", "Blue House" }, groups.Elements("Group").Select(g => (string)g.Element("Name")).ToArray());
        }
    }
}
