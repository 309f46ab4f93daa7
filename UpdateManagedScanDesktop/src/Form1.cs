/*
 * Runs at form load as an updater. It takes the executable to launch from a /exe: argument and
 * reads the shared config.xml under common application data. It then decides whether the binding
 * entries in that executable's .exe.config lag behind the DLLs in the folder named by simsPath.
 * readxml makes that decision: it first moves old config and data files, asks the user for the
 * folder through SimsLocation when simsPath is empty, and leaves the folder in the path field.
 * When an update is needed, backgroundWorker1_DoWork rewrites each dependentAssembly's codeBase
 * href, version and newVersion from that folder and saves the file. After a successful update, or
 * when none is needed, the target executable is started and this application exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Diagnostics;
using System.Collections;
using Extension = ManagedScanDesktop.Extensions;



namespace UpdateManagedScanDesktop
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set only when rewriting the .exe.config throws; it stops the target from being started
        /// after the attempt.
        /// </summary>
        bool fail = false;
        /// <summary>
        /// Folder holding the DLLs, read from simsPath in readxml or chosen in the dialog;
        /// backgroundWorker1_DoWork builds every href and version lookup from it, so readxml must
        /// run first.
        /// </summary>
        string path = null;
        String[] cmdLines;
        /// <summary>
        /// File name of the executable to start, taken from the /exe: argument; it stays null when
        /// no such argument is given.
        /// </summary>
        String exeName;

        

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Just gets the application data folder for Temp and Logs and config.xml later on
        /// </summary>
        /// <returns></returns>
        private string GetAppDataFolder()
        {
            // A fixed subfolder of the machine-wide application data folder, shared by all users,
            // holds config.xml and the .msd data files and gets Logs and Temp subfolders below it.
            var appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Fabrikam Imaging\\Scan Desktop";

            // Failures to create the folders are swallowed, so the path is returned even when it
            // does not exist on disk.
            try
            {
                if (!Directory.Exists(appDataFolderPath))
                    Directory.CreateDirectory(appDataFolderPath);
                if (!Directory.Exists(appDataFolderPath + @"\Logs\"))
                    Directory.CreateDirectory(appDataFolderPath + @"\Logs\");
                if (!Directory.Exists(appDataFolderPath + @"\Temp\"))
                    Directory.CreateDirectory(appDataFolderPath + @"\Temp\");
            }
            catch { }

            // Callers append file names directly to the result, e.g. this path plus "config.xml".
            return appDataFolderPath + @"\";    //needs an extra slash for file paths, hacky but works for now
        }

        /// <summary>
        /// Put this in it's own block to avoid clustering the main function
        /// </summary>
        /// <returns></returns>
        private bool readxml()
        {
            // Getting the folder first also creates it, so it exists before any file is moved into
            // it.
            string AppDataPath = GetAppDataFolder();

            //Move old config and data files into the application data folder
            try
            {
                // Legacy files beside the executable are moved, not copied, into the shared
                // folder; a config already there wins and the local one is left in place.
                if ( System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\config.xml") && !System.IO.File.Exists(AppDataPath + "Config.xml"))
                {
                    System.IO.File.Move(System.Windows.Forms.Application.StartupPath + "\\config.xml", AppDataPath + "Config.xml");
                }

                // Likewise moved only when no shared copy exists, so the data files below still move.
                if ( System.IO.File.Exists(System.Windows.Forms.Application.ExecutablePath + ".config.xml") && !System.IO.File.Exists(AppDataPath + "Config.xml"))
                {
                    System.IO.File.Move(System.Windows.Forms.Application.ExecutablePath + ".config.xml", AppDataPath + "Config.xml");
                }

                // The .msd files are moved without checking the target; File.Move throws if the
                // target exists, and the catch then skips every remaining move in this block.
                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\ManagedScanDesktop_demo.msd"))
                {
                    System.IO.File.Move(System.Windows.Forms.Application.StartupPath + "\\ManagedScanDesktop_demo.msd", AppDataPath + "ManagedScanDesktop_demo.msd");
                }

                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\ManagedScanDesktop.msd"))
                {
                    System.IO.File.Move(System.Windows.Forms.Application.StartupPath + "\\ManagedScanDesktop.msd", AppDataPath + "ManagedScanDesktop.msd");
                }
            }
            catch (Exception err)
            {
                // Move errors are only logged, so startup goes on with whatever config is already
                // in the shared folder.
                Extension.LogToFile("Information: " + err.Message);
            }
            
            //don't update by default
            bool update = false;

            //read the list of dlls from .config
            //while handling the list of dll's from SIMS
            XmlDocument currentDoc;

            currentDoc = new XmlDocument();
            currentDoc.XmlResolver = null;
            // Loaded outside any try: a missing or malformed config.xml throws out of readxml and
            // out of Form1_Load.
            currentDoc.Load(AppDataPath + "config.xml");
            XmlNode node;

            //first find demo flag
            node = currentDoc.SelectSingleNode("configuration//demoData");
            // Only the exact text "1" turns demo mode on; "0", empty text or anything else counts
            // as off.
            String demo = node.InnerText;
            
            //if flag is not 0, it's 1. 
            bool isDemo = false;

            if (demo == "1")
                isDemo = true;

            //now get the sims path.
            node = currentDoc.SelectSingleNode("configuration//simsPath");
            // Kept in the field rather than a local because backgroundWorker1_DoWork reads it
            // later; the dialog branch below can replace it.
            path = node.InnerText;

            //demoflag was found to be '1' on the config.xml, so dont update.
            if (isDemo == true)
            {
                // In demo mode no versions are checked and the .exe.config is left alone;
                // Form1_Load starts the target as is.
                update = false;
            }
            else
            {
                //path to sims was found and demoflag was not found, so we are good to update check
                if (!isDemo && !string.IsNullOrEmpty(path))
                {
                    //copy connect.ini from the sims folder if it is missing
                    try
                    {
                        // connect.ini is copied only when absent here; an existing local copy is
                        // kept even if the folder's copy differs.
                        if (!System.IO.File.Exists(Application.StartupPath + "\\connect.ini"))
                        {

                            File.Copy(path + "\\connect.ini", Application.StartupPath + "\\connect.ini");
                           
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            "Could not copy connect.ini from the SIMS .net folder.\nManaged Scan Desktop might not work properly, unless in demo mode.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        Extension.LogToFile("(Updater) exception while attempting to copy connect.ini: " + ex.Message);

                    }
                    


                    //begin read of SIMS assembly versions so we know whether the app.config needs updating
                    string tname = "";
                    string tver = "";
                    string tPath = "";
                    System.Version dllVersion = new System.Version();
                    System.Version configVersion = new System.Version();

                    // Reads the target's .exe.config in document order, pairing each codeBase with
                    // the latest assemblyIdentity name seen before it, so each entry must list
                    // assemblyIdentity first.
                    using (XmlTextReader reader = new XmlTextReader(Application.StartupPath + "\\ManagedScanDesktop.exe.config"))
                    {
                        reader.XmlResolver = null;
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == "assemblyIdentity")
                            {
                                reader.MoveToAttribute("name");
                                tname = reader.Value;
                            }
                            else if (reader.NodeType == XmlNodeType.Element && reader.Name == "codeBase")
                            {
                                reader.MoveToAttribute("version");
                                tver = reader.Value;
                                reader.MoveToAttribute("href");
                                tPath = reader.Value.Substring(8);

                                // A DLL missing from the folder is only logged and does not by
                                // itself trigger an update.
                                if ( !File.Exists(path + "\\" + tname + ".dll"))
                                {
                                    Extension.LogToFile( "Matching version of: " + tname + " against it's entry in .config. Dll is missing - this means Captia Removed it from SIMS server");
                                    Extension.LogToFile(path + "\\" + tname + ".dll");
                                }
                                else
                                {
                                    try
                                    {
                                        // System.Version needs two to four numeric parts; a
                                        // version that does not parse throws, and the empty catch
                                        // skips this entry.
                                        dllVersion = new System.Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(path + "\\" + tname + ".dll").FileVersion);
                                        configVersion = new System.Version(tver);

                                        if (configVersion < dllVersion || !File.Exists(tPath))
                                        {
                                            update = true;
                                            // One stale entry is enough because the update
                                            // rewrites every entry; break leaves the read loop and
                                            // the using block closes the reader.
                                            break;
                                        }
                                    }
                                    catch ( Exception ex)
                                    {
                                    }
                                    
                                }
                            }
                        }
                    }
                }
                else
                {
                    //no demoData flag and no sims path, so ask the user
                    if (!isDemo && string.IsNullOrEmpty(path))
                    {
                        // With no folder configured the first-run dialog decides; update starts
                        // true and is cleared on cancel, on a demo choice or on error.
                        update = true;
                        try
                        {
                            currentDoc = null;
                            node = null;
                            if (String.IsNullOrEmpty(path) || path == "\r\n  C:\\Test")
                            {
                                //if this failed, and flags not set, let user set flags by giving popup
                                SimsLocation simsLocationForm = new SimsLocation(AppDataPath);

                                // Pre-fills the dialog with the usual install folder under Program
                                // Files, then the same under " (x86)"; the user can still browse
                                // elsewhere.
                                if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\SIMS\\SIMS .net"))
                                {
                                    simsLocationForm.setPathTxtBx(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\SIMS\\SIMS .net");
                                }
                                else if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + " (x86)\\SIMS\\SIMS .net"))
                                {
                                    simsLocationForm.setPathTxtBx(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + " (x86)\\SIMS\\SIMS .net");
                                }

                                //get user response and set variables
                                if (simsLocationForm.ShowDialog() == DialogResult.OK)
                                {
                                    //if demoData selected, set flag and continue starting MD: we are not using the sims .NET path
                                    if (simsLocationForm.demoData == false)
                                    {
                                        // selectedSimsPath is non-empty here, since SimsLocation
                                        // returns OK without demo mode only after a path was
                                        // entered.
                                        path = simsLocationForm.selectedSimsPath;

                                        Extension.LogToFile("Path set from First Time Run Popup");
                                        Extension.LogToFile("Path = " + path);

                                        currentDoc = new XmlDocument();
                                        currentDoc.XmlResolver = null;
                                        currentDoc.Load(AppDataPath + "config.xml");

                                        node = currentDoc.SelectSingleNode("configuration//simsPath");
                                        // The chosen folder is written back so later runs take the
                                        // simsPath branch above instead of showing the dialog.
                                        node.InnerText = path;
                                        Extension.LogToFile("Config updated: " + node.InnerText);

                                        currentDoc.Save(AppDataPath + "config.xml");
                                        update = true;

                                        // Copy failures here are only logged, while the earlier
                                        // branch also shows a message box.
                                        try
                                        {
                                            // If a connect.ini file does not exist in MD's folder then copy from sims (when file already existed locally SIMS was not being pointed at correctly previously)
                                            if (!System.IO.File.Exists(Application.StartupPath + "\\connect.ini"))
                                            {

                                            File.Copy(path + "\\connect.ini", Application.StartupPath + "\\connect.ini");
                                            }
                                            else
                                            {
                                                // If the connect.ini file does exist, delete and copy over from sims (to ensure SIMS is being pointed at correctly)
                                                System.IO.File.Delete(Application.StartupPath + "\\connect.ini");
                                                File.Copy(path + "\\connect.ini", Application.StartupPath + "\\connect.ini");
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Extension.LogToFile("(Updater) exception while attempting to copy connect.ini: " + ex.Message);

                                        }
                                    }
                                    else
                                    {
                                        //demo mode is on, so update the config to reflect this choice
                                        try
                                        {
                                            currentDoc = new XmlDocument();
                                            currentDoc.XmlResolver = null;
                                            currentDoc.Load(AppDataPath + "config.xml");

                                            node = currentDoc.SelectSingleNode("configuration//demoData");
                                            // Stores demo mode so the next run takes the isDemo
                                            // branch; a failed save is ignored and the restart
                                            // notice still shows.
                                            node.InnerText = "1";
                                            currentDoc.Save(AppDataPath + "config.xml");
                                        }
                                        catch (Exception ex) { }

                                        MessageBox.Show("Demo Data Selected: Managed Scan must be restarted for changes to take effect", "Restart Required!", MessageBoxButtons.OK, MessageBoxIcon.Information);

                                        Extension.LogToFile("DemoData Selected: Don't update!");

                                        // With update false, Form1_Load starts the target at once
                                        // without touching the .exe.config.
                                        update = false;
                                    }
                                }
                                else
                                    update = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the dialog branch, including a missing simsPath or
                            // demoData node, cancels the update and leads Form1_Load to start the
                            // target.
                            update = false;
                            MessageBox.Show(this, "Error with config.xml", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                       Process.Start(System.Windows.Forms.Application.StartupPath + "\\" + exeName);
                    }
                }
            }

            // True only when backgroundWorker1_DoWork should rewrite the .exe.config.
            return update;


        }

        private void Form1_Load(object sender, EventArgs e)
        {
            //get the program dir specified by the command line args
            cmdLines = Environment.GetCommandLineArgs();

            foreach (string s in cmdLines)
            {
                // Case-insensitive match; the five-character prefix is removed, e.g.
                // "/EXE:Scan.exe" gives "Scan.exe". If several are given, the last one wins.
                if (s.ToLower().StartsWith("/exe:"))
                {
                    exeName = s.Remove(0, 5);
                }
            }
            
            // readxml also sets path, which the update step below depends on.
            bool update = readxml();

            if (update == true)
            {
                backgroundWorker1.WorkerReportsProgress = true;
                // Called directly rather than through RunWorkerAsync, so the rewrite runs
                // synchronously on the UI thread during Load; the null arguments do no harm
                // because the handler uses neither.
                backgroundWorker1_DoWork(null, null);
            }
            else
            {
                // Application.Exit returns to its caller, so the target is still started on the
                // next line.
                Application.Exit();

                Process.Start(Path.GetFullPath(System.Windows.Forms.Application.StartupPath + "\\" + exeName));
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //begin read of SIMS assembly versions so we can rewrite the app.config
            try
            {
                XmlDocument thisDoc = new XmlDocument();
                thisDoc.XmlResolver = null;
                // The same .exe.config that readxml scanned is loaded whole, edited in memory and
                // saved once at the end.
                thisDoc.Load(Application.StartupPath + "\\ManagedScanDesktop.exe.config");

                XPathNavigator thisNav = thisDoc.CreateNavigator();

                XmlNamespaceManager ns = new XmlNamespaceManager(thisNav.NameTable);
                // Binding entries live in the standard assembly binding namespace, so the XPath
                // steps need a prefix bound to it.
                ns.AddNamespace("u", "urn:schemas-microsoft-com:asm.v1");

                thisNav.MoveToRoot();
                string tname = "";
                string tver = "";

                IEnumerator dependentAssemblies = thisNav.Select("/configuration/runtime/u:assemblyBinding/u:dependentAssembly", ns).GetEnumerator();

                while (dependentAssemblies.MoveNext())
                {

                    // Each entry is walked by position: the first child must be assemblyIdentity
                    // with name, its next sibling codeBase with href and version, and the sibling
                    // after that the element holding newVersion.
                    XPathNavigator tnav = (XPathNavigator)dependentAssemblies.Current;
                    tnav.MoveToFirstChild();
                    tnav.MoveToAttribute("name", "");
                    tname = tnav.Value;
                    tnav.MoveToParent();
                    tnav.MoveToNext();
                    tnav.MoveToAttribute("href", "");

                    tnav.SetValue(@"file:///" + path + @"\" + tname + @".dll");

                    tnav.MoveToParent();
                    tnav.MoveToAttribute("version", "");

                    try
                    {
                        // When the DLL exists, its file version becomes the new version. It is the
                        // same FileVersion readxml compares, so a rewritten entry no longer looks
                        // stale on the next run.
                        if ( !File.Exists(path + "\\" + tname + ".dll"))
                        {
                            Extension.LogToFile("(While updating .config file) " + tname + ".dll missing - this means Captia Removed it from SIMS server");
                            Extension.LogToFile(path + "\\" + tname + ".dll");
                            // The entry keeps the version it has.
                            tver = tnav.Value;
                        }
                        else
                            tver = System.Diagnostics.FileVersionInfo.GetVersionInfo(path + "\\" + tname + ".dll").FileVersion;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("(While attempting to update .config) Could not find " + tname + ".dll in '" + path + "\\'.");
                    }
                    

                    // The same value goes into codeBase version and the redirect's newVersion, so
                    // both match the version found in the folder.
                    tnav.SetValue(tver);

                    tnav.MoveToParent();
                    tnav.MoveToNext();
                    tnav.MoveToAttribute("newVersion", "");
                    tnav.SetValue(tver);
                }

                // Saved only after every entry is rewritten; an exception before this leaves the
                // file on disk unchanged.
                thisDoc.Save(Application.StartupPath + "\\ManagedScanDesktop.exe.config");

            }
            catch ( Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Setting fail blocks starting the target, so after the error message the
                // application just exits.
                fail = true;
            }

            

            if (!fail)
            {
                MessageBox.Show("Update Complete!");
                try
                {
                    // Started only after a successful save, so the target runs with the rewritten
                    // bindings.
                    Process.Start(Path.GetFullPath(System.Windows.Forms.Application.StartupPath + "\\" + exeName));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "Exectuable could not be run: " + ex.Message);
                }
            }

            // Reached on success and failure alike, so the updater does not stay open after an
            // update attempt.
            Application.Exit();

        }
    }
}
