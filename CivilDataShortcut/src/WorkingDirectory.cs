using System.Collections.Generic;
using System.IO;

namespace CivilDataShortcut
{
    /// <summary>
    /// A working folder and the data-shortcut projects in it, keyed by project ID. In a folder that
    /// the DMS resolved (not local), each project file is copied out of the DMS before it is read.
    /// </summary>
    public class WorkingDirectory
    {
        public WorkingDirectory(string folder)
        {
            Folder = folder;
            IsLocal = true;
            Projects = new Dictionary<string, DataShortcutProject>();
        }

        public WorkingDirectory(string folder, string dmsLocation)
            : this(folder)
        {
            IsLocal = false;
        }

        public string Folder { private set; get; }

        public bool IsLocal { private set; get; }

        public string CurrentProjectId { set; get; }

        public DataShortcutProject CurrentProject { set; get; }

        public Dictionary<string, DataShortcutProject> Projects { private set; get; }

        public void Reload()
        {
            ReloadWithoutCurrent("");
        }

        /// <summary>
        /// Reloads the projects, without copying out again the document with this ODMA id, which
        /// the caller has just fetched.
        /// </summary>
        public void ReloadWithoutCurrent(string sProjectOdmaid)
        {
            WDManager.WriteLog("WorkingDirectory: Reload:" + Folder);
            Projects = new Dictionary<string, DataShortcutProject>();
            if (!Directory.Exists(Folder))
                return;

            foreach (string projectFile in Directory.GetFiles(Folder, "*.CivilDSProj"))
            {
                if (!IsLocal)
                {
                    string odmaid = WDManager.Dms.GetOdmaidByFilename(projectFile);
                    if (!string.IsNullOrEmpty(odmaid) && odmaid != sProjectOdmaid)
                        WDManager.Dms.CopyOutDocument(odmaid, "");
                }
                var project = DataShortcutProject.OpenByDMSPRJ(projectFile);
                if (project != null)
                    Projects[project.ID] = project;
            }
        }
    }
}
