using System;
using System.Diagnostics;
using System.IO;
using Notion.ProductionTools;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Languages;

namespace ProductionTools.Tests
{
    /// <summary>
    /// The stand-ins of stubs/ (device on a pty and SSH, production server) for the job tests: starts them, resets the
    /// device state and loads the program's settings (a copy of the shipped file) pointed at them. The addresses follow
    /// the environment variables of stubs/start-stand-ins.sh, so that several runs can use other loopback addresses.
    /// </summary>
    public static class Stand
    {
        public static readonly string Root = FindRoot();
        public static string Port { get { return Env("DEVICE_PORT", "/dev/ttyUSB_DEVICE"); } }
        public static string MainIP { get { return Env("DEVICE_MAIN_IP", "127.0.0.2"); } }
        public static string ModuleIP { get { return Env("DEVICE_MODULE_IP", "127.0.0.3"); } }
        public static string SshPort { get { return Env("DEVICE_SSH_PORT", "2222"); } }
        public static string ProdServer { get { return "http://" + Env("PRODSERVER_HOST", "127.0.0.4") + ":" + Env("PRODSERVER_PORT", "8080"); } }
        /// <summary>The file the production server stand-in appends the posted operation records to, one JSON line each.</summary>
        public static string OptLog { get { return Path.Combine(Env("DEVICE_RUN", "/tmp/device_standin"), "optlog.jsonl"); } }
        private static bool started;
        private static readonly string shippedConfig = SystemConfig.ConfigFile;

        static string Env(string name, string def)
        {
            return Environment.GetEnvironmentVariable(name) ?? def;
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "device")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static string Run(string file, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Root,
            };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(file + " " + args + " exited " + p.ExitCode + ": " + output);
                return output;
            }
        }

        /// <summary>
        /// python3 stubs/device/device.py ARGS (get KEY, set KEY=VALUE, at CMD, press ...)
        /// </summary>
        public static string Device(string args)
        {
            return Run("python3", "stubs/device/device.py " + args);
        }

        /// <summary>
        /// Stand-ins up, device state as shipped (plus the given KEY=VALUE settings), program settings loaded for the platform.
        /// </summary>
        public static void Setup(PlatformType platform, params string[] deviceState)
        {
            if (!started)
            {
                Run("bash", "stubs/start-stand-ins.sh start");
                started = true;
            }
            Device("reset");
            if (deviceState.Length > 0) Device("set " + string.Join(" ", deviceState));

            SystemConfig.ConfigFile = Path.Combine(Path.GetTempPath(), "ProductionTools.Tests.SystemConfig." + Process.GetCurrentProcess().Id + ".xml");
            File.Copy(shippedConfig, SystemConfig.ConfigFile, true);
            SystemConfig.WriteConfigData("PlateForm", ((int)platform).ToString());
            SystemConfig.WriteConfigData("SerialsConfig.portName", Port);
            SystemConfig.WriteConfigData("sshGateway", MainIP);
            SystemConfig.WriteConfigData("ModuleGateway", ModuleIP);
            SystemConfig.WriteConfigData("sshPort", SshPort);
            SystemConfig.WriteConfigData("InterfaceAddress", ProdServer);
            SystemConfig.WriteConfigData("OptLogAddress", ProdServer + "/system/e/api/sw/tools/optlog/save");
            Language.bRedy = false;
            Global.LoadConfig();
        }
    }
}
