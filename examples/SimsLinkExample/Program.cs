// Does the host's part for SIMS_Link: creates it through IGenericPluginMasterInterface, calls
// ExecuteFunction for each function in turn and prints what comes back.
// Usage: SimsLinkExample.exe [user] [password]   (the sample school's users are admin and teacher)
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GenericPluginMasterInterfaceNamespace;
using SecurityInterface;
using WebClasses;

static class Program
{
    /// <summary>
    /// Held as the interface type, so every request below goes through ExecuteFunction by function
    /// name rather than through members of SIMS_Link.
    /// </summary>
    static readonly IGenericPluginMasterInterface link = new SIMSInterface.SIMS_Link();
    /// <summary>
    /// Shared by every Call, so Main must fill in the user name, password and MacAddress before the
    /// first call.
    /// </summary>
    static readonly LoginCredentials credentials = new LoginCredentials();

    /// <summary>
    /// Each call passes the shared credentials, a new WebConfiguration and null, and returns a
    /// plain object that the caller casts to the type that function gives back.
    /// </summary>
    static object Call(string function, object[] additional, params DataParam[] dataParams)
    {
        return link.ExecuteFunction(function, credentials, new WebConfiguration(), null, dataParams, additional);
    }

    static DataParam Param(string name, string value) { return new DataParam { Name = name, Value = value }; }

    /// <summary>
    /// A ListRecords is read column by column: Values holds one entry per column, and the row count
    /// is taken from the first column. For example, 3 columns of 2 values print 2 lines of 3 cells
    /// joined by " | ".
    /// </summary>
    static void Print(string title, ListRecords list)
    {
        Console.WriteLine(title + " (MatchedRecordCount " + list.MatchedRecordCount + ")");
        if (list.Values == null || list.Values.Length == 0 || list.Values[0].Values == null) return;
        for (int row = 0; row < list.Values[0].Values.Length; row++)
        {
            string[] cells = new string[list.Values.Length];
            for (int column = 0; column < cells.Length; column++)
            {
                cells[column] = list.Values[column].Values[row];
            }
            Console.WriteLine("  " + string.Join(" | ", cells));
        }
    }

    static int Main(string[] args)
    {
        credentials.UserName = args.Length > 0 ? args[0] : "admin";
        credentials.Password = args.Length > 1 ? args[1] : "admin";
        credentials.MacAddress = "example";

        // Initialize must come first. Any Response other than LogonSucceeded ends the program with
        // exit code 1.
        StandaloneLogonResult logon = (StandaloneLogonResult)Call("Initialize", null);
        Console.WriteLine("Initialize: " + logon.Response + " " + logon.Message);
        if (logon.Response != LogonErrors.LogonSucceeded) return 1;

        ListRecords[] setup = (ListRecords[])Call("GetSimsSetupData", null);
        string[] lists = { "Document types", "Houses", "Registration groups", "Pupil status", "Year groups" };
        // The labels are matched to the returned lists by position.
        for (int i = 0; i < setup.Length; i++)
        {
            Print(lists[i], setup[i]);
        }

        GetListParams page = new GetListParams { NumRecords = 2, SearchValue = "" };
        // The first call passes an empty DataTable array. Element 0 of the result is passed back
        // into the next call, and element 1 holds the page of records.
        object[] first = (object[])Call("GetPupils", new object[] { new DataTable[0], page });
        Print("GetPupils, first page", (ListRecords)first[1]);
        // With NumRecords 2, an offset of 2 asks for the two rows after the first page.
        page.OffsetValue = 2;
        Print("GetPupils, next page from the table handed back", (ListRecords)Call("GetPupils", new object[] { first[0], page }));

        // The pupil id is the first cell of the first column, so this line throws if the first
        // page came back empty.
        string pupil = ((ListRecords)first[1]).Values[0].Values[0];
        ListRecords categories = ((ListRecords[])Call("GetPupilDocumentCatagories", null, Param("PupilId", pupil)))[0];
        Print("GetPupilDocumentCatagories for pupil " + pupil, categories);

        // The third column marks a category with "1". IndexOf gives -1 when none does, so the code
        // falls back to "PERSON" and skips the sub-document lookup.
        int withRecords = Array.IndexOf(categories.Values[2].Values, "1");
        string category = withRecords < 0 ? "PERSON" : categories.Values[0].Values[withRecords];
        string record = null;
        if (withRecords >= 0)
        {
            ListRecords records = ((ListRecords[])Call("GetPupilSubDocumentCatagories", null, Param("PupilId", pupil), Param("DocumentCatagory", category)))[0];
            Print("GetPupilSubDocumentCatagories " + category, records);
            record = records.Values[0].Values[0];
        }

        // A real file is written so that AddDocument has something to attach.
        string file = Path.Combine(Path.GetTempPath(), "SimsLinkExample.txt");
        File.WriteAllText(file, "Filed by the SIMS_Link example on " + DateTime.Now);
        Dictionary<string, StoredDataElement> fields = new Dictionary<string, StoredDataElement>();
        fields.Add("StudentSelect", new StoredDataElement(0, "", pupil));
        fields.Add("TypeSelect", new StoredDataElement(0, "", "3"));
        // Type takes the first value of the first setup list, which is printed above as Document
        // types.
        fields.Add("Type", new StoredDataElement(0, "", setup[0].Values[0].Values[0]));
        fields.Add("Summary", new StoredDataElement(0, "", "Example summary"));
        fields.Add("Notes", new StoredDataElement(0, "", "Example notes"));
        fields.Add("DocCatagorySelect", new StoredDataElement(0, "", category));
        // SubDoc is added only when a record was found, so the key is absent for the "PERSON"
        // fallback.
        if (record != null) fields.Add("SubDoc", new StoredDataElement(0, "", record));
        Call("AddDocument", new object[] { fields, new string[] { file } });
        Console.WriteLine("AddDocument: filed " + file + " against pupil " + pupil + ", " + category + (record == null ? "" : " record " + record));

        Print("GetPupilContactInformation for pupil " + pupil, ((ListRecords[])Call("GetPupilContactInformation", null, Param("PupilId", pupil)))[0]);
        Print("GetGroupMembers of group 1", ((ListRecords[])Call("GetGroupMembers", null, Param("GroupId", "1")))[0]);

        string log = link.returnLoggingText();
        if (log.Length > 0) Console.WriteLine("Log:\n" + log);
        return 0;
    }
}
