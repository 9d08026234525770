/*
 * xUnit checks of Form1, built on the FormTest base. Start loads the form either with no settings
 * file (null) or with prepared settings, Field reaches a private control by name, and Click runs a
 * button handler and returns the message box texts it produced. The tests cover the first-start
 * settings file, the boxes filled from settings, ping answers and the encryption round trip.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JoinDomain.Tests
{
    public class Form1Tests : FormTest
    {
        [Fact]
        public void FirstStartCreatesSettingsWithDefaultOU()
        {
            Start(null);

            Assert.True(File.Exists(SettingsPath));
            // A newly created settings file yields exactly one OU, named Default.
            Assert.Equal(new object[] { "Default" }, ((ComboBox)Field("cmbOU")).Items.Cast<object>());
        }

        [Fact]
        public void SettingsFillOUListDomainAndPassword()
        {
            Start(StandInSettings);

            Assert.Equal(new object[] { "Servers", "Workstations" }, ((ComboBox)Field("cmbOU")).Items.Cast<object>().OrderBy(ou => ou));
            Assert.Equal("corp.example.com", Field("txtDomain").Text);
            Assert.Equal("LocalAdmin1", Field("txtAdminPwd").Text);
        }

        [Fact]
        public void PingTellsAliveOrNotResponding()
        {
            Start(null);

            Field("txtComputer").Text = "localhost";
            string alive = Assert.Single(Click("btnPing"));
            Assert.Contains("127.0.0.1", alive);
            Assert.Contains("Name: localhost", alive);

            Field("txtComputer").Text = "no-such-pc.invalid";
            Assert.Equal(new[] { "no-such-pc.invalid is not responding" }, Click("btnPing"));
            // An unresolvable name gives an empty string from cvtIpToName rather than an
            // exception.
            Assert.Equal(String.Empty, new Ping_Actions().cvtIpToName("no-such-pc.invalid"));
        }

        [Fact]
        public void EncryptGivesTheMachineKeyOfThePassword()
        {
            Start(null);

            Field("txtAdminPwd").Text = "Secret1";
            Click("btnEncrypt");

            Crypto_Actions crypt = new Crypto_Actions();
            Assert.Equal("Secret1", crypt.decryptString(Field("txtMachineKey").Text, crypt.sKey));
            // Text that is not a valid key decrypts to an empty string instead of throwing.
            Assert.Equal(String.Empty, crypt.decryptString("not a key", crypt.sKey));
        }
    }
}
