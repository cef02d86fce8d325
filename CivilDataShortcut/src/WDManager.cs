/*
 * Keeps the record of working folders and their data shortcut projects in ShortcutFolders.xml
 * under the "Project Management" folder, and the live WorkingDirectory built from it. In that
 * record, current="-1" marks the current folder and, inside each folder, the current project.
 * SetCurrentProject writes these marks. Reinitialise reads them to rebuild WorkingDirectory,
 * fetching the current project through the DMS, and writes them back for DMS folders. DMS calls
 * and logging go through the static Dms property, and logging is skipped while it is null. The
 * constructor also sets the culture for localized strings and for an assembly-resolve hook that
 * loads culture-specific resource assemblies.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

namespace CivilDataShortcut
{
    public class WDManager
    {
        private System.Globalization.CultureInfo m_cultureInfo;
        /// <summary>
        /// Every method that reads or writes ShortcutFolders.xml combines this folder with the file
        /// name. None of them creates the file, so each returns false when it is absent.
        /// </summary>
        private string configLocation;
        /// <summary>
        /// Stays null until Reinitialise or the property setter assigns it. The getter calls
        /// Reinitialise whenever it is still null and the DMS is enabled.
        /// </summary>
        private WorkingDirectory m_workingDirectory = null;

        //构造函数
        public WDManager(string rootfolder, string culture)
        {
            //配置文件在工作路径的一个子路径中。
            configLocation = Path.Combine(rootfolder, "Project Management");
            //指定文化。
            m_cultureInfo = new System.Globalization.CultureInfo(culture);
            LocalizedStrings.Culture = m_cultureInfo;
            ProjectWiseUICultureSetter.Culture = m_cultureInfo;
            // The same static handler serves both normal and reflection-only loads. It answers
            // only for the two resource assemblies and returns null for every other request.
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            //确保获取一个语言相关的文件
            if (!args.Name.StartsWith("DataShortcutProject.Core.resources") && !args.Name.StartsWith("DataShortcutProject.Presentation.resources"))
                return null;
            // The culture name is lowercased and used as the subfolder name. Only exactly "en" is
            // left to the main assembly, so "en-US" still goes on to look in an "en-us" folder.
            var cultureName = LocalizedStrings.Culture.Name.ToLower();

            if (string.Equals("en", cultureName))
                return null;
            // Takes the simple assembly name, the part before the first comma of the requested
            // display name.
            var fileName = args.Name.Substring(0, args.Name.IndexOf(","));
            string location = Path.GetDirectoryName(Dms.GetType().Assembly.CodeBase);
            location = location.Replace(@"file:\", @"file://");
            location = location + @"/" + cultureName + @"/" + fileName + ".dll";
            location = location.Replace(@"\", @"/");
            
            string path = location.Replace("file://", "");
            path = path.Replace("/", @"\");

            // A culture with no satellite file is logged and reported as unresolved, without
            // attempting a load.
            if (!File.Exists(path))
            {
                WriteLog("WDManager resolving assembly failed, file not found: " + path);
                return null;
            }

            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(fileName);
            var version = Dms.GetType().Assembly.GetName().Version;
            assemblyName.Version = new Version(version.Major, version.Minor, version.Build);
            assemblyName.CodeBase = location;
            try
            {
                WriteLog("WDManager resolving assembly: " + path);
                return System.Reflection.Assembly.Load(assemblyName);
                
            }
            catch(Exception e)
            {
                // Load failures are logged and returned as null rather than thrown out of the
                // resolve event.
                WriteLog("WDManager resolving assembly failed: " + e.Message);
                return null;
            }
        }

        public System.Globalization.CultureInfo CultureInfo
        {
            get { return m_cultureInfo; }
        }

        /// <summary>
        /// True when the segment before the file name is "dms" plus five digits or "d" plus seven
        /// digits, optionally followed by a "ver" plus five digits segment; case is ignored. For
        /// example, "C:\w\dms01234\a.dwg" and "C:\w\d0001234\ver00002\a.dwg" match, but
        /// "C:\w\dms1234\a.dwg" does not.
        /// </summary>
        public static bool LooksLikeDmsPath(string sPath)
        {
            const string sRegex = @"^.+\\((dms\d{5})|(d\d{7}))(\\ver\d{5})?\\[^\\]+$";
            var oRegex = new System.Text.RegularExpressions.Regex(sRegex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return oRegex.IsMatch(sPath);
        }

        /// <summary>
        /// True when sPath is sFolder or lies inside it, compared case-insensitively. A separator
        /// ends both paths, so a sibling whose name begins with the folder's name is outside it.
        /// </summary>
        private static bool IsFolderOrInside(string sPath, string sFolder)
        {
            // For example, "C:\Work\Road" becomes "c:\work\road\", which starts with "c:\work\",
            // so it is inside. "C:\Work2" becomes "c:\work2\", so it is not. A folder that already
            // ends with a separator gets a doubled one and matches nothing deeper, which is why
            // callers trim it first.
            return (sPath.ToLower() + Path.DirectorySeparatorChar).StartsWith(sFolder.ToLower() + Path.DirectorySeparatorChar);
        }

        //根据指定的项目获取对应的本地副本
        public bool FetchProject(string sWorkingDirectoryFolder, string sProjectId, out string ODMAID)
        {
            WriteLog("WDManager: FetchProject:" + (string.IsNullOrEmpty(sProjectId) ? "null" : sProjectId));
            if (string.IsNullOrEmpty(sWorkingDirectoryFolder))
            {
                // An empty ODMAID is what Reinitialise reads as "no project odmaid".
                ODMAID = "";
                return false;
            }
            // For example, a project name "Road" gives "<folder>\Road.CivilDSProj". The DMS must
            // know that file and copy it out to its default location (empty path) before the
            // project is opened.
            var sProjectName = DataShortcutProject.NameFromID(sProjectId);
            string sProjectFileName = Path.Combine(sWorkingDirectoryFolder, sProjectName + ".CivilDSProj");

            ODMAID = Dms.GetOdmaidByFilename(sProjectFileName);
            if (!string.IsNullOrEmpty(ODMAID))
            {
                if (Dms.CopyOutDocument(ODMAID, ""))
                {
                    var project = DataShortcutProject.OpenByDMSPRJ(sProjectFileName);
                    // Success also requires the opened project's ID to equal the requested one.
                    // ODMAID stays set even when this returns false.
                    var result = project != null && project.ID == sProjectId;
                    WriteLog(result ? "WDManager: Project is resolved" : "WDManager: Project is not resolved");
                    return result;//文档获取到了，返回true。
                }
            }
            WriteLog("WDManager: Project is not resolved");
            return false;
        }
        //将当前工作路径项从-1重置为正常值
        private void ResetCurrentWorkDir(XmlDocument doc)
        {
            // Changes only the first folder marked "-1" to "0" and stops. Callers then mark
            // another folder, so one folder keeps the mark.
            foreach (XmlElement wf in doc.LastChild.ChildNodes)
            {
                if (wf.GetAttribute("current") == "-1")
                {
                    wf.SetAttribute("current", "0");
                    break;
                }
            }
        }
        //将当前项目设置为-1重置为正常值
        private void ResetCurrentProjectInWorkDir(XmlElement wfNode)
        {
            // The same single-mark reset, applied to the project entries of one folder.
            foreach (XmlElement prj in wfNode.ChildNodes)
            {
                if (prj.GetAttribute("current") == "-1")
                {
                    prj.SetAttribute("current", "0");
                    break;
                }
            }
        }
        //判断记录的当前工作路径是否已改变
        public bool IsCurrentWorkDirChanged()
        {
            string workDirRecordsLocation = Path.Combine(configLocation, "ShortcutFolders.xml");
            if (!File.Exists(workDirRecordsLocation))
                return false;

            XmlDocument doc = new XmlDocument();
            doc.Load(workDirRecordsLocation);
            // Only the first folder marked "-1" is checked. Reading WorkingDirectory.Folder goes
            // through the property getter, which may run Reinitialise first if nothing is loaded.
            foreach (XmlElement wf in doc.LastChild.ChildNodes)
            {
                if (wf.GetAttribute("current") == "-1")
                {
                    // Reports a change when the recorded current folder is no longer the live folder
                    // or inside it.
                    return !IsFolderOrInside(wf.GetAttribute("path"), WorkingDirectory.Folder);
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes every ShortcutFolder entry with this uuid whose path lies outside sWorkDir, so
        /// the project stays recorded only under the folder being made current. For example, with
        /// sWorkDir "C:\A", the entry "C:\B\Road" is removed and "C:\A\Road" is kept. Returns true
        /// only when something was removed and saved.
        /// </summary>
        private bool RemoveOtherProjectReferences(string sProjectId, string sWorkDir)
        {
            string workDirRecordsLocation = Path.Combine(configLocation, "ShortcutFolders.xml");
            if (!File.Exists(workDirRecordsLocation))
                return false;//文件没找到

            XmlDocument doc = new XmlDocument();
            doc.Load(workDirRecordsLocation);

            var nodesToRemove = new List<XmlElement>();

            // This query names the root WorkingFolders, whereas the other methods reach the
            // folders through doc.LastChild.
            foreach (var node in doc.SelectNodes(@"//WorkingFolders/WorkingFolder/ShortcutFolder"))
            {
                var xmlElement = node as XmlElement;
                if (xmlElement != null && xmlElement.GetAttribute("uuid") == sProjectId && !IsFolderOrInside(xmlElement.GetAttribute("path"), sWorkDir))
                {
                    nodesToRemove.Add(xmlElement);
                }
            }

            if (nodesToRemove.Count > 0)
            {
                foreach (var nodeToRemove in nodesToRemove)
                {
                    if (nodeToRemove.ParentNode != null)
                    {
                        nodeToRemove.ParentNode.RemoveChild(nodeToRemove);
                    }
                }
                doc.Save(workDirRecordsLocation);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Marks the project current inside folder sWorkDir and marks that folder current, creating
        /// the folder and project entries when they are missing. Returns false only when
        /// ShortcutFolders.xml is missing; every other path ends by returning true.
        /// </summary>
        public bool SetCurrentProject(string sWorkDir, string sProjectId)
        {
            WriteLog("WDManager: SetCurrentProject");
            // Normalizes the folder to match the stored form: "C:/Work/" becomes "C:\Work".
            // IsFolderOrInside also needs the trailing separator removed.
            sWorkDir = sWorkDir.Replace("/", "\\");

            //projectid编码在文件路径中。
            if (sWorkDir.EndsWith(@"\"))
                sWorkDir = sWorkDir.TrimEnd('\\');
            // For example, "C:\Work" plus the name "Road" derived from the ID gives
            // "C:\Work\Road".
            var sProjectLocation = Path.Combine(sWorkDir, DataShortcutProject.NameFromID(sProjectId));
            string workDirRecordsLocation = Path.Combine(configLocation, "ShortcutFolders.xml");

            if (!File.Exists(workDirRecordsLocation))
                return false;//文件没找到

            // The removal loads and saves the file on its own. The file is loaded again only
            // afterwards, so the edits below start from the pruned record.
            var result = RemoveOtherProjectReferences(sProjectId, sWorkDir);

            XmlDocument doc = new XmlDocument();
            doc.Load(workDirRecordsLocation);

            XmlElement wfNode = null;

            foreach (XmlElement wf in doc.LastChild.ChildNodes)
            {

                // Folder paths must match exactly here, ignoring case; a folder nested inside
                // sWorkDir does not match.
                if (wf.GetAttribute("path").Equals(sWorkDir, StringComparison.OrdinalIgnoreCase))
                {
                    wfNode = wf;
                    XmlElement prjNode = null;
                    foreach (XmlElement prj in wf.ChildNodes)
                    {
                        if (prj.GetAttribute("uuid") == sProjectId)
                        { 
                            prjNode = prj;
                            // A project not yet current gets the mark after its folder's old mark
                            // is cleared. If the project and its folder are both already current,
                            // the method returns without saving.
                            if (prj.GetAttribute("current") != "-1")
                            {  
                                ResetCurrentProjectInWorkDir(wf);
                                prj.SetAttribute("current", "-1");
                            }
                            else if (wf.GetAttribute("current") == "-1")
                                return true;
                            break;
                        }
                    }
                    // Known project: the folder is made current if it is not already, clearing the
                    // previous current folder, and the record is saved.
                    if (prjNode != null)
                    {
                        if (wf.GetAttribute("current") != "-1")
                        {
                            ResetCurrentWorkDir(doc);
                            wf.SetAttribute("current", "-1");
                        }
                        doc.Save(workDirRecordsLocation);
                        return true;
                    }

                    // Known folder but unknown project: a new entry is appended, already marked
                    // current, after this folder's previous current project is cleared.
                    ResetCurrentProjectInWorkDir(wf);
                    XmlElement prjNew = doc.CreateElement("ShortcutFolder");
                    prjNew.SetAttribute("current", "-1");
                    prjNew.SetAttribute("path", sProjectLocation);
                    prjNew.SetAttribute("uuid", sProjectId);
                    prjNew.SetAttribute("desc", ""); //谨防ProjectWise升级出现问题，保存“”而不是空值
                    wf.AppendChild(prjNew);
                    if (wf.GetAttribute("current") != "-1")
                    {
                        ResetCurrentWorkDir(doc);
                        wf.SetAttribute("current", "-1");
                    }
                    doc.Save(workDirRecordsLocation);
                    return true;
                }
            }

            //不存在记录项目
            if (wfNode == null)
            {
                // No folder matched: the old current folder is cleared, and a new current folder
                // holding one current project entry is appended to the root.
                ResetCurrentWorkDir(doc);
                XmlElement wfNew = doc.CreateElement("WorkingFolder");
                wfNew.SetAttribute("current", "-1");
                wfNew.SetAttribute("path", sWorkDir);
                XmlElement prjNew = doc.CreateElement("ShortcutFolder");
                prjNew.SetAttribute("current", "-1");
                prjNew.SetAttribute("path", sProjectLocation);
                prjNew.SetAttribute("uuid", sProjectId);
                prjNew.SetAttribute("desc", ""); //when pw upgrades, "" will be added here
                wfNew.AppendChild(prjNew);
                doc.LastChild.AppendChild(wfNew);
                doc.Save(workDirRecordsLocation);
                return true;
            }
            return result;
        }

        /// <summary>
        /// Renames the uuid prefix before the first hyphen to sProjectName in the record, then
        /// writes the same uuid into the project's _Shortcuts\ShortcutsHistory.xml. For example,
        /// stored "OldName-1234" for project "NewName" becomes "NewName-1234". ShortcutFolders.xml
        /// is saved before the history file is checked, so a false return can follow an already
        /// changed record.
        /// </summary>
        public bool RepairProjectUuid(string sWorkDir, string sProjectName)
        {
            WriteLog("WDManager: RepairProjectUuid");
            sWorkDir = sWorkDir.Replace("/", "\\");

            if (sWorkDir.EndsWith(@"\"))
                sWorkDir = sWorkDir.TrimEnd('\\');

            var sProjectLocation = Path.Combine(sWorkDir, sProjectName);
            string workDirRecordsLocation = Path.Combine(configLocation, "ShortcutFolders.xml");

            if (!File.Exists(workDirRecordsLocation))
                return false;

            XmlDocument doc = new XmlDocument();
            doc.Load(workDirRecordsLocation);

            string uuidToRepair = null;
            foreach (XmlElement wf in doc.LastChild.ChildNodes)
            {
                // The first folder that is sWorkDir or lies inside it is searched, and the outer
                // loop stops there.
                if (IsFolderOrInside(wf.GetAttribute("path"), sWorkDir))
                {
                    foreach (XmlElement prj in wf.ChildNodes)
                    {
                        // Project paths are compared whole against sWorkDir\sProjectName, ignoring
                        // case under the current culture.
                        if (prj.GetAttribute("path").Equals(sProjectLocation, StringComparison.CurrentCultureIgnoreCase))
                        {
                            uuidToRepair = prj.GetAttribute("uuid");
                            // An empty uuid or one without a hyphen ends the repair with false and
                            // saves nothing.
                            if (!string.IsNullOrEmpty(uuidToRepair) && uuidToRepair.Contains("-"))
                            {
                                uuidToRepair = sProjectName + uuidToRepair.Substring(uuidToRepair.IndexOf('-'));
                                prj.SetAttribute("uuid", uuidToRepair);

                                doc.Save(workDirRecordsLocation);
                            }
                            else
                                return false;
                            break;
                        }
                    }
                    break;
                }
            }

            // Still null when no folder or no project path matched.
            if(string.IsNullOrEmpty(uuidToRepair))
                return false;

            var shortcutHistoryLocation = Path.Combine(sProjectLocation, @"_Shortcuts\ShortcutsHistory.xml");
            if(!File.Exists(shortcutHistoryLocation))
                return false;

            doc = new XmlDocument();
            doc.Load(shortcutHistoryLocation);

            // Needs a History root with a ShortProjectID child carrying a uuid attribute;
            // otherwise it returns false and leaves the history file untouched.
            var shortProjectIdNode = doc.SelectSingleNode("History/ShortProjectID");
            if (shortProjectIdNode == null)
                return false;

            var uuidAttr = shortProjectIdNode.Attributes["uuid"];

            if(uuidAttr == null)
                return false;

            uuidAttr.Value = uuidToRepair;
            doc.Save(shortcutHistoryLocation);

            return true;
        }

        /// <summary>
        /// Rebuilds WorkingDirectory from the first folder marked "-1", using the DMS location when
        /// the DMS resolves it and a plain local folder otherwise. It then reloads projects and
        /// selects the recorded current project. Returns true if updating that project's drawings,
        /// or the final SetCurrentProject, reports true. Returns false when the record is missing
        /// or no folder is marked.
        /// </summary>
        public bool Reinitialise()
        {
            WriteLog("WDManager: Reinitialising working directory");

            //从保存的工作路径中加载，这个函数没有重新加载实际路径信息到working directory文件中
            string workDirRecordsLocation = Path.Combine(configLocation, "ShortcutFolders.xml");
            if (!File.Exists(workDirRecordsLocation))
                return false;
            var result = false;
            
            // Odmaid caching stays on for the whole rebuild and is switched off by Dispose, even
            // when an exception escapes.
            using (new OdmaidCacheEnabler())
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(workDirRecordsLocation);

                foreach (XmlElement wf in doc.LastChild.ChildNodes)
                {
                    if (wf.GetAttribute("current") == "-1")
                    {
                        //set current working directory
                        string sCurWorkDir = wf.GetAttribute("path");

                        try
                        {
                            string dmsLocation = null;
                            string pathToSet = null;
                            bool resolved = false;

                            // The dummy file name lets the folder itself be tested, since the
                            // pattern's last segment must be a file. For example, "C:\pw\dms01234"
                            // is tested as "C:\pw\dms01234\filename" and matches.
                            if (LooksLikeDmsPath(Path.Combine(sCurWorkDir, "filename")))
                            {
                                // The DMS is queried only if the folder has recorded projects or a
                                // session is logged in. Otherwise, when no location comes back, or
                                // when the lookup throws, a local WorkingDirectory is built from
                                // the recorded path.
                                if (wf.ChildNodes.Count > 0 ||
                                    Dms.IsLoggedIn())
                                {
                                    if (!string.IsNullOrEmpty(
                                        dmsLocation = Dms.GetDmsLocationByFolderPath(
                                            sCurWorkDir, out pathToSet)))
                                    {
                                        if (!string.IsNullOrEmpty(pathToSet))
                                            sCurWorkDir = pathToSet;
                                        WorkingDirectory = new WorkingDirectory(sCurWorkDir, dmsLocation);
                                        resolved = true;
                                    }
                                }
                            }
                            if (!resolved)
                                WorkingDirectory = new WorkingDirectory(sCurWorkDir);
                        }
                        catch
                        {
                            WriteError("Exception while GetDmsLocationByFolderPath");
                            WorkingDirectory = new WorkingDirectory(sCurWorkDir);
                        }
                        
                        //set current project in the current directory
                        string sProjectOdmaid = "";
                        string sProjectId = "";
                        // Every project marked "-1" is fetched. If several are marked, the last
                        // one's id and odmaid are kept.
                        foreach (XmlElement prj in wf.ChildNodes)
                        {
                            if (prj.GetAttribute("current") == "-1")
                            {
                                sProjectId = prj.GetAttribute("uuid");
                                FetchProject(WorkingDirectory.Folder, sProjectId, out sProjectOdmaid);
                            }
                        }
                        WorkingDirectory.CurrentProjectId = sProjectId;
                        // A non-empty odmaid, set whenever the DMS knew the project file even if
                        // opening it failed, selects ReloadWithoutCurrent with that odmaid;
                        // otherwise a full Reload runs.
                        if (string.IsNullOrEmpty(sProjectOdmaid))
                            WorkingDirectory.Reload();
                        else
                            WorkingDirectory.ReloadWithoutCurrent(sProjectOdmaid);
                        if (!string.IsNullOrEmpty(sProjectId))
                        {
                            // The current project is set only if the reload produced an entry with
                            // that id.
                            if (WorkingDirectory.Projects.ContainsKey(sProjectId))
                            {
                                WorkingDirectory.CurrentProject = WorkingDirectory.Projects[sProjectId];
                                result |= WorkingDirectory.CurrentProject.UpdateAllDataShortcutDWGs(); //update COP dwgs
                            }
                        }
                        // Only the first marked folder is used.
                        break;
                    }
                }
            }
            // Checking m_workingDirectory first keeps the getter from starting another
            // Reinitialise. For a DMS-backed folder with a current project, the record is then
            // rewritten under the resolved folder path, outside the caching scope.
            if (m_workingDirectory != null && !WorkingDirectory.IsLocal && !string.IsNullOrEmpty(WorkingDirectory.CurrentProjectId) && !string.IsNullOrEmpty(WorkingDirectory.Folder))
            {
                result |= SetCurrentProject(WorkingDirectory.Folder, WorkingDirectory.CurrentProjectId);
            }
            return result;
        }
        
        /// <summary>
        /// Reads while nothing is loaded and the DMS is enabled run Reinitialise. If no folder is
        /// marked, the value stays null and the next read tries again. With the DMS disabled, null
        /// is returned without rebuilding.
        /// </summary>
        public WorkingDirectory WorkingDirectory
        {
            get
            {
                if (m_workingDirectory == null && Dms.IsDmsEnabled())
                {
                    Reinitialise();
                }
                return m_workingDirectory;
            }
            set
            {
                m_workingDirectory = value;
            }
        }

        /// <summary>
        /// Static and shared by all WDManager instances, the cache enabler and the resource
        /// resolver; it is not assigned anywhere in this file.
        /// </summary>
        public static DmsInterface Dms
        {
            set;
            get;
        }

        /// <summary>
        /// Does nothing while Dms is null, so logging can happen before a DMS is attached.
        /// </summary>
        public static void WriteLog(string message)
        {
            if (Dms != null)
            {
                Dms.WriteLog(message);
            }
        }

        public static void WriteError(string message)
        {
            if (Dms != null)
            {
                Dms.WriteError(message);
            }
        }

    }

    /// <summary>
    /// Scoped with using: turns DMS caching on at construction and off at Dispose, even if Dms has
    /// changed in between.
    /// </summary>
    public class OdmaidCacheEnabler : IDisposable
    {
        /// <summary>
        /// Result of the two-flag enable, passed back unchanged as the second flag when caching is
        /// switched off.
        /// </summary>
        private bool _refInfoCacheEnabled = false;

        public OdmaidCacheEnabler()
        {
            if (WDManager.Dms != null)
            {
                if (WDManager.Dms is DmsInterface2)
                    _refInfoCacheEnabled = ((DmsInterface2)WDManager.Dms).SetCacheEnabled(true, true);
                else
                {
                    WDManager.Dms.SetCacheEnabled(true);
                }
            }
        }

        public void Dispose()
        {
            if (WDManager.Dms is DmsInterface2)
                ((DmsInterface2)WDManager.Dms).SetCacheEnabled(false, this._refInfoCacheEnabled);
            else if (WDManager.Dms != null)
                WDManager.Dms.SetCacheEnabled(false);
        }
    }

    /// <summary>
    /// Inside a using block, switches the current thread's UI culture to the culture set by
    /// WDManager's constructor and restores the previous one on Dispose. Dispose must run on the
    /// same thread to restore that thread.
    /// </summary>
    public class ProjectWiseUICultureSetter : IDisposable
    { 
        private System.Globalization.CultureInfo originalCultureInfo = null;
        private bool bNeedRevertCulture = false;
        /// <summary>
        /// Assigned by the WDManager constructor. While it is null, the setter changes nothing and
        /// Dispose reverts nothing.
        /// </summary>
        internal static System.Globalization.CultureInfo Culture { set; get; }

        public ProjectWiseUICultureSetter() 
        {
            try
            {
                // If assigning the culture throws, the revert flag stays false, so Dispose leaves
                // the thread as it is.
                if (Culture != null)
                {
                    originalCultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = Culture;
                    bNeedRevertCulture = true;
                }
            }
            catch (Exception)
            { }
        }

        public void Dispose()
        {
            if (bNeedRevertCulture)
                System.Threading.Thread.CurrentThread.CurrentUICulture = originalCultureInfo;
        }
    }
}
