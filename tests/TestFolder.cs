using System;
using System.IO;

namespace Melrotra.Sync.Tests
{
    /// <summary>
    /// A fresh temporary folder made the working folder, so the settings in the test project's
    /// App.config (Solution.xml, UserProperties.xml) point into it. Deleted on dispose.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;

        public TestFolder()
        {
            Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "synctest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.CurrentDirectory = Root;
        }

        public string Root { get; }

        public string PrimarySolution => Path("Solution.xml");

        public string UserProperties => Path("UserProperties.xml");

        public string Path(string relative) => System.IO.Path.Combine(Root, relative.Replace('/', System.IO.Path.DirectorySeparatorChar));

        public string Write(string relative, string content)
        {
            var path = Path(relative);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(Root, true);
        }
    }
}
