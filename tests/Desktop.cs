using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ManagedScanDesktop;

namespace Tests
{
    /// <summary>Reads, writes and calls the program's private members.</summary>
    static class Private
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static Type TypeOf(object target) { return target as Type ?? target.GetType(); }

        public static T Get<T>(object target, string name)
        {
            object instance = target is Type ? null : target;
            for (Type type = TypeOf(target); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, All);
                if (field != null) return (T)field.GetValue(instance);
                PropertyInfo property = type.GetProperty(name, All);
                if (property != null) return (T)property.GetValue(instance, null);
            }
            throw new MissingMemberException(TypeOf(target).Name, name);
        }

        public static void Set(object target, string name, object value)
        {
            TypeOf(target).GetField(name, All).SetValue(target is Type ? null : target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = TypeOf(target).GetMethods(All).Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            try
            {
                return method.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Calls a click handler as the button would.</summary>
        public static void Click(object target, string handler) { Call(target, handler, null, EventArgs.Empty); }
    }

    /// <summary>The test host (Host\Program.cs) as a process of its own, and the processes started from a file.</summary>
    static class Host
    {
        /// <summary>Starts the host in this folder, the program with program set, else the updater; message boxes' texts go to messages.</summary>
        public static Process Start(string folder, string arguments, string messages, bool program)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "Host.exe") + "\" " + arguments) { UseShellExecute = false };
            start.EnvironmentVariables["HOST_MESSAGES"] = messages;
            if (program) start.EnvironmentVariables["HOST_PROGRAM"] = "1";
            return Process.Start(start);
        }

        /// <summary>The running processes whose command line names this file.</summary>
        public static List<Process> Running(string file)
        {
            List<Process> found = new List<Process>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                if (!int.TryParse(Path.GetFileName(dir), out pid)) continue;
                try
                {
                    if (File.ReadAllText(Path.Combine(dir, "cmdline")).Contains(file)) found.Add(Process.GetProcessById(pid));
                }
                catch (Exception) { }
            }
            return found;
        }
    }

    /// <summary>
    /// The program's main window for the tests: one Form1 for the whole run, made on its own UI
    /// thread as the program makes it, with config.xml in the program's data folder, the plug-ins
    /// in Dlls\ beside the running executable, and the sample school. Modal dialogs that the
    /// program opens are answered by Answer; message boxes are recorded in Messages.
    /// </summary>
    sealed class Desktop
    {
        public static readonly string DataFolder = Extensions.GetAppDataFolder();
        static readonly string[] PluginFiles = { "SimsBridge.dll", "SIMS.Entities.dll", "SIMS.Processes.dll", "SIMSInterfaceDemo.dll", "SIMSInterfaceDemo.xml", "InvuInterfacePlugin.dll" };
        static Desktop instance;
        static readonly string config = DataFolder + "config.xml";
        static readonly string dlls = Path.Combine(Application.StartupPath, "Dlls");
        /// <summary>The config.xml that was there before the tests, put back by Stop.</summary>
        static string saved;

        /// <summary>Copies the plug-ins that the program loads into a Dlls folder.</summary>
        public static void Plugins(string folder)
        {
            Directory.CreateDirectory(folder);
            foreach (string plugin in PluginFiles) File.Copy(Path.Combine(School.Base, plugin), Path.Combine(folder, plugin), true);
        }

        /// <summary>Writes config.xml with these settings, keeping the one that was there for Stop.</summary>
        public static void WriteConfig(string settings)
        {
            if (saved == null) saved = File.Exists(config) ? File.ReadAllText(config) : "";
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" + settings + "</configuration>");
        }

        /// <summary>Puts back the config.xml that was there before, and removes the plug-ins and the schools.</summary>
        public static void Stop()
        {
            School.Delete();
            if (saved == null) return;
            if (saved != "") File.WriteAllText(config, saved);
            else File.Delete(config);
            saved = null;
            if (Directory.Exists(dlls)) Directory.Delete(dlls, true);
        }

        public Form1 Form;
        /// <summary>The right-click menu at the window's start with a file in the hot folder, and whether the file was waiting.</summary>
        public List<string> StartupMenu;
        public bool StartupHaveFile;

        /// <summary>The right-click menu: each item's text, and a file's own items after it as "text > item".</summary>
        public List<string> Menu()
        {
            List<string> menu = new List<string>();
            foreach (ToolStripItem item in Private.Get<ContextMenuStrip>(Form, "contextMenuBase").Items)
            {
                if (item is ToolStripSeparator) continue;
                menu.Add(item.Text);
                foreach (ToolStripItem sub in ((ToolStripMenuItem)item).DropDownItems) menu.Add(item.Text + " > " + sub.Text);
            }
            return menu;
        }
        public readonly List<string> Messages = new List<string>();
        /// <summary>How message boxes are answered.</summary>
        public DialogResult Reply = DialogResult.OK;
        /// <summary>Answers a modal form other than a message box; returns true once it has.</summary>
        public Func<Form, bool> Answer;

        /// <summary>
        /// The window, after a fresh school and a config.xml with these settings, read again as the
        /// settings menu reads it; files are kept after upload unless the settings say otherwise.
        /// </summary>
        public static Desktop Start(string settings = "<demoData>0</demoData><DeleteFile>1</DeleteFile>", string user = "admin")
        {
            Plugins(dlls);
            School.Fresh();
            WriteConfig("<simsPath>" + Path.GetDirectoryName(School.DataFile) + "</simsPath>" + settings);
            if (instance == null) instance = new Desktop();
            instance.Reset();
            if (user != null) instance.SignIn(user);
            instance.Messages.Clear();
            return instance;
        }

        /// <summary>
        /// Makes the window with a hot folder that holds one file and is scanned at start, and
        /// records what the window offers at start.
        /// </summary>
        private Desktop()
        {
            string hot = Path.Combine(Path.GetTempPath(), "hot-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(hot);
            File.WriteAllText(Path.Combine(hot, "waiting.pdf"), "waiting");
            string settings = File.ReadAllText(config);
            File.WriteAllText(config, settings.Replace("</configuration>", "<hotFolderPath>" + hot + "</hotFolderPath><HotFolderStart>1</HotFolderStart></configuration>"));
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 100;
                timer.Tick += delegate { AnswerDialogs(); };
                timer.Start();
                Form = new Form1();
                StartupMenu = Menu();
                StartupHaveFile = Private.Get<bool>(Form, "HaveFile") && Private.Get<bool>(Form, "hotFolder");
                ready.Set();
                Application.Run();
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ready.WaitOne();
            File.WriteAllText(config, settings);
            Directory.Delete(hot, true);
            SignInWith("admin", "admin");
            Run(() => Form.Show());
            for (int i = 0; i < 600 && !Run(() => Private.Get<bool>(Form, "loginBool")); i++) Thread.Sleep(100);
        }

        private readonly HashSet<Form> answering = new HashSet<Form>();

        /// <summary>
        /// Answers message boxes, and hands other modal forms to Answer, one at a time; the answer
        /// runs after the timer's tick, so that dialogs it opens are answered in turn.
        /// </summary>
        private void AnswerDialogs()
        {
            foreach (Form dialog in new ArrayList(Application.OpenForms))
            {
                if (dialog.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(Private.Get<string>(dialog, "msgbox_text"));
                    dialog.DialogResult = Reply;
                }
                else if (dialog.Modal && Answer != null && !answering.Contains(dialog))
                {
                    Func<Form, bool> answer = Answer;
                    Answer = null;
                    Form form = dialog;
                    answering.Add(form);
                    dialog.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            if (!answer(form) && Answer == null) Answer = answer;
                        }
                        finally
                        {
                            answering.Remove(form);
                        }
                    }));
                }
            }
        }

        /// <summary>Runs on the UI thread and waits for it; a dialog left unanswered fails the test after a minute.</summary>
        public void Run(Action action) { Run<object>(() => { action(); return null; }); }

        public T Run<T>(Func<T> function)
        {
            if (!Form.InvokeRequired) return function();
            IAsyncResult result = Form.BeginInvoke(function);
            if (!result.AsyncWaitHandle.WaitOne(60000)) throw new TimeoutException("The program's window is waiting, most likely on an unanswered dialog.");
            return (T)Form.EndInvoke(result);
        }

        private void Reset()
        {
            Messages.Clear();
            Reply = DialogResult.OK;
            Answer = null;
            Run(() =>
            {
                Private.Set(Form, "configurationInformation", new Extensions.ConfigurationInformation());
                Private.Call(Form, "readConfig");
                Private.Call(Form, "SetupPlugin");
                Private.Get<Dictionary<string, FileInfo>>(Form, "dragDropFiles").Clear();
                Private.Set(Form, "HaveFile", false);
                Private.Set(Form, "DragDropBool", false);
                Private.Set(Form, "hotFolder", false);
                Private.Call(Form, "PopulateContextMenu");
                Private.Click(Form, "btnMainMenuCancel_Click");
            });
        }

        /// <summary>Answers the next sign-in dialog with these credentials.</summary>
        public void SignInWith(string user, string password)
        {
            Answer = dialog =>
            {
                if (!(dialog is frmLogin)) return false;
                Private.Get<TextBox>(dialog, "tbUserName").Text = user;
                Private.Get<TextBox>(dialog, "tbPassword").Text = password;
                Private.Click(dialog, "btnLogin_Click");
                return true;
            };
        }

        /// <summary>Signs in through File > Login.</summary>
        public void SignIn(string user = "admin")
        {
            SignInWith(user, user);
            Run(() => Private.Click(Form, "mniSimsLogin_Click"));
        }

        public T Field<T>(string name) { return Run(() => Private.Get<T>(Form, name)); }

        /// <summary>Drops a file onto the window.</summary>
        public void Drop(string file)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { file });
            Run(() => Private.Call(Form, "Form1_DragDrop", Form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)));
        }

        /// <summary>Clicks a destination button, such as "btnStudent".</summary>
        public void Destination(string button)
        {
            SelectDestination destinations = Field<SelectDestination>("selectdestination");
            Run(() => Private.Call(destinations, "btnDestination_Click", Private.Get<Button>(destinations, button), EventArgs.Empty));
        }

        /// <summary>Selects the rows of a panel's grid whose column holds one of the values.</summary>
        public void Select(string panel, string grid, string column, params string[] values)
        {
            Run(() =>
            {
                foreach (DataGridViewRow row in Private.Get<DataGridView>(Private.Get<object>(Form, panel), grid).Rows)
                    row.Selected = values.Contains(row.Cells[column].Value.ToString());
            });
        }

        /// <summary>Selects people by id in the person panel.</summary>
        public void People(params int[] ids) { Select("selectPerson", "dgPeople", "PersonID", ids.Select(i => i.ToString()).ToArray()); }

        /// <summary>Selects a category, or a record once the records are shown, by its code or id.</summary>
        public void Category(string code) { Select("selectDocumentCatagory", "dgDocLocation", Field<SelectDocumentCatagory>("selectDocumentCatagory").DisplayingSubCatagories ? "colID" : "colName", code); }

        public void Next() { Run(() => Private.Click(Form, "btnNext_Click")); }
    }
}
