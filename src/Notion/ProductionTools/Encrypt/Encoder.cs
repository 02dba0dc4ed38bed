/*
 * Computes the MD5 digest of UTF-8 text and renders it as lowercase hex, two digits per byte for
 * 32 characters in all; null input is hashed as the empty string.
 */
using System.Security.Cryptography;
using System.Text;

namespace Notion.ProductionTools.Encrypt
{
    /// <summary>
    /// 编码辅助类
    /// </summary>
    public static class Encoder
    {
        /// <summary>
        /// MD5 摘要（UTF-8 文本），32 位十六进制
        /// </summary>
        public static string MD5Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
