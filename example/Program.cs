using System;
using CivilDataShortcut;
using Stubs;

namespace Example
{
    /// <summary>
    /// The shortest caller of the library: hands WDManager a DMS stand-in over a store folder and a
    /// working root, records the current project when one is given, then reinitialises and prints
    /// what came back.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3 && args.Length != 5)
            {
                Console.Error.WriteLine("usage: Example <root folder> <store folder> <working root> [<working folder> <project id>]");
                return 2;
            }

            WDManager.Dms = new FolderDms(args[1], args[2]);
            var manager = new WDManager(args[0], "en");
            if (args.Length == 5)
                manager.SetCurrentProject(args[3], args[4]);
            bool result = manager.Reinitialise();

            var workingDirectory = manager.WorkingDirectory;
            if (workingDirectory == null)
            {
                Console.WriteLine("working folder: none");
            }
            else
            {
                Console.WriteLine("working folder: " + workingDirectory.Folder);
                Console.WriteLine("local: " + workingDirectory.IsLocal);
                Console.WriteLine("current project: " + workingDirectory.CurrentProjectId);
                Console.WriteLine("projects: " + string.Join(", ", workingDirectory.Projects.Keys));
            }
            Console.WriteLine("reinitialise: " + result);
            return 0;
        }
    }
}
