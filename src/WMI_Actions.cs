/*
 * Manages the domain membership of a remote Windows machine through WMI and edits its computer
 * account in Active Directory. joinDomain connects to root\cimv2 as the target's local
 * administrator and calls JoinDomainOrWorkgroup on Win32_ComputerSystem. On success it moves the
 * new account into an OU with moveInAD and then restarts the machine with wmiReboot. The other
 * methods work on their own, and checkAccount records in joinFlag whether a matching account
 * exists. The public methods report errors to the user in message boxes instead of throwing, so
 * callers can't tell from a return value whether a step worked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.DirectoryServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace JoinDomain
{
    class WMI_Actions
    {
        /// <summary>
        /// Backing field for joinFlag; checkAccount sets it, and it keeps its last value if the
        /// search throws.
        /// </summary>
        private bool accountExists = false;
        private string clearPwd = String.Empty;
        private string ad_move_dest = String.Empty;

        public bool joinFlag
        {
            get { return accountExists; }
            set { accountExists = value; }
        }

        /// <summary>
        /// Makes a value fit inside a single-quoted WQL literal. Backslashes are doubled first,
        /// then quotes get a backslash, so the backslashes added for quotes are not doubled again,
        /// e.g. O'Neil becomes O\'Neil. Null passes through.
        /// </summary>
        private static string escapeWql(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Hex-escapes the characters that carry meaning in an LDAP filter value. Backslash is
        /// replaced first so the escapes added after it stay intact, e.g. "pc(1)" becomes
        /// "pc\281\29". Null passes through.
        /// </summary>
        private static string escapeLdap(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }
        
        public void joinDomain(string Computer, string CompPwd, string Domain, string DomPwd, string UserName, bool JFlag, string OU)
        {
            // Option bits for JoinDomainOrWorkgroup: 1 joins the domain and 2 also creates the
            // computer account. JFlag true gives 1 (the account is expected to exist); false gives
            // 3.
            uint joinDomainFlag = 1;
            uint acctCreateFlag = 2;
            uint value = 0;

            if (JFlag){
                value = joinDomainFlag;
            }else{
                value = joinDomainFlag | acctCreateFlag;
            }

            try
            {
                object[] parameters;

                parameters = new object[5];
                parameters[0] = Domain;
                parameters[1] = DomPwd;
                // Index 3, the account OU, stays null, so no OU is passed to the join; moveInAD
                // places the account afterwards.
                parameters[2] = Domain + "\\" + UserName;
                parameters[4] = value;
                string oQuery = String.Empty;
                String tempScope = "\\\\" + Computer + "\\root\\cimv2";
                ConnectionOptions scopeOptions = new ConnectionOptions();

                scopeOptions.Authentication = AuthenticationLevel.PacketPrivacy;
                scopeOptions.Impersonation = ImpersonationLevel.Impersonate;
                scopeOptions.EnablePrivileges = true;
                // Connects as the target's local administrator account with CompPwd; PacketPrivacy
                // encrypts the WMI traffic.
                scopeOptions.Username = Computer + "\\administrator";
                scopeOptions.Password = CompPwd;

                ManagementScope Scope = new ManagementScope(tempScope, scopeOptions);

                // A dotted-quad address can't match Win32_ComputerSystem.Name, so an IP target
                // queries every instance, and a machine has only one. A host name is filtered by
                // Name instead.
                Match ipAddress = Regex.Match(Computer, "^[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}$");

                if (ipAddress.Value != "")
                {
                    oQuery = "SELECT * FROM Win32_ComputerSystem";
                }
                else
                {
                    oQuery = "SELECT * FROM Win32_ComputerSystem WHERE Name = '" + escapeWql(Computer) + "'";
                }

                ObjectQuery objquery = new ObjectQuery(oQuery);
                ManagementObjectSearcher query = new ManagementObjectSearcher(Scope, objquery);
                foreach (ManagementObject WmiClass in query.Get())
                {
                    // Execute the method and obtain the return values. 
                    object Result = WmiClass.InvokeMethod("JoinDomainOrWorkgroup", parameters);

                    // Display the results
                    Int32 WMIReturn = Convert.ToInt32(Result); 

                    // On success the account is moved while the machine is still up, and the
                    // reboot comes last because the join takes effect only after a restart.
                    if (WMIReturn == 0)
                    {
                        MessageBox.Show(Computer + " joined to " + Domain);
                        moveInAD(Computer, Domain, OU);
                        wmiReboot(Computer, CompPwd);
                    }
                    else
                    {
                        string errMsg = String.Empty;
                        // Maps the join's Win32 error codes to text; a code not listed leaves
                        // errMsg empty, so an empty message box is shown.
                        switch (WMIReturn)
                        {
                            case 5:
                                errMsg = "Access is denied";
                                break;
                            case 87:
                                errMsg = "The parameter is incorrect";
                                break;
                            case 110:
                                errMsg = "The system cannot open the specified object";
                                break;
                            case 1323:
                                errMsg = "Unable to update the password";
                                break;
                            case 1326:
                                errMsg = "Logon failure: unknown username or bad password";
                                break;
                            case 1355:
                                errMsg = "The specified domain either does not exist or could not be contacted";
                                break;
                            case 2224:
                                errMsg = "The account already exists";
                                break;
                            case 2691:
                                errMsg = "The machine is already joined to the domain";
                                break;
                            case 2692:
                                errMsg = "The machine is not currently joined to a domain";
                                break; 
                        }
                        MessageBox.Show(errMsg);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // These are HRESULTs in the exception text: 0x800706BA means the RPC server is
                // unavailable (the host can't be reached), and 0x80070005 means access is denied.
                if (ex.Message.Contains("0x800706BA"))
                {
                    MessageBox.Show("Could not locate " + Computer + " - Please be sure that you have entered the correct system name.");
                }
                else if (ex.Message.Contains("0x80070005"))
                {
                    MessageBox.Show("Access to PC refused! Please try a different 'Administrator' password.");
                    CompPwd = "";
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }


        
        public void unjoinDomain(string Computer, string CompPwd)
        {
            uint value = 0;
     
            try
            {
                object[] parameters;

                // Password and user stay null and the option word is 0, so no unjoin flags are
                // passed, such as the one that disables the account.
                parameters = new object[]{null, null, value};
                string oQuery = String.Empty;
                String tempScope = "\\\\" + Computer + "\\root\\cimv2";
                ConnectionOptions scopeOptions = new ConnectionOptions();

                scopeOptions.Authentication = AuthenticationLevel.PacketPrivacy;
                scopeOptions.Impersonation = ImpersonationLevel.Impersonate;
                scopeOptions.EnablePrivileges = true;
                scopeOptions.Username = Computer + "\\administrator";
                scopeOptions.Password = CompPwd;

                ManagementScope Scope = new ManagementScope(tempScope, scopeOptions);

                // The same IP-versus-name choice of query as in joinDomain.
                Match ipAddress = Regex.Match(Computer, "^[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}$");

                if (ipAddress.Value != "")
                {
                    oQuery = "SELECT * FROM Win32_ComputerSystem";
                }
                else
                {
                    oQuery = "SELECT * FROM Win32_ComputerSystem WHERE Name = '" + escapeWql(Computer) + "'";
                }

                ObjectQuery objquery = new ObjectQuery(oQuery);
                ManagementObjectSearcher query = new ManagementObjectSearcher(Scope, objquery);
                foreach (ManagementObject WmiClass in query.Get())
                {
                    // Execute the method and obtain the return values. 
                    object Result = WmiClass.InvokeMethod("UnjoinDomainOrWorkgroup", parameters);

                    Int32 WMIReturn = Convert.ToInt32(Result); 
                    if (WMIReturn != 0)
                    {
                        MessageBox.Show("Could not unjoin " + Computer + " - error " + WMIReturn);
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (ex.Message.Contains("0x800706BA"))
                {
                    MessageBox.Show("Could not locate " + Computer + " - Please be sure that you have entered the correct system name.");
                }
                else if (ex.Message.Contains("0x80070005"))
                {
                    MessageBox.Show("Access to PC refused! Please try a different 'Administrator' password.");
                    CompPwd = "";
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        public void wmiReboot(string Computer, string CompPwd)
        {
            try
            {
                // Only privileges are set here; EnablePrivileges lets the call hold the shutdown
                // privilege that Reboot needs.
                ConnectionOptions options = new ConnectionOptions();
                options.EnablePrivileges = true;
                options.Username = Computer + "\\administrator";
                options.Password = CompPwd;

                ManagementScope scope = new ManagementScope("\\\\" + Computer + "\\root\\cimv2", options);
                ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(scope, query);
                ManagementObjectCollection queryCollection = searcher.Get();
                foreach (ManagementObject mObj in queryCollection)
                {
                    // A one-element argument list holding an empty string.
                    string[] ParamList = new string[1]{""};
                    Int32 WMIReturn = Convert.ToInt32(mObj.InvokeMethod("Reboot", ParamList));
                    if (WMIReturn != 0)
                    {
                        MessageBox.Show("Could not reboot " + Computer + " - error " + WMIReturn);
                    }
                } 
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void removeFromAD(string Computer, string Domain)
        {
            try
            {
                // Binds to the domain with the current user's credentials and searches for
                // computers whose cn or dn equals Computer.
                DirectoryEntry startDE = new DirectoryEntry("LDAP://" + Domain);
                DirectorySearcher ds = new DirectorySearcher(startDE);
                ds.Filter = "(&(objectClass=computer)(|(cn=" + escapeLdap(Computer) + ")(dn=" + escapeLdap(Computer) + ")))";
                foreach (SearchResult result in ds.FindAll())
                {
                    if (result != null)
                    {
                        MessageBox.Show("computer GetDirectoryEntry():" + result.Path + "\ncomputer path: " + result.Path);
                        DirectoryEntry computer = new DirectoryEntry(result.Path);
                        // Deletes each match through its parent container's Children collection,
                        // so every match is removed, not only the first.
                        computer.Parent.Children.Remove(computer);
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void moveInAD(string Computer, string Domain, string OU)
        {
            try
            {
                // Secure authentication with a null user and password uses the caller's own
                // Windows credentials.
                DirectoryEntry startDE = new DirectoryEntry("LDAP://" + Domain, null, null, AuthenticationTypes.Secure);
                DirectorySearcher searcher = new DirectorySearcher(startDE);
                searcher.Filter = "(&(objectClass=computer)(|(cn=" + escapeLdap(Computer) + ")(dn=" + escapeLdap(Computer) + ")))";
                SearchResult result = searcher.FindOne();

                // If no account matches, nothing is moved and no message is shown.
                if (result != null)
                {
                    DirectoryEntry computerAccount = result.GetDirectoryEntry();
                    // Binds again by the account's distinguishedName. from.Name is its relative
                    // name, such as "CN=PC01", so MoveTo keeps the name and changes only the
                    // container. OU must be a full DN, e.g. "OU=Laptops,DC=ad,DC=local".
                    string DN = computerAccount.Properties["distinguishedName"].Value.ToString();

                    DirectoryEntry from = new DirectoryEntry("LDAP://" + DN);
                    DirectoryEntry to = new DirectoryEntry("LDAP://" + OU);
                    string oCN = from.Name;

                    from.MoveTo(to, oCN);
                    startDE.Close();
                    from.Close();
                    to.Close();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void checkAccount(string Computer, string Domain)
        {
            try
            {
                DirectoryEntry startDE = new DirectoryEntry("LDAP://" + Domain);
                DirectorySearcher searcher = new DirectorySearcher(startDE);
                searcher.Filter = "(&(objectClass=computer)(|(cn=" + escapeLdap(Computer) + ")(dn=" + escapeLdap(Computer) + ")))";
                // FindOne returns null when no computer matches, which clears joinFlag.
                SearchResult result = searcher.FindOne();

                if (result != null)
                {
                    joinFlag = true;
                }
                else
                {
                    joinFlag = false;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void adRename(string Old_Name, string New_Name, string Domain)
        {
            try
            {
                DirectoryEntry startDE = new DirectoryEntry("LDAP://" + Domain, null, null, AuthenticationTypes.Secure);
                DirectorySearcher searcher = new DirectorySearcher(startDE);
                searcher.Filter = "(&(objectClass=computer)(|(cn=" + escapeLdap(Old_Name) + ")(dn=" + escapeLdap(Old_Name) + ")))";
                SearchResult result = searcher.FindOne();

                if (result != null)
                {
                    DirectoryEntry computerAccount = result.GetDirectoryEntry();
                    string DN = computerAccount.Properties["distinguishedName"].Value.ToString();

                    DirectoryEntry from = new DirectoryEntry("LDAP://" + DN);

                    // Changes only the relative name to CN=New_Name, so the account stays in its
                    // container; only the first match is renamed.
                    from.Rename("CN=" + New_Name);
                    from.Close();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        public void testFunction()
        {

        }
    }
}
