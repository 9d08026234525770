/*
 * Reads and writes Settings.xml in the application's startup folder, which holds the default
 * domain, a list of named OU destinations and an encrypted machine password. Each read loads the
 * file again and expects the element paths that CreateSettingsFile writes. getMachineInfo decrypts
 * the password with Crypto_Actions and its built-in key. readOUSettings and getMachineInfo store
 * the domain they read in the Domain property.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.Collections;

namespace JoinDomain
{
    class XML_Actions
    {
        /// <summary>
        /// Folder holding Settings.xml; each method appends "\Settings.xml" to it.
        /// </summary>
        public string myPath = Application.StartupPath;
        private string clearpwd;
        private string domain, ou;

        public string ClearPwd
        {
            get { return clearpwd; }
            set { clearpwd = value; }
        }
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }
        public string OrgUnit
        {
            get { return ou; }
            set { ou = value; }
        }

        public Hashtable readOUSettings()
        {
            Hashtable returnHT = new Hashtable();
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched.
            doc.XmlResolver = null;

            doc.Load(myPath + "\\Settings.xml");

            XmlNode ad_Node = doc.SelectSingleNode("/Settings_Root/AD_Settings/default_domain");
            Domain = ad_Node.InnerText;
            XmlNodeList OUNodes = doc.GetElementsByTagName("OU");

            foreach (XmlNode xn in OUNodes)
            {
                // GetElementsByTagName finds OU elements anywhere in the file. Each is keyed by
                // its Name attribute, and the value is its text with CRLFs removed and trimmed,
                // e.g. <OU Name="Default"><Dest>OU=X</Dest></OU> gives "Default" to "OU=X". A
                // repeated Name makes Hashtable.Add throw, and so does an OU without a Name.
                returnHT.Add(xn.Attributes["Name"].Value, xn.InnerText.Replace("\r\n","").Trim());
            }

            return returnHT;
        }

        public Hashtable getMachineInfo()
        {
            Hashtable returnHT = new Hashtable();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            doc.Load(myPath + "\\Settings.xml");

            XmlNode enc_Machine_PWD = doc.SelectSingleNode("/Settings_Root/Account_Settings/machine_key");
            XmlNode ad_Node = doc.SelectSingleNode("/Settings_Root/AD_Settings/default_domain");
            Domain = ad_Node.InnerText;

            // An empty machine_key gives an empty password. So does a key that fails to decrypt,
            // because decryptString returns an empty string then.
            if (enc_Machine_PWD.InnerText != "")
            {
                Crypto_Actions crypt_pass = new Crypto_Actions();
                string uPass = enc_Machine_PWD.InnerText;
                ClearPwd = crypt_pass.decryptString(uPass, crypt_pass.sKey);
            }
            else
            {
                ClearPwd = "";
            }

            // Callers read the results under the keys "PWD" and "Domain".
            returnHT.Add("PWD", ClearPwd);
            returnHT.Add("Domain", Domain);

            return returnHT;
        }

        public string getOU(string Node_Attr)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(myPath + "\\Settings.xml");

            // Node_Attr must match the Name of an existing OU under Move_To; otherwise
            // SelectSingleNode returns null and reading InnerText throws. The text returned
            // includes the text of any child Dest element.
            XmlNode OU_Dest = doc.SelectSingleNode("/Settings_Root/AD_Settings/Move_To/OU[@Name='" + Node_Attr + "']");

            return OU_Dest.InnerText;
        }


        /// <summary>
        /// Writes a skeleton with empty values and one OU named Default that holds an empty Dest,
        /// replacing any file already at that path.
        /// </summary>
        public void CreateSettingsFile()
        {
            XmlDocument XmlDoc = new XmlDocument();
            //Create the XML Declaration, and append it to XML document
            XmlNode dec = XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlDoc.AppendChild(dec);

            //Create the root element
            XmlNode Node_Settings_Root = XmlDoc.CreateElement("Settings_Root");
            XmlDoc.AppendChild(Node_Settings_Root);

            //Create Account element
            XmlNode Node_Account_Settings_Root = XmlDoc.CreateElement("Account_Settings");
            Node_Settings_Root.AppendChild(Node_Account_Settings_Root);
            //Create machine account element
            XmlNode Node_Machine_Account = XmlDoc.CreateElement("machine_account");
            Node_Machine_Account.AppendChild(XmlDoc.CreateTextNode(""));
            Node_Account_Settings_Root.AppendChild(Node_Machine_Account);
            //Create machine password element
            XmlNode Node_Machine_Key = XmlDoc.CreateElement("machine_key");
            Node_Machine_Key.AppendChild(XmlDoc.CreateTextNode(""));
            Node_Account_Settings_Root.AppendChild(Node_Machine_Key);

            XmlNode Node_AD_Root = XmlDoc.CreateElement("AD_Settings");
            Node_Settings_Root.AppendChild(Node_AD_Root);

            XmlNode Node_Default_Domain = XmlDoc.CreateElement("default_domain");
            Node_Default_Domain.AppendChild(XmlDoc.CreateTextNode(""));
            Node_AD_Root.AppendChild(Node_Default_Domain);

            XmlNode Node_Move_To = XmlDoc.CreateElement("Move_To");
            Node_AD_Root.AppendChild(Node_Move_To);

            XmlNode Node_OU = XmlDoc.CreateElement("OU");
            XmlAttribute nodeattr = XmlDoc.CreateAttribute("Name");
            nodeattr.Value = "Default";
            Node_OU.Attributes.Append(nodeattr);
            Node_Move_To.AppendChild(Node_OU);

            XmlNode Node_OU_Loc = XmlDoc.CreateElement("Dest");
            Node_OU_Loc.AppendChild(XmlDoc.CreateTextNode(""));
            Node_OU.AppendChild(Node_OU_Loc);

           
            XmlDoc.Save(myPath + "\\Settings.xml");
        }

    }
}
