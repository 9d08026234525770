/*
 * Runs the main window. On load it creates Settings.xml through XML_Actions if the file is
 * missing, lists the OU names it holds and fills the administrator password and domain boxes from
 * getMachineInfo. After that, each button passes the current contents of the boxes to a single
 * call on a freshly built Ping_Actions, WMI_Actions or Crypto_Actions, so the form keeps no state
 * outside its controls. Join and Move turn the OU name picked in the list into a value through
 * getOU just before the call.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace JoinDomain
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            XML_Actions xmlAction = new XML_Actions();
            // readOUSettings and getMachineInfo below read this file, so on a first start it is
            // created before either runs.
            if (!File.Exists(xmlAction.myPath + "\\Settings.xml"))
            {
                xmlAction.CreateSettingsFile();
            }

            foreach (DictionaryEntry ou in xmlAction.readOUSettings())
            {
                // Only the keys are shown in the list; Join and Move later hand the selected key
                // text to getOU.
                cmbOU.Items.Add(ou.Key);
            }
            // With an empty list nothing is selected, and cmbOU.Text stays empty when it is passed
            // to getOU.
            if (cmbOU.Items.Count > 0)
            {
                cmbOU.SelectedIndex = 0;
            }

            Hashtable machineInfo = xmlAction.getMachineInfo();
            // A Hashtable gives null for a missing key, so ToString would throw here unless
            // getMachineInfo supplies both PWD and Domain.
            txtAdminPwd.Text = machineInfo["PWD"].ToString();
            txtDomain.Text = machineInfo["Domain"].ToString();
        }

        private void btnPing_Click(object sender, EventArgs e)
        {
            Ping_Actions pingAction = new Ping_Actions();
            // The typed text is resolved to an address, and that address is resolved back to a
            // name, so the message shows both forms.
            if (pingAction.chkForLife(txtComputer.Text))
            {
                string ipAddress = pingAction.cvtNameToIp(txtComputer.Text);
                MessageBox.Show(txtComputer.Text + " is alive\nIP address: " + ipAddress + "\nName: " + pingAction.cvtIpToName(ipAddress));
            }
            else
            {
                MessageBox.Show(txtComputer.Text + " is not responding");
            }
        }

        private void btnJoin_Click(object sender, EventArgs e)
        {
            WMI_Actions wmiAction = new WMI_Actions();
            XML_Actions xmlAction = new XML_Actions();
            wmiAction.checkAccount(txtComputer.Text, txtDomain.Text);
            // checkAccount runs first on the same WMI_Actions instance whose joinFlag is then
            // passed to joinDomain.
            wmiAction.joinDomain(txtComputer.Text, txtAdminPwd.Text, txtDomain.Text, txtDomPwd.Text, txtDomUser.Text, wmiAction.joinFlag, xmlAction.getOU(cmbOU.Text));
        }

        private void btnUnjoin_Click(object sender, EventArgs e)
        {
            new WMI_Actions().unjoinDomain(txtComputer.Text, txtAdminPwd.Text);
        }

        private void btnReboot_Click(object sender, EventArgs e)
        {
            new WMI_Actions().wmiReboot(txtComputer.Text, txtAdminPwd.Text);
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            new WMI_Actions().moveInAD(txtComputer.Text, txtDomain.Text, new XML_Actions().getOU(cmbOU.Text));
        }

        private void btnRename_Click(object sender, EventArgs e)
        {
            new WMI_Actions().adRename(txtComputer.Text, txtNewName.Text, txtDomain.Text);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            new WMI_Actions().removeFromAD(txtComputer.Text, txtDomain.Text);
        }

        private void btnEncrypt_Click(object sender, EventArgs e)
        {
            Crypto_Actions cryptAction = new Crypto_Actions();
            // The machine key is computed from the administrator password box, not the domain
            // password, using the sKey of a new Crypto_Actions; decryptString with the same sKey
            // gives the password back.
            txtMachineKey.Text = cryptAction.encryptString(txtAdminPwd.Text, cryptAction.sKey);
        }
    }
}
