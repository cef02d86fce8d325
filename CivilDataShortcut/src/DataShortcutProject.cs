using System.IO;
using System.Xml;

namespace CivilDataShortcut
{
    /// <summary>
    /// A data-shortcut project: a folder holding _Shortcuts\ShortcutsHistory.xml. Its uuid is the
    /// project name, '-' and a unique rest. Each data shortcut is an XML file in a subfolder of
    /// _Shortcuts that names its source drawing.
    /// </summary>
    public class DataShortcutProject
    {
        private string m_folder;
        private string m_id;

        private DataShortcutProject(string folder, string id)
        {
            m_folder = folder;
            m_id = id;
        }

        public string ID
        {
            get { return m_id; }
        }

        /// <summary>
        /// The name part of a uuid: the text before its first '-', or the whole id without one.
        /// </summary>
        public static string NameFromID(string id)
        {
            int index = id.IndexOf('-');
            return index < 0 ? id : id.Substring(0, index);
        }

        /// <summary>
        /// Opens the project that "&lt;folder&gt;\&lt;Name&gt;.CivilDSProj" stands for, kept in the folder of
        /// the same name. Returns null when the file, the history file or its uuid is missing.
        /// </summary>
        public static DataShortcutProject OpenByDMSPRJ(string path)
        {
            if (!File.Exists(path))
                return null;

            string folder = Path.ChangeExtension(path, null);
            string historyLocation = Path.Combine(folder, @"_Shortcuts\ShortcutsHistory.xml");
            if (!File.Exists(historyLocation))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.Load(historyLocation);
            var shortProjectIdNode = doc.SelectSingleNode("History/ShortProjectID") as XmlElement;
            if (shortProjectIdNode == null || string.IsNullOrEmpty(shortProjectIdNode.GetAttribute("uuid")))
                return null;

            return new DataShortcutProject(folder, shortProjectIdNode.GetAttribute("uuid"));
        }

        /// <summary>
        /// Copies the source drawing of each data shortcut out of the DMS. A drawing is its
        /// SourceFileName in the SourceFilePath folder, taken from the project folder. Returns true
        /// when at least one drawing was copied out.
        /// </summary>
        public bool UpdateAllDataShortcutDWGs()
        {
            WDManager.WriteLog("DataShortcutProject: UpdateAllDataShortcutDWGs:" + m_id);
            string shortcutsLocation = Path.Combine(m_folder, "_Shortcuts");
            if (!Directory.Exists(shortcutsLocation))
                return false;

            var result = false;
            foreach (string typeFolder in Directory.GetDirectories(shortcutsLocation))
            {
                foreach (string shortcut in Directory.GetFiles(typeFolder, "*.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(shortcut);
                    var fileNameNode = doc.SelectSingleNode("//SourceFileName");
                    var filePathNode = doc.SelectSingleNode("//SourceFilePath");
                    if (fileNameNode == null || filePathNode == null)
                        continue;

                    string drawing = Path.Combine(Path.Combine(m_folder, filePathNode.InnerText), fileNameNode.InnerText);
                    string odmaid = WDManager.Dms.GetOdmaidByFilename(drawing);
                    if (!string.IsNullOrEmpty(odmaid) && WDManager.Dms.CopyOutDocument(odmaid, ""))
                        result = true;
                }
            }
            return result;
        }
    }
}
