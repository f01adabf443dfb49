/*
 * Loads the saved settings XML once, when constructed, and answers each getter by looking up one
 * child element of the dXBMC root, falling back to a fixed default. Boolean getters go through the
 * string lookup and parse its text, so both kinds share the same missing-element rule.
 */
using System;
using System.IO;
using System.Xml;

namespace dXBMC
{
    /// <summary>
    /// Reads the settings that Form1.updateSettings saves, giving the form's first values where none are saved
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// Stays empty when no file is found, so every lookup then finds nothing and each getter
        /// returns its default.
        /// </summary>
        private XmlDocument settings = new XmlDocument();

        public Settings()
        {
            // The path is relative, so it resolves against the process's current directory; a file
            // that is not well-formed makes Load throw out of the constructor.
            if (File.Exists("Data Folder\\Program Files\\Settings\\Settings.xml"))
            {
                using (Stream file = File.OpenRead("Data Folder\\Program Files\\Settings\\Settings.xml"))
                    settings.Load(file);
            }
        }

        /// <summary>
        /// reads one element of the saved settings
        /// </summary>
        /// <param name="name">
        /// element name as updateSettings writes it
        /// </param>
        /// <param name="first">
        /// value to use when the element is not saved
        /// </param>
        private String read(String name, String first)
        {
            // name is joined into the XPath as is, so it must be a plain element name; only the
            // first matching child of the root counts.
            XmlNode node = settings.SelectSingleNode("/dXBMC/" + name);
            if (node == null)
                return first;
            // An element that exists but is empty gives "", not the default.
            return node.InnerText;
        }

        private bool read(String name, bool first)
        {
            // The default round-trips as text: false becomes "False" and parses back; saved text
            // other than true or false, ignoring case and surrounding spaces, throws
            // FormatException.
            return Convert.ToBoolean(read(name, Convert.ToString(first)));
        }

        public bool getcBatch() { return read("cbatch", false); }
        public String getBuildType() { return read("buildtype", ""); }
        public bool getcRebuild() { return read("crebuild", false); }
        public bool getcSources() { return read("csources", false); }
        public String getrarName() { return read("rarname", "default"); }
        public bool getcFtp() { return read("cftp", false); }
        public String getIp() { return read("ip", "IP"); }
        public String getPort() { return read("port", "Port"); }
        public String getUser() { return read("user", "Username"); }
        public String getPass() { return read("pass", "Pass"); }
        public String getPath() { return read("path", "Path"); }
        /// <summary>
        /// Unlike the other boolean settings, this one defaults to true.
        /// </summary>
        public bool getrRar() { return read("rrar", true); }
        public bool getrFolder() { return read("rfolder", false); }
        public String getRename() { return read("rename", "XBMC"); }
        public bool getcOverwrite() { return read("coverwrite", false); }
        public bool getcDelete() { return read("cdelete", false); }
        public bool getcEmail() { return read("cemail", false); }
        public String getEmail() { return read("email", "Email to"); }
        public String getsmtpUser() { return read("smtpuser", "Username"); }
        public String getsmtpPass() { return read("smtppass", "Pass"); }
        public bool getcGoogle() { return read("cgoogle", false); }
        public String getsmtpServer() { return read("smtpserver", "Custom SMTP Server"); }
        public String getsmtpPort() { return read("smtpport", "Port"); }
        public bool getSsl() { return read("ssl", false); }
        public bool getcShutdown() { return read("cshutdown", false); }
        public String getSkins() { return read("skins", ""); }
        public String getScripts() { return read("scripts", ""); }
        public String getVSlocation() { return read("vslocation", ""); }
        public String getWRlocation() { return read("wrlocation", ""); }
    }
}
