/*
 * Runs a wizard that stores documents against people: destination, then person, then document or
 * event category, then details, and finally an upload of scanned, dropped or hot-folder files
 * through the active plug-in. When the document-management integration is on, the upload also
 * files each document into a group tree that it builds on demand. visiblepanel holds the wizard
 * step, UpdatePanel moves between steps, and btnNext_Click collects files for SimsScanComplete.
 * readConfig and writeConfig keep settings in config.xml. AuthenticationCheck re-evaluates the
 * licence after each login, settings change or key entry. Files from later starts of the program
 * arrive through ProcessParameters and a background polling thread.
 */
namespace ManagedScanDesktop {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using Microsoft.Win32;
    using ManagedScanDesktop.Properties;

    public partial class Form1 : Form {
        #region Custom Datatypes

        public delegate void pbVisDelegate(bool visible);

        public delegate void showFormFromMinimizedDelegate();

        public delegate void AttachingFile(string file);

        #endregion

        #region Global Variables

        public pbVisDelegate pbVis;

        public showFormFromMinimizedDelegate showFormFromMinimized;

        /// <summary>
        /// Boolean, true if there is a notification window already open, false otherwise
        /// </summary>
        private bool frmNotificationBool = false;

        /// <summary>
        /// Filled by readConfig in the constructor and refilled before the settings dialog opens.
        /// On OK it is replaced wholesale by the settings form's object and saved by writeConfig.
        /// Almost every branch of the wizard and of the upload reads flags or paths from it.
        /// </summary>
        private Extensions.ConfigurationInformation configurationInformation = new Extensions.ConfigurationInformation();

        private SelectDestination selectdestination = null;

        private SelectPerson selectPerson = new SelectPerson();

        private DocumentDetails documentDetails = new DocumentDetails();

        /// <summary>
        /// Scratch table holding the direct child groups of one parent, as string id, name and
        /// parent. ListFolders empties and refills it before each lookup in SimsScanComplete, so it
        /// only ever describes the most recent parent asked for.
        /// </summary>
        DataTable dtFolders = new DataTable();

        /// <summary>
        /// Counts completed login attempts, whatever their result; Login increments it after
        /// closing the dialog.
        /// </summary>
        int loginCount = 0;

        /// <summary>
        /// True only while a scan started from btnNext_Click is being uploaded. With DeleteFile set
        /// to UserSelect, SimsScanComplete deletes scanned files without asking. It is reset at the
        /// end of SimsScanComplete.
        /// </summary>
        private bool scannerFile = false;

        DataSet data = new DataSet();

        /// <summary>
        /// Wizard position. The form starts at Startup and moves to Destination, Person,
        /// Documentarea and Details. UpdatePanel, btnNext_Click, btnBack_Click and OutputDragDrop
        /// all branch on it, so a new step needs a case in each.
        /// </summary>
        CurrentPanel visiblepanel = CurrentPanel.Startup;

        public bool Authenticated = false;

        /// <summary>
        /// With supplierName, documentType and invoiceNumber this forms the target
        /// root+supplier\type\invoice_n.ext in the supplier branch of SimsScanComplete.
        /// </summary>
        string rootFolderPath = "";

        string supplierName = null;

        /// <summary>
        /// SetFileKeyword receives a path built with this name rather than supplierName, while the
        /// copy itself is made under supplierName.
        /// </summary>
        string supplierNameOrig = null;

        private string invoiceNumber = null;

        /// <summary>
        /// Set by the supplier branch of SimsScanComplete to the first free invoiceNumber_j name
        /// before the file is copied.
        /// </summary>
        private string documentName = null;

        /// <summary>
        /// True while at least one hot-folder or dropped file is waiting. It decides whether the
        /// Details step offers Upload or Scan, and whether btnNext_Click uploads or starts the
        /// scanner.
        /// </summary>
        private bool HaveFile = false;

        /// <summary>
        /// Set when the waiting files came from the hot folder. btnNext_Click counts files only
        /// when this flag or DragDropBool is set.
        /// </summary>
        private bool hotFolder = false;

        /// <summary>
        /// Second plug-in loader, separate from GenericServicePlugins. SetupPlugin uses it only to
        /// find the document-management plug-in that supplies api.
        /// </summary>
        private PluginManagment pluginManagment = new PluginManagment();

        /// <summary>
        /// Static hand-off between ProcessParameters and ParameterThreadLoop. The array is stored
        /// before the flag is raised, and the loop clears the array before lowering the flag, so
        /// the loop only reads an array that has been fully set.
        /// </summary>
        private static bool parametersWaiting = false;

        private static string[] parameters;

        /// <summary>
        /// True after a successful login, or in demo mode once settings are saved. Calls that need
        /// a plug-in session depend on it: the LEA and school numbers in AuthenticationCheck, the
        /// school-ID prefill in the key dialog, and the login retry when the window is restored.
        /// </summary>
        private bool loginBool;

        /// <summary>
        /// Rebuilt by readConfig from SqlConnectionString each time settings are read. This class
        /// does not open it; it only passes it to person selection, the supplier invoice list and
        /// the licence dialogs.
        /// </summary>
        private SqlConnection conn;

        private SelectDocumentCatagory selectDocumentCatagory;

        /// <summary>
        /// Fetched from the plug-in after a successful login. It is assigned to selectPerson and
        /// documentDetails each time those steps are shown, so they see the current session's data.
        /// </summary>
        private SimsBridgeInterface.SimsSetupData setupData;

        /// <summary>
        /// Active plug-in, chosen by SetupPlugin from the loaded assemblies by file path. A live
        /// and a demo assembly exist, and DemoData picks between them. It is null until SetupPlugin
        /// runs.
        /// </summary>
        private GenericPluginMasterInterfaceNamespace.Types.AvailablePlugin plug = null;

        /// <summary>
        /// Document-management session. SetupPlugin loads it, and the settings dialog may replace
        /// it when the integration is switched on or off. Every folder listing, group creation and
        /// indexing call in SimsScanComplete goes through it, and it stays null if loading fails.
        /// </summary>
        private InvuInterface.IInvuInterface api = null;

        /// <summary>
        /// Static loader shared by the whole process. The constructor scans the Dlls folder beside
        /// the executable, and SetupPlugin looks up plug in it by full path.
        /// </summary>
        public static GenericPluginMasterInterfaceNamespace.GenericPluginServices GenericServicePlugins = new GenericPluginMasterInterfaceNamespace.GenericPluginServices();

        /// <summary>
        /// Created with this window's handle in the constructor. btnNext_Click sets its completion
        /// callback and output type just before each scan, so the scanner always reports back to
        /// SimsScanComplete.
        /// </summary>
        private Scanner scanner;

        /// <summary>
        /// Credentials passed to the login form. The filled copy the form returns replaces this one
        /// and is then handed to the person and category steps.
        /// </summary>
        private WebClasses.LoginCredentials lc;

        public string[] Args;

        public int personID;

        /// <summary>
        /// Middle folder of the supplier upload path; see rootFolderPath.
        /// </summary>
        private string documentType;

        /// <summary>
        /// Collections of all the fileNames and fileInfo associated with the drag drop option
        /// </summary>
        private Dictionary<string, FileInfo> dragDropFiles = new Dictionary<string, FileInfo>();

        /// <summary>
        /// Collections of all the fileNames and fileInfo associated with the hot folder option
        /// </summary>
        private Dictionary<string, FileInfo> hotFolderFiles = new Dictionary<string, FileInfo>();

        /// <summary>
        /// Keywords written into the copied supplier document by SetFileKeyword. When this is null
        /// or empty, nothing is written.
        /// </summary>
        private string[] FMSKeywords;

        private bool DragDropBool;

        /// <summary>
        /// Created in the constructor with InternetConnection set to None.
        /// </summary>
        private WebClasses.WebConfiguration webConfig;

        /// <summary>
        /// One menu reused for the window's right-click list of waiting files. PopulateContextMenu
        /// empties and rebuilds it, and cms_Opening rebuilds it each time it opens.
        /// </summary>
        private ContextMenuStrip contextMenuBase;

        #endregion

        #region API Function Declarations

        /// <summary>
        /// ShowWindowAsync with WS_SHOWNORMAL (1) restores and shows a window, and
        /// SetForegroundWindow then activates it; HandleRunningInstance makes both calls.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        const int WS_SHOWNORMAL = 1;

        #endregion

        /// <summary>
        /// Initializes a new instance of the Form1 class.
        /// </summary>
        public Form1() {
            InitializeComponent();

            // The header icon appears only while files are waiting. Both file lists are empty at
            // this point, so the icon starts hidden.
            pbHeaderImage.Image = Properties.Resources.NewDocumentHS;
            if (!IsfileAttached()) pbHeaderImage.Hide();
            else pbHeaderImage.Show();
            selectDocumentCatagory = new SelectDocumentCatagory();
            // Ends the application when the Windows session ends, rather than leaving the form
            // open during logoff.
            SystemEvents.SessionEnded += new Microsoft.Win32.SessionEndedEventHandler(SystemEvents_SessionEnded);
            selectdestination = new SelectDestination();

            // Columns match the three values ListFolders adds per row. SimsScanComplete filters on
            // "Name", and DataTable column lookup ignores case, so that matches the "name" column.
            dtFolders.Columns.Add("id");
            dtFolders.Columns.Add("name");
            dtFolders.Columns.Add("parent");

            webConfig = new WebClasses.WebConfiguration();
            webConfig.InternetConnection = WebClasses.InternetConnectionType.None;

            // Reading Handle here creates the window handle inside the constructor, before the
            // form is shown.
            scanner = new Scanner(Handle);
            lc = new WebClasses.LoginCredentials();
            // Navigation stays hidden until a destination is picked; UpdatePanel reveals the
            // buttons from the Person step on.
            DisableNavButtons();
            // The child controls call back into this form through delegates. They can move the
            // wizard or toggle Next and Back without holding a reference to Form1.
            selectdestination.updatePanel = UpdatePanel;
            selectdestination.Dock = DockStyle.Fill;
            selectPerson.updatePanel = UpdatePanel;
            selectPerson.enableBtnBack = EnableBtnBack;
            selectPerson.enableBtnNext = EnableBtnNext;
            selectPerson.disableBtnBack = DisableBtnBack;
            selectPerson.disableBtnNext = DisableBtnNext;
            selectPerson.Dock = DockStyle.Fill;
            selectDocumentCatagory.updatePanel = UpdatePanel;
            selectDocumentCatagory.enableBtnBack = EnableBtnBack;
            selectDocumentCatagory.enableBtnNext = EnableBtnNext;
            selectDocumentCatagory.disableBtnBack = DisableBtnBack;
            selectDocumentCatagory.disableBtnNext = DisableBtnNext;
            documentDetails.enableBtnBack = EnableBtnBack;
            documentDetails.enableBtnNext = EnableBtnNext;
            documentDetails.disableBtnBack = DisableBtnBack;
            documentDetails.disableBtnNext = DisableBtnNext;
            // Choosing a category in that control runs DisplayEventPage, the same path as pressing
            // Next on the Documentarea step.
            selectDocumentCatagory.displayEvents = DisplayEventPage;
            // Must run before SetupPlugin and before the hot-folder check below, because both read
            // configurationInformation. On a first run it may also show the settings form and
            // restart the process from here.
            readConfig();
            string[] parameters = null;

            // GetCommandLineArgs includes the executable as element 0, so a count above 1 means at
            // least one real argument.
            if (System.Environment.GetCommandLineArgs().Length > 1) {
                parameters = System.Environment.GetCommandLineArgs();
            }

            try {
                if (parameters != null) {
                    // Only the first real argument is tested for /minimize, and the test ignores
                    // case. A minimized start also makes Form1_Shown skip the automatic login.
                    switch (parameters[1].ToLower()) {
                        case "/minimize":
                            WindowState = FormWindowState.Minimized;
                            break;
                    }
                }
            } catch (Exception ex) {
                Extensions.LogToFile("Exception Caught: " + ex.Message);
            }

            // show the panel list first
            UpdatePanel(Direction.Next);

            // Assigned before the parameter thread starts, because that thread invokes this
            // delegate.
            attachingFile = OutputDragDrop;

            Thread parameterThread = new Thread(ParameterThreadLoop);
            // A background thread does not keep the process alive, so closing the window ends the
            // endless polling loop.
            parameterThread.IsBackground = true;
            parameterThread.Name = "parameterThread";
            parameterThread.Start();

            contextMenuBase = new ContextMenuStrip();
            contextMenuBase.Opening += new CancelEventHandler(cms_Opening);

            string[] arguments = Environment.GetCommandLineArgs();
            if (arguments.Length > 1) {
                // Every argument except /minimize is treated as a file path and attached through
                // OutputDragDrop. Files passed at start-up therefore appear in the dropped-files
                // list like dragged ones.
                for (int i = 1; i < arguments.Length; i++) {
                    string filePath = arguments[i];
                    if (filePath.ToLower() != "/minimize") OutputDragDrop(filePath);
                }
            }

            // Loads every plug-in assembly from the Dlls folder beside the executable. SetupPlugin
            // then picks the live or demo one by path.
            GenericServicePlugins.FindPlugins(Application.StartupPath + @"\Dlls\", false);

            // Chooses plug and api and passes plug to the child controls. It has to follow
            // FindPlugins, which fills the list it searches.
            SetupPlugin();

            selectdestination.SetPlugin(plug, configurationInformation.DemoData);
            selectDocumentCatagory.SetPlugin(plug);
            // The start-up hot-folder check runs only when a path is set, the expanded folder
            // exists and HotFolderStart is on. Environment variables in the path are expanded with
            // %NAME% syntax each time it is used.
            if (!string.IsNullOrEmpty(configurationInformation.HotFolderPath)) {
                if (Directory.Exists(Environment.ExpandEnvironmentVariables(configurationInformation.HotFolderPath))) {
                    if (configurationInformation.HotFolderStart) {
                        DirectoryInfo hotDir = new DirectoryInfo(Environment.ExpandEnvironmentVariables(configurationInformation.HotFolderPath));

                        // With at least one file waiting, the form starts ready to upload. At this
                        // point IsfileAttached is still false, because only PopulateContextMenu
                        // fills hotFolderFiles, so the icon is hidden first and shown again by
                        // PopulateContextMenu.
                        if (hotDir.GetFiles().Length > 0) {
                            hotFolder = true;
                            HaveFile = true;
                            if (!IsfileAttached()) pbHeaderImage.Hide();
                            PopulateContextMenu();
                        }
                    }
                }
            }

            // Button images follow the ButtonIcons setting; mniSettings_Click applies the same
            // choice after settings are saved.
            if (configurationInformation.ButtonIcons) selectdestination.EnableButtonImages();
            else selectdestination.DisableButtonImages();
        }

        /// <summary>
        /// Polls every 100 ms for files queued by ProcessParameters. Each file goes through Invoke,
        /// so OutputDragDrop runs on the UI thread, and Invoke waits until that file is handled.
        /// The loop never ends, and the thread's background flag lets the process exit anyway.
        /// </summary>
        private void ParameterThreadLoop() {
            while (true) {
                if (parametersWaiting) {
                    // Taken into a local so the foreach works on one array even if
                    // ProcessParameters replaces the static field during the loop.
                    string[] paramsReference = parameters;
                    foreach (string file in paramsReference) {
                        Invoke(attachingFile, new object[] { file });
                    }
                    parameters = null;
                    parametersWaiting = false;
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Queues arguments, for example from another start of the program. Null or empty arrays
        /// are ignored. The method is static, so a caller needs no reference to the form;
        /// ParameterThreadLoop picks the arguments up within about 100 ms.
        /// </summary>
        public static void ProcessParameters(string[] args) {
            if (args != null) {
                if (args.Length > 0) {
                    parameters = args;
                    parametersWaiting = true;
                }
            }
        }

        /// <summary>
        /// Returns another process with the same process name whose main module is this same
        /// executable file, or null. Copies of the program run from another folder are therefore
        /// not matched. Forward slashes in the assembly location become backslashes so the path
        /// compares equal to MainModule.FileName.
        /// </summary>
        public static Process RunningInstance() {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes) {
                if (process.Id != current.Id) {
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", @"\") == process.MainModule.FileName) {
                        return process;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shows and activates the given process's main window. OutputDragDrop and
        /// ShowFormFromMinimized also call it with the current process, to bring this window
        /// forward.
        /// </summary>
        public static void HandleRunningInstance(Process instance) {
            ShowWindowAsync(instance.MainWindowHandle, WS_SHOWNORMAL);
            SetForegroundWindow(instance.MainWindowHandle);
        }

        /// <summary>
        /// Moves the wizard. Next goes Startup→Destination→Person, then to Documentarea for one
        /// student or a supplier, otherwise to Details; Documentarea goes on to Details. Back
        /// reverses these steps, and any other Direction, such as Mainmenu, resets to Destination.
        /// Each step swaps the single child of pnlMainLower, so RemoveAt(0) relies on exactly one
        /// control being present.
        /// </summary>
        public void UpdatePanel(Direction Direction) {
            if (Direction == Direction.Next) {
                switch (visiblepanel) {
                    case CurrentPanel.Startup: {
                            // The panel is empty on the first call from the constructor, hence the
                            // count check before removing.
                            if (pnlMainLower.Controls.Count > 0) pnlMainLower.Controls.RemoveAt(0);
                            pnlMainLower.Controls.Add(selectdestination);
                            lblHeaderText.Text = "Please select a destination";
                            visiblepanel = CurrentPanel.Destination;
                        }
                        break;
                    case CurrentPanel.Destination: {
                            // setupData and lc must be set before Setup, which runs with them.
                            selectPerson.setupData = setupData;

                            selectPerson.lc = lc;
                            selectPerson.Setup(selectdestination.PersonType, scanner, configurationInformation.DemoData, conn, plug);
                            EnableNavButtons();
                            DisableBtnNext();
                            btnBack.Enabled = true;
                            pnlMainLower.Controls.RemoveAt(0);
                            pnlMainLower.Controls.Add(selectPerson);
                            pnlMainLower.Refresh();
                            visiblepanel = CurrentPanel.Person;
                            // The header texts show the PersonType values: 3 and 4 for students, 2
                            // for staff, 0 for agents, 1 for contacts and 5 for suppliers. Every
                            // type but suppliers allows several rows to be chosen and shows Select
                            // All; a supplier is chosen singly.
                            switch (selectdestination.PersonType) {
                                case 3:
                                case 4:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select student / students to store against";
                                    break;
                                case 2:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select staff member / members to store against";
                                    break;
                                case 0:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select agent / agents to store against";
                                    break;
                                case 1:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select contact / contacts to store against";
                                    break;
                                case 5:
                                    btnSelectAll.Visible = false;
                                    selectPerson.dgSelectionMode(false);
                                    lblHeaderText.Text = "Please select supplier to store against.";
                                    break;
                            }
                        } break;
                    // Select All is hidden on leaving the person list, whichever step comes next.
                    case CurrentPanel.Person: {
                            btnSelectAll.Visible = false;
                            // The category step is offered only when exactly one student is
                            // chosen. Several students, or any staff, agents or contacts, go
                            // straight to Details, and suppliers go to their invoice list.
                            if ((selectdestination.PersonType == 3 || selectdestination.PersonType == 4) && selectPerson.PersonIDs.Count == 1) {
                                int personID = Convert.ToInt32(selectPerson.PersonIDs[0]);
                                SimsBridgeInterface.PupilInformation pupilInformation = plug.Instance.GetPupilInformation(personID);

                                string selectedPerson = pupilInformation.Forename + " " + pupilInformation.Surname;
                                // Long names keep their first 19 characters plus "...". A
                                // 25-character name therefore shows as 22 characters, and a
                                // 20-character name is shown whole.
                                if (selectedPerson.Length > 20) {
                                    selectedPerson = selectedPerson.Substring(0, 19) + "...";
                                }
                                // documentDetails.Setup runs here for one student, so the
                                // Documentarea→Details step further down does not have to call it.
                                documentDetails.setupData = setupData;
                                documentDetails.Setup(plug, selectdestination.PersonType);
                                lblPersonName.Text = "Selected: " + selectedPerson;
                                selectDocumentCatagory.lc = lc;
                                selectDocumentCatagory.GetDocumentCatagories((int) selectPerson.PersonIDs[0]);
                                selectDocumentCatagory.Dock = DockStyle.Fill;
                                lblHeaderText.Text = "Select Document / Event type";
                                pnlMainLower.Controls.RemoveAt(0);
                                pnlMainLower.Controls.Add(selectDocumentCatagory);
                                pnlMainLower.Refresh();
                                visiblepanel = CurrentPanel.Documentarea;
                                DisableBtnNext();
                            } else if (selectdestination.PersonType == 5) {
                                DisableBtnNext();
                                selectDocumentCatagory.lc = lc;
                                selectDocumentCatagory.Dock = DockStyle.Fill;
                                selectDocumentCatagory.GetSupplierInvoices((int) selectPerson.PersonIDs[0], conn);
                                lblHeaderText.Text = "Select invoice";
                                pnlMainLower.Controls.RemoveAt(0);
                                pnlMainLower.Controls.Add(selectDocumentCatagory);
                                pnlMainLower.Refresh();
                                visiblepanel = CurrentPanel.Documentarea;
                            } else {
                                lblHeaderText.Text = "Enter document details";
                                pnlMainLower.Controls.RemoveAt(0);
                                documentDetails.setupData = setupData;
                                documentDetails.Setup(plug, selectdestination.PersonType);
                                pnlMainLower.Controls.Add(documentDetails);
                                pnlMainLower.Refresh();
                                visiblepanel = CurrentPanel.Details;
                                btnNext.Enabled = true;
                                // The caption follows the same rule btnNext_Click uses to choose
                                // an action. It reads Upload when scanning is off or a file is
                                // waiting, and Scan otherwise.
                                if (configurationInformation.AllowScanning) {
                                    if (HaveFile)
                                        btnNext.Text = "Upload";
                                    else
                                        btnNext.Text = "Scan";
                                } else {
                                    btnNext.Text = "Upload";
                                }
                            }
                            EnableNavButtons();
                            btnBack.Visible = true;
                        } break;
                    // For one student Setup was already called when leaving the Person step.
                    // isSetup is true only while the category control is swapped out, and is reset
                    // straight after.
                    case CurrentPanel.Documentarea: {
                            lblHeaderText.Text = "Enter document details";
                            selectDocumentCatagory.isSetup = true;

                            pnlMainLower.Controls.RemoveAt(0);
                            documentDetails.setupData = setupData;
                            pnlMainLower.Controls.Add(documentDetails);
                            pnlMainLower.Refresh();
                            visiblepanel = CurrentPanel.Details;

                            selectDocumentCatagory.isSetup = false;

                            btnNext.Enabled = true;
                            if (configurationInformation.AllowScanning) {
                                if (HaveFile)
                                    btnNext.Text = "Upload";
                                else
                                    btnNext.Text = "Scan";
                            } else {
                                btnNext.Text = "Upload";
                            }
                        } break;
                }
            } else if (Direction == Direction.Back) {
                switch (visiblepanel) {
                    // Back from the person list returns to Destination, clears the selected-person
                    // label and hides navigation again.
                    case CurrentPanel.Person: {
                            if (pnlMainLower.Controls.Count > 0) pnlMainLower.Controls.RemoveAt(0);
                            pnlMainLower.Controls.Add(selectdestination);
                            lblHeaderText.Text = "Please select a destination";
                            lblPersonName.Text = "";
                            visiblepanel = CurrentPanel.Destination;
                            DisableNavButtons();
                            btnBack.Enabled = false;
                            DisableBtnNext();
                        } break;
                    // Restores the person-list header for the chosen type and the list's selection
                    // mode, then shows the same selectPerson control. The previous selection is
                    // kept, so Next is enabled straight away.
                    case CurrentPanel.Documentarea: {
                            switch (selectdestination.PersonType) {
                                case 3:
                                case 4:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select student / students to store against";
                                    lblPersonName.Text = "";
                                    break;
                                case 2:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select staff member / members to store against";
                                    lblPersonName.Text = "";
                                    break;
                                case 0:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select agent / agents to store against";
                                    lblPersonName.Text = "";
                                    break;
                                case 1:
                                    btnSelectAll.Visible = true;
                                    selectPerson.dgSelectionMode(true);
                                    lblHeaderText.Text = "Please select contact / contacts to store against";
                                    lblPersonName.Text = "";
                                    break;
                                case 5:
                                    btnSelectAll.Visible = false;
                                    selectPerson.dgSelectionMode(false);
                                    lblHeaderText.Text = "Please select supplier to store against.";
                                    lblPersonName.Text = "";
                                    break;
                            }
                            pnlMainLower.Controls.RemoveAt(0);
                            pnlMainLower.Controls.Add(selectPerson);
                            pnlMainLower.Refresh();
                            EnableNavButtons();
                            btnNext.Enabled = true;
                            btnBack.Enabled = true;
                            visiblepanel = CurrentPanel.Person;
                            selectPerson.RecountRows();
                            btnBack.Visible = true;
                        } break;
                    // Back from Details goes to the category list for one student, or to the
                    // subcategory list if one was open; to the invoice list for a supplier; and to
                    // the person list otherwise.
                    case CurrentPanel.Details: {
                            if ((selectdestination.PersonType == 3 || selectdestination.PersonType == 4) && selectPerson.PersonIDs.Count == 1) {
                                if (selectDocumentCatagory.DisplayingSubCatagories) {
                                    selectDocumentCatagory.GetDocumentSubCatagories(selectDocumentCatagory.DocType);
                                    btnNext.Enabled = false;
                                    selectDocumentCatagory.DisplayingSubCatagories = true;
                                    selectDocumentCatagory.Dock = DockStyle.Fill;
                                } else {
                                    selectDocumentCatagory.lc = lc;
                                    selectDocumentCatagory.GetDocumentCatagories((int) selectPerson.PersonIDs[0]);
                                    selectDocumentCatagory.Dock = DockStyle.Fill;
                                }

                                lblHeaderText.Text = "Select Document / Event type";
                                pnlMainLower.Controls.RemoveAt(0);
                                pnlMainLower.Controls.Add(selectDocumentCatagory);
                                pnlMainLower.Refresh();
                                visiblepanel = CurrentPanel.Documentarea;
                                btnNext.Text = "Next";
                                DisableBtnNext();
                            } else if (selectdestination.PersonType == 5) {
                                lblHeaderText.Text = "Select invoice";
                                pnlMainLower.Controls.RemoveAt(0);
                                pnlMainLower.Controls.Add(selectDocumentCatagory);
                                pnlMainLower.Refresh();
                                visiblepanel = CurrentPanel.Documentarea;
                                btnNext.Enabled = true;
                            } else {
                                lblHeaderText.Text = "Please select student / students to store against";
                                pnlMainLower.Controls.RemoveAt(0);
                                pnlMainLower.Controls.Add(selectPerson);
                                pnlMainLower.Refresh();
                                EnableNavButtons();
                                DisableBtnNext();
                                btnBack.Enabled = true;
                                visiblepanel = CurrentPanel.Person;
                            }
                            // This line runs after every branch, so Next ends enabled even where
                            // the branch above disabled it.
                            btnNext.Enabled = true;
                        } break;
                }
            } else {
                // Mainmenu resets to Destination. It restores the Next caption, which the Details
                // step or an upload may have changed to Scan, Upload or "… Again".
                if (pnlMainLower.Controls.Count > 0) pnlMainLower.Controls.RemoveAt(0);
                pnlMainLower.Controls.Add(selectdestination);
                lblHeaderText.Text = "Please select a destination";
                visiblepanel = CurrentPanel.Destination;
                btnNext.Text = "Next";
                DisableNavButtons();
                btnBack.Enabled = false;
                DisableBtnNext();
            }
        }
        
        /// <summary>
        /// EnableBtnNext, DisableBtnNext and their Back counterparts are handed to the child
        /// controls as delegates in the constructor.
        /// </summary>
        public void EnableBtnNext() {
            btnNext.Enabled = true;
        }

        public void DisableBtnNext() {
            btnNext.Enabled = false;
        }

        public void EnableBtnBack() {
            btnBack.Enabled = true;
        }

        public void DisableBtnBack() {
            btnBack.Enabled = false;
        }

        /// <summary>
        /// Shows the login dialog again for as long as it closes with Retry. On OK it keeps the
        /// returned credentials, enables the plug-in buttons, fetches setupData and, if the
        /// integration is on, opens its session. Any other result disables those buttons.
        /// AuthenticationCheck runs in every case, because button state also depends on the
        /// licence.
        /// </summary>
        private void Login() {
            frmLogin empForm = new frmLogin(lc);
            empForm.setPlugin(plug);

            do {
                empForm.ShowDialog();
            } while (empForm.DialogResult == DialogResult.Retry);

            if (empForm.DialogResult == DialogResult.OK) {
                lc = empForm.lc;
                loginBool = true;
                selectdestination.EnableSIMSButtons();
                // setupData must be fetched before the wizard reaches the Person step, which
                // passes it on.
                setupData = plug.Instance.ReturnSetupData();
                try {
                    // A failure to load school details is only logged; the login still counts as
                    // successful.
                    selectdestination.SchoolDetails();
                } catch (Exception ex) {
                    Extensions.LogToFile("Exception caught:" + ex.Message);
                }
                selectdestination.initialFocus();
                // A failed document-management login, including a key that cannot decrypt the
                // stored credentials, is shown to the user but leaves the main login in place.
                if (configurationInformation.InvuBool) {
                    try {
                        invuLogin(configurationInformation.InvuDomain, configurationInformation.InvuUsername, configurationInformation.InvuPassword);
                    } catch (Exception ex) {
                        MessageBox.Show("Invu Login Failed: " + ex.Message, "Invu Login Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            } else {
                selectdestination.DisableSIMSButtons();
                this.selectdestination.initialFocus();
                loginBool = false;
            }
            empForm.Dispose();
            loginCount++;
            
            AuthenticationCheck();
        }

        /// <summary>
        /// Decrypts the stored user name and password with EncDec and the fixed key given here;
        /// they must have been encrypted with that same key. It then points api at the configured
        /// server and starts a session. If SetBusinessServer throws, including when api is null,
        /// InvuBool is switched off for this run and no session is attempted. Any other failure is
        /// shown and logged.
        /// </summary>
        private void invuLogin(string domain, string EncryptedUsername, string EncryptedPassword) {
            // Decryption runs before the try, so a CryptographicException or bad base 64 reaches
            // the caller: Login shows it, and mniSettings_Click only logs it.
            string username = EncDec.Decrypt(EncryptedUsername, "ENCRYPTION_KEY_PLACEHOLDER");
            string password = EncDec.Decrypt(EncryptedPassword, "ENCRYPTION_KEY_PLACEHOLDER");
            bool failedToInitialize = false;

            try {
                try {
                    api.SetBusinessServer(configurationInformation.InvuServer);
                } catch (Exception ex) {
                    Extensions.LogToFile("Exception Caught: " + ex.Message);
                    MessageBox.Show("Could not initialize the INVU API.  Are you sure you have the INVU Client installed?", "Initialization Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    configurationInformation.InvuBool = false;
                    failedToInitialize = true;
                }
                if (!failedToInitialize) {
                    api.StartSession(domain, username, password);
                }
            } catch (Exception ex) {
                MessageBox.Show("Invu Error: " + ex.Message, "Invu Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                string strExceptionMessage = ex.Message;
                string strExceptionStackTrace = ex.StackTrace;

                string strInnerExceptionMessage = "";
                string strInnerExceptionStackTrace = "";

                string strInnerInnerExceptionMessage = "";
                string strInnerInnerExceptionStackTrace = "";

                // Message and stack are taken from up to two levels of inner exceptions; a level
                // that is missing, or has an empty message, logs as empty text.
                if (ex.InnerException != null) {
                    if (!string.IsNullOrEmpty(ex.InnerException.Message)) {
                        strInnerExceptionMessage = ex.InnerException.Message;
                        strInnerExceptionStackTrace = ex.InnerException.StackTrace;
                    }

                    if (ex.InnerException.InnerException != null) {
                        if (!string.IsNullOrEmpty(ex.InnerException.InnerException.Message)) {
                            strInnerInnerExceptionMessage = ex.InnerException.InnerException.Message;
                            strInnerInnerExceptionStackTrace = ex.InnerException.InnerException.StackTrace;
                        }
                    }
                }


                Extensions.LogToFile("------------------------------" + Environment.NewLine + "Exception: " + strExceptionMessage + Environment.NewLine + "Stack: " + Environment.NewLine + strExceptionStackTrace + Environment.NewLine + Environment.NewLine + "Inner Exception:" + strInnerExceptionMessage + Environment.NewLine + "Stack: " + Environment.NewLine + strInnerExceptionStackTrace + Environment.NewLine + Environment.NewLine + "Inner Exception Inner Exception: " + strInnerInnerExceptionMessage + Environment.NewLine + "Stack: " + Environment.NewLine + strInnerInnerExceptionStackTrace + Environment.NewLine + "---------------------------------");
            }
        }

        #region Event Methods

        private void mniAbout_Click(object sender, EventArgs e) {
            frmAbout aboutForm = new frmAbout(configurationInformation);
            aboutForm.ShowDialog();
        }

        private void mniExit_Click(object sender, EventArgs e) {
            Application.Exit();
        }

        private void mniSimsLogin_Click(object sender, EventArgs e) {
            Login();
        }

        /// <summary>
        /// Rereads config.xml so the settings form edits the saved values. On OK the form's
        /// configuration replaces the current one and is saved. A change to DemoData restarts the
        /// program, because the plug-in is picked by that flag at start-up. Whatever the dialog
        /// result, an enabled integration logs in again and the licence is rechecked.
        /// </summary>
        private void mniSettings_Click(object sender, EventArgs e) {
            try {
                frmSettings settingsFrm = null;
                // readConfig also rebuilds conn, recopies connect.ini and may run the first-run
                // procedure, so opening settings has those side effects too.
                readConfig();
                bool oldInvuBool = configurationInformation.InvuBool;
                // With the integration on, the form receives the current api; otherwise it gets
                // false in its place.
                if (configurationInformation.InvuBool) settingsFrm = new frmSettings(scanner, api, configurationInformation);
                else settingsFrm = new frmSettings(scanner, false, configurationInformation);
                bool oldDemoDataValue = configurationInformation.DemoData;

                if (settingsFrm.ShowDialog() == DialogResult.OK) {
                    configurationInformation = settingsFrm.configurationInformation;
                    writeConfig();
                    if (configurationInformation.ButtonIcons) selectdestination.EnableButtonImages();
                    else selectdestination.DisableButtonImages();
                    // api is taken from the form only when InvuBool changed in the dialog, since
                    // only then can its session differ from the one held here.
                    if (oldInvuBool != configurationInformation.InvuBool) api = settingsFrm.api;
                    if (configurationInformation.DemoData != oldDemoDataValue) {
                        System.Windows.Forms.MessageBox.Show("BITS Managed Scan Desktop will now restart to allow the changes to take effect.", "Restart Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Application.Restart();
                    }
                    // Demo mode needs no login. The demo plug-in is initialised as SetupPlugin
                    // does, and loginBool is set so AuthenticationCheck treats the session as
                    // active.
                    if (configurationInformation.DemoData) {
                        plug.Instance.Initialize(null, null);
                        loginBool = true;
                    }
                }

                settingsFrm.Dispose();

                if (configurationInformation.InvuBool) {
                    invuLogin(configurationInformation.InvuDomain, configurationInformation.InvuUsername, configurationInformation.InvuPassword);
                }

                AuthenticationCheck();
            } catch (Exception ex) {
                Extensions.LogToFile("Exception caught:" + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the menu each time it opens. Files that appeared in or vanished from the hot
        /// folder on disk are then listed correctly.
        /// </summary>
        public void cms_Opening(object sender, EventArgs e) {
            if (!IsfileAttached()) pbHeaderImage.Hide();
            PopulateContextMenu();
        }

        private void SystemEvents_SessionEnded(object sender, Microsoft.Win32.SessionEndedEventArgs e) {
            Application.Exit();
        }

        /// <summary>
        /// Resets the Next caption first, because Details may have shown Scan or Upload. From the
        /// person list the selection is cleared before going back. On the category step with
        /// subcategories showing, it reloads the top-level categories in place instead of changing
        /// step.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e) {
            try {
                Cursor = Cursors.WaitCursor;
                btnNext.Text = "Next";
                switch (visiblepanel) {
                    case CurrentPanel.Person:
                        selectPerson.Clear();
                        UpdatePanel(Direction.Back);
                        break;
                    case CurrentPanel.Documentarea: {
                            if (selectDocumentCatagory.DisplayingSubCatagories) {
                                // Reloads categories for the first selected person; this path is
                                // reached only when exactly one student was chosen.
                                selectDocumentCatagory.GetDocumentCatagories(Convert.ToInt32(selectPerson.PersonIDs[0]));

                                DisableBtnNext();
                                selectDocumentCatagory.DisplayingSubCatagories = false;
                            } else {
                                selectDocumentCatagory.DisplayingSubCatagories = false;
                                UpdatePanel(Direction.Back);
                            }
                        }
                        break;
                    case CurrentPanel.Details:
                        UpdatePanel(Direction.Back);
                        break;
                }
            } catch (Exception ex) {
                Extensions.LogToFile(ex.Message);
            } finally {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns to Destination and clears the details and the person selection. The caption is
        /// reset because an upload without ReturnToMenu renames this button Main Menu.
        /// </summary>
        private void btnMainMenuCancel_Click(object sender, EventArgs e) {
            try {
                btnMainMenuCancel.Text = "Cancel";
                lblPersonName.Text = "";
                UpdatePanel(Direction.Mainmenu);
                documentDetails.switchpanel();
                selectdestination.initialFocus();
                selectPerson.Clear();
            } catch (Exception ex) {
                Extensions.LogToFile(ex.Message);
            }
        }

        /// <summary>
        /// Advances the wizard, or on Details performs the action. A document type is required.
        /// When a file is waiting, or scanning is off, it collects files, uploads them and
        /// recomputes what is still waiting. Otherwise it starts a scan whose completion calls
        /// SimsScanComplete. Exceptions are logged and the cursor is always restored.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e) {
            try {
                Cursor = Cursors.WaitCursor;
                switch (visiblepanel) {
                    case CurrentPanel.Destination:
                        DisableBtnNext();
                        btnMainMenuCancel.Visible = true;
                        UpdatePanel(Direction.Next);
                        break;
                    case CurrentPanel.Person:
                        DisableBtnNext();
                        btnMainMenuCancel.Visible = true;
                        UpdatePanel(Direction.Next);
                        break;
                    case CurrentPanel.Documentarea:
                        // On the category step Next behaves like picking the category:
                        // DisplayEventPage either opens subcategories or moves to Details.
                        DisplayEventPage();
                        break;
                    case CurrentPanel.Details:

                        if (string.IsNullOrEmpty(documentDetails.DocType)) {
                            MessageBox.Show("Please select a Document Type", "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }

                        if (HaveFile || !configurationInformation.AllowScanning) {
                            string[] filesToBeUploaded = null;
                            DirectoryInfo hotDir = null;
                            // Files are counted only when a hot-folder or dropped source is
                            // flagged. With scanning off and nothing flagged, filesToBeUploaded
                            // stays null and the "No files were selected" message is shown.
                            if (hotFolder || DragDropBool) {
                                int intHotFolderFilesCount = 0;
                                if (!string.IsNullOrEmpty(configurationInformation.HotFolderPath)) {
                                    hotDir = new DirectoryInfo(Environment.ExpandEnvironmentVariables(configurationInformation.HotFolderPath));
                                    intHotFolderFilesCount = hotDir.GetFiles().Length;
                                }

                                int intdragDropFilesCount = dragDropFiles.Count;
                                // The picker opens when more than one file is waiting in total.
                                // For example, 2 hot-folder files plus 1 dropped file gives 3, so
                                // it opens; 0 plus 1 takes the dropped file directly.
                                int intTotalFiles = (intHotFolderFilesCount + intdragDropFilesCount);

                                if (intTotalFiles > 1) {
                                    try {
                                        string hotFolderPath = "";
                                        if (!string.IsNullOrEmpty(configurationInformation.HotFolderPath)) hotFolderPath = Environment.ExpandEnvironmentVariables(configurationInformation.HotFolderPath);
                                        frmFilesFound files = new frmFilesFound(hotFolderPath, dragDropFiles, hotFolderFiles, false);
                                        // Only the checked items are uploaded. A cancelled picker
                                        // leaves filesToBeUploaded null, which ends in the "No
                                        // files were selected" message.
                                        if (files.ShowDialog() == DialogResult.OK) {
                                            filesToBeUploaded = new string[files.clbSelectFilesFound.CheckedItems.Count];
                                            for (int i = 0; i < files.clbSelectFilesFound.CheckedItems.Count; i++) {
                                                filesToBeUploaded[i] = files.clbSelectFilesFound.CheckedItems[i].ToString();
                                                string key = filesToBeUploaded[i];
                                                // Chosen dropped files leave dragDropFiles before
                                                // the upload. Hot-folder files stay listed, because
                                                // that list is rebuilt from the folder.
                                                if (dragDropFiles.ContainsKey(key)) dragDropFiles.Remove(key);
                                            }
                                        }
                                    } catch (Exception ex) {
                                        MessageBox.Show("Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                } else {
                                    // With a total of 0 or 1 a single slot is used: the hot
                                    // folder's first file when it has any, otherwise the only
                                    // dropped key. With nothing waiting the slot stays null, and
                                    // SimsScanComplete reports "No document to upload" because
                                    // File.Exists(null) is false.
                                    filesToBeUploaded = new string[1];
                                    if (intHotFolderFilesCount > 0) {
                                        if (hotDir != null) filesToBeUploaded[0] = hotDir.GetFiles()[0].FullName;
                                    } else {
                                        foreach (string key in dragDropFiles.Keys) {
                                            filesToBeUploaded[0] = key;
                                        }
                                    }
                                }
                            }

                            if (filesToBeUploaded == null || filesToBeUploaded.Length == 0) {
                                MessageBox.Show("No files were selected.", "No files specified", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            } else {
                                SimsScanComplete(filesToBeUploaded);
                            }
                            // Drops list entries whose files no longer exist, for example files
                            // deleted after upload, before deciding what is still waiting.
                            DragDropFilesClean();

                            // Without ReturnToMenu the caption offers Upload Again while files
                            // remain in the hot folder or the dropped list. Otherwise it falls
                            // back to Scan or Upload, and the header text is cleared.
                            if (!configurationInformation.ReturnToMenu) {
                                if (hotDir != null && hotDir.GetFiles().Length > 0) {
                                    HaveFile = true;
                                    hotFolder = true;
                                    btnNext.Text = "Upload Again";
                                } else if (dragDropFiles.Count > 0) {
                                    HaveFile = true;
                                    DragDropBool = true;
                                    btnNext.Text = "Upload Again";
                                } else {
                                    HaveFile = false;
                                    hotFolder = false;
                                    DragDropBool = false;
                                    if (!IsfileAttached()) pbHeaderImage.Hide();
                                    lblHeaderText.Text = null;
                                    if (configurationInformation.AllowScanning) btnNext.Text = "Scan";
                                    else btnNext.Text = "Upload";
                                }
                            }

                            // Runs whether or not ReturnToMenu is set. It recomputes the
                            // waiting-file flags, header icon and context menu from what is left
                            // on disk and in the dropped list.
                            if (hotDir != null && hotDir.GetFiles().Length > 0) {
                                HaveFile = true;
                                hotFolder = true;
                                if (!IsfileAttached()) pbHeaderImage.Hide();
                                PopulateContextMenu();
                            } else if (dragDropFiles.Count > 0) {
                                HaveFile = true;
                                DragDropBool = true;
                                if (!IsfileAttached()) pbHeaderImage.Hide();
                                PopulateContextMenu();
                            } else {
                                HaveFile = false;
                                hotFolder = false;
                                DragDropBool = false;
                                if (!IsfileAttached()) pbHeaderImage.Hide();
                            }
                        } else {
                            string attachContextProfiles = "";
                            try {
                                // Marks the coming files as scanned, so UserSelect deletion in
                                // SimsScanComplete removes them without asking.
                                // attachContextProfiles is passed to the scanner as an empty
                                // string.
                                scannerFile = true;
                                scanner.scanComplete = new ScanComplete(SimsScanComplete);
                                // Only pdf and tif outputs set destinationType; any other
                                // FileOutputType leaves the scanner's previous value.
                                if (configurationInformation.FileOutputType == Extensions.DestinationType.tif)
                                    scanner.destinationType = "tif";
                                else if (configurationInformation.FileOutputType == Extensions.DestinationType.pdf)
                                    scanner.destinationType = "pdf";

                                scanner.Scan(this, attachContextProfiles);
                            } catch (Exception ex) {
                                Extensions.LogToFile("Exception caught:" + ex.Message);
                            }
                        }
                        break;
                }
            } catch (Exception ex) {
                Extensions.LogToFile(ex.Message);
            } finally {
                Cursor = Cursors.Default;
            }
        }

        private void btnSelectAll_Click(object sender, EventArgs e) {
            selectPerson.SelectAllRows();
        }

        /// <summary>
        /// Minimizing hides the window into the tray only with MinimizeToTray; otherwise it stays
        /// on the taskbar. ShowNormal detaches this handler while restoring, so the restore does
        /// not hide the window again.
        /// </summary>
        private void menuStripFormbase_Resize(object sender, EventArgs e) {
            if (WindowState == FormWindowState.Minimized) {
                if (configurationInformation.MinimizeToTray) {
                    this.Visible = false;
                    notifyIcon1.Visible = true;
                }
            }
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e) {
            ShowFormFromMinimized();
        }

        /// <summary>
        /// Restores the window from the tray and brings it to the front. If no login has succeeded
        /// yet, as after a minimized start, it runs the login dialog.
        /// </summary>
        private void ShowFormFromMinimized() {
            ShowNormal();
            this.Visible = true;
            notifyIcon1.Visible = false;
            Process instance = Process.GetCurrentProcess();
            HandleRunningInstance(instance);
            if (!loginBool) Login();
        }

        /// <summary>
        /// Shows and restores the window, as HandleRunningInstance does on Windows. Under Mono its User32 calls do
        /// nothing, and showing a minimised window raises Resize while it is still minimised, which would hide it again.
        /// </summary>
        private void ShowNormal() {
            this.Resize -= menuStripFormbase_Resize;
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.Resize += menuStripFormbase_Resize;
        }

        /// <summary>
        /// After the activation dialog the licence is rechecked. On the Destination step navigation
        /// is hidden again, because no person selection is in progress.
        /// </summary>
        private void mniEnterSerial_Click(object sender, EventArgs e) {
            Authentication authenticationFrm = new Authentication(conn, loginBool, configurationInformation.DemoData);
            authenticationFrm.SetPlugin(plug);
            authenticationFrm.ShowDialog();

            AuthenticationCheck();

            if (visiblepanel == CurrentPanel.Destination) {
                DisableNavButtons();
            }
        }

        /// <summary>
        /// Same follow-up as mniEnterSerial_Click, for a key typed in by hand.
        /// </summary>
        private void mniEnterAuthKey_Click(object sender, EventArgs e) {
            AuthenticationAddKey authenticationFrm = new AuthenticationAddKey(conn, loginBool, configurationInformation.DemoData);
            authenticationFrm.SetPlugin(plug);
            authenticationFrm.ShowDialog();

            AuthenticationCheck();

            if (visiblepanel == CurrentPanel.Destination) {
                DisableNavButtons();
            }
        }

        /// <summary>
        /// A minimized start defers login until the window is restored from the tray or a file
        /// arrives through ShowFormFromMinimized.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e) {
            // if started minimized do not try to login, but instead disable the SIMS buttons
            if (this.WindowState != FormWindowState.Minimized) Login();
            else selectdestination.DisableSIMSButtons();
        }

        /// <summary>
        /// Each dropped path goes through OutputDragDrop, the same route as files passed on the
        /// command line or forwarded by ProcessParameters.
        /// </summary>
        private void Form1_DragDrop(object sender, DragEventArgs e) {
            try {
                if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                    string[] dragDropFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

                    foreach (string file in dragDropFiles) {
                        OutputDragDrop(file);
                    }
                }
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
        }

        private void pnlButtons_Paint(object sender, PaintEventArgs e) {

        }

        /// <summary>
        /// Opens the same expiry notice that AuthenticationCheck raises, but with a fixed 30-day
        /// text. Location is set after Show, so the form's own start position does not override it.
        /// </summary>
        private void kryptonButton1_Click_1(object sender, EventArgs e) {
            frmNotifications frmNotifications = new frmNotifications(Properties.Resources.key, "Your license will run out in 30 Days. Please click here to enter a new Serial Code.", "License Expiration");

            /* Subscribe to the notificationClicked event
            * This is raised when the user clicked on the form to indicate that
            * they are interested in your notification
            */
            frmNotifications.notificationClicked += new System.EventHandler(showSerialPage);
            frmNotifications.TopMost = true;

            int x = Location.X + Size.Width - 330;  // 330 is Width of Notification
            int y = Location.Y + Size.Height - 120; // 120 is Heigth of Notification
            frmNotifications.Show();
            frmNotifications.Location = new Point(x, y);

            // Once set, AuthenticationCheck does not open a second notice.
            frmNotificationBool = true;

        }

        /// <summary>
        /// Cancelling every move keeps the separator fixed.
        /// </summary>
        private void seperator_SplitterMoving(object sender, SplitterCancelEventArgs e) {
            e.Cancel = true;
        }
        #endregion
        #region Additional Methods

        /// <summary>
        /// Moves licence files left in the program folder to the app-data folder. It then rebuilds
        /// configurationInformation from config.xml by element name, reading each value on its own,
        /// so one bad value loses only that setting. Afterwards it handles a FirstRun marker,
        /// refreshes the app-data copy of connect.ini, rebuilds conn and defaults the licence
        /// service URL.
        /// </summary>
        private void readConfig() {
            string appDataFolder = Extensions.GetAppDataFolder();
            try {
                // File.Move throws if the destination already exists. The catch logs it, and the
                // second move in the same try is then skipped.
                if (File.Exists(Application.StartupPath + @"\ManagedScanDesktop_demo.msd")) {
                    File.Move(Application.StartupPath + @"\ManagedScanDesktop_demo.msd", appDataFolder + "ManagedScanDesktop_demo.msd");
                }
                if (File.Exists(Application.StartupPath + @"\ManagedScanDesktop.msd")) {
                    File.Move(Application.StartupPath + @"\ManagedScanDesktop.msd", appDataFolder + "ManagedScanDesktop.msd");
                }
            } catch (Exception ex) {
                Extensions.LogToFile("Error(L1567): " + ex.Message);
            }

            // Each structure element adds to these lists, so they are cleared first; otherwise
            // every reread would duplicate the folder levels.
            configurationInformation.StudentStructure.Clear();
            configurationInformation.StaffStructure.Clear();
            configurationInformation.ContactStructure.Clear();
            configurationInformation.AgentStructure.Clear();

            XmlTextReader reader = null;
            try {
                string configPath = appDataFolder + "config.xml";
                if (File.Exists(configPath)) {
                    // XmlResolver is null, so no external DTDs or entities are fetched while
                    // reading.
                    reader = new XmlTextReader(configPath);
                    reader.XmlResolver = null;
                    // Elements are matched by name at any depth, case-sensitively. Wrapper
                    // elements such as studentStructure and any unknown names fall through unread.
                    while (reader.Read()) {
                        if (reader.NodeType == XmlNodeType.Element) {
                            // ReadString returns the element's text, or an empty string for an
                            // empty element, so a present but empty element sets the setting to
                            // empty.
                            if (string.Compare(reader.Name, "simsPath") == 0) {
                                try {
                                    configurationInformation.SimsPath = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("(SimsPath) Exception caught:" + ex.Message);
                                    configurationInformation.SimsPath = "";
                                }
                            } else if (string.Compare(reader.Name, "InvuServer") == 0) {
                                try {
                                    configurationInformation.InvuServer = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("(InvuServer) Exception caught:" + ex.Message);
                                    // An unreadable server element falls back to LocalHost, the
                                    // same default used when the whole file fails to load.
                                    configurationInformation.InvuServer = "LocalHost";
                                }
                            } else if (string.Compare(reader.Name, "invuDomain") == 0) {
                                try {
                                    configurationInformation.InvuDomain = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("(InvuDomain) Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "SqlConnectionString") == 0) {
                                try {
                                    configurationInformation.SqlConnectionString = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("(SQlConnectionString) Exception caught:" + ex.Message);
                                    configurationInformation.SqlConnectionString = "";
                                }
                            } else if (string.Compare(reader.Name, "Sqldb") == 0) {
                                try {
                                    configurationInformation.SqlDatabase = reader.ReadString();
                                } catch (Exception ex) {
                                    configurationInformation.SqlDatabase = "";
                                    Extensions.LogToFile("(SQLDatabase) Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "SqlType") == 0) {
                                try {
                                    configurationInformation.SqlAuthenticationType = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("(SQLAuth) Exception caught:" + ex.Message);
                                    configurationInformation.SqlAuthenticationType = "";
                                }
                            } else if (string.Compare(reader.Name, "studentStructureFolder") == 0) {
                                try {
                                    // Each studentStructureFolder adds one level, in file order.
                                    // SimsScanComplete walks that order to build nested groups, so
                                    // their order in the file is their nesting order.
                                    configurationInformation.StudentStructure.Add(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "staffStructureFolder") == 0) {
                                try {
                                    configurationInformation.StaffStructure.Add(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "contactStructureFolder") == 0) {
                                try {
                                    configurationInformation.ContactStructure.Add(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "agentStructureFolder") == 0) {
                                try {
                                    configurationInformation.AgentStructure.Add(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "InvuUsername") == 0) {
                                try {
                                    configurationInformation.InvuUsername = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "InvuRootFolder") == 0) {
                                try {
                                    configurationInformation.InvuRootFolder = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "InvuPassword") == 0) {
                                try {
                                    configurationInformation.InvuPassword = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "Sqlusername") == 0) {
                                try {
                                    configurationInformation.SqlUsername = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.SqlUsername = "";
                                }
                            } else if (string.Compare(reader.Name, "Sqlpassword") == 0) {
                                try {
                                    configurationInformation.SqlPassword = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.SqlPassword = "";
                                }
                            } else if (string.Compare(reader.Name, "theme") == 0) {
                                try {
                                    // Convert.ToInt32 throws on text that is not a number, which
                                    // sets Theme to 0.
                                    configurationInformation.Theme = Convert.ToInt32(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.Theme = 0;
                                }
                            } else if (string.Compare(reader.Name, "hotFolderPath") == 0) {
                                try {
                                    configurationInformation.HotFolderPath = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.HotFolderPath = "";
                                }
                            } else if (string.Compare(reader.Name, "AuthenticationServiceUrl") == 0) {
                                try {
                                    configurationInformation.AuthenticationServiceUrl = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.AuthenticationServiceUrl = "";
                                }
                            } else if (string.Compare(reader.Name, "buttonIcons") == 0) {
                                try {
                                    // The test ignores case, so "True", as bool.ToString writes it
                                    // in writeConfig, reads back as true.
                                    if (reader.ReadString().ToLower() == "true") configurationInformation.ButtonIcons = true;
                                    else configurationInformation.ButtonIcons = false;
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.ButtonIcons = false;
                                }
                            } else if (string.Compare(reader.Name, "InvuBool") == 0) {
                                try {
                                    if (reader.ReadString().ToLower() == "true") configurationInformation.InvuBool = true;
                                    else configurationInformation.InvuBool = false;
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.InvuBool = false;
                                }
                            } else if (string.Compare(reader.Name, "demoData") == 0) {
                                // Only "1" selects demo mode; any other text, including "0", means
                                // live data. The window title changes only when demo mode is on.
                                if (reader.ReadString() == "1") {
                                    configurationInformation.DemoData = true;
                                    this.Text = "BITS Managed Scan Desktop - demo mode";
                                } else configurationInformation.DemoData = false;
                            } else if (string.Compare(reader.Name, "allowScans") == 0) {
                                if (reader.ReadString() == "1") configurationInformation.AllowScanning = true;
                                else configurationInformation.AllowScanning = false;
                            } else if (string.Compare(reader.Name, "DeleteFile") == 0) {
                                string deleteFileValue = reader.ReadString();
                                // Codes 0, 1 and 2 map to Yes, No and UserSelect, matching
                                // writeConfig. Any other text leaves the previous DeleteFile
                                // value.
                                if (deleteFileValue.Equals("0")) configurationInformation.DeleteFile = Extensions.DeleteFile.Yes;
                                else if (deleteFileValue.Equals("1")) configurationInformation.DeleteFile = Extensions.DeleteFile.No;
                                else if (deleteFileValue.Equals("2")) configurationInformation.DeleteFile = Extensions.DeleteFile.UserSelect;
                            } else if (string.Compare(reader.Name, "destinationType") == 0) {
                                string destinationTypeValue = reader.ReadString();
                                // Only "pdf" and "tif" are recognised; any other text keeps the
                                // previous output type.
                                if (destinationTypeValue == "pdf") configurationInformation.FileOutputType = Extensions.DestinationType.pdf;
                                else if (destinationTypeValue == "tif") configurationInformation.FileOutputType = Extensions.DestinationType.tif;
                            } else if (string.Compare(reader.Name, "ReturnToMenu") == 0) {
                                if (reader.ReadString() == "1") configurationInformation.ReturnToMenu = true;
                                else configurationInformation.ReturnToMenu = false;
                            } else if (string.Compare(reader.Name, "HotFolderStart") == 0) {
                                if (reader.ReadString() == "1") configurationInformation.HotFolderStart = true;
                                else configurationInformation.HotFolderStart = false;
                            } else if (string.Compare(reader.Name, "DealerPageBool") == 0) {
                                if (reader.ReadString() == "1") configurationInformation.DealerPageBool = true;
                                else configurationInformation.DealerPageBool = false;
                            } else if (string.Compare(reader.Name, "MinimizeToTray") == 0) {
                                if (reader.ReadString() == "1") configurationInformation.MinimizeToTray = true;
                                else configurationInformation.MinimizeToTray = false;
                            } else if (string.Compare(reader.Name, "DemoSchoolText") == 0) {
                                try {
                                    configurationInformation.DemoSchoolText = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.DemoSchoolText = "";
                                }
                            } else if (string.Compare(reader.Name, "DemoSchoolName") == 0) {
                                try {
                                    configurationInformation.DemoSchoolName = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.DemoSchoolName = "";
                                }
                            } else if (string.Compare(reader.Name, "DemoSchoolLogo") == 0) {
                                try {
                                    configurationInformation.DemoSchoolLogo = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.DemoSchoolLogo = "";
                                }
                            } else if (string.Compare(reader.Name, "DemoSchoolLogoHeight") == 0) {
                                try {
                                    // Text that is not a number falls back to 100 for the demo
                                    // logo height, and likewise for its width below.
                                    configurationInformation.DemoLogoHeight = int.Parse(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.DemoLogoHeight = 100;
                                }
                            } else if (string.Compare(reader.Name, "DemoSchoolLogoWidth") == 0) {
                                try {
                                    configurationInformation.DemoLogoWidth = int.Parse(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                    configurationInformation.DemoLogoWidth = 100;
                                }
                            } else if (string.Compare(reader.Name, "StandardDocument") == 0) {
                                try {
                                    // Unlike the demo logo sizes, a bad StandardDocument or
                                    // InformationType keeps whatever value was there before.
                                    configurationInformation.StandardDocument = int.Parse(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "InformationType") == 0) {
                                try {
                                    configurationInformation.InformationType = int.Parse(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "StdDocText") == 0) {
                                try {
                                    configurationInformation.StandardDocumentText = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "InformationText") == 0) {
                                try {
                                    configurationInformation.InformationTypeText = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "DealerEmail") == 0) {
                                try {
                                    configurationInformation.DealerEmail = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "DealerLogo") == 0) {
                                try {
                                    configurationInformation.DealerLogo = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "DealerLogoHeight") == 0) {
                                try {
                                    configurationInformation.DealerLogoHeight = Convert.ToInt32(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "DealerLogoWidth") == 0) {
                                try {
                                    configurationInformation.DealerLogoWidth = Convert.ToInt32(reader.ReadString());
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "DealerName") == 0) {
                                try {
                                    configurationInformation.DealerName = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "DealerPhone") == 0) {
                                try {
                                    configurationInformation.DealerPhone = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            } else if (string.Compare(reader.Name, "DealerWebsite") == 0) {
                                try {
                                    configurationInformation.DealerWebsite = reader.ReadString();
                                } catch (Exception ex) {
                                    Extensions.LogToFile("Exception caught:" + ex.Message);
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // A missing element, or a file that fails partway, keeps the values read so far.
                // Then demo mode, a default program path and the LocalHost server are forced. A
                // missing config.xml skips the reader without reaching this catch.
                Extensions.LogToFile("Exception caught:" + ex.Message);
                configurationInformation.DemoData = true;
                configurationInformation.SimsPath = @"C:\Program Files\SIMS\Sims .net";
                configurationInformation.InvuServer = "LocalHost";
            } finally {
                if (reader != null) reader.Close();
            }

            // Reloads the file as a document only to look for a FirstRun element under
            // configuration. writeConfig does not write one, so once settings are saved it does
            // not recur. A missing or malformed file makes Load throw, and the empty catch ignores
            // it.
            try {
                XmlDocument configDocument = new XmlDocument();
                configDocument.XmlResolver = null;
                configDocument.Load(appDataFolder + "config.xml");
                XmlNode firstRunNode = configDocument.SelectSingleNode("configuration//FirstRun");
                if (firstRunNode != null) {
                    frmSettings settingsFrm = new frmSettings(scanner, true, configurationInformation);
                    settingsFrm.ShowDialog();
                    configurationInformation = settingsFrm.configurationInformation;
                    writeConfig();
                    MessageBox.Show("Callisto Managed Scan Desktop will now restart for your changes to take effect.", "Settings Saved.", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // Under Mono, Restart in this constructor leaves this process running with a dead window, and the
                    // new start would hand over to it: the single-instance port is freed first, and this process ends.
                    SingletonController.Cleanup();
                    Application.Restart();
                    Environment.Exit(0);
                }
            } catch (Exception) {
            }

            try {
                // Replaces the app-data copy of connect.ini with the one from SimsPath. If the
                // copy fails after the delete, no copy is left, and the failure is only logged.
                if (!File.Exists(appDataFolder + @"\connect.ini")) {
                    File.Copy(configurationInformation.SimsPath + @"\connect.ini", appDataFolder + "connect.ini");
                } else {
                    File.Delete(appDataFolder + @"\connect.ini");
                    File.Copy(configurationInformation.SimsPath + @"\connect.ini", appDataFolder + "connect.ini");
                }
            } catch (Exception ex) {
                Extensions.LogToFile(@"Exception caught (trying to copy connect.ini to ProgramData\...):" + ex.Message);
            }

            // Rebuilt on every read, so the next person setup or licence dialog gets the current
            // connection string.
            conn = new SqlConnection(configurationInformation.SqlConnectionString);
            // A missing or empty service URL falls back to the built-in default; writeConfig then
            // saves that default, because it is no longer empty.
            if (string.IsNullOrEmpty(configurationInformation.AuthenticationServiceUrl)) {
                configurationInformation.AuthenticationServiceUrl = "http://203.0.113.10/AuthenticationWebService/service.asmx";
            }
        }

        /// <summary>
        /// Rewrites config.xml from configurationInformation, using the element names readConfig
        /// looks for. Booleans are mostly "1"/"0", while InvuBool and ButtonIcons are True/False.
        /// SQL settings, the hot-folder path and the service URL are written only when non-empty,
        /// and readConfig then leaves a missing setting unchanged.
        /// </summary>
        private void writeConfig() {
            XmlTextWriter writer = null;
            try {
                string configPath = Extensions.GetAppDataFolder() + "config.xml";
                // A null encoding makes XmlTextWriter write UTF-8. The file is overwritten from
                // the start, so a failure partway leaves it truncated.
                writer = new XmlTextWriter(configPath, null);
                writer.WriteStartDocument();
                writer.WriteStartElement("configuration");
                writer.WriteComment("Add <FirstRun> element in order to trigger the first run procedure");

                writer.WriteStartElement("invuDomain");
                // A null InvuDomain makes ToString throw. The catch logs it, and the file keeps
                // only what was written before that point.
                writer.WriteString(configurationInformation.InvuDomain.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("simsPath");
                writer.WriteString(configurationInformation.SimsPath);
                writer.WriteEndElement();

                writer.WriteStartElement("InvuServer");
                writer.WriteString(configurationInformation.InvuServer);
                writer.WriteEndElement();

                writer.WriteStartElement("InvuUsername");
                writer.WriteString(configurationInformation.InvuUsername);
                writer.WriteEndElement();

                // Written as held in memory, which is the encrypted form that invuLogin decrypts.
                writer.WriteStartElement("InvuPassword");
                writer.WriteString(configurationInformation.InvuPassword);
                writer.WriteEndElement();

                writer.WriteStartElement("InvuRootFolder");
                writer.WriteString(configurationInformation.InvuRootFolder);
                writer.WriteEndElement();

                writer.WriteStartElement("InvuBool");
                writer.WriteString(configurationInformation.InvuBool.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("DealerName");
                writer.WriteString(configurationInformation.DealerName);
                writer.WriteEndElement();

                writer.WriteStartElement("DealerPhone");
                writer.WriteString(configurationInformation.DealerPhone);
                writer.WriteEndElement();

                writer.WriteStartElement("DealerWebsite");
                writer.WriteString(configurationInformation.DealerWebsite);
                writer.WriteEndElement();

                writer.WriteStartElement("DealerLogo");
                writer.WriteString(configurationInformation.DealerLogo);
                writer.WriteEndElement();

                writer.WriteStartElement("DealerEmail");
                writer.WriteString(configurationInformation.DealerEmail);
                writer.WriteEndElement();

                writer.WriteStartElement("DealerLogoHeight");
                writer.WriteString(configurationInformation.DealerLogoHeight.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("DealerLogoWidth");
                writer.WriteString(configurationInformation.DealerLogoWidth.ToString());
                writer.WriteEndElement();

                if (!string.IsNullOrEmpty(configurationInformation.SqlConnectionString)) {
                    writer.WriteStartElement("SqlConnectionString");
                    writer.WriteString(configurationInformation.SqlConnectionString.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.SqlServer)) {
                    writer.WriteStartElement("sqlServer");
                    writer.WriteString(configurationInformation.SqlServer.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.SqlDatabase)) {
                    writer.WriteStartElement("Sqldb");
                    writer.WriteString(configurationInformation.SqlDatabase.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.SqlAuthenticationType)) {
                    writer.WriteStartElement("SqlType");
                    writer.WriteString(configurationInformation.SqlAuthenticationType.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.SqlUsername)) {
                    writer.WriteStartElement("Sqlusername");
                    writer.WriteString(configurationInformation.SqlUsername.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.SqlPassword)) {
                    writer.WriteStartElement("Sqlpassword");
                    writer.WriteString(configurationInformation.SqlPassword.ToString());
                    writer.WriteEndElement();
                }

                // Theme and ButtonIcons always produce non-empty text, so these two elements are
                // always written.
                if (!string.IsNullOrEmpty(configurationInformation.Theme.ToString())) {
                    writer.WriteStartElement("theme");
                    writer.WriteString(configurationInformation.Theme.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.HotFolderPath)) {
                    writer.WriteStartElement("hotFolderPath");
                    writer.WriteString(configurationInformation.HotFolderPath.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.AuthenticationServiceUrl)) {
                    writer.WriteStartElement("AuthenticationServiceUrl");
                    writer.WriteString(configurationInformation.AuthenticationServiceUrl.ToString());
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(configurationInformation.ButtonIcons.ToString())) {
                    writer.WriteStartElement("buttonIcons");
                    writer.WriteString(configurationInformation.ButtonIcons.ToString());
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("DemoSchoolLogo");
                writer.WriteString(configurationInformation.DemoSchoolLogo);
                writer.WriteEndElement();

                writer.WriteStartElement("DemoSchoolLogoHeight");
                writer.WriteString(configurationInformation.DemoLogoHeight.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("DemoSchoolLogoWidth");
                writer.WriteString(configurationInformation.DemoLogoWidth.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("DemoSchoolName");
                writer.WriteString(configurationInformation.DemoSchoolName);
                writer.WriteEndElement();

                writer.WriteStartElement("DemoSchoolText");
                writer.WriteString(configurationInformation.DemoSchoolText);
                writer.WriteEndElement();

                writer.WriteStartElement("demoData");
                if (configurationInformation.DemoData) writer.WriteString("1");
                else writer.WriteString("0");
                writer.WriteEndElement();

                // Any output type other than pdf is saved as tif.
                writer.WriteStartElement("destinationType");
                if (configurationInformation.FileOutputType == Extensions.DestinationType.pdf) writer.WriteString("pdf");
                else writer.WriteString("tif");
                writer.WriteEndElement();

                writer.WriteStartElement("MinimizeToTray");
                if (configurationInformation.MinimizeToTray) writer.WriteString("1");
                else writer.WriteString("0");
                writer.WriteEndElement();

                // Codes match readConfig: Yes→0, No→1, UserSelect→2.
                writer.WriteStartElement("DeleteFile");
                switch (configurationInformation.DeleteFile) {
                    case Extensions.DeleteFile.Yes:
                        writer.WriteString("0");
                        break;
                    case Extensions.DeleteFile.No:
                        writer.WriteString("1");
                        break;
                    case Extensions.DeleteFile.UserSelect:
                        writer.WriteString("2");
                        break;
                }
                writer.WriteEndElement();

                writer.WriteStartElement("allowScans");
                if (configurationInformation.AllowScanning) writer.WriteString("1");
                else writer.WriteString("0");
                writer.WriteEndElement();

                writer.WriteStartElement("ReturnToMenu");
                if (configurationInformation.ReturnToMenu) writer.WriteString("1");
                else writer.WriteString("0");
                writer.WriteEndElement();

                writer.WriteStartElement("StandardDocument");
                writer.WriteString(configurationInformation.StandardDocument.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("StdDocText");
                writer.WriteString(configurationInformation.StandardDocumentText);
                writer.WriteEndElement();

                writer.WriteStartElement("InformationType");
                writer.WriteString(configurationInformation.InformationType.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("InformationText");
                writer.WriteString(configurationInformation.InformationTypeText);
                writer.WriteEndElement();

                writer.WriteStartElement("HotFolderStart");
                if (configurationInformation.HotFolderStart) writer.WriteString("1");
                else writer.WriteString("0");
                writer.WriteEndElement();

                writer.WriteStartElement("DealerPageBool");
                if (configurationInformation.DealerPageBool) writer.WriteString("1");
                else writer.WriteString("0");
                writer.WriteEndElement();

                // Folder names are nested in wrapper elements. readConfig finds the inner elements
                // at any depth and keeps their order.
                writer.WriteStartElement("studentStructure");
                foreach (string folder in configurationInformation.StudentStructure) {
                    writer.WriteStartElement("studentStructureFolder");
                    writer.WriteString(folder.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("staffStructure");
                foreach (string folder in configurationInformation.StaffStructure) {
                    writer.WriteStartElement("staffStructureFolder");
                    writer.WriteString(folder.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("contactStructure");
                foreach (string folder in configurationInformation.ContactStructure) {
                    writer.WriteStartElement("contactStructureFolder");
                    writer.WriteString(folder.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("agentStructure");
                foreach (string folder in configurationInformation.AgentStructure) {
                    writer.WriteStartElement("agentStructureFolder");
                    writer.WriteString(folder.ToString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("runtime");
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            } catch (Exception ex) {
                Extensions.LogToFile("Exception caught:" + ex.Message);
            } finally {
                if (writer != null) writer.Close();
            }
        }

        /// <summary>
        /// Runs when a category is picked, or when Next is pressed on that step. The four listed
        /// category codes, and any supplier, go straight to Details. Other categories first load
        /// their subcategories in place, and a second call, with DisplayingSubCatagories set, moves
        /// to Details.
        /// </summary>
        private void DisplayEventPage() {
            DisableBtnNext();
            string docType = selectDocumentCatagory.DocType;
            if (docType.Equals("PERSON") || docType.Equals("STUDMED") || docType.Equals("SENFDESC") || docType.Equals("SENDOC") || selectdestination.PersonType == 5) {
                selectDocumentCatagory.DisplayingSubCatagories = false;
                UpdatePanel(Direction.Next);
            } else {
                if (selectDocumentCatagory.DisplayingSubCatagories) {
                    UpdatePanel(Direction.Next);
                } else {
                    selectDocumentCatagory.GetDocumentSubCatagories(docType);
                    DisableBtnNext();
                    selectDocumentCatagory.DisplayingSubCatagories = true;
                }
            }
        }

        /// <summary>
        /// Collects the keys first and removes them afterwards, because removing from a Dictionary
        /// while enumerating its keys throws.
        /// </summary>
        private void DragDropFilesClean() {
            List<string> missingFiles = new List<string>();
            foreach (string key in dragDropFiles.Keys) {
                if (!File.Exists(key)) {
                    missingFiles.Add(key);
                }
            }
            foreach (string key in missingFiles) {
                dragDropFiles.Remove(key);
            }
        }

        /// <summary>
        /// Returns the standard document template's attributes, id to name; SimsScanComplete gives
        /// each one index text.
        /// </summary>
        private Dictionary<int, string> ListDocumentReferencesForStandardDocument(int stdDocID) {
            return api.ListAttributesForTemplate(stdDocID);
        }

        /// <summary>
        /// Doubles single quotes, so a name like O'Neil stays one literal in a DataTable.Select
        /// filter: Name = 'O''Neil'. Null returns null, which concatenates as an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value) {
            if (value == null) return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Stores each file against every selected person through plug.Instance.AddDocuments. With
        /// the integration on, it also finds or creates a group path from the configured structure
        /// and indexes the file there. Suppliers instead get a copy in the supplier folder. A
        /// per-file error flag decides whether the file may be deleted, and the final success
        /// message appears only if no file failed.
        /// </summary>
        private void SimsScanComplete(string[] files) {
            Cursor = Cursors.WaitCursor;
            bool errorsOccurred = false;
            bool anyErrorsOccurred = false;
            int personID;
            Dictionary<string, WebClasses.StoredDataElement> standardDataStoredForFile = new Dictionary<string, WebClasses.StoredDataElement>();

            foreach (string file in files) {
                errorsOccurred = false;
                // Both the error flag and the stored-data map are reset for each file, so one
                // file's failure does not block deleting the next.
                standardDataStoredForFile = new Dictionary<string, WebClasses.StoredDataElement>();

                var packageRef = "";
                if (File.Exists(file)) {
                    try {
                        Refresh();

                        // Every non-supplier destination loops over the selected people, uploading
                        // the same file once for each.
                        if (selectdestination.PersonType != 5) {
                            foreach (int id in selectPerson.PersonIDs) {
                                standardDataStoredForFile.Clear();
                                // With several people the person id becomes the package reference,
                                // and the shared category is forced to PERSON. For example,
                                // students 101 and 102 give docSubCat 101, then 102. With one
                                // person an empty DocSubType gives -1.
                                if (selectPerson.PersonIDs.Count > 1) {
                                    packageRef = id.ToString();
                                    selectDocumentCatagory.DocType = "PERSON";
                                } else {
                                    if (selectDocumentCatagory.DocSubType.Length > 0)
                                        packageRef = selectDocumentCatagory.DocSubType;
                                    else
                                        packageRef = "-1";
                                }

                                int personType = 0;

                                // 0 = Agent
                                // 1 = Contact
                                // 2 = Staff
                                // 3 = Pupil/Student
                                string docCategory = null;
                                int docSubCat = 0;
                                string docType = null;

                                string docSummary = null;
                                string docNotes = null;
                                string docStatus = null;

                                // Types 3 and 4 both store as 3. Only students get a category and
                                // subcategory; staff, contacts and agents get an empty category
                                // and -1.
                                switch (selectdestination.PersonType) {
                                    case 0:
                                        personType = 0;
                                        docSubCat = -1;
                                        docCategory = "";
                                        break;
                                    case 1:
                                        personType = 1;
                                        docSubCat = -1;
                                        docCategory = "";
                                        break;
                                    case 2:
                                        personType = 2;
                                        docSubCat = -1;
                                        docCategory = "";
                                        break;
                                    case 3:
                                    case 4:
                                        personType = 3;
                                        // Convert.ToInt32 throws on non-numeric text. The outer
                                        // catch then stops this file and offers Retry.
                                        docSubCat = Convert.ToInt32(packageRef);
                                        docCategory = selectDocumentCatagory.DocType;
                                        break;
                                }
                                personID = id;
                                docStatus = documentDetails.docStatus;
                                docType = documentDetails.DocType.ToString();
                                docSummary = documentDetails.Summary.ToString();
                                docNotes = documentDetails.Notes.ToString();
                                try {
                                    // AddDocuments runs inside a CallContextStore scope, which
                                    // ends when the call returns or throws.
                                    using(new INVU.API.CallContextStore()){
                                        plug.Instance.AddDocuments(new int[] {personID}, personType, docCategory, docSubCat, docType, docNotes, docSummary, SimsBridgeInterface.SummaryAppendOptions.None, docStatus, (new string[] {file}));
                                    }

                                    // The first successful upload removes the file from both
                                    // lists. Later people in the same loop still receive it,
                                    // because the path is taken from files.
                                    if (dragDropFiles.ContainsKey(file)) dragDropFiles.Remove(file);
                                    if (hotFolderFiles.ContainsKey(file)) hotFolderFiles.Remove(file);
                                    if (!IsfileAttached()) {
                                        pbHeaderImage.Hide();
                                    }

                                } catch (Exception innerEx) {
                                    // A failed upload for one person sets the flag and shows the
                                    // message, but indexing and the remaining people still run.
                                    errorsOccurred = true;
                                    MessageBox.Show("Error: " + innerEx.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }


                                // The integration step runs for each person even when AddDocuments
                                // failed for that person.
                                if (configurationInformation.InvuBool) {
                                    // figure out what the invu root folder is.
                                    int folderParentID = Convert.ToInt32(configurationInformation.InvuRootFolder);
                                    int folderID = folderParentID;
                                    string name = null;
                                    string forename = "";
                                    string surname = "";

                                    switch (selectdestination.PersonType) {
                                        case 3:
                                        case 4: {
                                                SimsBridgeInterface.PupilInformation pupilInformation = plug.Instance.GetPupilInformation(id);

                                                // Each structure entry descends one level. It
                                                // produces a group name, looks for it among the
                                                // current folder's children via ListFolders, creates
                                                // it if missing, and moves into it. For example,
                                                // [Year Group, Surname] files a pupil under root →
                                                // year-group name → surname.
                                                foreach (String option in configurationInformation.StudentStructure) {
                                                    switch (option) {
                                                        // An option that matches no case keeps the previous
                                                        // level's name, so that name is looked up or created
                                                        // again one level deeper.
                                                        case "Forename":
                                                            if (!string.IsNullOrEmpty(pupilInformation.Forename))
                                                                name = pupilInformation.Forename.ToString();
                                                            else
                                                                name = "No Forename";
                                                            break;
                                                        case "Surname":
                                                            if (!string.IsNullOrEmpty(pupilInformation.Surname))
                                                                name = pupilInformation.Surname.ToString();
                                                            else
                                                                name = "No Surname";
                                                            break;
                                                        case "Forename Surname":
                                                            forename = pupilInformation.Forename;
                                                            surname = pupilInformation.Surname;
                                                            if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                name = forename + " " + surname;
                                                            else {
                                                                // When one of forename and surname is empty, the
                                                                // other is used on its own.
                                                                if (string.IsNullOrEmpty(forename))
                                                                    name = pupilInformation.Surname;
                                                                else if (string.IsNullOrEmpty(surname))
                                                                    name = pupilInformation.Forename;
                                                                else
                                                                    name = "No Forename or Surname";
                                                            }
                                                            break;
                                                        case "Surname Forename":
                                                            forename = pupilInformation.Forename;
                                                            surname = pupilInformation.Surname;
                                                            if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                name = surname + " " + forename;
                                                            else {
                                                                if (string.IsNullOrEmpty(forename))
                                                                    name = pupilInformation.Surname;
                                                                else if (string.IsNullOrEmpty(surname))
                                                                    name = pupilInformation.Forename;
                                                                else
                                                                    name = "No Surname or Forename";
                                                            }
                                                            break;
                                                        case "House":
                                                            if (!string.IsNullOrEmpty(pupilInformation.HouseGroup))
                                                                name = pupilInformation.HouseGroup.ToString();
                                                            else
                                                                name = "No House";
                                                            break;
                                                        case "Year Group":
                                                            if (!string.IsNullOrEmpty(pupilInformation.YearGroup))
                                                                name = pupilInformation.YearGroup.ToString();
                                                            else
                                                                name = "No YearGroup";
                                                            break;
                                                        case "Registration Group":
                                                            if (!string.IsNullOrEmpty(pupilInformation.RegGroup))
                                                                name = pupilInformation.RegGroup.ToString();
                                                            else
                                                                name = "No Registration Group";
                                                            break;
                                                        case "UPN":
                                                            if (!string.IsNullOrEmpty(pupilInformation.UPN))
                                                                name = pupilInformation.UPN.ToString();
                                                            else
                                                                name = "No UPN";
                                                            break;
                                                        case "Admission Number":
                                                            if (!string.IsNullOrEmpty(pupilInformation.AdmissionNumber))
                                                                name = pupilInformation.AdmissionNumber.ToString();
                                                            else
                                                                name = "No Admission Number";
                                                            break;
                                                        case "Destination":
                                                            name = "Student";
                                                            break;
                                                        case "Event Type":
                                                            if (!string.IsNullOrEmpty(selectDocumentCatagory.DocTypeString))
                                                                name = selectDocumentCatagory.DocTypeString.ToString();
                                                            else
                                                                name = "General Document";
                                                            break;
                                                        case "Year Of Entry":
                                                            name = pupilInformation.YearOfEntry; break;
                                                        case "Document Status":
                                                            name = documentDetails.docStatus;
                                                            break;
                                                    }

                                                    ListFolders(folderID);
                                                    // Name and parent are compared as text.
                                                    // EscapeFilterValue keeps quotes in names from
                                                    // breaking the filter.
                                                    DataRow[] dr = dtFolders.Select("Name = '" + EscapeFilterValue(name) + "' AND `parent`='" + folderID.ToString() + "'");
                                                    int fldr = 0;
                                                    // The first exact title match under this parent is
                                                    // reused; otherwise a new group is created and its
                                                    // id becomes the current folder.
                                                    if (dr.Length == 0) {
                                                        fldr = CreateGroup(name, folderID);
                                                    } else {
                                                        fldr = Convert.ToInt32(dr[0].ItemArray[0]);
                                                    }
                                                    folderID = fldr;
                                                }


                                                // Every template attribute gets index text. An
                                                // attribute named "sims", in any case, gets the
                                                // pupil's non-empty names and groups, category text,
                                                // summary, notes, UPN and date of birth, each
                                                // preceded by a space, so the text starts with a
                                                // space. All other attributes get an empty string.
                                                Dictionary<int, string> apiLabels = ListDocumentReferencesForStandardDocument(configurationInformation.StandardDocument);
                                                foreach (KeyValuePair<int, string> label in apiLabels) {
                                                    name = "";
                                                    switch (label.Value.ToLower()) {
                                                        case "sims":
                                                            if (!string.IsNullOrEmpty(pupilInformation.Forename))
                                                                name = name + " " + pupilInformation.Forename;
                                                            if (!string.IsNullOrEmpty(pupilInformation.Surname))
                                                                name = name + " " + pupilInformation.Surname;
                                                            if (!string.IsNullOrEmpty(pupilInformation.RegGroup))
                                                                name = name + " " + pupilInformation.RegGroup;
                                                            if (!string.IsNullOrEmpty(pupilInformation.YearGroup))
                                                                name = name + " " + pupilInformation.YearGroup;
                                                            if (!string.IsNullOrEmpty(pupilInformation.HouseGroup))
                                                                name = name + " " + pupilInformation.HouseGroup;
                                                            if (!string.IsNullOrEmpty(selectDocumentCatagory.DocTypeString))
                                                                name = name + " " + selectDocumentCatagory.DocTypeString;
                                                            // Summary, notes, UPN and date of birth are appended
                                                            // even when empty, leaving runs of spaces.
                                                            name = name + " " + documentDetails.Summary;
                                                            name = name + " " + documentDetails.Notes;
                                                            name = name + " " + pupilInformation.UPN;
                                                            name = name + " " + pupilInformation.DateOfBirth;
                                                            break;
                                                    }
                                                    api.AddAttributeIndexData(label.Key, name);
                                                }
                                            } break;
                                        case 2: {
                                                // Takes the first staff row with this PersonID. If
                                                // no row matches, indexing [0] throws and the outer
                                                // catch stops this file.
                                                DataRow dr = selectPerson.tblStaff.Select("PersonID = '" + id + "'")[0];
                                                foreach (String option in configurationInformation.StaffStructure) {
                                                    // An error inside one level is logged, and that
                                                    // level proceeds with whatever name was set before.
                                                    try {
                                                        switch (option) {
                                                            case "Forename":
                                                                // DataRow lookup ignores case, so "Forename" and
                                                                // "ForeName" reach the same column. A missing value
                                                                // is DBNull, which is not null, and its ToString is
                                                                // empty, so the empty check catches it.
                                                                if (dr["Forename"] != null && dr["ForeName"].ToString() != "")
                                                                    name = dr["ForeName"].ToString();
                                                                else
                                                                    name = "No Forename";
                                                                break;
                                                            case "Surname":
                                                                if (dr["Surname"] != null && dr["Surname"].ToString() != "")
                                                                    name = dr["Surname"].ToString();
                                                                else
                                                                    name = "No Surname";
                                                                break;
                                                            case "Forename Surname":
                                                                if (dr["Forename"] != null) forename = dr["Forename"].ToString();
                                                                if (dr["Surname"] != null) surname = dr["Surname"].ToString();

                                                                if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                    name = forename + " " + surname;
                                                                else {
                                                                    if (string.IsNullOrEmpty(forename))
                                                                        name = surname;
                                                                    else if (string.IsNullOrEmpty(surname))
                                                                        name = forename;
                                                                    else
                                                                        name = "No Forename or Surname";
                                                                }
                                                                break;
                                                            case "Surname Forename":
                                                                if (dr["Forename"] != null) forename = dr["Forename"].ToString();
                                                                if (dr["Surname"] != null) surname = dr["Surname"].ToString();

                                                                if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                    name = surname + " " + forename;
                                                                else {
                                                                    if (string.IsNullOrEmpty(forename))
                                                                        name = surname;
                                                                    else if (string.IsNullOrEmpty(surname))
                                                                        name = forename;
                                                                    else
                                                                        name = "No Surname or Forename";
                                                                }
                                                                break;
                                                            case "Destination":
                                                                name = "Staff";
                                                                break;
                                                            // Staff, contact and agent structures match
                                                            // "Document/Event Type", whereas the student
                                                            // structure matches "Event Type".
                                                            case "Document/Event Type":
                                                                if (!string.IsNullOrEmpty(selectDocumentCatagory.DocTypeString))
                                                                    name = selectDocumentCatagory.DocTypeString.ToString();
                                                                else
                                                                    name = "General Document";
                                                                break;
                                                            case "Document Status":
                                                                name = documentDetails.docStatus;
                                                                break;
                                                        }
                                                    } catch (Exception ex) {
                                                        Extensions.LogToFile("Exception caught:" + ex.Message);
                                                    }

                                                    ListFolders(folderID);
                                                    DataRow[] dr2 = dtFolders.Select("Name = '" + EscapeFilterValue(name) + "' AND `parent`='" + folderID.ToString() + "'");
                                                    int fldr = 0;
                                                    if (dr2.Length == 0) {
                                                        fldr = CreateGroup(name, folderID);
                                                    } else {
                                                        fldr = Convert.ToInt32(dr2[0].ItemArray[0]);
                                                    }
                                                    folderID = fldr;
                                                }

                                                // For staff, a "sims" attribute gets forename,
                                                // surname, summary and notes; every other attribute
                                                // gets an empty string.
                                                Dictionary<int, string> apiLabels = ListDocumentReferencesForStandardDocument(configurationInformation.StandardDocument);
                                                foreach (KeyValuePair<int, string> label in apiLabels) {
                                                    name = "";
                                                    switch (label.Value.ToLower()) {
                                                        case "sims":
                                                            if (dr["Forename"] != null) name = name + " " + dr["Forename"].ToString();
                                                            if (dr["Surname"] != null) name = name + " " + dr["Surname"].ToString();
                                                            name = name + " " + documentDetails.Summary;
                                                            name = name + " " + documentDetails.Notes;
                                                            break;
                                                    }
                                                    api.AddAttributeIndexData(label.Key, name);
                                                }
                                            } break;
                                        case 1: {
                                                // Contacts follow the same steps as staff, using
                                                // tblContacts and the fixed name "Contact".
                                                DataRow dr = selectPerson.tblContacts.Select("PersonID = '" + id + "'")[0];
                                                foreach (String option in configurationInformation.ContactStructure) {
                                                    try {
                                                        switch (option) {
                                                            case "Forename":
                                                                if (dr["Forename"] != null && dr["ForeName"].ToString() != "")
                                                                    name = dr["ForeName"].ToString();
                                                                else
                                                                    name = "No Forename";
                                                                break;
                                                            case "Surname":
                                                                if (dr["Surname"] != null && dr["Surname"].ToString() != "")
                                                                    name = dr["Surname"].ToString();
                                                                else
                                                                    name = "No Surname";
                                                                break;
                                                            case "Forename Surname":
                                                                if (dr["Forename"] != null) forename = dr["Forename"].ToString();
                                                                if (dr["Surname"] != null) surname = dr["Surname"].ToString();

                                                                if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                    name = forename + " " + surname;
                                                                else {
                                                                    if (string.IsNullOrEmpty(forename))
                                                                        name = surname;
                                                                    else if (string.IsNullOrEmpty(surname))
                                                                        name = forename;
                                                                    else
                                                                        name = "No Forename or Surname";
                                                                }
                                                                break;
                                                            case "Surname Forename":
                                                                if (dr["Forename"] != null) forename = dr["Forename"].ToString();
                                                                if (dr["Surname"] != null) surname = dr["Surname"].ToString();

                                                                if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                    name = surname + " " + forename;
                                                                else {
                                                                    if (string.IsNullOrEmpty(forename))
                                                                        name = surname;
                                                                    else if (string.IsNullOrEmpty(surname))
                                                                        name = forename;
                                                                    else
                                                                        name = "No Surname or Forename";
                                                                }
                                                                break;
                                                            case "Destination":
                                                                name = "Contact";
                                                                break;
                                                            case "Document/Event Type":
                                                                if (!string.IsNullOrEmpty(selectDocumentCatagory.DocTypeString))
                                                                    name = selectDocumentCatagory.DocTypeString.ToString();
                                                                else
                                                                    name = "General Document";
                                                                break;
                                                            case "Document Status":
                                                                name = documentDetails.docStatus;
                                                                break;
                                                        }
                                                    } catch (Exception ex) {
                                                        Extensions.LogToFile("Exception caught:" + ex.Message);
                                                    }
                                                    ListFolders(folderID);
                                                    DataRow[] dr2 = dtFolders.Select("Name = '" + EscapeFilterValue(name) + "' AND `parent`='" + folderID.ToString() + "'");
                                                    int fldr = 0;
                                                    if (dr2.Length == 0) {
                                                        fldr = CreateGroup(name, folderID);
                                                    } else {
                                                        fldr = Convert.ToInt32(dr2[0].ItemArray[0]);
                                                    }
                                                    folderID = fldr;
                                                }

                                                Dictionary<int, string> apiLabels = ListDocumentReferencesForStandardDocument(configurationInformation.StandardDocument);
                                                foreach (KeyValuePair<int, string> label in apiLabels) {
                                                    name = "";
                                                    switch (label.Value.ToLower()) {
                                                        case "sims":
                                                            if (dr["Forename"] != null) name = name + " " + dr["Forename"].ToString();
                                                            if (dr["Surname"] != null) name = name + " " + dr["Surname"].ToString();
                                                            name = name + " " + documentDetails.Summary;
                                                            name = name + " " + documentDetails.Notes;
                                                            break;
                                                    }
                                                    api.AddAttributeIndexData(label.Key, name);
                                                }
                                            } break;
                                        case 0: {
                                                // Agents follow the same steps as staff, using
                                                // tblAgents and the fixed name "Agent".
                                                DataRow dr = selectPerson.tblAgents.Select("PersonID = '" + id + "'")[0];
                                                foreach (String option in configurationInformation.AgentStructure) {
                                                    try {
                                                        switch (option) {
                                                            case "Forename":
                                                                if (dr["Forename"] != null && dr["ForeName"].ToString() != "")
                                                                    name = dr["ForeName"].ToString();
                                                                else
                                                                    name = "No Forename";
                                                                break;
                                                            case "Surname":
                                                                if (dr["Surname"] != null && dr["Surname"].ToString() != "")
                                                                    name = dr["Surname"].ToString();
                                                                else
                                                                    name = "No Surname";
                                                                break;
                                                            case "Forename Surname":
                                                                if (dr["Forename"] != null) forename = dr["Forename"].ToString();
                                                                if (dr["Surname"] != null) surname = dr["Surname"].ToString();

                                                                if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                    name = forename + " " + surname;
                                                                else {
                                                                    if (string.IsNullOrEmpty(forename))
                                                                        name = surname;
                                                                    else if (string.IsNullOrEmpty(surname))
                                                                        name = forename;
                                                                    else
                                                                        name = "No Forename or Surname";
                                                                }
                                                                break;
                                                            case "Surname Forename":
                                                                if (dr["Forename"] != null) forename = dr["Forename"].ToString();
                                                                if (dr["Surname"] != null) surname = dr["Surname"].ToString();

                                                                if (!string.IsNullOrEmpty(forename) && !string.IsNullOrEmpty(surname))
                                                                    name = surname + " " + forename;
                                                                else {
                                                                    if (string.IsNullOrEmpty(forename))
                                                                        name = surname;
                                                                    else if (string.IsNullOrEmpty(surname))
                                                                        name = forename;
                                                                    else
                                                                        name = "No Surname or Forename";
                                                                }
                                                                break;
                                                            case "Destination":
                                                                name = "Agent";
                                                                break;
                                                            case "Document/Event Type":
                                                                if (!string.IsNullOrEmpty(selectDocumentCatagory.DocTypeString))
                                                                    name = selectDocumentCatagory.DocTypeString.ToString();
                                                                else
                                                                    name = "General Document";
                                                                break;
                                                            case "Document Status":
                                                                name = documentDetails.docStatus;
                                                                break;
                                                        }
                                                    } catch (Exception ex) {
                                                        Extensions.LogToFile("Exception caught:" + ex.Message);
                                                    }
                                                    ListFolders(folderID);
                                                    DataRow[] dr2 = dtFolders.Select("Name = '" + EscapeFilterValue(name) + "' AND `parent`='" + folderID.ToString() + "'");
                                                    int fldr = 0;
                                                    if (dr2.Length == 0) {
                                                        fldr = CreateGroup(name, folderID);
                                                    } else {
                                                        fldr = Convert.ToInt32(dr2[0].ItemArray[0]);
                                                    }
                                                    folderID = fldr;
                                                }

                                                Dictionary<int, string> apiLabels = ListDocumentReferencesForStandardDocument(configurationInformation.StandardDocument);
                                                foreach (KeyValuePair<int, string> label in apiLabels) {
                                                    name = "";
                                                    switch (label.Value.ToLower()) {
                                                        case "sims":
                                                            if (dr["Forename"] != null) name = name + " " + dr["Forename"].ToString();
                                                            if (dr["Surname"] != null) name = name + " " + dr["Surname"].ToString();
                                                            name = name + " " + documentDetails.Summary;
                                                            name = name + " " + documentDetails.Notes;
                                                            break;
                                                    }
                                                    api.AddAttributeIndexData(label.Key, name);
                                                }
                                            } break;
                                    }
                                    // The index data gathered above goes with this document.
                                    // Clearing it afterwards keeps it from reaching the next
                                    // person's or file's document.
                                    SendFileToGroup(file, folderID);
                                    api.ClearAttributeIndexData();
                                }
                            }
                        } else {
                            //Stored for processind FMS
                            bool outputFileFound = true;
                            // Finds the first free number from 1. For example, with inv_1.pdf and
                            // inv_2.pdf already present, j becomes 3 and documentName is
                            // inv_3.pdf.
                            int j = 1;
                            while (outputFileFound) {
                                if (!File.Exists(rootFolderPath + supplierName + "\\" + documentType + "\\" + invoiceNumber + "_" + j + Path.GetExtension(file))) {
                                    string[] fileExtension = file.Split(new char[] { '.' });
                                    string extensionType = fileExtension[fileExtension.Length - 1];

                                    outputFileFound = false;
                                    documentName = invoiceNumber + "_" + j + "." + extensionType;
                                } else {
                                    j++;
                                }
                            }
                            // File.Copy throws if the target exists or the folder is missing; the
                            // outer catch then offers Retry.
                            File.Copy(file, rootFolderPath + supplierName + "\\" + documentType + "\\" + documentName);

                            // Keywords go to the path built with supplierNameOrig. When
                            // FMSKeywords is null or empty, SetFileKeyword returns at once.
                            SetFileKeyword(rootFolderPath + supplierNameOrig + "\\" + documentType + "\\" + documentName, FMSKeywords);
                            
                        }
                    } catch (Exception ex) {
                        errorsOccurred = true;
                        string innerMessage = "";
                        if (ex.InnerException != null)
                            innerMessage = ex.InnerException.Message;
                        // Retry reruns btnNext_Click, which collects files again and calls this
                        // method again before this loop moves on to the remaining files.
                        if (MessageBox.Show("Error - " + ex.Message + "; " + innerMessage + " whilst uploading document.", "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry) {
                            btnNext_Click(btnNext, new EventArgs());
                        }
                    }

                    // The else-if belongs to the Yes test, so deletion happens only when this file
                    // had no error. Yes deletes; UserSelect deletes scanned files silently and
                    // asks for others; No keeps the file.
                    if (!errorsOccurred) if (configurationInformation.DeleteFile == Extensions.DeleteFile.Yes) File.Delete(file);
                        else if (configurationInformation.DeleteFile == Extensions.DeleteFile.UserSelect) {
                            if (scannerFile)
                                File.Delete(file);
                            else {
                                if (MessageBox.Show("Would you like to delete the document \"" + new FileInfo(file).Name + "\"?", "Please Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    File.Delete(file);
                            }
                        }
                    if (errorsOccurred) anyErrorsOccurred = true;
                } else {
                    MessageBox.Show("No document to upload", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            Cursor = Cursors.Default;

            // A missing file shows its own warning but does not set the error flag, so the success
            // message still follows it.
            if (!anyErrorsOccurred) {
                MessageBox.Show("Document(s) uploaded sucessfully", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // ReturnToMenu behaves like pressing Cancel. Otherwise " Again" is appended once, so
            // "Upload" becomes "Upload Again" and a repeat upload does not add it twice.
            if (configurationInformation.ReturnToMenu) btnMainMenuCancel_Click(btnMainMenuCancel, new EventArgs());
            else {
                if (!btnNext.Text.EndsWith("Again")) btnNext.Text += " Again";
                btnMainMenuCancel.Text = "Main Menu";
            }
            // Cleared here, so the next upload of dropped or hot-folder files asks before deleting
            // under UserSelect.
            scannerFile = false;
        }

        /// <summary>
        /// Copies the security profiles, members, email and information types of the configured
        /// root group onto the new group, so every created group carries the root's settings. The
        /// root id must be in the group list, or rootGroup[0] throws. The full group list is
        /// fetched on each call.
        /// </summary>
        private int CreateGroup(string title, int parentid) {
            DataTable dt = api.ListAllEntities(InvuInterface.EntityRoot.Groups);
            DataRow[] rootGroup = dt.Select("ID = '" + configurationInformation.InvuRootFolder + "'");
            DataRow r = rootGroup[0];
            return api.CreateGroupEntity(title, configurationInformation.InvuRootFolder, parentid.ToString(), (int[]) r["SecurityProfileIDs"], (int[]) r["MemberIDs"], r["Email"].ToString(), (int[]) r["InfoTypeIDs"]);
        }

        /// <summary>
        /// Uses the configured information type and standard document, together with any index data
        /// added since the last clear.
        /// </summary>
        private void SendFileToGroup(string file, int folderID) {
            api.IndexDocument(file, folderID, configurationInformation.InformationType, configurationInformation.StandardDocument);
        }

        /// <summary>
        /// Refills dtFolders with the direct children of parentID whose Type is a group definition
        /// or whose EntityType is a group instance. The whole group tree is fetched on each call,
        /// so a structure of n levels costs n full listings for every person.
        /// </summary>
        private void ListFolders(int parentID) {
            dtFolders.Rows.Clear();
            DataTable dt = api.ListAllEntities(InvuInterface.EntityRoot.Groups);
            foreach (DataRow row in dt.Rows) {
                if (row["ParentID"].ToString() == parentID.ToString()) {
                    if (row["Type"].ToString() == InvuInterface.EntityType.GroupDefinition.ToString() || row["EntityType"].ToString() == InvuInterface.EntityType.GroupInstance.ToString()) {
                        dtFolders.Rows.Add(row["ID"].ToString(), row["Title"].ToString(), row["ParentID"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Joins the keywords that are non-empty and not "null" (in any case) with semicolons:
        /// {"A", null, "NULL", "B"} gives "A;B". It then opens the file's document properties, sets
        /// Keywords and saves. On failure it logs and closes without saving. A null or empty array
        /// returns before any file access.
        /// </summary>
        public void SetFileKeyword(string filePath, string[] keywords) {
            if (keywords == null || keywords.Length == 0) return;

            String keywordString = "";

            bool first = false;
            for (int i = 0; i < keywords.Length; i++) {
                if (!string.IsNullOrEmpty(keywords[i]) && String.Compare(keywords[i], "null", true) != 0) {
                    if (first)
                        keywordString += ";";
                    keywordString += keywords[i];
                    first = true;
                }
            }

            DSOFile.OleDocumentProperties docProp = null;

            try {
                docProp = new DSOFile.OleDocumentProperties();
                docProp.Open(filePath, false, DSOFile.dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess);
                docProp.SummaryProperties.Keywords = keywordString;
                docProp.Close(true);
                docProp = null;
            } catch (Exception ex) {
                Extensions.LogToFile("Exception caught:" + ex.Message);
                if (docProp != null) {
                    try {
                        docProp.Close(false);
                        docProp = null;
                    } catch (Exception exceptiontoo) {
                        Extensions.LogToFile("Exception caught:" + exceptiontoo.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the live or demo plug-in by DemoData and gives it to every child control. The demo
        /// plug-in is initialised at once; the live one gets its session at login. It then loads
        /// the document-management plug-in into api. A failure there is only logged, and api keeps
        /// its previous value.
        /// </summary>
        private void SetupPlugin() {
            plug = null;
            if (!configurationInformation.DemoData) {
                plug = GenericServicePlugins.AvailablePlugins.Find(Application.StartupPath + @"\Dlls\SimsBridge.dll");
            } else {
                plug = GenericServicePlugins.AvailablePlugins.Find(Application.StartupPath + @"\Dlls\SIMSInterfaceDemo.dll");
                plug.Instance.Initialize(null, null);
            }

            selectdestination.configurationInformation = configurationInformation;
            selectdestination.SetPlugin(plug, configurationInformation.DemoData);
            selectPerson.SetPlugin(plug);
            selectDocumentCatagory.SetPlugin(plug);
            documentDetails.SetPlugin(plug);


            try {
                pluginManagment.FindPlugins(Application.StartupPath + @"\Dlls\");
                Types.AvailablePlugin pInvu = pluginManagment.AvailablePlugins.Find("InvuInterfacePlugin");
                api = pInvu.Instance;
            } catch (Exception ex) {
                Extensions.LogToFile("Exception caught:" + ex.Message);
            }
        }

        /// <summary>
        /// Checks to see if you are authenticated. If you aren't authenticated, it carries out the corresponding actions.
        /// </summary>
        /// <returns></returns>
        private bool AuthenticationCheck() {
            string filePath = "";
            // The licence file name depends on the data mode. Whether the file exists decides
            // between the licence check and the trial check.
            if (configurationInformation.DemoData) filePath = @"\ManagedScanDesktop_demo.msd";
            else filePath = @"\ManagedScanDesktop.msd";

            bool workingSoftwareActivation = true;
            if (File.Exists(Extensions.GetAppDataFolder() + filePath)) {
                Extensions.AuthenticationInfo SIMSAuth = Extensions.GetAuthenticationInformation(configurationInformation.DemoData);
                // The key checked below is SimsAuthenticationKey; the key stored in the
                // AuthenticationKey field is not read here.
                string SIMS32Email = SIMSAuth.SimsAuthenticationKey;

                string leaNumber = null;
                string schoolNumber = null;

                // The numbers come from the plug-in only after a login. Without them the check
                // shows "Could not validate license" and returns false.
                if (loginBool) {
                    try {
                        leaNumber = plug.Instance.ReturnLeaNumber();
                        schoolNumber = plug.Instance.ReturnSchoolNumber();
                    } catch (System.IO.FileNotFoundException ex) {
                        MessageBox.Show("Could not call the specified data. " + ex.Message + ". BITS Managed Scan Desktop will now close.  Please verify your SIMS Installation or use Demo Data.", "Plugin Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                    } catch (Exception ex) {
                        Extensions.LogToFile("Exception caught:" + ex.Message);
                    }
                }

                // authentication check
                try {
                    if (!string.IsNullOrEmpty(leaNumber) && !string.IsNullOrEmpty(schoolNumber)) {
                        // The validated ID is the LEA number followed by the school number, e.g.
                        // "123" + "4567" gives "1234567", the same ID AuthenticationAddKey fills
                        // in.
                        CodeValidator.FullCodeDetails returnedCode = CodeValidator.Validator.ValidateCode(ASCIIEncoding.ASCII.GetBytes(leaNumber + schoolNumber), Encoding.ASCII.GetBytes("MANAGEDSCANDESK"), Encoding.ASCII.GetBytes(SIMS32Email));
                        if (returnedCode.ReturnCode == 0) {
                            // Only product code 21 passes here, although AuthenticationAddKey also
                            // accepts and stores keys with code 28.
                            if (returnedCode.ProductCode != 21) {
                                MessageBox.Show("License is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                toolStripStatusLabel2.Text = "License Invalid.";
                                toolStripStatusLabel2.Visible = true;
                                selectdestination.DisableSIMSButtons();
                                return false;
                            } else {
                                // The expiry date applies only when ExpiryPeriod is positive; a
                                // key with period 0 passes whatever its date.
                                if ((returnedCode.ExpiryDate < DateTime.Now) && returnedCode.ExpiryPeriod > 0) { // has it expired
                                    MessageBox.Show("Your License has expired. Please purchase another one to continue using BITS Managed Scan Desktop.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    toolStripStatusLabel2.Text = "License Expired.";
                                    toolStripStatusLabel2.Visible = true;
                                    selectdestination.DisableSIMSButtons();
                                    return false;
                                } else {
                                    // Days counts whole days, so 27.9 days left gives 27. Below 28
                                    // a notice opens, but only if none has opened yet;
                                    // frmNotificationBool is not reset in this class, so it
                                    // appears once per run.
                                    TimeSpan result = returnedCode.ExpiryDate.Subtract(DateTime.Now);
                                    if (result.Days < 28 && !frmNotificationBool) {
                                        frmNotifications frmNotifications = new frmNotifications(Properties.Resources.key, "Your license will run out in " + result.Days + " Days. Please click here to enter a new Serial Number.", "License Expiration");

                                        /* Subscribe to the notificationClicked event
                                         * This is raised when the user clicked on the form to indicate that
                                         * they are interested in your notification
                                         */
                                        frmNotifications.notificationClicked += new System.EventHandler(showSerialPage);
                                        frmNotifications.TopMost = true;

                                        int x = Location.X + Size.Width - 330;  // 330 is Width of Notification
                                        int y = Location.Y + Size.Height - 120; // 120 is Heigth of Notification
                                        frmNotifications.Show();
                                        frmNotifications.Location = new Point(x, y);

                                        frmNotificationBool = true;
                                    }


                                    if (!loginBool) selectdestination.DisableSIMSButtons();
                                    else selectdestination.EnableSIMSButtons();

                                    toolStripStatusLabel2.Text = "";
                                    toolStripStatusLabel2.Visible = false;

                                    return true;
                                }

                            }

                        } else {
                            MessageBox.Show("License is not valid.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            toolStripStatusLabel2.Text = "License Invalid.";
                            toolStripStatusLabel2.Visible = true;
                            selectdestination.DisableSIMSButtons();
                            return false;
                        }
                    } else {
                        MessageBox.Show("Could not validate license.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        selectdestination.DisableSIMSButtons();
                    }
                } catch (Exception ex) {
                    Extensions.LogToFile("Exception caught:" + ex.Message);
                }
                // Reached after the "Could not validate license" message or a caught exception;
                // both count as not licensed.
                return false;
            } else {
                // Without a licence file the trial is tracked through a registry value. If the
                // value exists, the trial has started, and GetDemoDate, given the value name, key
                // path and 30, returns the date the trial ends.
                RegistryKey key = null;
                object value = null;
                try {
                    key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\BaseValue");
                    value = key.GetValue("CMSDValue28");
                } catch (Exception ex) {
                    Extensions.LogToFile("Exception caught:" + ex.Message);
                }

                if (value != null) {
                    DateTime x = (DateTime)(CodeValidator.Validator.GetDemoDate("CMSDValue28", @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\BaseValue", 30));
                    if (DateTime.Now.CompareTo(x) < 0) {
                        TimeSpan res = x.Subtract(DateTime.Now);
                        // Days left is rounded up by one, so half a day left shows "1 Days left."
                        toolStripStatusLabel2.Text = "Trial Mode: " + (res.Days + 1) + " Days left.";
                        toolStripStatusLabel2.Visible = true;
                        if (!loginBool) selectdestination.DisableSIMSButtons();
                        else selectdestination.EnableSIMSButtons();

                    } else {
                        MessageBox.Show("Your 30 day Trial has expired, please purchase BITS Managed Scan Desktop to continue using it.", "Trial Finished", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        toolStripStatusLabel2.Text = "Trial Expired.";
                        toolStripStatusLabel2.Visible = true;
                        selectdestination.DisableSIMSButtons();
                        workingSoftwareActivation = false;
                    }
                } else {
                    DateTime x = (DateTime)(CodeValidator.Validator.GetDemoDate("CMSDValue28", @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\BaseValue", 30));
                    // When the value does not exist yet, the trial is just starting, and the full
                    // period is shown.
                    toolStripStatusLabel2.Text = "Trial Mode: 30 Days left.";
                    toolStripStatusLabel2.Visible = true;
                    if (!loginBool) selectdestination.DisableSIMSButtons();
                    else selectdestination.EnableSIMSButtons();
                }

                // Demo data enables the plug-in buttons whatever the login and trial state, even
                // after a "Trial Expired" message.
                if (configurationInformation.DemoData) selectdestination.EnableSIMSButtons();

                // On the trial path only an expired trial returns false.
                return workingSoftwareActivation;
            }
        }

        /// <summary>
        /// Clicking an expiry notice opens the activation dialog, and then the licence is
        /// rechecked.
        /// </summary>
        private void showSerialPage(object sender, EventArgs e) {
            mniEnterSerial_Click(sender, e);
        }

        private void EnableNavButtons() {
            btnNext.Visible = true;
            btnBack.Visible = true;
            btnMainMenuCancel.Visible = true;
        }

        /// <summary>
        /// Also hides Select All, which only the person step shows.
        /// </summary>
        private void DisableNavButtons() {
            btnSelectAll.Visible = false;
            btnNext.Visible = false;
            btnBack.Visible = false;
            btnMainMenuCancel.Visible = false;
        }

        #region Drag and Drop
        /// <summary>
        /// Public delegate, set to OutputDragDrop in the constructor. ParameterThreadLoop calls it
        /// through Invoke.
        /// </summary>
        public AttachingFile attachingFile;

        /// <summary>
        /// Only file drops are accepted, as copies. Any other data shows the no-drop cursor, and
        /// DragDrop is not raised for it.
        /// </summary>
        private void Form1_DragEnter(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) e.Effect = DragDropEffects.Copy;
            else e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Attaches one path. It marks a file as waiting, brings the window forward, offers a
        /// return to the main menu when the wizard is under way, and adds the full path to
        /// dragDropFiles once. A path that does not exist is still added; DragDropFilesClean
        /// removes it after the next upload.
        /// </summary>
        private void OutputDragDrop(string files) {
            try {
                pbHeaderImage.Visible = true;
                HaveFile = true;
                DragDropBool = true;
                notifyIcon1.Visible = false;
                Process process = Process.GetCurrentProcess();
                if (visiblepanel == CurrentPanel.Details) {
                    btnNext.Text = "Upload";
                }
                HandleRunningInstance(process);
                // Created is false during the constructor, so files passed at start-up do not
                // change the window's state.
                if (Created) ShowNormal();
                // The prompt appears only after the wizard has left Destination. Choosing No keeps
                // the current step, and the file is still attached.
                if (visiblepanel != CurrentPanel.Destination && visiblepanel != CurrentPanel.Startup) {
                    if (MessageBox.Show("New file(s) received. Would you like to go back to the main menu?", "File Receieved", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes) {
                        UpdatePanel(Direction.Mainmenu);
                    }
                }
                pbHeaderImage.Visible = true;
                FileInfo fi = new FileInfo(files);
                string filefullpath = fi.FullName;
                // The key is the full path, so dropping the same file twice keeps one entry.
                if (!dragDropFiles.ContainsKey(filefullpath)) {
                    dragDropFiles.Add(filefullpath, fi);
                }
                PopulateContextMenu();
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        /// <summary>
        /// The clicked item's owner is the file entry, whose Tag holds the path and FileInfo pair.
        /// Process.Start opens the file with its associated program.
        /// </summary>
        private void view_Click(object sender, EventArgs e) {
            try {
                ToolStripMenuItem viewItem = (ToolStripMenuItem)sender;
                ToolStripItem fileItem = viewItem.OwnerItem;
                KeyValuePair<string, FileInfo> attachedFile = (KeyValuePair<string, FileInfo>)fileItem.Tag;
                string fullName = attachedFile.Value.FullName;
                if (!string.IsNullOrWhiteSpace(fullName)) {
                    Process.Start(fullName);
                }
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        /// <summary>
        /// Offered only for hot-folder entries. After confirmation it deletes the file from disk,
        /// removes its entry and rebuilds the menu, which rereads the folder.
        /// </summary>
        private void delete_Click(object sender, EventArgs e) {
            try {
                ToolStripMenuItem deleteItem = (ToolStripMenuItem)sender;
                ToolStripItem fileItem = deleteItem.OwnerItem;
                KeyValuePair<string, FileInfo> attachedFile = (KeyValuePair<string, FileInfo>)fileItem.Tag;
                string fullName = attachedFile.Value.FullName;
                string fileName = attachedFile.Value.Name;
                string key = attachedFile.Key;
                if (!string.IsNullOrWhiteSpace(fullName)) {
                    if (MessageBox.Show("Are you sure you want to delete " + fileName + "?", "Confirmation Required", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                        File.Delete(fullName);
                        hotFolderFiles.Remove(key);
                        if (!IsfileAttached()) pbHeaderImage.Hide();
                        PopulateContextMenu();
                    }
                }
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        /// <summary>
        /// True when either list has an entry. hotFolderFiles reflects the last PopulateContextMenu
        /// call, so files added to the folder since then are not counted.
        /// </summary>
        public bool IsfileAttached() {
            bool hotFolderAttached = false;
            bool dragDropAttached = false;
            bool attached = false;
            if (hotFolderFiles.Count > 0) hotFolderAttached = true;
            if (dragDropFiles.Count > 0) dragDropAttached = true;
            if (hotFolderAttached || dragDropAttached) attached = true;
            return attached;
        }

        /// <summary>
        /// Offered only for dropped entries. It removes the path from dragDropFiles only; the file
        /// stays on disk.
        /// </summary>
        private void remove_Click(object sender, EventArgs e) {
            try {
                ToolStripMenuItem removeItem = (ToolStripMenuItem)sender;
                ToolStripItem fileItem = removeItem.OwnerItem;
                KeyValuePair<string, FileInfo> attachedFile = (KeyValuePair<string, FileInfo>)fileItem.Tag;
                string fullName = attachedFile.Value.FullName;
                string fileName = attachedFile.Value.Name;
                string key = attachedFile.Key;
                if (!string.IsNullOrWhiteSpace(fullName)) {
                    if (MessageBox.Show("Are you sure you want to remove " + fileName + "?", "Confirmation Required", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
                        dragDropFiles.Remove(key);
                        if (!IsfileAttached()) pbHeaderImage.Hide();
                        PopulateContextMenu();
                    }
                }
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        /// <summary>
        /// Rebuilds the menu. hotFolderFiles is refilled from disk every time, and dropped files
        /// come from dragDropFiles. If the hot folder is unset or missing, the header icon is left
        /// as it is. Any error shows a message box instead of being thrown.
        /// </summary>
        private void PopulateContextMenu() {
            hotFolderFiles.Clear();
            try {
                if (contextMenuBase != null) {
                    foreach (object item in contextMenuBase.Items) {
                        if (item is ToolStripMenuItem) {
                            ((ToolStripMenuItem)item).Click -= new EventHandler(view_Click);
                            ((ToolStripMenuItem)item).Click -= new EventHandler(delete_Click);
                            ((ToolStripMenuItem)item).Click -= new EventHandler(remove_Click);
                        }
                    }
                    contextMenuBase.Items.Clear();
                }
                // Assigning the rebuilt menu as the form's ContextMenuStrip makes a right-click
                // anywhere on the form open it.
                this.ContextMenuStrip = contextMenuBase;
                if (!string.IsNullOrEmpty(configurationInformation.HotFolderPath) && Directory.Exists(Environment.ExpandEnvironmentVariables(configurationInformation.HotFolderPath))) {
                    DirectoryInfo hotDir = new DirectoryInfo(Environment.ExpandEnvironmentVariables(configurationInformation.HotFolderPath));
                    foreach (FileInfo hotFile in hotDir.GetFiles()) {
                        string fullName = hotFile.FullName;
                        if (!hotFolderFiles.ContainsKey(fullName)) {
                            hotFolderFiles.Add(fullName, hotFile);
                        }
                    }
                    if (!IsfileAttached()) pbHeaderImage.Hide();
                    else pbHeaderImage.Show();
                }
                // Hot-folder files are listed first, then dropped files, each section with its own
                // header.
                AddHotfolderSection(hotFolderFiles, contextMenuBase);
                AddDropfolderSection(dragDropFiles, contextMenuBase);
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        /// <summary>
        /// Sets parent.Name to "hotItem" before adding entries, because AddDeleteItem reads that
        /// name to give hot-folder entries a Delete item. The drop section then sets "dropItem" so
        /// its entries get Remove instead. An empty section leaves the name as it was.
        /// </summary>
        private void AddHotfolderSection(Dictionary<string, FileInfo> attachedFiles, ContextMenuStrip parent) {
            try {
                if (attachedFiles.Count >= 1) {
                    ToolStripMenuItem header = new ToolStripMenuItem("Hot Folder Files", null, null, "hotHead");
                    header.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold);
                    parent.Name = "hotItem";
                    parent.Items.Add(header);
                    parent.Items.Add(new ToolStripSeparator());
                    foreach (KeyValuePair<string, FileInfo> attachedFile in attachedFiles) {
                        Image fileImage = Properties.Resources.NewDocumentHS;
                        string fileName = attachedFile.Value.Name;
                        ToolStripMenuItem fileItem = new ToolStripMenuItem(fileName, fileImage);
                        fileItem.Tag = attachedFile;
                        AddViewItem(parent, fileItem);
                        AddDeleteItem(parent, fileItem);
                    }
                }
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        private void AddDropfolderSection(Dictionary<string, FileInfo> attachedFiles, ContextMenuStrip parent) {
            try {
                if (attachedFiles.Count >= 1) {
                    ToolStripMenuItem header = new ToolStripMenuItem("Dropped Files", null, null, "droppedHead");
                    header.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold);
                    parent.Name = "dropItem";
                    parent.Items.Add(header);
                    parent.Items.Add(new ToolStripSeparator());
                    foreach (KeyValuePair<string, FileInfo> attachedFile in attachedFiles) {
                        Image fileImage = Properties.Resources.NewDocumentHS;
                        string fileName = attachedFile.Value.Name;
                        ToolStripMenuItem fileItem = new ToolStripMenuItem(fileName, fileImage);
                        fileItem.Tag = attachedFile;
                        AddViewItem(parent, fileItem);
                        AddDeleteItem(parent, fileItem);
                    }
                }
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        /// <summary>
        /// Adds a View File subitem to the file entry and places the entry in the menu.
        /// </summary>
        private void AddViewItem(ContextMenuStrip parent, ToolStripMenuItem attachedFile) {
            try {
                Image viewImage = Properties.Resources.OpenFolder;
                ToolStripMenuItem viewItem = new ToolStripMenuItem("View File", viewImage, new EventHandler(view_Click), "View");
                attachedFile.DropDownItems.Add(viewItem);
                parent.Items.Add(attachedFile);
            } catch (Exception ex) {
                displayError(ex);
            }
        }

        /// <summary>
        /// Chooses the subitem by parent.Name at call time: Delete for "hotItem", Remove for
        /// "dropItem", and none for any other name.
        /// </summary>
        private void AddDeleteItem(ContextMenuStrip parent, ToolStripMenuItem attachedFile) {
            try {
                Image deleteImage = Properties.Resources.RO_Mx2_24_delete;
                if (parent.Name == "hotItem") {
                    ToolStripMenuItem deleteItem = new ToolStripMenuItem("Delete File", deleteImage, new EventHandler(delete_Click), "Delete");
                    attachedFile.DropDownItems.Add(deleteItem);
                } else if (parent.Name == "dropItem") {
                    ToolStripMenuItem removeItem = new ToolStripMenuItem("Remove File", deleteImage, new EventHandler(remove_Click), "Remove");
                    attachedFile.DropDownItems.Add(removeItem);
                }
                parent.Items.Add(attachedFile);
            } catch (Exception ex) {
                displayError(ex);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Shows the full exception text, including type and stack, followed by the message again.
        /// </summary>
        public void displayError(Exception ex) {
            string errorMsg = ex.ToString();
            string err = ex.Message;
            MessageBox.Show(errorMsg + "\r\n\r\n" + err);
        }
    }
}
