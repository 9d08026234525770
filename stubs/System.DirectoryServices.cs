// Stand-in for System.DirectoryServices (Active Directory), whose Mono version cannot bind the serverless
// "LDAP://<DN>" paths of a domain member: the domain is the one of network.xml (see Network.cs), its
// entries the elements with a distinguishedName. Only the members that WMI_Actions calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using Stubs;

namespace System.DirectoryServices
{
    public enum AuthenticationTypes { Secure = 1 }

    public class DirectoryEntry
    {
        internal string DN;

        public DirectoryEntry(string path) : this(path, null, null, AuthenticationTypes.Secure)
        {
        }

        // path: LDAP://<domain name> or LDAP://<DN>
        public DirectoryEntry(string path, string username, string password, AuthenticationTypes authenticationType)
        {
            // This stub ignores username, password and authentication type and looks the entry up
            // at once, so an unknown path throws here; System.DirectoryServices binds lazily on
            // first use and authenticates with the given credentials.
            string name = path.Substring("LDAP://".Length);
            XmlDocument doc = Network.Load();
            DN = (Network.Find(doc, "/Network/Domain", "Name", name) ?? Element(doc, name)).GetAttribute("distinguishedName");
        }

        public string Name => DN.Substring(0, DN.IndexOf(','));
        internal string ParentDN => DN.Substring(DN.IndexOf(',') + 1);
        public DirectoryEntry Parent => new DirectoryEntry("LDAP://" + ParentDN);
        public PropertyCollection Properties => new PropertyCollection(Element(Network.Load(), DN));
        public DirectoryEntries Children => new DirectoryEntries(this);

        public void MoveTo(DirectoryEntry newParent, string newName)
        {
            XmlDocument doc = Network.Load();
            string newDN = newName + "," + newParent.DN;
            Element(doc, DN).SetAttribute("distinguishedName", newDN);
            Network.Save(doc);
            DN = newDN;
        }

        public void Rename(string newName) => MoveTo(Parent, newName);

        /// <summary>
        /// Empty in this stub; the library's Close releases the resources held by the bound entry.
        /// </summary>
        public void Close()
        {
        }

        internal static COMException NoSuchObject() => new COMException("There is no such object on the server.", unchecked((int)0x80072030));

        internal static XmlElement Element(XmlDocument doc, string dn) => Network.Find(doc, "//*[@distinguishedName]", "distinguishedName", dn) ?? throw NoSuchObject();

        // The value of the entry's attribute, its name's case ignored (cn: from a CN= RDN); null where it has none.
        internal static string Attribute(XmlElement entry, string name)
        {
            string dn = entry.GetAttribute("distinguishedName");
            if (name.Equals("cn", StringComparison.OrdinalIgnoreCase) && dn.StartsWith("CN=", StringComparison.OrdinalIgnoreCase))
            {
                return dn.Substring(3, dn.IndexOf(',') - 3);
            }
            return entry.Attributes.Cast<XmlAttribute>().FirstOrDefault(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase))?.Value;
        }
    }

    public class DirectoryEntries
    {
        private DirectoryEntry container;

        internal DirectoryEntries(DirectoryEntry container) => this.container = container;

        // Deletes a direct child of the container, as ADSI does; anything else is no such object.
        public void Remove(DirectoryEntry entry)
        {
            if (!String.Equals(entry.ParentDN, container.DN, StringComparison.OrdinalIgnoreCase))
            {
                throw DirectoryEntry.NoSuchObject();
            }
            XmlDocument doc = Network.Load();
            XmlElement element = DirectoryEntry.Element(doc, entry.DN);
            element.ParentNode.RemoveChild(element);
            Network.Save(doc);
        }
    }

    public class PropertyCollection
    {
        private XmlElement entry;

        internal PropertyCollection(XmlElement entry) => this.entry = entry;

        public PropertyValueCollection this[string propertyName] => new PropertyValueCollection { Value = DirectoryEntry.Attribute(entry, propertyName) };
    }

    public class PropertyValueCollection
    {
        public object Value { get; internal set; }
    }

    public class DirectorySearcher
    {
        private DirectoryEntry searchRoot;

        public DirectorySearcher(DirectoryEntry searchRoot) => this.searchRoot = searchRoot;

        public string Filter { get; set; }

        public SearchResult FindOne() => FindAll().FirstOrDefault();

        // The entries of the root's subtree that match the filter.
        public SearchResultCollection FindAll()
        {
            List<SearchResult> found = new List<SearchResult>();
            foreach (XmlElement entry in Network.Load().SelectNodes("//*[@distinguishedName]"))
            {
                string dn = entry.GetAttribute("distinguishedName");
                int position = 0;
                if (("," + dn).EndsWith("," + searchRoot.DN, StringComparison.OrdinalIgnoreCase) && Matches(entry, ref position))
                {
                    found.Add(new SearchResult { Path = "LDAP://" + dn });
                }
            }
            return new SearchResultCollection(found);
        }

        // Whether the entry matches the filter's term at position, (&...), (|...) or (attribute=value); position then stands behind it.
        private bool Matches(XmlElement entry, ref int position)
        {
            // Only &, | and plain equality terms are parsed; the !, >= and <= operators and *
            // wildcards, which LDAP filters allow, are not handled, and a * is compared literally.
            char op = Filter[++position];
            bool result = op == '&';
            if (op == '&' || op == '|')
            {
                position++;
                while (Filter[position] == '(')
                {
                    bool term = Matches(entry, ref position);
                    result = op == '&' ? result && term : result || term;
                }
            }
            else
            {
                int end = Filter.IndexOf(')', position);
                string[] pair = Filter.Substring(position, end - position).Split(new[] { '=' }, 2);
                string value = Regex.Replace(pair[1], @"\\([0-9a-fA-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString());
                result = String.Equals(DirectoryEntry.Attribute(entry, pair[0]), value, StringComparison.OrdinalIgnoreCase);
                position = end;
            }
            position++;
            return result;
        }
    }

    public class SearchResult
    {
        public string Path { get; internal set; }

        public DirectoryEntry GetDirectoryEntry() => new DirectoryEntry(Path);
    }

    public class SearchResultCollection : ReadOnlyCollection<SearchResult>
    {
        internal SearchResultCollection(IList<SearchResult> list) : base(list)
        {
        }
    }
}
