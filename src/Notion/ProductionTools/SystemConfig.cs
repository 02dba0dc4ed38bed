/*
 * Reads and writes key/value settings in XML files beside the executable. Every call reloads the
 * chosen file from disk, and every write saves the whole document back at once, so there is no
 * cache. The lock orders calls only within this process. The int overload always reads the program
 * config and parses the text from the string overload.
 */
using System;
using System.IO;
using System.Xml;

namespace Notion.ProductionTools
{
    /// <summary>
    /// 键值配置，保存在 exe 旁的 XML 文件中，格式为 &lt;Settings&gt;&lt;add key="..." value="..."/&gt;&lt;/Settings&gt;。
    /// flag 为 true（默认）时读写程序配置 SystemConfig.xml，为 false 时读写 DataInfo.xml（Encrypt）。
    /// 文件、键缺失或值为空时返回默认值。
    /// </summary>
    public static class SystemConfig
    {
        public static string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SystemConfig.xml");
        public static string DataInfoFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataInfo.xml");
        /// <summary>
        /// One lock covers both files, so a read of one file waits for a write to the other.
        /// </summary>
        private static readonly object locker = new object();

        public static string GetConfigData(string key, string defaultValue, bool flag = true)
        {
            lock (locker)
            {
                XmlElement node = FindNode(Load(flag ? ConfigFile : DataInfoFile), key);
                // An absent element, a missing attribute and an empty value all give defaultValue,
                // so a setting stored as empty text reads back as the default.
                string value = node == null ? null : node.GetAttribute("value");
                return string.IsNullOrEmpty(value) ? defaultValue : value;
            }
        }

        public static int GetConfigData(string key, int defaultValue)
        {
            int value;
            // For example, a missing key or "abc" returns defaultValue, while "42" returns 42.
            return int.TryParse(GetConfigData(key, string.Empty), out value) ? value : defaultValue;
        }

        public static void WriteConfigData(string key, string value, bool flag = true)
        {
            lock (locker)
            {
                string file = flag ? ConfigFile : DataInfoFile;
                XmlDocument doc = Load(file);
                // Only the first add element with this key is updated; any later duplicates in the
                // file stay as they are.
                XmlElement node = FindNode(doc, key);
                if (node == null)
                {
                    node = doc.CreateElement("add");
                    node.SetAttribute("key", key);
                    doc.DocumentElement.AppendChild(node);
                }
                node.SetAttribute("value", value ?? "");
                // DataInfo.xml 被设为隐藏+系统，不能用 FileMode.Create 覆盖，故打开后截断
                using (FileStream fs = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    // Truncating first means a shorter document leaves no tail of the previous
                    // text.
                    fs.SetLength(0);
                    doc.Save(fs);
                }
            }
        }

        /// <summary>
        /// 读入配置文件；文件不存在或为空（Encrypt.ReadFile 会建空文件）时得到只有根节点的文档。
        /// </summary>
        private static XmlDocument Load(string file)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            doc.XmlResolver = null;
            if (File.Exists(file) && new FileInfo(file).Length > 0)
            {
                // A non-empty file that is not well-formed XML makes Load throw, and the exception
                // reaches the caller while the lock is released.
                doc.Load(file);
            }
            else
            {
                doc.AppendChild(doc.CreateElement("Settings"));
            }
            return doc;
        }

        private static XmlElement FindNode(XmlDocument doc, string key)
        {
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                // Element name and key are compared exactly and case-sensitively.
                if (element != null && element.Name == "add" && element.GetAttribute("key") == key)
                {
                    return element;
                }
            }
            return null;
        }
    }
}
