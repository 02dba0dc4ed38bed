/*
 * Each test points SystemConfig's two file paths at fresh empty temp files, so writes never reach
 * the real settings. Dispose deletes those files and puts the saved paths back. The "Global state"
 * collection keeps these static paths from being swapped while other tests in it run.
 */
using System;
using System.IO;
using Notion.ProductionTools;
using Xunit;

namespace ProductionTools.Tests
{
    [Collection("Global state")]
    public class SystemConfigTests : IDisposable
    {
        /// <summary>
        /// Captured at construction, before the constructor replaces the paths, so that Dispose can
        /// restore them.
        /// </summary>
        private readonly string configFile = SystemConfig.ConfigFile;
        private readonly string dataInfoFile = SystemConfig.DataInfoFile;

        public SystemConfigTests()
        {
            SystemConfig.ConfigFile = Path.GetTempFileName();
            SystemConfig.DataInfoFile = Path.GetTempFileName();   // 空文件，如 Encrypt.ReadFile 所建
        }

        public void Dispose()
        {
            File.Delete(SystemConfig.ConfigFile);
            File.Delete(SystemConfig.DataInfoFile);
            SystemConfig.ConfigFile = configFile;
            SystemConfig.DataInfoFile = dataInfoFile;
        }

        [Fact]
        public void SettingsAreWrittenAndReadBackInTheirOwnFile()
        {
            SystemConfig.WriteConfigData("Operator", "op1");
            SystemConfig.WriteConfigData("wifiMode", "1", true);
            SystemConfig.WriteConfigData("Batch", "");
            SystemConfig.WriteConfigData("DataInfo", "M1e2", false);
            SystemConfig.WriteConfigData("Operator", "op2");

            Assert.Equal("op2", SystemConfig.GetConfigData("Operator", ""));
            Assert.Equal(1, SystemConfig.GetConfigData("wifiMode", 0));
            // The empty value written for Batch reads back as the given default, not as "".
            Assert.Equal("none", SystemConfig.GetConfigData("Batch", "none"));
            Assert.Equal("22", SystemConfig.GetConfigData("sshPort", "22", true));
            // The trailing false selects a separate store: DataInfo written with it is seen only
            // with it, and Operator written without it is not seen with it.
            Assert.Equal("M1e2", SystemConfig.GetConfigData("DataInfo", "", false));
            Assert.Equal("", SystemConfig.GetConfigData("DataInfo", ""));
            Assert.Equal("", SystemConfig.GetConfigData("Operator", "", false));
        }
    }
}
