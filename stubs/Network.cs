// Stand-in state: the state of the System.Management and System.DirectoryServices stand-ins, kept in
// network.xml beside the program (or in the file that JOINDOMAIN_NETWORK names); read at each call,
// written after each change.
using System;
using System.IO;
using System.Xml;

namespace Stubs
{
    internal static class Network
    {
        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("JOINDOMAIN_NETWORK") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "network.xml"); }
        }

        internal static XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);
            return doc;
        }

        internal static void Save(XmlDocument doc)
        {
            doc.Save(FilePath);
        }

        // The first element of the XPath whose attribute equals value, case ignored; null where there is none.
        internal static XmlElement Find(XmlDocument doc, string xpath, string attribute, string value)
        {
            foreach (XmlElement element in doc.SelectNodes(xpath))
            {
                if (String.Equals(element.GetAttribute(attribute), value, StringComparison.OrdinalIgnoreCase))
                {
                    return element;
                }
            }
            return null;
        }
    }
}
