using System;
using System.IO;
using VFD_API;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VFD.Tests
{
    /// <summary>
    /// The program's working directory and application data for the whole test run: the shipped
    /// databases sit beside the test assembly, and APPDATA is a fresh folder, set up by the
    /// program's own ChangeDbPassword as Util.Install does at start.
    /// </summary>
    public static class AppData
    {
        private static readonly object _lock = new object();
        private static string _folder;

        public static string Folder
        {
            get
            {
                lock (_lock)
                {
                    if (_folder == null)
                    {
                        Environment.CurrentDirectory = Path.GetDirectoryName(typeof(AppData).Assembly.Location);
                        string appData = Path.Combine(Path.GetTempPath(), "vfd-tests-" + Guid.NewGuid().ToString("N"));
                        Directory.CreateDirectory(Path.Combine(appData, "VFD"));
                        Environment.SetEnvironmentVariable("APPDATA", appData);
                        new VFDService().ChangeDbPassword();
                        _folder = Path.Combine(appData, "VFD");
                    }
                    return _folder;
                }
            }
        }
    }
}
