/*
 * Runs Form1's join, unjoin, reboot and account jobs on a per-test copy of network.xml, then
 * checks the dialog texts and what each job wrote to that copy. The constructor resets the copy,
 * points JOINDOMAIN_NETWORK at it and starts the form with credentials and the Workstations OU
 * filled in. State reloads the file after each click.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace JoinDomain.Tests
{
    // The jobs on the stand-ins of stubs/, each from a fresh copy of network.xml and stubs/Settings.xml.
    public class StandInTests : FormTest
    {
        /// <summary>
        /// This is appended to "CN=&lt;name&gt;" to give an account's name in the Computers
        /// container; for example, "CN=PC1" becomes
        /// "CN=PC1,CN=Computers,DC=corp,DC=example,DC=com".
        /// </summary>
        private const string Computers = ",CN=Computers,DC=corp,DC=example,DC=com";
        private readonly string network = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "network.copy.xml");

        public StandInTests()
        {
            // The previous copy is overwritten, and xUnit builds a new instance per test, so every
            // test begins from the unchanged network.xml.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "network.xml"), network, true);
            // The variable is set before Start, so it is already in place when Form1 is created.
            Environment.SetEnvironmentVariable("JOINDOMAIN_NETWORK", network);
            Start(StandInSettings);
            Field("txtDomUser").Text = "joiner";
            Field("txtDomPwd").Text = "JoinPass1";
            ((ComboBox)Field("cmbOU")).SelectedItem = "Workstations";
        }

        private XmlNode State(string xpath)
        {
            // The file is loaded anew on each call so the result shows what the last click wrote,
            // and null is returned when the XPath matches nothing.
            XmlDocument doc = new XmlDocument();
            doc.Load(network);
            return doc.SelectSingleNode(xpath);
        }

        private XmlNode Account(string dn)
        {
            return State("//Entry[@distinguishedName='" + dn + "']");
        }

        [Fact]
        public void JoinCreatesTheAccountMovesItAndReboots_ThenSaysAlreadyJoined()
        {
            Field("txtComputer").Text = "localhost";

            Assert.Equal(new[] { "localhost joined to corp.example.com" }, Click("btnJoin"));
            Assert.Equal("corp.example.com", State("//PC[@Name='localhost']/@Domain").Value);
            Assert.Equal("1", State("//PC[@Name='localhost']/@Reboots").Value);
            Assert.Null(Account("CN=localhost" + Computers));
            Assert.Equal("computer", Account("CN=localhost,OU=Workstations,DC=corp,DC=example,DC=com").Attributes["objectClass"].Value);

            Assert.Equal(new[] { "The machine is already joined to the domain" }, Click("btnJoin"));
        }

        [Fact]
        public void JoinRefusedForWrongPasswordOrUnknownPC()
        {
            string before = File.ReadAllText(network);
            Field("txtComputer").Text = "localhost";
            Field("txtAdminPwd").Text = "wrong";
            Assert.Equal(new[] { "Access to PC refused! Please try a different 'Administrator' password." }, Click("btnJoin"));
            // A refused join must leave the copy byte-for-byte unchanged.
            Assert.Equal(before, File.ReadAllText(network));

            Field("txtComputer").Text = "PC7";
            Assert.StartsWith("Could not locate PC7", Assert.Single(Click("btnJoin")));
        }

        [Fact]
        public void UnjoinLeavesTheDomain_ThenSaysWhyNot()
        {
            Field("txtComputer").Text = "127.10.20.30";
            Field("txtAdminPwd").Text = "LocalAdmin2";

            Assert.Empty(Click("btnUnjoin"));
            // Although an address was entered, the PC1 record is checked, so the copy must tie
            // this address to PC1.
            Assert.Equal(String.Empty, State("//PC[@Name='PC1']/@Domain").Value);

            // The second unjoin, on a PC that is no longer in a domain, must fail with this text.
            Assert.Equal(new[] { "Could not unjoin 127.10.20.30 - error 2692" }, Click("btnUnjoin"));
        }

        [Fact]
        public void RebootRebootsThePC_OrSaysWhyNot()
        {
            Field("txtComputer").Text = "127.0.0.1";

            Assert.Empty(Click("btnReboot"));
            Assert.Equal("1", State("//PC[@Name='localhost']/@Reboots").Value);

            Field("txtComputer").Text = "PC7";
            Assert.Contains("0x800706BA", Assert.Single(Click("btnReboot")));
        }

        [Fact]
        public void MoveRenameAndRemoveTheAccount()
        {
            Field("txtComputer").Text = "PC1";
            Click("btnMove");
            Assert.Null(Account("CN=PC1" + Computers));
            Assert.NotNull(Account("CN=PC1,OU=Workstations,DC=corp,DC=example,DC=com"));

            Field("txtNewName").Text = "PC9";
            Click("btnRename");
            Assert.NotNull(Account("CN=PC9,OU=Workstations,DC=corp,DC=example,DC=com"));

            // Rename still targeted PC1 through txtComputer, so the field switches to PC9 only
            // afterwards.
            Field("txtComputer").Text = "PC9";
            Click("btnRemove");
            // This passes only if the renamed account was the last computer entry in the copy.
            Assert.Null(State("//Entry[@objectClass='computer']"));
        }
    }
}
