/*
 * Runs the updater executable, copied into a temporary program folder, and checks the messages it
 * shows, whether it starts the program, and how it rewrites the program's assembly-binding config.
 * The constructor copies the build's executables, libraries and configs and sets up the plug-ins.
 * It also makes a fresh school folder that holds the two records assemblies and a connect.ini of
 * its own. Run gives each run an empty message file, waits for the updater to exit, then polls for
 * the program to start. Dispose kills any started programs before it deletes the folder.
 * Entries(version) resets every codeBase so that each test starts from a known version.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The updater's jobs, each run as the updater runs from the program's folder.</summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// The .NET assembly-binding namespace; without it, Descendants finds no dependentAssembly
        /// elements.
        /// </summary>
        static readonly XNamespace Asm = "urn:schemas-microsoft-com:asm.v1";
        /// <summary>
        /// A new folder name for each test instance.
        /// </summary>
        readonly string app = Path.Combine(Path.GetTempPath(), "app-" + Guid.NewGuid().ToString("N"));
        readonly string records;

        /// <summary>The program's folder with the updater and its plug-ins, and a records folder.</summary>
        public UpdaterTests()
        {
            Directory.CreateDirectory(app);
            foreach (string file in Directory.GetFiles(School.Base).Where(f => f.EndsWith(".exe") || f.EndsWith(".dll") || f.EndsWith(".exe.config")))
                File.Copy(file, Path.Combine(app, Path.GetFileName(file)));
            Desktop.Plugins(Path.Combine(app, "Dlls"));
            // School.Fresh returns the data file, and the folder that holds it becomes the records
            // folder.
            records = Path.GetDirectoryName(School.Fresh());
            foreach (string dll in new[] { "SIMS.Entities.dll", "SIMS.Processes.dll" }) File.Copy(Path.Combine(School.Base, dll), Path.Combine(records, dll));
            // The up-to-date test compares this file's text with the copy the updater places in
            // the program folder.
            File.WriteAllText(Path.Combine(records, "connect.ini"), "[SIMS]\nDataFile=" + School.DataFile);
        }

        public void Dispose()
        {
            // Running programs are killed first, because Windows does not delete an executable
            // file while its process is running.
            foreach (Process program in Programs()) program.Kill();
            Desktop.Stop();
            Directory.Delete(app, true);
        }

        string Config { get { return Path.Combine(app, "ManagedScanDesktop.exe.config"); } }

        /// <summary>
        /// Entries in document order; the tests below take index 0 as SIMS.Entities and index 1 as
        /// SIMS.Processes.
        /// </summary>
        XElement[] Entries() { return XDocument.Load(Config).Descendants(Asm + "dependentAssembly").ToArray(); }

        /// <summary>Sets each entry's codeBase to the records folder with this version.</summary>
        void Entries(string version)
        {
            XDocument config = XDocument.Load(Config);
            foreach (XElement entry in config.Descendants(Asm + "dependentAssembly"))
            {
                string name = (string)entry.Element(Asm + "assemblyIdentity").Attribute("name");
                entry.Element(Asm + "codeBase").SetAttributeValue("href", "file:///" + records + "\\" + name + ".dll");
                entry.Element(Asm + "codeBase").SetAttributeValue("version", version);
            }
            config.Save(Config);
        }

        /// <summary>The program processes started from the test's program folder.</summary>
        List<Process> Programs() { return Host.Running(app + "/ManagedScanDesktop.exe"); }

        /// <summary>Runs the updater with these arguments and returns the messages it showed.</summary>
        string[] Run(string arguments)
        {
            // A new, empty message file for each run, so the lines returned come only from this
            // run.
            string messages = Path.Combine(app, Guid.NewGuid().ToString("N"));
            File.WriteAllText(messages, "");
            Process updater = Host.Start(app, arguments, messages, false);
            // The updater must exit within 60 seconds, or the test fails.
            Assert.True(updater.WaitForExit(60000));
            // Polls up to 100 times at 100 ms and stops as soon as one program runs; a run that
            // starts nothing waits the full ten seconds.
            for (int i = 0; i < 100 && Programs().Count == 0; i++) System.Threading.Thread.Sleep(100);
            return File.ReadAllLines(messages);
        }

        [Fact]
        public void DemoModeStartsTheProgramAtOnce()
        {
            Desktop.WriteConfig("<demoData>1</demoData><simsPath>" + records + "</simsPath>");
            string before = File.ReadAllText(Config);
            // In demo mode the updater shows nothing and leaves the config alone. The switch is
            // written /EXE here and /exe elsewhere.
            Assert.Empty(Run("/EXE:ManagedScanDesktop.exe"));
            Assert.Single(Programs());
            Assert.Equal(before, File.ReadAllText(Config));
        }

        [Fact]
        public void UpToDateStartsTheProgramAndCopiesConnectIni()
        {
            Desktop.WriteConfig("<demoData>0</demoData><simsPath>" + records + "</simsPath>");
            Entries("7.160.0.0");
            string before = File.ReadAllText(Config);
            Assert.Empty(Run("/exe:ManagedScanDesktop.exe"));
            Assert.Single(Programs());
            Assert.Equal(before, File.ReadAllText(Config));
            // When up to date, the updater copies connect.ini from the records folder into the
            // program folder.
            Assert.Equal(File.ReadAllText(Path.Combine(records, "connect.ini")), File.ReadAllText(Path.Combine(app, "connect.ini")));
        }

        [Fact]
        public void NewerRecordsAssemblyRewritesEachEntry()
        {
            Desktop.WriteConfig("<demoData>0</demoData><simsPath>" + records + "</simsPath>");
            // An older version in every entry makes the updater rewrite each codeBase and
            // bindingRedirect and report "Update Complete!".
            Entries("7.100.0.0");
            Assert.Equal(new[] { "Update Complete!" }, Run("/exe:ManagedScanDesktop.exe"));
            Assert.Single(Programs());
            foreach (XElement entry in Entries())
            {
                string name = (string)entry.Element(Asm + "assemblyIdentity").Attribute("name");
                Assert.Equal("file:///" + records + "\\" + name + ".dll", (string)entry.Element(Asm + "codeBase").Attribute("href"));
                Assert.Equal("7.160.0.0", (string)entry.Element(Asm + "codeBase").Attribute("version"));
                Assert.Equal("7.160.0.0", (string)entry.Element(Asm + "bindingRedirect").Attribute("newVersion"));
            }
        }

        [Fact]
        public void EntryNamingNoFileIsRewrittenAndAMissingAssemblyIsNot()
        {
            Desktop.WriteConfig("<demoData>0</demoData><simsPath>" + records + "</simsPath>");
            Entries("7.160.0.0");
            File.Delete(Path.Combine(records, "SIMS.Processes.dll"));
            string logs = Desktop.DataFolder + "Logs";
            // Each log's length is stored before the run, so only text added during the run is
            // searched for "Dll is missing".
            Dictionary<string, int> logged = Directory.GetFiles(logs).ToDictionary(f => f, f => File.ReadAllText(f).Length);
            Assert.Empty(Run("/exe:ManagedScanDesktop.exe"));
            Assert.Contains(Directory.GetFiles(logs), f => File.ReadAllText(f).Substring(logged.ContainsKey(f) ? logged[f] : 0).Contains("Dll is missing"));

            XDocument config = XDocument.Load(Config);
            // The first entry points at a file that does not exist, and the last entry gets an
            // older version.
            config.Descendants(Asm + "codeBase").First().SetAttributeValue("href", "file:///" + records + "\\Gone.dll");
            config.Descendants(Asm + "codeBase").Last().SetAttributeValue("version", "7.150.0.0");
            config.Save(Config);
            // The entry that names a missing file is pointed back at the records assembly, which
            // counts as an update.
            Assert.Equal(new[] { "Update Complete!" }, Run("/exe:ManagedScanDesktop.exe"));
            Assert.Equal("file:///" + records + "\\SIMS.Entities.dll", (string)Entries()[0].Element(Asm + "codeBase").Attribute("href"));
            // The missing assembly's entry keeps its version.
            Assert.Equal("7.150.0.0", (string)Entries()[1].Element(Asm + "codeBase").Attribute("version"));
            Assert.Equal("7.150.0.0", (string)Entries()[1].Element(Asm + "bindingRedirect").Attribute("newVersion"));
        }

        [Fact]
        public void WithoutARecordsFolderTheChoiceIsAskedForAndSaved()
        {
            // With no records folder, the updater says SIMS .Net is required, saves demoData as 1,
            // and still starts the program.
            Desktop.WriteConfig("<demoData>0</demoData><simsPath></simsPath>");
            string[] messages = Run("/exe:ManagedScanDesktop.exe");
            Assert.StartsWith("To use Managed Scan Desktop with demo mode disabled SIMS .Net is required.", messages[0]);
            Assert.Equal("Demo Data Selected: Managed Scan must be restarted for changes to take effect", messages[1]);
            Assert.Equal("1", (string)XDocument.Load(Desktop.DataFolder + "config.xml").Root.Element("demoData"));
            Assert.Single(Programs());

            foreach (Process program in Programs()) program.Kill();
            Desktop.WriteConfig("<demoData>0</demoData><simsPath></simsPath>");
            // --folder supplies the records folder. It is saved as simsPath, and connect.ini is
            // copied into the program folder.
            Assert.Equal(new[] { "Update Complete!" }, Run("/exe:ManagedScanDesktop.exe --folder " + records));
            Assert.Equal(records, (string)XDocument.Load(Desktop.DataFolder + "config.xml").Root.Element("simsPath"));
            Assert.True(File.Exists(Path.Combine(app, "connect.ini")));
            Assert.Single(Programs());
        }
    }
}
