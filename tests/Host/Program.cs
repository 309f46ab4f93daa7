// Test host: runs the updater's window, or with HOST_PROGRAM set the program's own Main, from this
// folder with this process's command line, as each runs. Each message box's text is added to the
// file named by HOST_MESSAGES and answered with OK.
// The updater's records-folder dialog gets the folder after --folder; without one it is first
// accepted empty, then, while it stays open, accepted with Demo Mode ticked.
// The program's settings are saved with Minimize to System Tray ticked and its sign-in is answered
// admin/admin. Once its window has stood two seconds with no dialog open, whether it is signed in,
// whether the Student destination is enabled and each attached file are added, and it is closed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

static class Program
{
    static string folder;
    static string messages;
    static int accepted;
    static int settled;

    [STAThread]
    static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--folder");
        if (at >= 0) folder = args[at + 1];
        messages = Environment.GetEnvironmentVariable("HOST_MESSAGES");
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate { Answer(); };
        timer.Start();
        if (Environment.GetEnvironmentVariable("HOST_PROGRAM") == null) Application.Run(new UpdateManagedScanDesktop.Form1());
        else typeof(ManagedScanDesktop.Form1).Assembly.GetType("ManagedScanDesktop.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
    }

    static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    /// <summary>Clicks a dialog's button once the timer's tick is over, so that dialogs it opens are answered too.</summary>
    static void Click(Form dialog, string button, Action before)
    {
        dialog.Tag = "answered";
        dialog.BeginInvoke((Action)(() =>
        {
            before();
            Field<Button>(dialog, button).PerformClick();
            dialog.Tag = null;
        }));
    }

    static void Answer()
    {
        bool modal = false;
        foreach (Form form in Application.OpenForms) modal |= form.Modal;
        if (modal) settled = 0;
        foreach (Form form in new ArrayList(Application.OpenForms))
        {
            if (form.Tag != null) continue;
            if (form.GetType().Name == "MessageBoxForm")
            {
                File.AppendAllText(messages, Field<string>(form, "msgbox_text") + "\n");
                form.DialogResult = DialogResult.OK;
            }
            else if (form is UpdateManagedScanDesktop.SimsLocation && accepted++ < 2)
            {
                Click(form, "btnAccept", () =>
                {
                    Field<TextBox>(form, "textBox1").Text = folder ?? "";
                    Field<CheckBox>(form, "cbDemo").Checked = accepted > 1;
                });
            }
            else if (form is ManagedScanDesktop.frmSettings)
            {
                Click(form, "btnSaveSettings", () => Field<CheckBox>(form, "cbMinimizeTray").Checked = true);
            }
            else if (form is ManagedScanDesktop.frmLogin)
            {
                Click(form, "btnLogin", () =>
                {
                    Field<TextBox>(form, "tbUserName").Text = "admin";
                    Field<TextBox>(form, "tbPassword").Text = "admin";
                });
            }
            else if (form is ManagedScanDesktop.Form1 && !modal && ++settled == 20)
            {
                string report = "Signed in: " + Field<bool>(form, "loginBool") + "\n";
                report += "Student enabled: " + Field<Button>(Field<object>(form, "selectdestination"), "btnStudent").Enabled + "\n";
                foreach (string file in Field<Dictionary<string, FileInfo>>(form, "dragDropFiles").Keys) report += "Attached: " + file + "\n";
                File.AppendAllText(messages, report);
                Application.Exit();
            }
        }
    }
}
