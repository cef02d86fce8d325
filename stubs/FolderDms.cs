// Stand-in for the document management server, which can't be had here: a folder on disk is the
// server's store. A document is a file under the store; its working copy is the file at the same
// relative path under the working root, and its ODMA id is made from that relative path.
// Members that the library never calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.IO;
using CivilDataShortcut;

namespace Stubs
{
    public class FolderDms : DmsInterface2
    {
        private const string OdmaidPrefix = @"::ODMA\FOLDER\";
        private readonly string m_store;
        private readonly string m_workingRoot;

        public FolderDms(string storeFolder, string workingRoot)
        {
            m_store = Normalise(storeFolder);
            m_workingRoot = Normalise(workingRoot);
            DmsEnabled = true;
            LoggedIn = true;
            Messages = new List<string>();
        }

        public bool DmsEnabled { set; get; }

        public bool LoggedIn { set; get; }

        /// <summary>
        /// What WriteLog ("LOG: ") and WriteError ("ERROR: ") were given, in order.
        /// </summary>
        public List<string> Messages { private set; get; }

        public bool OdmaidCacheEnabled { private set; get; }

        public bool RefInfoCacheEnabled { private set; get; }

        // Paths arrive Windows-style: both separators are taken, and the result uses '/'.
        private static string Normalise(string path)
        {
            return Path.GetFullPath(path.Replace('\\', '/')).TrimEnd('/');
        }

        // The path relative to the working root, or null when it lies outside the root.
        private string RelativePath(string workingPath)
        {
            string path = Normalise(workingPath);
            if (!path.StartsWith(m_workingRoot + "/", StringComparison.OrdinalIgnoreCase))
                return null;
            return path.Substring(m_workingRoot.Length + 1);
        }

        public string GetOdmaidByFilename(string filename)
        {
            string relative = RelativePath(filename);
            if (relative == null || !File.Exists(Path.Combine(m_store, relative)))
                return "";
            return OdmaidPrefix + relative;
        }

        public bool CopyOutDocument(string documentOdmaid, string localPath)
        {
            if (documentOdmaid == null || !documentOdmaid.StartsWith(OdmaidPrefix))
                return false;
            string relative = documentOdmaid.Substring(OdmaidPrefix.Length);
            string source = Path.Combine(m_store, relative);
            if (!File.Exists(source))
                return false;

            string target = string.IsNullOrEmpty(localPath) ? Path.Combine(m_workingRoot, relative) : Normalise(localPath);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target, true);
            return true;
        }

        public string GetDmsLocationByFolderPath(string filename, out string actualPath)
        {
            actualPath = "";
            string relative = RelativePath(filename);
            if (relative == null || !Directory.Exists(Path.Combine(m_store, relative)))
                return null;
            return Path.Combine(m_store, relative);
        }

        public bool IsDmsEnabled()
        {
            return DmsEnabled;
        }

        public bool IsLoggedIn()
        {
            return LoggedIn;
        }

        public void WriteLog(string message)
        {
            Record("LOG: " + message);
        }

        public void WriteError(string message)
        {
            Record("ERROR: " + message);
        }

        private void Record(string line)
        {
            Messages.Add(line);
            Console.Error.WriteLine(line);
        }

        public void SetCacheEnabled(bool bOdmaidCacheEnabled)
        {
            OdmaidCacheEnabled = bOdmaidCacheEnabled;
        }

        /// <summary>
        /// Returns the reference-info caching state that was in force before this call.
        /// </summary>
        public bool SetCacheEnabled(bool bOdmaidCacheEnabled, bool refInfoCacheEnabled)
        {
            bool previous = RefInfoCacheEnabled;
            OdmaidCacheEnabled = bOdmaidCacheEnabled;
            RefInfoCacheEnabled = refInfoCacheEnabled;
            return previous;
        }

        public string ImportDocument(string localPath, bool leaveOut)
        {
            throw new NotSupportedException();
        }

        public string ImportDocument(string dmsFolder, string localPath, bool leaveOut, bool bCopy, bool bIncludeExtIntoName)
        {
            throw new NotSupportedException();
        }

        public string GetFilePathByOdmaid(string odmaid)
        {
            throw new NotSupportedException();
        }

        public bool RegisterReference(string masterOdmaid, IList<DataShortcutRefInfo> referneces)
        {
            throw new NotSupportedException();
        }

        public string CopyOutDocument(string documentOdmaid)
        {
            throw new NotSupportedException();
        }

        public string GetOdmaidByReferenceId(string masterOdmaid, ulong refelmId)
        {
            throw new NotSupportedException();
        }

        public bool UnlockDocument(string odmaId)
        {
            throw new NotSupportedException();
        }

        public bool UnlockDocumentSilent(string odmaId)
        {
            throw new NotSupportedException();
        }

        public bool RegisterProjectAssotiation(string projectOdmaId, string documentOdmaId)
        {
            throw new NotSupportedException();
        }

        public bool RegisterSatellite(string masterOdmaId, string satelliteOdmaId)
        {
            throw new NotSupportedException();
        }

        public List<string> SelectAndOpenDocuments(string title, string filter)
        {
            throw new NotSupportedException();
        }
    }
}
