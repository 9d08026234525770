// Stand-in for System.Management (WMI on the remote PCs), which Mono does not implement: the PCs are
// those of network.xml (see Network.cs). Only the members that WMI_Actions calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using Stubs;

namespace System.Management
{
    public enum AuthenticationLevel { PacketPrivacy = 6 }

    public enum ImpersonationLevel { Impersonate = 3 }

    public class ConnectionOptions
    {
        public AuthenticationLevel Authentication { get; set; }
        public ImpersonationLevel Impersonation { get; set; }
        public bool EnablePrivileges { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class ManagementScope
    {
        internal string Computer;
        internal ConnectionOptions Options;

        // path: \\NAME\root\cimv2
        public ManagementScope(string path, ConnectionOptions options)
        {
            Computer = path.Split('\\')[2];
            Options = options;
        }
    }

    public class ObjectQuery
    {
        internal string QueryString;

        public ObjectQuery(string query) => QueryString = query;
    }

    public class ManagementObjectSearcher
    {
        private ManagementScope scope;
        private ObjectQuery query;

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            this.scope = scope;
            this.query = query;
        }

        // The PC of the scope, where it has what the WHERE clause asks (SELECT * FROM class [WHERE property = 'value']).
        public ManagementObjectCollection Get()
        {
            XmlDocument doc = Network.Load();
            XmlElement pc = Network.Find(doc, "/Network/PC", "Name", scope.Computer) ?? Network.Find(doc, "/Network/PC", "IPAddress", scope.Computer);
            if (pc == null)
            {
                throw new COMException("The RPC server is unavailable. (Exception from HRESULT: 0x800706BA)", unchecked((int)0x800706BA));
            }
            // This stub checks only the password and ignores the username and the authentication
            // and impersonation levels; WMI authenticates the user and password together.
            if (scope.Options.Password != pc.GetAttribute("Password"))
            {
                throw new UnauthorizedAccessException("Access is denied. (Exception from HRESULT: 0x80070005 (E_ACCESSDENIED))");
            }

            List<ManagementObject> found = new List<ManagementObject>();
            // This stub accepts only SELECT * FROM class with at most one WHERE property = 'value'
            // term; it never checks the class, and the PC element answers for any class name,
            // unlike WQL.
            string className = Regex.Match(query.QueryString, @"FROM (\w+)").Groups[1].Value;
            Match where = Regex.Match(query.QueryString, @" WHERE (\w+) = '(.*)'$");
            if (!where.Success || String.Equals(pc.GetAttribute(where.Groups[1].Value), Regex.Replace(where.Groups[2].Value, @"\\(.)", "$1"), StringComparison.OrdinalIgnoreCase))
            {
                found.Add(new ManagementObject(pc.GetAttribute("Name"), className, scope.Options.EnablePrivileges));
            }
            return new ManagementObjectCollection(found);
        }
    }

    public class ManagementObjectCollection : ReadOnlyCollection<ManagementObject>
    {
        internal ManagementObjectCollection(IList<ManagementObject> list) : base(list)
        {
        }
    }

    public class ManagementObject
    {
        private string computer, className;
        private bool enablePrivileges;

        internal ManagementObject(string computer, string className, bool enablePrivileges)
        {
            this.computer = computer;
            this.className = className;
            this.enablePrivileges = enablePrivileges;
        }

        // Returns the method's return value, as WMI does: 0 on success, else a Win32 error code.
        public object InvokeMethod(string methodName, object[] args)
        {
            XmlDocument doc = Network.Load();
            XmlElement pc = Network.Find(doc, "/Network/PC", "Name", computer);
            uint result = 0;
            switch (className + "." + methodName)
            {
                case "Win32_ComputerSystem.JoinDomainOrWorkgroup":
                    result = Join(doc, pc, (string)args[0], (string)args[1], (string)args[2], Convert.ToUInt32(args[4]));
                    break;
                case "Win32_ComputerSystem.UnjoinDomainOrWorkgroup":
                    _ = (string)args[0]; // Password: another type is a type mismatch
                    result = pc.GetAttribute("Domain") == String.Empty ? 2692u : 0u;
                    pc.SetAttribute("Domain", String.Empty);
                    break;
                case "Win32_OperatingSystem.Reboot":
                    result = enablePrivileges ? 0u : 1314u; // 1314: a required privilege is not held
                    // Nothing is rebooted here. The PC's Reboots count is raised, and the change
                    // is saved only when privileges were enabled.
                    pc.SetAttribute("Reboots", (Int32.Parse(pc.GetAttribute("Reboots")) + 1).ToString());
                    break;
                default:
                    throw new COMException("Not found", unchecked((int)0x80041002));
            }
            if (result == 0)
            {
                Network.Save(doc);
            }
            return result;
        }

        // options: 1 join, 2 create the computer account.
        private static uint Join(XmlDocument doc, XmlElement pc, string domainName, string password, string userName, uint options)
        {
            if (pc.GetAttribute("Domain") != String.Empty)
            {
                return 2691;
            }
            XmlElement domain = Network.Find(doc, "/Network/Domain", "Name", domainName);
            if (domain == null)
            {
                return 1355;
            }
            if (!String.Equals(userName, domain.GetAttribute("Name") + "\\" + domain.GetAttribute("User"), StringComparison.OrdinalIgnoreCase) || password != domain.GetAttribute("Password"))
            {
                return 1326;
            }
            if ((options & 2) != 0)
            {
                string cn = "CN=" + pc.GetAttribute("Name");
                foreach (XmlElement entry in domain.SelectNodes("Entry[@objectClass='computer']"))
                {
                    if (entry.GetAttribute("distinguishedName").StartsWith(cn + ",", StringComparison.OrdinalIgnoreCase))
                    {
                        return 2224;
                    }
                }
                XmlElement account = doc.CreateElement("Entry");
                account.SetAttribute("distinguishedName", cn + ",CN=Computers," + domain.GetAttribute("distinguishedName"));
                account.SetAttribute("objectClass", "computer");
                domain.AppendChild(account);
            }
            pc.SetAttribute("Domain", domain.GetAttribute("Name"));
            return 0;
        }
    }
}
