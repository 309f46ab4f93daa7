// Test host for the updater: runs its window from this folder, with this process's command line,
// as the updater runs. Each message box's text is added to the file after --messages and answered
// with OK. The records-folder dialog gets the folder after --folder; without one it is first
// accepted empty, then with Demo Mode ticked.
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

static class Program
{
    static string folder;
    static string messages;
    static bool answered;

    [STAThread]
    static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--folder");
        if (at >= 0) folder = args[at + 1];
        messages = args[Array.IndexOf(args, "--messages") + 1];
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += delegate { Answer(); };
        timer.Start();
        Application.Run(new UpdateManagedScanDesktop.Form1());
    }

    static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    static void Answer()
    {
        foreach (Form form in new ArrayList(Application.OpenForms))
        {
            if (form.GetType().Name == "MessageBoxForm")
            {
                System.IO.File.AppendAllText(messages, Field<string>(form, "msgbox_text") + "\n");
                form.DialogResult = DialogResult.OK;
            }
            else if (form is UpdateManagedScanDesktop.SimsLocation && !answered)
            {
                answered = true;
                Form location = form;
                form.BeginInvoke((Action)(() =>
                {
                    Field<TextBox>(location, "textBox1").Text = folder ?? "";
                    Field<Button>(location, "btnAccept").PerformClick();
                    if (folder != null) return;
                    Field<CheckBox>(location, "cbDemo").Checked = true;
                    Field<Button>(location, "btnAccept").PerformClick();
                }));
            }
        }
    }
}
