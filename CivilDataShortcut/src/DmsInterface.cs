/*
 * Declares the document management contract that WDManager uses through its static Dms property:
 * check-in, copy-out, lookups between files, folders, references and odmaid values, unlocking,
 * registering associations, logging and cache control.
 */
using System.Collections.Generic;

namespace CivilDataShortcut
{
    public interface DmsInterface
    {
        //@comment: document checkin
        string ImportDocument(string localPath, bool leaveOut);
        string ImportDocument(string dmsFolder, string localPath, bool leaveOut, bool bCopy, bool bIncludeExtIntoName);

        string GetFilePathByOdmaid(string odmaid);

        bool RegisterReference(string masterOdmaid, IList<DataShortcutRefInfo> referneces);
        bool CopyOutDocument(string documentOdmaid, string localPath);
        string CopyOutDocument(string documentOdmaid);

        string GetOdmaidByFilename(string filename);

        /// <summary>
        /// Reinitialise treats a null or empty return as "not a DMS folder". When the out path is
        /// non-empty, it replaces the recorded folder.
        /// </summary>
        string GetDmsLocationByFolderPath(string filename, out string actualPath);
        string GetOdmaidByReferenceId(string masterOdmaid, ulong refelmId);

        bool UnlockDocument(string odmaId);
        bool UnlockDocumentSilent(string odmaId);
        //@comment: project-file association
        bool RegisterProjectAssotiation(string projectOdmaId, string documentOdmaId);
        //@comment: xref-file association
        bool RegisterSatellite(string masterOdmaId, string satelliteOdmaId);
        //@comment: project tree
        bool IsDmsEnabled();
        bool IsLoggedIn();
        //@comment: logging
        void WriteLog(string message);
        void WriteError(string message);

        void SetCacheEnabled(bool bOdmaidCacheEnabled);

        List<string> SelectAndOpenDocuments(string title, string filter);
        
    }

    /// <summary>
    /// OdmaidCacheEnabler uses this two-flag overload when the implementation has it, and passes
    /// the returned bool back as the second flag when caching ends.
    /// </summary>
    public interface DmsInterface2 : DmsInterface
    {
        bool SetCacheEnabled(bool bOdmaidCacheEnabled, bool refInfoCacheEnabled);
    }
}
