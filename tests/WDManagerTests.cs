/*
 * Each test builds a root folder with a Project Management subfolder, a DMS store and a working
 * root under a fresh temp folder, and installs a FolderDms over the store and working root as
 * WDManager.Dms before the test body runs. Helpers write the ShortcutFolders.xml config and the
 * project folders. Tests then drive a WDManager and check the config, the project files and the
 * files copied out of the store. Dispose clears the static Dms and deletes the temp tree.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Xml;
using CivilDataShortcut;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// WDManager's jobs on files made in a temp folder of each test. WDManager.Dms is static, so
    /// every test that sets it stays in this class, whose tests don't run in parallel.
    /// </summary>
    public class WDManagerTests : IDisposable
    {
        private readonly string _temp;
        private readonly string _root;
        private readonly string _store;
        private readonly string _work;
        /// <summary>
        /// This same instance stays reachable so tests can switch DmsEnabled and read Messages and
        /// the cache flags after WDManager has used it.
        /// </summary>
        private readonly FolderDms _dms;

        public WDManagerTests()
        {
            // The "N" format gives 32 hex digits without hyphens, so each test instance gets its
            // own folder, which Dispose deletes recursively.
            _temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            _root = Path.Combine(_temp, "root");
            _store = Path.Combine(_temp, "store");
            _work = Path.Combine(_temp, "work");
            Directory.CreateDirectory(Path.Combine(_root, "Project Management"));
            _dms = new FolderDms(_store, _work);
            WDManager.Dms = _dms;
        }

        public void Dispose()
        {
            // Cleared first, so no FolderDms over folders that are about to be deleted stays in
            // the static.
            WDManager.Dms = null;
            Directory.Delete(_temp, true);
        }

        private string ConfigPath
        {
            get { return Path.Combine(_root, "Project Management", "ShortcutFolders.xml"); }
        }

        private void WriteFile(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Wraps the given WorkingFolder markup in the root element; an empty string writes an
        /// empty WorkingFolders list. Returns the file freshly loaded.
        /// </summary>
        private XmlDocument Config(string workingFolders)
        {
            WriteFile(ConfigPath, "<WorkingFolders>" + workingFolders + "</WorkingFolders>");
            return LoadConfig();
        }

        private XmlDocument LoadConfig()
        {
            var doc = new XmlDocument();
            doc.Load(ConfigPath);
            return doc;
        }

        /// <summary>
        /// A "current" of "-1" marks the current entry and "0" a non-current one, as the assertions
        /// below use them. When the xpath matches nothing, calling GetAttribute on null throws and
        /// fails the test.
        /// </summary>
        private static string Current(XmlDocument doc, string xpath)
        {
            return ((XmlElement)doc.SelectSingleNode(xpath)).GetAttribute("current");
        }

        // A project folder with its history file and a data shortcut to ..\Drawings\ground.dwg.
        private void MakeProject(string folder, string name, string uuid)
        {
            // The project folder is <folder>\<name>, which OpenByDMSPRJ finds by stripping
            // .CivilDSProj from the project file's path.
            WriteFile(Path.Combine(folder, name, "_Shortcuts", "ShortcutsHistory.xml"),
                "<History><ShortProjectID uuid=\"" + uuid + "\" /></History>");
            // SourceFilePath is taken from the project folder, so with folder W and name Road the
            // drawing resolves to W\Road\..\Drawings\ground.dwg, that is, W\Drawings\ground.dwg.
            WriteFile(Path.Combine(folder, name, "_Shortcuts", "Surfaces", "Ground.xml"),
                "<Surface><SourceFileName>ground.dwg</SourceFileName><SourceFilePath>..\\Drawings</SourceFilePath></Surface>");
        }

        /// <summary>
        /// Only the file's existence matters to OpenByDMSPRJ. Its text is never read.
        /// </summary>
        private string WriteProjectFile(string folder, string name)
        {
            string path = Path.Combine(folder, name + ".CivilDSProj");
            WriteFile(path, "project");
            return path;
        }

        /// <summary>
        /// As the cases show, the folder holding the file must be "dms" plus five digits or "d"
        /// plus seven digits, optionally followed by "ver" plus five digits. Four or six digits, a
        /// deeper subfolder, or a path ending in '\' with no file all fail.
        /// </summary>
        [Theory]
        [InlineData(@"C:\x\dms00012\a.dwg", true)]
        [InlineData(@"C:\x\DMS00012\ver00003\a.dwg", true)]
        [InlineData(@"C:\x\d0001234\a.dwg", true)]
        [InlineData(@"C:\x\dms0012\a.dwg", false)]
        [InlineData(@"C:\x\d000123\a.dwg", false)]
        [InlineData(@"C:\x\dms00012\ver0003\a.dwg", false)]
        [InlineData(@"C:\x\dms00012\", false)]
        [InlineData(@"C:\x\dms00012\sub\a.dwg", false)]
        public void LooksLikeDmsPath_MatchesOnlyFilesInDmsFolders(string path, bool expected)
        {
            Assert.Equal(expected, WDManager.LooksLikeDmsPath(path));
        }

        [Fact]
        public void SetCurrentProject_RecordsAndSwitchesTheCurrentEntries()
        {
            Config("");
            var manager = new WDManager(_root, "en");

            // The trailing '\' is dropped, so the entry is recorded as C:\work\A.
            Assert.True(manager.SetCurrentProject(@"C:\work\A\", "P1-1"));
            var doc = LoadConfig();
            Assert.Equal("-1", Current(doc, @"//WorkingFolder[@path='C:\work\A']"));
            Assert.Equal("-1", Current(doc, "//ShortcutFolder[@uuid='P1-1']"));

            // Forward slashes find the same WorkingFolder entry. P1-1 drops to "0" as P2-2 becomes
            // current.
            Assert.True(manager.SetCurrentProject(@"C:/work/A", "P2-2"));
            doc = LoadConfig();
            Assert.Equal("0", Current(doc, "//ShortcutFolder[@uuid='P1-1']"));
            Assert.Equal("-1", Current(doc, "//ShortcutFolder[@uuid='P2-2']"));

            Assert.True(manager.SetCurrentProject(@"C:\work\A", "P1-1"));
            doc = LoadConfig();
            Assert.Equal("-1", Current(doc, "//ShortcutFolder[@uuid='P1-1']"));
            Assert.Equal("0", Current(doc, "//ShortcutFolder[@uuid='P2-2']"));

            // A sibling whose name begins with "B" is another folder: its reference goes.
            Assert.True(manager.SetCurrentProject(@"C:\work\BC", "P1-1"));
            // After C:\work\BC and then C:\work\B, P1-1 appears only once in the whole file. A
            // loses "current" but keeps its P2-2 entry.
            Assert.True(manager.SetCurrentProject(@"C:\work\B", "P1-1"));
            doc = LoadConfig();
            Assert.Equal("0", Current(doc, @"//WorkingFolder[@path='C:\work\A']"));
            Assert.Equal("-1", Current(doc, @"//WorkingFolder[@path='C:\work\B']"));
            Assert.Equal(1, doc.SelectNodes("//ShortcutFolder[@uuid='P1-1']").Count);
            Assert.NotNull(doc.SelectSingleNode(@"//WorkingFolder[@path='C:\work\A']/ShortcutFolder[@uuid='P2-2']"));

            File.Delete(ConfigPath);
            // With the config file gone, the call reports false.
            Assert.False(manager.SetCurrentProject(@"C:\work\A", "P1-1"));
        }

        [Fact]
        public void IsCurrentWorkDirChanged_ComparesTheRecordWithTheLiveFolder()
        {
            string folder = Path.Combine(_work, "A");
            Config("<WorkingFolder current=\"-1\" path=\"" + folder + "\" />");
            var manager = new WDManager(_root, "en");
            // The record and the folder the manager holds agree, so nothing has changed.
            Assert.False(manager.IsCurrentWorkDirChanged());

            Config("<WorkingFolder current=\"-1\" path=\"" + folder + "B\" />");
            Assert.True(manager.IsCurrentWorkDirChanged());
            // Recording work\B still leaves the record (work\AB) apart from the manager's folder,
            // so the answer stays true.
            manager.SetCurrentProject(Path.Combine(_work, "B"), "P-1");
            Assert.True(manager.IsCurrentWorkDirChanged());
        }

        [Fact]
        public void RepairProjectUuid_RewritesTheUuidInBothFiles()
        {
            // Config paths are written with backslashes, in the Windows form the other tests use.
            string workDir = _work.Replace('/', '\\');
            string projectLocation = Path.Combine(workDir, "New");
            Config("<WorkingFolder current=\"0\" path=\"" + workDir + "2\" />" +
                "<WorkingFolder current=\"-1\" path=\"" + workDir + "\">" +
                "<ShortcutFolder current=\"-1\" path=\"" + projectLocation + "\" uuid=\"Old-1a2b\" desc=\"\" />" +
                "<ShortcutFolder current=\"0\" path=\"" + Path.Combine(workDir, "Odd") + "\" uuid=\"Odd\" desc=\"\" /></WorkingFolder>");
            MakeProject(_work, "New", "Old-1a2b");
            var manager = new WDManager(_root, "en");

            // The name part of Old-1a2b, before its first '-', is replaced by the folder name and
            // the rest is kept, giving New-1a2b. The history file is checked through OpenByDMSPRJ,
            // which needs a .CivilDSProj beside the folder.
            Assert.True(manager.RepairProjectUuid(_work, "New"));
            Assert.NotNull(LoadConfig().SelectSingleNode("//ShortcutFolder[@uuid='New-1a2b']"));
            Assert.Equal("New-1a2b", DataShortcutProject.OpenByDMSPRJ(WriteProjectFile(_work, "New")).ID);

            // The uuid "Odd" has no '-', and the repair reports false for it.
            Assert.False(manager.RepairProjectUuid(_work, "Odd"));
        }

        /// <summary>
        /// The store holds A\Road.CivilDSProj while the working copy has only the project folder.
        /// Fetching copies the file to the same relative path under the working root and hands back
        /// its ODMA id.
        /// </summary>
        [Fact]
        public void FetchProject_ResolvesOnlyTheProjectWithThatId()
        {
            string folder = Path.Combine(_work, "A");
            WriteProjectFile(Path.Combine(_store, "A"), "Road");
            MakeProject(folder, "Road", "Road-1");
            var manager = new WDManager(_root, "en");
            string odmaid;

            Assert.True(manager.FetchProject(folder, "Road-1", out odmaid));
            Assert.NotEmpty(odmaid);
            Assert.True(File.Exists(Path.Combine(folder, "Road.CivilDSProj")));

            // Road-2 matches no uuid in the folder, so nothing is resolved.
            Assert.False(manager.FetchProject(folder, "Road-2", out odmaid));
        }

        [Fact]
        public void Reinitialise_OfADmsFolder_CopiesOutTheCurrentProjectAndItsDrawings()
        {
            // Only Road's project file and its drawing exist in the store. For Rail,
            // GetOdmaidByFilename returns "", so nothing is copied out for it, and it loads from
            // its local file.
            string folder = Path.Combine(_work, "dms00001");
            WriteProjectFile(Path.Combine(_store, "dms00001"), "Road");
            WriteFile(Path.Combine(_store, "dms00001", "Drawings", "ground.dwg"), "drawing");
            MakeProject(folder, "Road", "Road-1");
            MakeProject(folder, "Rail", "Rail-1");
            WriteProjectFile(folder, "Rail");
            // Backslashed with a trailing '\', so that LooksLikeDmsPath sees a DMS folder here.
            Config("<WorkingFolder current=\"-1\" path=\"" + folder.Replace('/', '\\') + "\\\">" +
                "<ShortcutFolder current=\"-1\" uuid=\"Road-1\" /></WorkingFolder>");
            var manager = new WDManager(_root, "en");

            // True here, when Road's data shortcut copies ground.dwg to <folder>\Drawings.
            Assert.True(manager.Reinitialise());
            Assert.False(manager.WorkingDirectory.IsLocal);
            Assert.Equal("Road-1", manager.WorkingDirectory.CurrentProjectId);
            Assert.Equal("Road-1", manager.WorkingDirectory.CurrentProject.ID);
            // Sorted before comparing, because the Projects dictionary gives no fixed key order.
            Assert.Equal(new[] { "Rail-1", "Road-1" }, manager.WorkingDirectory.Projects.Keys.OrderBy(k => k));
            Assert.True(File.Exists(Path.Combine(folder, "Drawings", "ground.dwg")));
        }

        [Fact]
        public void Reinitialise_OfALocalFolder_LoadsItsProjects()
        {
            string folder = Path.Combine(_temp, "local");
            MakeProject(folder, "Road", "Road-1");
            WriteProjectFile(folder, "Road");
            Config("<WorkingFolder current=\"-1\" path=\"" + folder + "\">" +
                "<ShortcutFolder current=\"-1\" uuid=\"Road-1\" /></WorkingFolder>");
            var manager = new WDManager(_root, "en");

            // Reinitialise reports false for this local folder, yet it still loads the current
            // project.
            Assert.False(manager.Reinitialise());
            Assert.True(manager.WorkingDirectory.IsLocal);
            Assert.Equal("Road-1", manager.WorkingDirectory.CurrentProject.ID);
        }

        [Fact]
        public void WorkingDirectory_ReinitialisesOnFirstReadOnlyWhileTheDmsIsEnabled()
        {
            string folder = Path.Combine(_temp, "local");
            Config("<WorkingFolder current=\"-1\" path=\"" + folder + "\" />");
            var manager = new WDManager(_root, "en");

            // While the DMS is disabled, the property gives null. The folder needn't even exist
            // for the later read.
            _dms.DmsEnabled = false;
            Assert.Null(manager.WorkingDirectory);
            _dms.DmsEnabled = true;
            Assert.Equal(folder, manager.WorkingDirectory.Folder);
        }

        // Hands WDManager the stand-in as a plain DmsInterface, without DmsInterface2.
        private class PlainDms : RealProxy
        {
            private readonly FolderDms _dms;

            public PlainDms(FolderDms dms)
                : base(typeof(DmsInterface))
            {
                _dms = dms;
            }

            /// <summary>
            /// Forwards each call on the DmsInterface proxy to the FolderDms by reflection, so
            /// WDManager sees only the members of DmsInterface.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var result = call.MethodBase.Invoke(_dms, call.Args);
                // call.Args goes back in the reply, so an out parameter such as actualPath reaches
                // the caller.
                return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void OdmaidCacheEnabler_CachesInsideTheBlockAndHandsBackTheRefInfoState()
        {
            // Inside the block both cache flags are on, and both are off again after it.
            using (new OdmaidCacheEnabler())
            {
                Assert.True(_dms.OdmaidCacheEnabled);
                Assert.True(_dms.RefInfoCacheEnabled);
            }
            Assert.False(_dms.OdmaidCacheEnabled);
            Assert.False(_dms.RefInfoCacheEnabled);

            // Through the plain proxy, only the odmaid cache flag is asserted.
            WDManager.Dms = (DmsInterface)new PlainDms(_dms).GetTransparentProxy();
            using (new OdmaidCacheEnabler())
            {
                Assert.True(_dms.OdmaidCacheEnabled);
            }
            Assert.False(_dms.OdmaidCacheEnabled);
        }

        [Fact]
        public void UICultureSetter_UsesTheManagersCultureInsideTheBlock()
        {
            var original = Thread.CurrentThread.CurrentUICulture;
            // Building the manager with "fr-FR" is enough for the setter. The instance itself is
            // never kept.
            new WDManager(_root, "fr-FR");
            using (new ProjectWiseUICultureSetter())
            {
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
            }
            // Leaving the block restores the thread's earlier UI culture.
            Assert.Equal(original, Thread.CurrentThread.CurrentUICulture);
        }

        [Fact]
        public void WriteLogAndWriteError_ReachTheDms()
        {
            WDManager.WriteLog("logged");
            WDManager.WriteError("failed");
            // FolderDms records each message with its prefix, in call order.
            Assert.Equal(new[] { "LOG: logged", "ERROR: failed" }, _dms.Messages);
        }
    }
}
