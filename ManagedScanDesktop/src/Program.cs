/*
 * Runs the app as a single instance. The first process registers Form1.ProcessParameters as the
 * receiver and shows Form1, while a later process passes its command-line arguments to
 * SingletonController.Send.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Management;

namespace ManagedScanDesktop
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (SingletonController.IamFirst(new SingletonController.ReceiveDelegate(Form1.ProcessParameters)))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
            else
            {
                SingletonController.Send(args);
            }
            // Runs whether this process showed the form or only forwarded its arguments.
            SingletonController.Cleanup();
        }


    }
}
