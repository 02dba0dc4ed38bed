/*
 * Collects machine identifiers and loads an encrypted license list. Holder reads the MAC address
 * of the first IP-enabled adapter through WMI and gets the system UUID by running WMIC through
 * ExecuteCmd. It also reads data\license.bin, whose base64 text RSAHelper decrypts into JSON that
 * becomes a list of LicenseData records. RSAHelper works in key-sized blocks, so payloads longer
 * than one RSA block can pass through. The Holder methods catch exceptions and return null, empty
 * or fixed strings instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using System.Diagnostics;
using Newtonsoft.Json;

namespace Notion.ProductionTools.PyCall
{
    public class Holder
    {
        /// <summary>
        /// Only the first adapter that WMI reports as IP-enabled is used, because the loop breaks
        /// after one match, and the trailing space is trimmed off. With no such adapter the result
        /// is an empty string, and a WMI exception returns the fixed string below.
        /// </summary>
        public static string GetNetworkAdpaterID() {
            try
            {
                string devId = "";
                var mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                var moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                    if ((bool)mo["IPEnabled"]) {
                        devId += mo["MacAddress"].ToString() + " ";
                        break;
                    }
                moc = null;
                mc = null;
                return devId.Trim();
            }
            catch {
                return "uMnIk";
            }
        }
        /// <summary>
        /// A missing file, a decryption failure and bad JSON all return null, so callers cannot
        /// tell these cases apart. The path is built from Environment.CurrentDirectory, which is
        /// the process working directory and not the executable's folder.
        /// </summary>
        public static List<LicenseData> GetLicenseData() {
            try
            {
                var licenseFile = Environment.CurrentDirectory + @"\data\license.bin";
                if (!File.Exists(licenseFile))
                    return null;
                var LicenseStr = File.ReadAllText(licenseFile);
                var json = RSAHelper.Decrypt(LicenseStr);
                var data = JsonConvert.DeserializeObject<List<LicenseData>>(json);
                return data;
            }
            catch {
                return null;
            }
        }
        /// <summary>
        /// Runs the command through cmd.exe /C and returns its standard output. It returns an empty
        /// string for a null or empty command or when starting the process fails. A seconds value
        /// of 0 waits without limit. Any other value goes to WaitForExit, which counts
        /// milliseconds, and the output is read to the end afterwards either way.
        /// </summary>
        public static string ExecuteCmd(string command, int seconds)
        {
            string output = ""; //输出字符串  
            if (command != null && !command.Equals(""))
            {
                var p = new Process();//创建进程对象  
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = "cmd.exe";//设定需要执行的命令  
                startInfo.Arguments = "/C " + command;
                startInfo.UseShellExecute = false;//不使用系统外壳程序启动  
                startInfo.RedirectStandardInput = false;//不重定向输入  
                startInfo.RedirectStandardOutput = true; //重定向输出  
                startInfo.CreateNoWindow = true;//不创建窗口  
                p.StartInfo = startInfo;
                try
                {
                    if (p.Start())//开始进程  
                    {
                        if (seconds == 0)
                        {
                            p.WaitForExit();//这里无限等待进程结束  
                        }
                        else
                        {
                            p.WaitForExit(seconds); //等待进程结束，等待时间为指定的毫秒
                        }
                        output = p.StandardOutput.ReadToEnd();//读取进程的输出
                    }
                }
                catch
                {
                }
                finally
                {
                    if (p != null)
                        p.Close();
                }
            }
            return output;
        }
        /// <summary>
        /// Strips every CR, LF and space from the WMIC output, then drops the first four
        /// characters, which are the UUID column header. For example, a header line UUID above a
        /// line ABC-123 collapses to UUIDABC-123 and then to ABC-123. Output of four characters or
        /// fewer, or an exception, gives the literal string "null".
        /// </summary>
        public static string GetUUID() {
            try
            {
                string uuid = "null";
                uuid = ExecuteCmd("WMIC csproduct get uuid", 3);
                uuid = uuid.Replace("\r", "").Replace("\n", "").Replace(" ", "");
                if (uuid.Length > 4)
                {
                    uuid = uuid.Substring(4, uuid.Length - 4);
                }
                else
                {
                    uuid = "null";
                }
                return uuid;
            }
            catch {
                return "null";
            }
        }
    }
    /// <summary>
    /// Shape of each entry in the decrypted license JSON; Newtonsoft maps the JSON keys onto these
    /// properties.
    /// </summary>
    public class LicenseData {
        public string toolid { get; set; }
        public string uuid { get; set; }
        public string name { get; set; }
        public string sn { get; set; }
        public string mac { get; set; }
        public string imei { get; set; }
        public string indate { get; set; }
        public int bind { get; set; }
    }
    public class RSAHelper
    {// 密钥保存
        private static String PublicKey = "<RSAKeyValue><Modulus>3L3q2yfkz/RkupMRK8SVuh2uh6jElPoW5//PZi9sPKWLRhRnfnWRXDaO8KlmV0+a8tb4KLdGa/1nb5BbU/l0HWRrBR9B9ELf5NW/iCcZbZluREzBXp8pui5dO5ZYfm/SAPxjhouQckreQ64WLAAXGHSnHQ+an40hMQV81GGlVOU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        private static String PrivateKey = "RSA_PRIVATE_KEY_XML_PLACEHOLDER";
        // 公钥加密

        public static string Encrypt(string data)
        {

            return Encrypt(PublicKey, Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// Plain bytes are cut into blocks of at most KeySize/8 - 11 bytes, which is the room
        /// PKCS#1 v1.5 padding (the false argument) leaves, and each block encrypts to exactly
        /// KeySize/8 bytes. With a 2048-bit key, 300 bytes become blocks of 245 and 55 bytes and
        /// encrypt to 512 bytes, which are base64-encoded together.
        /// </summary>
        public static string Encrypt(string publicKey, byte[] plainbytes)
        {
            using (var rsaProvider = new RSACryptoServiceProvider())
            {
                rsaProvider.FromXmlString(publicKey);
                int bufferSize = (rsaProvider.KeySize / 8) - 11;
                var buffer = new byte[bufferSize];
                using (MemoryStream inputStream = new MemoryStream(plainbytes),
                 outputStream = new MemoryStream())
                {
                    while (true)
                    {
                        int readSize = inputStream.Read(buffer, 0, bufferSize);
                        if (readSize <= 0)
                        {
                            break;
                        }

                        var temp = new byte[readSize];
                        Array.Copy(buffer, 0, temp, 0, readSize);
                        var encryptedBytes = rsaProvider.Encrypt(temp, false);
                        outputStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                    }
                    byte[] arrayOutput = outputStream.ToArray();
                    rsaProvider.Clear();
                    return Convert.ToBase64String(arrayOutput);
                }
            }
        }

        public static string Decrypt(string data)
        {
            return Decrypt(PrivateKey, Convert.FromBase64String(data));
        }
        /// <summary>
        /// 使用私钥解密
        /// </summary>
        public static string Decrypt(string privateKey, byte[] cipherbytes)
        {
            using (var rsaProvider = new RSACryptoServiceProvider())
            {
                rsaProvider.FromXmlString(privateKey);
                // Reads whole KeySize/8-byte blocks, the size Encrypt writes for each block, so
                // the cipher bytes must be a whole number of such blocks.
                int bufferSize = rsaProvider.KeySize / 8;
                var buffer = new byte[bufferSize];
                using (MemoryStream inputStream = new MemoryStream(cipherbytes),
                    outputStream = new MemoryStream())
                {
                    while (true)
                    {
                        int readSize = inputStream.Read(buffer, 0, bufferSize);
                        if (readSize <= 0)
                        {
                            break;
                        }


                        var temp = new byte[readSize];
                        Array.Copy(buffer, 0, temp, 0, readSize);
                        var rawBytes = rsaProvider.Decrypt(temp, false);
                        outputStream.Write(rawBytes, 0, rawBytes.Length);
                    }
                    byte[] arrayOutput = outputStream.ToArray();
                    rsaProvider.Clear();
                    // Blocks are joined before UTF-8 decoding, so a multi-byte character split
                    // across two blocks still decodes correctly.
                    return Encoding.UTF8.GetString(arrayOutput);
                }
            }
        }
    }
}
