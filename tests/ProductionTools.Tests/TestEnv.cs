using System;
using System.IO;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The program's files (Languages\..., settings) are found at BaseDirectory + name. Under xunit on Mono the test
    /// AppDomain's BaseDirectory has no trailing separator, so the language files are also put where that
    /// concatenation points.
    /// </summary>
    public class TestEnv
    {
        public TestEnv()
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            if (baseDir.EndsWith("/")) return;
            Directory.CreateDirectory(baseDir + "Languages");
            foreach (string file in Directory.GetFiles(Path.Combine(baseDir, "Languages")))
                File.Copy(file, Path.Combine(baseDir + "Languages", Path.GetFileName(file)), true);
        }
    }

    [CollectionDefinition("Global state")]
    public class GlobalStateCollection : ICollectionFixture<TestEnv> { }
}
