/*
 * Drives the program's licence paths: the trial countdown kept in a registry value, the
 * serial-number and authentication-key forms, a licence file, the service address check in
 * settings and the licence notification. Each test starts a Desktop and calls Form1's private
 * handlers on its UI thread through desktop.Run and Private. It answers the dialogs those handlers
 * open through desktop.Answer, then checks desktop.Messages. Service calls go either to
 * AuthService.exe run as a child process or to an HttpListener inside the test, each on a loopback
 * port from FreePort. Dispose puts back the registry value read when the instance was built,
 * deletes the licence file and stops the desktop.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ManagedScanDesktop;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>The licence jobs: trial, serial number, authentication key, licence file, service check, notification.</summary>
    public class LicenceTests : IDisposable
    {
        /// <summary>
        /// The full path, in the form Registry.GetValue and SetValue take it; the deleting code
        /// opens the same key again by its path under LocalMachine.
        /// </summary>
        const string TrialKey = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\BaseValue";
        /// <summary>
        /// Read as each instance is built, and xUnit builds a new instance for every test, so each
        /// test saves the value before it changes it. Null when the key or value is absent, which
        /// Dispose takes as the cue to delete the value instead of restoring it.
        /// </summary>
        readonly object savedTrial = Registry.GetValue(TrialKey, "CMSDValue28", null);
        /// <summary>
        /// Joined by plain concatenation, so the file lands inside DataFolder only if that string
        /// ends with a separator.
        /// </summary>
        readonly string licence = Desktop.DataFolder + "ManagedScanDesktop.msd";
        Process service;

        public void Dispose()
        {
            // The serial test kills the service itself and clears the field, so it is not killed a
            // second time here.
            if (service != null) service.Kill();
            // DeleteValue with false does not throw when the value is already gone, and the null
            // check covers a missing key.
            if (savedTrial != null) Registry.SetValue(TrialKey, "CMSDValue28", savedTrial);
            else using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\BaseValue", true)) if (key != null) key.DeleteValue("CMSDValue28", false);
            File.Delete(licence);
            Desktop.Stop();
        }

        static int FreePort()
        {
            // Port 0 lets the system choose an unused port; stopping the listener at once frees it
            // for the service, or leaves an address where nothing listens.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static string Url(int port) { return "http://127.0.0.1:" + port + "/AuthenticationWebService/service.asmx"; }

        /// <summary>The licence service stand-in, on a free loopback port.</summary>
        string StartService()
        {
            int port = FreePort();
            service = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(School.Base, "AuthService.exe") + "\" " + port) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the service writes its first line, so no test call is made before it
            // has come that far.
            service.StandardOutput.ReadLine();
            return Url(port);
        }

        static void FirstRun(int daysAgo)
        {
            // Stored as a round-trip "o" string dated daysAgo days before now; with 10, the check
            // that follows reports 20 days left.
            Registry.SetValue(TrialKey, "CMSDValue28", DateTime.Now.AddDays(-daysAgo).ToString("o"));
        }

        string Status(Desktop desktop)
        {
            // The check runs first, on the UI thread, and sets the status label; a second Run then
            // reads it.
            desktop.Run(() => Private.Call(desktop.Form, "AuthenticationCheck"));
            return desktop.Run(() => Private.Get<Label>(desktop.Form, "toolStripStatusLabel2").Text);
        }

        bool StudentsEnabled(Desktop desktop)
        {
            return desktop.Run(() => Private.Get<Button>(desktop.Field<SelectDestination>("selectdestination"), "btnStudent").Enabled);
        }

        [Fact]
        public void TrialRunsThirtyDaysFromTheFirstRun()
        {
            Desktop desktop = Desktop.Start();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\BaseValue", true)) if (key != null) key.DeleteValue("CMSDValue28", false);
            // With the value deleted, the check reports the full 30 days.
            Assert.Equal("Trial Mode: 30 Days left.", Status(desktop));

            FirstRun(10);
            Assert.Equal("Trial Mode: 20 Days left.", Status(desktop));
            FirstRun(29);
            Assert.Equal("Trial Mode: 1 Days left.", Status(desktop));
            Assert.True(StudentsEnabled(desktop));

            // The edge of the trial: 29 days back still leaves 1 day, while 30 days back is
            // expired, shows the purchase message and turns the Student destination off.
            FirstRun(30);
            Assert.Equal("Trial Expired.", Status(desktop));
            Assert.Contains("Your 30 day Trial has expired, please purchase BITS Managed Scan Desktop to continue using it.", desktop.Messages);
            Assert.False(StudentsEnabled(desktop));

            // With demoData 1 the status still reads expired, yet Student stays enabled.
            desktop = Desktop.Start("<demoData>1</demoData><DeleteFile>1</DeleteFile>", "demo");
            Assert.Equal("Trial Expired.", Status(desktop));
            Assert.True(StudentsEnabled(desktop));
        }

        /// <summary>Opens File > Enter Serial Number, lets the action fill it in, then closes it.</summary>
        void Serial(Desktop desktop, Action<Form> action)
        {
            desktop.Answer = dialog =>
            {
                // Other dialogs get false and are left alone. The Authentication form is closed
                // after the action, so the modal form the menu opened returns and desktop.Run can
                // finish.
                if (!(dialog is Authentication)) return false;
                action(dialog);
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniEnterSerial_Click"));
        }

        static void Authenticate(Form form, string serial, string email)
        {
            Private.Get<MaskedTextBox>(form, "tbManScanSerial").Text = serial;
            Private.Get<TextBox>(form, "tbSchoolContactEmail").Text = email;
            Private.Click(form, "btnAuthManScan_Click");
        }

        [Fact]
        public void SerialNumberGoesToTheLicenceServiceWhichRefusesIt()
        {
            Desktop desktop = Desktop.Start("<AuthenticationServiceUrl>" + StartService() + "</AuthenticationServiceUrl><DeleteFile>1</DeleteFile>");
            string schoolId = null;
            Serial(desktop, form =>
            {
                schoolId = Private.Get<TextBox>(form, "tbSchoolId").Text;
                // 25 letters, one fewer than the 26 used next, gives the first message. The second
                // try fails on the email, and the third reaches the service, which refuses the
                // code.
                Authenticate(form, "ABCDEFGHIJKLMNOPQRSTUVWXY", "");
                Authenticate(form, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "not an address");
                Authenticate(form, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "office@riverside.example.org");
                // Killed and waited on, so the next attempt finds nothing listening.
                service.Kill();
                service.WaitForExit();
                service = null;
                Authenticate(form, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "");
                // A blank school id gives Messages[5]; Messages[3] is left unchecked.
                Private.Get<TextBox>(form, "tbSchoolId").Text = " ";
                Authenticate(form, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", "");
            });

            Assert.Equal("8814001", schoolId);
            Assert.Equal("Serial code is not valid", desktop.Messages[0]);
            Assert.Equal("The contact email address is not valid", desktop.Messages[1]);
            Assert.Equal("The serial code could not be validated.", desktop.Messages[2]);
            Assert.Equal("Invalid return value", desktop.Messages[4]);
            Assert.Equal("The server's domain was not found", desktop.Messages[5]);
            // None of the refusals leaves a licence file behind.
            Assert.False(File.Exists(licence));
        }

        [Fact]
        public void SerialFormNotSignedInReportsTheFailedSchoolQuery()
        {
            Desktop desktop = Desktop.Start();
            // With loginBool false, the serial menu asks for a sign-in first.
            desktop.Run(() => Private.Set(desktop.Form, "loginBool", false));
            desktop.Answer = dialog =>
            {
                // Closed unanswered, so the school query that follows fails.
                if (!(dialog is frmLogin)) return false;
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniEnterSerial_Click"));
            // The first message only has to start with this text; the second text may be at any
            // position.
            Assert.StartsWith("Could not get school information. Please check your settings.", desktop.Messages[0]);
            Assert.Contains("Unable to gather school information. Please check your settings.", desktop.Messages);
        }

        [Fact]
        public void AuthenticationKeyIsCheckedAndRefused()
        {
            Desktop desktop = Desktop.Start();
            string schoolId = null;
            desktop.Answer = dialog =>
            {
                if (!(dialog is AuthenticationAddKey)) return false;
                schoolId = Private.Get<TextBox>(dialog, "tbSchoolId").Text;
                // A key in this pattern is refused, and no licence file is written.
                Private.Get<TextBox>(dialog, "tbKey").Text = "ABCD-EFGH-IJKL";
                Private.Click(dialog, "btnAddKey_Click");
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniEnterAuthKey_Click"));
            Assert.Equal("8814001", schoolId);
            Assert.Equal("Authentication key is not valid.", desktop.Messages[0]);
            Assert.False(File.Exists(licence));
        }

        [Fact]
        public void LicenceFileIsReadAndRefused()
        {
            Desktop desktop = Desktop.Start();
            Extensions.AuthenticationInfo info = new Extensions.AuthenticationInfo();
            info.SimsAuthenticationKey = "NOT-A-VALID-KEY";
            info.LeaCode = "881";
            info.SchoolCode = "4001";
            Extensions.WriteAuthenticationInformation(info, false);
            // Reading the key back shows the file itself is readable, so the refusal that follows
            // comes from the key.
            Assert.Equal("NOT-A-VALID-KEY", Extensions.GetAuthenticationInformation(false).SimsAuthenticationKey);

            Assert.Equal("License Invalid.", Status(desktop));
            Assert.Contains("License is not valid.", desktop.Messages);
            Assert.False(StudentsEnabled(desktop));
        }

        [Fact]
        public void SettingsChecksTheServiceAddress()
        {
            Desktop desktop = Desktop.Start();
            string url = StartService();
            desktop.Answer = dialog =>
            {
                // There is no type check, since the settings form is the only dialog this menu is
                // expected to open.
                TextBox address = Private.Get<TextBox>(dialog, "tbAuthUrl");
                address.Text = url;
                Private.Click(dialog, "btnCheckServiceURL_Click");
                // A port freed a moment ago by FreePort with nothing bound to it, so the second
                // check fails.
                address.Text = Url(FreePort());
                Private.Click(dialog, "btnCheckServiceURL_Click");
                dialog.Close();
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSettings_Click"));
            Assert.Equal("Connection Made", desktop.Messages[0]);
            Assert.StartsWith("Connection Failed!", desktop.Messages[1]);
        }

        [Fact]
        public void ClickingTheLicenceNotificationOpensTheSerialForm()
        {
            Desktop desktop = Desktop.Start();
            bool opened = false;
            desktop.Answer = dialog =>
            {
                opened = dialog is Authentication;
                dialog.Close();
                return true;
            };
            desktop.Run(() =>
            {
                // The notifications form opens without blocking, so it is found in
                // Application.OpenForms within the same Run; its click handler gets the form as
                // sender.
                Private.Click(desktop.Form, "kryptonButton1_Click_1");
                foreach (Form form in Application.OpenForms)
                    if (form is frmNotifications) { Private.Call(form, "Notification_Click", form, EventArgs.Empty); break; }
            });
            Assert.True(opened);
        }

        [Fact]
        public void ServiceReplyStartingWithZeroCarriesTheCodeToValidate()
        {
            Desktop desktop = Desktop.Start();
            HttpListener listener = new HttpListener();
            int port = FreePort();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Serves replies until listener.Stop in the finally makes GetContext throw
            // HttpListenerException, which ends the loop. As a background thread, it never keeps
            // the test run alive.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        string request = new StreamReader(context.Request.InputStream).ReadToEnd();
                        // Any request whose body lacks GetCodeFromApp is answered as Initialize.
                        string method = request.Contains("GetCodeFromApp") ? "GetCodeFromApp" : "Initialize";
                        // A SOAP 1.1 envelope with the Result element in the tempuri.org
                        // namespace: Initialize gets "Initialized", and GetCodeFromApp gets a
                        // reply starting with "0:".
                        byte[] reply = Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><" + method + "Response xmlns=\"http://tempuri.org/\"><" + method + "Result>"
                            + (method == "Initialize" ? "Initialized" : "0:ACTIVATION") + "</" + method + "Result></" + method + "Response></soap:Body></soap:Envelope>");
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
            }) { IsBackground = true }.Start();
            try
            {
                // Replaces config.xml with the service address alone, after the desktop has
                // started and before the serial form opens.
                File.WriteAllText(Desktop.DataFolder + "config.xml", "<configuration><AuthenticationServiceUrl>" + Url(port) + "</AuthenticationServiceUrl></configuration>");
                Serial(desktop, form => Authenticate(form, "ABCDEFGHIJKLMNOPQRSTUVWXYZ", ""));
            }
            finally
            {
                listener.Stop();
            }
            // Exactly one message: the code carried after the zero is checked and refused.
            Assert.Equal(new[] { "Serial code is not valid." }, desktop.Messages.ToArray());
        }
    }
}
