/*
 * Holds the program-wide configuration objects, runtime flags and shared helpers. LoadConfig must
 * run first: it creates each config object and fills its public fields from SystemConfig by
 * reflection. It then reads the platform, language and control flags, rebuilds the platform list
 * and selects the language. The remaining methods are stateless helpers for MAC and IMEI handling,
 * the IMEI-derived passwords, serial port checks, pings and timed tasks. GetWebUIPassWordFromIMEI
 * also updates appConfig and writes the new password back to the config file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using Newtonsoft.Json;
using NLog;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Config;
using Notion.ProductionTools.Languages;

namespace Notion.ProductionTools
{
    /// <summary>
    /// 全局配置、状态和公共方法。配置对象由 LoadConfig 在启动时创建并从 SystemConfig 填充。
    /// </summary>
    public static class Global
    {
        #region 常量
        public const string RESULT_OK = "OK";
        public const string RESULT_ERROR = "ERROR";
        public const string RESULT_OK_BYTH_COMM = "OK";        //串口指令的结束标志
        public const string SPEC_OUTPUTBUFF = "\r\n";
        public const string SPEC_OUTPUTBUFF2 = "\n";
        /// <summary>
        /// Milliseconds.
        /// </summary>
        public const int TIME_OUT_5S = 5000;
        #endregion

        #region 配置
        public static CommonCfg appConfig;
        public static SerialsConfig serialsConfig;
        public static SSHConfig sshConfig;
        public static JointConfig jointConfig;
        public static CompareItem compareItem;
        public static RFCheckCfg rfCheckConfig;
        public static FuncTestCfg funcTestCfg;
        public static OneKeyRead oneKeyRead;
        public static SingleRead singleRead;
        public static SingleWrite singleWrite;
        public static WriteNumCfg writeNumCfg;
        public static Auth auth;
        #endregion

        #region 状态
        public static Language language;
        public static LanguageType languageType = LanguageType.Chinese;
        public static PlatformType platformType = PlatformType.UnKnown;
        public static TypeHolder typeHolder = new TypeHolder();
        public static Logger logger = LogManager.GetLogger("ProductionTools");
        public static bool USBInsert;
        public static bool Controlled;          //受控：写号前须经服务器认可
        public static bool ControlWrite;
        public static bool funSpotCheck;
        public static string CustomerID = "";
        public static string CustomerName = "";
        public static string LocalIP = "";
        public static string test_passwd = "";
        #endregion

        /// <summary>
        /// 设置界面按自己的键名保存的字段；其余字段的键名为 "类名.字段名"（如 CommonCfg.FlashBP），
        /// JointConfig 的字段按字段名保存（Operator、Batch 等）。
        /// </summary>
        private static readonly Dictionary<string, string> screenKeys = new Dictionary<string, string>
        {
            { "SSHConfig.Gateway", "sshGateway" },
            { "SSHConfig.ModuleGateway", "ModuleGateway" },
            { "SSHConfig.port", "sshPort" },
            { "SSHConfig.wifiMode", "wifiMode" },
            { "SSHConfig.ModulePassword", "sshPassword" },
            { "CommonCfg.WebUIUser", "WebUIUser" },
            { "CommonCfg.WebUIPassWord", "WebUIPassWord" },
        };

        /// <summary>
        /// 启动加载：创建全部配置对象并从配置文件填充，读出平台、语言和受控信息，加载提示语言和平台列表。
        /// </summary>
        public static void LoadConfig()
        {
            appConfig = Fill(new CommonCfg());
            serialsConfig = Fill(new SerialsConfig());
            sshConfig = Fill(new SSHConfig());
            jointConfig = Fill(new JointConfig());
            compareItem = Fill(new CompareItem());
            rfCheckConfig = Fill(new RFCheckCfg());
            funcTestCfg = Fill(new FuncTestCfg());
            oneKeyRead = Fill(new OneKeyRead());
            singleRead = Fill(new SingleRead());
            singleWrite = Fill(new SingleWrite());
            writeNumCfg = Fill(new WriteNumCfg());

            // The platform is stored as its integer value; a number not defined in PlatformType is
            // cast as-is.
            platformType = (PlatformType)SystemConfig.GetConfigData("PlateForm", (int)PlatformType.UnKnown);
            LanguageType lanType;
            // Enum.TryParse is case-sensitive here, so "chinese" or an unknown name falls back to
            // Chinese.
            languageType = Enum.TryParse(SystemConfig.GetConfigData("Language", "Chinese"), out lanType) ? lanType : LanguageType.Chinese;
            Controlled = ToBool(SystemConfig.GetConfigData("Controlled", "NO"));
            USBInsert = ToBool(SystemConfig.GetConfigData("USBInsert", "NO"));
            CustomerID = SystemConfig.GetConfigData("CustomerID", "");
            CustomerName = SystemConfig.GetConfigData("CustomerName", "");
            test_passwd = SystemConfig.GetConfigData("test_passwd", "");
            // Computed once at startup; a later change of adapters is not reflected.
            LocalIP = GetLocalIP();

            // The platform list is rebuilt before the language is selected.
            ReadEnumTypeFromXML();
            Language.bRedy = false;
            language = Language.GetSingleInstance(languageType);
            language.LoadMsg();
        }

        /// <summary>
        /// 按字段类型（string、数值、bool、枚举）把配置值写入 cfg 的各公共字段；没有值的字段保持原值。
        /// </summary>
        private static T Fill<T>(T cfg)
        {
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Key lookup order: screenKeys wins, then JointConfig uses the bare field name,
                // else "Type.Field". For example, SSHConfig.port reads "sshPort",
                // JointConfig.Operator reads "Operator", and CommonCfg.FlashBP reads
                // "CommonCfg.FlashBP".
                string key = typeof(T).Name + "." + field.Name;
                if (screenKeys.ContainsKey(key))
                {
                    key = screenKeys[key];
                }
                else if (cfg is JointConfig)
                {
                    key = field.Name;
                }
                // Only public instance fields are filled; properties are not touched.
                string value = SystemConfig.GetConfigData(key, (string)null);
                if (value == null)
                {
                    continue;
                }
                try
                {
                    Type type = field.FieldType;
                    if (type == typeof(bool))
                        field.SetValue(cfg, ToBool(value));
                    else if (type.IsEnum)
                        field.SetValue(cfg, Enum.Parse(type, value, true));
                    else
                        field.SetValue(cfg, Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
                }
                catch (Exception ex)
                {
                    // A bad value stops LoadConfig at this object, so the config objects listed
                    // after it stay unset.
                    throw new FormatException("配置项 " + key + " 的值无效: " + value, ex);
                }
            }
            return cfg;
        }

        /// <summary>
        /// "YES"/"Y"/"TRUE"/"1"（不分大小写）为 true。
        /// </summary>
        private static bool ToBool(string value)
        {
            // Anything else, such as "NO", "0" or an empty string, is false.
            return new[] { "YES", "Y", "TRUE", "1" }.Contains(value.Trim().ToUpperInvariant());
        }

        /// <summary>
        /// 本机第一个非回环的 IPv4 地址，没有时为 127.0.0.1。
        /// </summary>
        private static string GetLocalIP()
        {
            // Interfaces are taken in the order the system reports them and are not filtered by
            // operational status, so with several adapters the first listed IPv4 address wins.
            IPAddress address = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
            return address == null ? IPAddress.Loopback.ToString() : address.ToString();
        }

        /// <summary>
        /// 从 exe 旁的 PlatformType.xml 读出平台列表；文件缺失时列出全部平台。每次调用都重建列表。
        /// </summary>
        public static void ReadEnumTypeFromXML()
        {
            TypeHolder holder = new TypeHolder();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PlatformType.xml");
            if (File.Exists(file))
            {
                XmlDocument doc = new XmlDocument();
                // Without a resolver, the load does not fetch any external DTD or entity.
                doc.XmlResolver = null;
                doc.Load(file);
                foreach (XmlNode node in doc.SelectNodes("/EnumTypes/PlatformTypeList/PlatformType"))
                {
                    // Enum.Parse is case-sensitive here, and an unknown name throws; in that case
                    // typeHolder keeps its previous list, because the new list is only assigned at
                    // the end.
                    holder.PlatformTypeList.Add((PlatformType)Enum.Parse(typeof(PlatformType), node.InnerText.Trim()));
                }
            }
            else
            {
                holder.PlatformTypeList.AddRange(Enum.GetValues(typeof(PlatformType)).Cast<PlatformType>().Where(t => t != PlatformType.UnKnown));
            }
            typeHolder = holder;
        }

        /// <summary>
        /// 检查配置的串口：未配置（空或 "None"）或不存在时返回 false 并给出提示。
        /// Linux 下串口名是设备路径（如 /dev/ttyUSB0、/dev/pts/3），GetPortNames 不列出 pty，所以也接受存在的路径。
        /// </summary>
        public static bool PortNameCheck(ref string msg)
        {
            string portName = serialsConfig.portName;
            if (string.IsNullOrEmpty(portName) || "None".Equals(portName)
                || (!SerialPort.GetPortNames().Contains(portName) && !File.Exists(portName)))
            {
                msg = language.msgLan.CheckSerOpen + "[" + portName + "]";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 取 start 与其后第一个 end 之间的文字，去掉引号、回车、换行、制表符和 }，再去首尾空白；找不到时返回 ""。
        /// </summary>
        public static string SubStringEx(string data, string start, string end)
        {
            int s = data.IndexOf(start);
            if (s != -1)
            {
                // The search for end starts after start, so an end that appears earlier in the
                // text is ignored. For example, data {"imei":"123","sn":"x"} with start "imei":
                // and end , gives "123" with its quotes removed, giving 123.
                int e = data.IndexOf(end, s + start.Length);
                if (e != -1)
                {
                    return data.Substring(s + start.Length, e - s - start.Length).Replace("\"", "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Replace("}", "").Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// 比较规则：读到的值须以配置值开头（配置值为完整值时即相等）。
        /// </summary>
        public static bool CheckCompareItem(string value, string rule)
        {
            // The rule must be non-null. An empty rule matches any non-null value.
            return value != null && value.Trim().StartsWith(rule.Trim(), StringComparison.Ordinal);
        }

        /// <summary>
        /// MAC 比较：去掉分隔符、不分大小写；规则为空时通过。fullMatch 为 false 时规则是前缀，为 true 时须完全相同。
        /// </summary>
        public static bool CheckCompareMAC(string mac, string rule, bool fullMatch)
        {
            if (string.IsNullOrEmpty(rule))
            {
                return true;
            }
            // A null mac becomes "", which fails any non-empty rule.
            string m = MacHex(mac ?? "").ToUpper();
            string r = MacHex(rule).ToUpper();
            // With rule "00:11:22" and fullMatch false, mac "001122aabbcc" becomes "001122AABBCC",
            // which starts with "001122" and passes.
            return fullMatch ? m == r : m.StartsWith(r, StringComparison.Ordinal);
        }

        /// <summary>
        /// 12 位十六进制，字节之间可用同一种分隔符（: - 或空格），如 001122AABBCC、00:11:22:AA:BB:CC。
        /// </summary>
        public static bool CheckMACValid(string mac)
        {
            // The \1 backreference forces one separator throughout, so "00:11-22:AA:BB:CC" fails
            // while "00:11:22:AA:BB:CC" passes.
            return mac != null && Regex.IsMatch(mac, @"^[0-9A-Fa-f]{2}([:\- ]?)[0-9A-Fa-f]{2}(\1[0-9A-Fa-f]{2}){4}$");
        }

        /// <summary>
        /// 把 MAC（无分隔符或已有分隔符）改为以 separator 分隔的形式；不是 12 位十六进制时原样返回，null 返回 null。
        /// </summary>
        public static string CovertMac(string mac, string separator)
        {
            if (mac == null)
            {
                return null;
            }
            string hex = MacHex(mac);
            if (!Regex.IsMatch(hex, "^[0-9A-Fa-f]{12}$"))
            {
                return mac;
            }
            // "00-11-22-aa-bb-cc" with ":" gives "00:11:22:aa:bb:cc"; letter case is kept.
            return string.Join(separator ?? "", Enumerable.Range(0, 6).Select(i => hex.Substring(i * 2, 2)));
        }

        private static string MacHex(string mac)
        {
            return Regex.Replace(mac, @"[\s:\-]", "");
        }

        /// <summary>
        /// 分割 WIFI MAC 为三个 e2p 字，每字两字节对调（同 AbstractAltairBase.SplitWifiMac）：
        /// 12:34:56:78:9A:BC → "3412"、"7856"、"BC9A"。
        /// </summary>
        public static void SplitWifiMac(string wifimac, ref string str1, ref string str2, ref string str3)
        {
            // After separators are removed, at least 12 characters must remain, or Substring
            // throws.
            string hex = MacHex(wifimac);
            str1 = hex.Substring(2, 2) + hex.Substring(0, 2);
            str2 = hex.Substring(6, 2) + hex.Substring(4, 2);
            str3 = hex.Substring(10, 2) + hex.Substring(8, 2);
        }

        /// <summary>
        /// IMEI 校验位（Luhn）：由前 14 位算出第 15 位。
        /// </summary>
        public static int GetIMEICheckDigit(string imei)
        {
            int sum = 0;
            // Only the first 14 characters are read and must be digits. For example,
            // 49015420323751 has undoubled digits 4+0+5+2+3+3+5=22, and its doubled digits reduce
            // to 9+2+8+0+4+5+2=30. The total is 52, so the check digit is (10-2)%10=8.
            for (int i = 0; i < 14; i++)
            {
                int d = imei[i] - '0';
                if (i % 2 == 1)
                {
                    d *= 2;
                    if (d > 9) d -= 9;
                }
                sum += d;
            }
            return (10 - sum % 10) % 10;
        }

        /// <summary>
        /// 由 IMEI 生成的 8 位 WIFI 密码：PasswordByIMEI 的算法，系数取 PlatService.LockPn 默认算法的常数（2、54、0.2332）。
        /// </summary>
        public static string GetWIFIKEY(string imei)
        {
            return PasswordByIMEI(imei, PasswordBit.Bit8, new Imei2PwdCfg(2, 54, 0.2332), null);
        }

        /// <summary>
        /// 由 IMEI 计算解锁密码。Bit8：用 front 算 8 位；Bit16：front 算前 8 位，back 算后 8 位。
        /// </summary>
        public static string PasswordByIMEI(string imei, PasswordBit bit, Imei2PwdCfg front, Imei2PwdCfg back)
        {
            string password = Password8(imei, front);
            if (bit == PasswordBit.Bit16)
            {
                password += Password8(imei, back);
            }
            return password;
        }

        /// <summary>
        /// PlatService.LockPn 的默认算法：IMEI 末 3 位 a 与其前 5 位 b，
        /// |sin(a + sin(b) + coefficient·sin(√Besquare·a + b + dConst))| 取小数点后 8 位。
        /// </summary>
        private static string Password8(string imei, Imei2PwdCfg cfg)
        {
            // The IMEI must have at least 8 trailing digits. For 490154203237518, a is 518 and b
            // is 03237, which is 3237.
            int a = int.Parse(imei.Substring(imei.Length - 3, 3));
            int b = int.Parse(imei.Substring(imei.Length - 8, 5));
            double value = Math.Abs(Math.Sin(a + Math.Sin(b) + cfg.coefficient * Math.Sin(Math.Sqrt(cfg.Besquare) * a + b + cfg.dConst)));
            // Keeps the first 8 decimals, truncating the rest. A value of 0.012345678 gives
            // 1234567, which is padded to "01234567".
            return ((long)(value * 100000000) % 100000000).ToString().PadLeft(8, '0');
        }

        /// <summary>
        /// 读取授权数据（当前目录 data\auth.bin，RSA 加密的 JSON，同 PyCall.Holder 读 license.bin）。
        /// 私钥未配置时解密失败并抛出异常，调用方据此不使用授权密码。
        /// </summary>
        public static Auth GetAuth()
        {
            // This path is relative to the working directory, while PlatformType.xml is read from
            // the exe directory. A missing file also throws.
            string authFile = Path.Combine(Environment.CurrentDirectory, "data", "auth.bin");
            return JsonConvert.DeserializeObject<Auth>(RSAHelper.Decrypt(File.ReadAllText(authFile)));
        }

        /// <summary>
        /// router_create_account 之后设备的 WebUI 密码由其 IMEI 生成：在会话 cgsid（CPEHttpHelper 当前的会话）上读出 IMEI，
        /// 算出新密码存入 appConfig.WebUIPassWord 和配置文件，下次登录使用。
        /// </summary>
        public static bool GetWebUIPassWordFromIMEI(string cgsid)
        {
            string imei = "", msg = "";
            // The length check keeps Password8 from failing on an IMEI shorter than the 8 digits
            // it reads.
            if (!CPEHttpHelper.GetInstance().ReadIMEI(ref imei, ref msg) || imei.Length < 8)
            {
                return false;
            }
            appConfig.WebUIPassWord = GetWIFIKEY(imei);
            SystemConfig.WriteConfigData("WebUIPassWord", appConfig.WebUIPassWord);
            return true;
        }

        /// <summary>
        /// Ping 主机，返回 IPStatus 的名称（通则为 "Success"）；出错时为 "Unknown"。
        /// </summary>
        public static string PingResult(string host)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    // Uses a 1000 ms timeout; a non-reply gives a status such as "TimedOut" rather
                    // than an exception.
                    return ping.Send(host, 1000).Status.ToString();
                }
            }
            catch
            {
                return IPStatus.Unknown.ToString();
            }
        }

        /// <summary>
        /// 执行 task，限时 seconds 秒：返回其结果，超时或出错返回 false。
        /// </summary>
        public static bool RunTaskWithTimeout(Func<bool> task, int seconds)
        {
            try
            {
                Task<bool> t = Task.Run(task);
                // Result is read only after Wait succeeds. On timeout the task keeps running in
                // the background. A task that throws makes Wait throw, which the catch turns into
                // false.
                return t.Wait(TimeSpan.FromSeconds(seconds)) && t.Result;
            }
            catch
            {
                return false;
            }
        }
    }
}
