/*
 * Checks single rules the program's jobs rest on: how the person list filters and selects, how a
 * second start hands its file to the running window, how a square logo is scaled, and how both
 * plug-in loaders read a folder given with backslashes. Most tests start a Desktop and reach its
 * private controls on the UI thread through desktop.Run. Dispose stops it after each test.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GenericPluginMasterInterfaceNamespace;
using ManagedScanDesktop;
using Xunit;

namespace Tests
{
    /// <summary>The rules the program's jobs rest on.</summary>
    public class ProgramPartsTests : IDisposable
    {
        public void Dispose() { Desktop.Stop(); }

        static string[] Rows(DataGridView grid, string column)
        {
            // Each cell value in the column as text; a row whose cell is null would throw here.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value.ToString()).ToArray();
        }

        [Fact]
        public void PersonListFiltersSearchAndSelection()
        {
            Desktop desktop = Desktop.Start();
            SelectPerson people = desktop.Field<SelectPerson>("selectPerson");
            desktop.Destination("btnStudent");
            DataGridView grid = desktop.Run(() => Private.Get<DataGridView>(people, "dgPeople"));
            ComboBox status = desktop.Run(() => Private.Get<ComboBox>(people, "cbStatus"));
            TextBox search = desktop.Run(() => Private.Get<TextBox>(people, "tbSearch"));

            // Current pupils are listed at first; the Leavers status shows a different set.
            Assert.Equal(new[] { "1001", "1002", "1003" }, desktop.Run(() => Rows(grid, "PersonID")));
            desktop.Run(() => status.SelectedValue = "Leavers");
            Assert.Equal(new[] { "1004" }, desktop.Run(() => Rows(grid, "PersonID")));
            desktop.Run(() => status.SelectedValue = "Current");
            // The lower-case "o'" still finds O'Neil, so the search ignores case and an apostrophe
            // does not break the filter.
            desktop.Run(() => search.Text = "o'");
            Assert.Equal(new[] { "O'Neil" }, desktop.Run(() => Rows(grid, "Surname")));
            // The search is emptied first, so only the registration group narrows the list.
            desktop.Run(() => { search.Text = ""; Private.Get<ComboBox>(people, "cbRegGroup").SelectedValue = "R7B"; });
            Assert.Equal(new[] { "1002" }, desktop.Run(() => Rows(grid, "PersonID")));

            // Selecting a row fills PersonIDs and enables Next; Clear empties the selection and
            // disables Next again.
            desktop.Run(() => grid.Rows[0].Selected = true);
            Assert.Equal(new[] { 1002 }, desktop.Run(() => people.PersonIDs.ToArray()));
            Assert.True(desktop.Run(() => Private.Get<Button>(desktop.Form, "btnNext").Enabled));
            desktop.Run(() => people.Clear());
            Assert.Empty(desktop.Run(() => people.PersonIDs));
            Assert.False(desktop.Run(() => Private.Get<Button>(desktop.Form, "btnNext").Enabled));

            desktop.Run(() => Private.Click(desktop.Form, "btnMainMenuCancel_Click"));
            desktop.Destination("btnStaff");
            Assert.Equal("David", desktop.Run(() => people.tblStaff.Select("PersonID = '3001'")[0]["Forename"]));
        }

        [Fact]
        public void ASecondStartHandsItsFileToTheRunningWindow()
        {
            Desktop desktop = Desktop.Start();
            string file = School.Attachment("handed.pdf");
            // The test process registers first, with Form1.ProcessParameters as the receiver, so
            // the second start finds a first instance and passes its file argument on.
            Assert.True(SingletonController.IamFirst(new SingletonController.ReceiveDelegate(Form1.ProcessParameters)));
            try
            {
                Process second = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(School.Base, "ManagedScanDesktop.exe") + "\" \"" + file + "\"") { UseShellExecute = false });
                Assert.True(second.WaitForExit(60000));
                Assert.Equal(0, second.ExitCode);
                // Polls up to 100 times at 100 ms, about 10 seconds, for the handed file to reach
                // the window.
                for (int i = 0; i < 100 && !desktop.Run(() => Private.Get<System.Collections.Generic.Dictionary<string, FileInfo>>(desktop.Form, "dragDropFiles").ContainsKey(file)); i++)
                    Thread.Sleep(100);
                Assert.True(desktop.Run(() => Private.Get<System.Collections.Generic.Dictionary<string, FileInfo>>(desktop.Form, "dragDropFiles").ContainsKey(file)));
            }
            finally
            {
                // Releases the registration even when an assertion fails.
                SingletonController.Cleanup();
            }
        }

        [Fact]
        public void ASquareLogoIsScaledToTheBox()
        {
            // A 400 by 400 logo comes out at 100 by 100.
            Assert.Equal(new[] { 100, 100 }, Extensions.ImageResize(400, 400));
        }

        [Fact]
        public void BothPluginLoadersFindTheirPluginInAWindowsStylePath()
        {
            // A folder of its own for each run, removed in the finally.
            string folder = Path.Combine(Path.GetTempPath(), "app-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Dlls"));
            try
            {
                foreach (string dll in new[] { "SimsBridge.dll", "SIMS.Entities.dll", "SIMS.Processes.dll", "InvuInterfacePlugin.dll" })
                    File.Copy(Path.Combine(School.Base, dll), Path.Combine(folder, "Dlls", dll));
                // A dll that is not a .NET assembly is passed over.
                File.WriteAllText(Path.Combine(folder, "Dlls", "Native.dll"), "native");

                GenericPluginServices records = new GenericPluginServices();
                // Built with backslashes on any platform, so finding the plug-ins shows that the
                // loader resolves such a path. It looks plug-ins up by full path, and a copied
                // assembly that is not a plug-in is not listed.
                records.FindPlugins(folder + @"\Dlls\", false);
                Assert.IsType<SimsBridge.Bridge>(records.AvailablePlugins.Find(folder + @"\Dlls\SimsBridge.dll").Instance);
                Assert.Null(records.AvailablePlugins.Find(folder + @"\Dlls\SIMS.Entities.dll"));

                PluginManagment documents = new PluginManagment();
                // The document loader lists its plug-in by name instead of by path.
                documents.FindPlugins(folder + @"\Dlls\");
                Assert.IsType<InvuInterfacePlugin.InvuInterfacePlugin>(documents.AvailablePlugins.Find("InvuInterfacePlugin").Instance);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
