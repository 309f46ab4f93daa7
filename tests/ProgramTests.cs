using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ManagedScanDesktop;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        [Fact]
        public void SignInIsRefusedWithTheReasonThenOpensTheDestinations()
        {
            Desktop desktop = Desktop.Start();
            desktop.Answer = dialog =>
            {
                if (!(dialog is frmLogin)) return false;
                Private.Get<TextBox>(dialog, "tbUserName").Text = "teacher";
                Private.Get<TextBox>(dialog, "tbPassword").Text = "wrong";
                desktop.SignInWith("teacher", "teacher");
                Private.Click(dialog, "btnLogin_Click");
                return true;
            };
            desktop.Run(() => Private.Click(desktop.Form, "mniSimsLogin_Click"));

            Assert.Equal("Login failed: the user name or password is not valid.", desktop.Messages[0]);
            SelectDestination destinations = desktop.Field<SelectDestination>("selectdestination");
            Assert.Equal("Riverside Academy", desktop.Run(() => Private.Get<Label>(destinations, "lblSchoolName").Text));
            Assert.True(desktop.Run(() => Private.Get<Button>(destinations, "btnStudent").Enabled));
            Assert.False(desktop.Run(() => Private.Get<Button>(destinations, "btnStaff").Enabled));
            Assert.False(desktop.Run(() => Private.Get<Button>(destinations, "btnContact").Enabled));
        }
    }
}
