/*
 * Stores a 14-digit value in a reversible text form. encryption with swltch true interleaves a
 * reordered copy of the digits with symbols chosen by each original digit. With swltch false it
 * rebuilds the digits twice, once from the symbols and once from the reordered digits, and joins
 * the two copies with '&'. WriteFile encodes a value and hands it to SystemConfig under the
 * "DataInfo" key. ReadFile reads that value back, decodes it and returns the digits only when both
 * copies agree, otherwise an empty string. RSAKey is a separate holder for two strings.
 */
using System;
using System.Linq;

using System.Management;
using System.IO;
using Notion.ProductionTools.Config;

namespace Notion.ProductionTools.Encrypt
{
    public class Encrypt
    {
        /// <summary>
        /// Built from the application base directory, so the file sits beside the executable; the
        /// file name is appended directly with no separator added.
        /// </summary>
        public static string path = AppDomain.CurrentDomain.BaseDirectory + "DataInfo.xml";
        /// <summary>
        /// Precondition: characters 0–13 of datetime must each be a digit, because each is parsed
        /// and used as an index into str1, so a shorter string or a non-digit throws. The encoded
        /// form is 28 characters. Even positions hold the digits in the order
        /// 7,3,1,0,5,6,4,2,9,13,10,8,12,11, and odd position 2k+1 holds str1[digit k]. For
        /// "01234567890123" the output starts with "7" and str1[0], then "3" and str1[1].
        /// </summary>
        public static string encryption(string datetime,bool swltch=true)
        {
            string ret = "";
            // Seventeen symbols, none of them digits, so decoding can strip every symbol and keep
            // only the digits; encoding only ever indexes entries 0–9.
            string[] str1 = {"M","e","!","$","y","*","K","W","%","Z","Q",":",",","T","z","r","R"};
            if (swltch)
            {
                ret = datetime.Substring(7, 1) + str1[int.Parse(datetime.Substring(0, 1))];
                ret = ret + datetime.Substring(3, 1) + str1[int.Parse(datetime.Substring(1, 1))];
                ret = ret + datetime.Substring(1, 1) + str1[int.Parse(datetime.Substring(2, 1))];
                ret = ret + datetime.Substring(0, 1) + str1[int.Parse(datetime.Substring(3, 1))];
                ret = ret + datetime.Substring(5, 1) + str1[int.Parse(datetime.Substring(4, 1))];
                ret = ret + datetime.Substring(6, 1) + str1[int.Parse(datetime.Substring(5, 1))];
                ret = ret + datetime.Substring(4, 1) + str1[int.Parse(datetime.Substring(6, 1))];
                ret = ret + datetime.Substring(2, 1) + str1[int.Parse(datetime.Substring(7, 1))];
                ret = ret + datetime.Substring(9, 1) + str1[int.Parse(datetime.Substring(8, 1))];
                ret = ret + datetime.Substring(13, 1) + str1[int.Parse(datetime.Substring(9, 1))];
                ret = ret + datetime.Substring(10, 1) + str1[int.Parse(datetime.Substring(10, 1))];
                ret = ret + datetime.Substring(8, 1) + str1[int.Parse(datetime.Substring(11, 1))];
                ret = ret + datetime.Substring(12, 1) + str1[int.Parse(datetime.Substring(12, 1))];
                ret = ret + datetime.Substring(11, 1) + str1[int.Parse(datetime.Substring(13, 1))];
            }
            else
            {
                string sNo = "";
                string str = datetime;
                // Odd positions 1, 3, …, 27 each hold str1[digit k], so finding that symbol's
                // index recovers digit k. sNo therefore rebuilds the input digits in their
                // original order without reading the even positions.
                for (int i = 1; i < 28; i=i+2) //取元字下标
                {
                    for (int j = 0; j < str1.Length; j++)
                    {
                        if (str.Substring(i, 1)==str1[j])
                        {
                            sNo += j.ToString();
                        }
                    }
                }

                string bitedata = "";
                // Each pass removes every copy of one symbol and feeds the shortened string to the
                // next pass, so after all 17 passes bitedata holds only the 14 reordered digits.
                for (int i = 0; i < str1.Length; i++)//取密文
                {
                    if (bitedata != "") datetime = bitedata;
                    if (datetime.Contains(str1[i]))
                    {
                        bitedata = datetime.Replace(str1[i], "");
                    }
 
                }
                // Inverts the encoding order: original digit 0 sits at encoded digit index 3,
                // digit 1 at 2, digit 2 at 7, and so on. Reading bitedata at
                // 3,2,7,1,6,4,5,0,11,8,10,13,12,9 restores the input sequence.
                ret = bitedata.Substring(3, 1);
                ret = ret+bitedata.Substring(2, 1);
                ret = ret + bitedata.Substring(7, 1);
                ret = ret + bitedata.Substring(1, 1);
                ret = ret + bitedata.Substring(6, 1);
                ret = ret + bitedata.Substring(4, 1);
                ret = ret + bitedata.Substring(5, 1);
                ret = ret + bitedata.Substring(0, 1);
                ret = ret + bitedata.Substring(11, 1);
                ret = ret + bitedata.Substring(8, 1);
                ret = ret + bitedata.Substring(10, 1);
                ret = ret + bitedata.Substring(13, 1);
                ret = ret + bitedata.Substring(12, 1);
                ret = ret + bitedata.Substring(9, 1);
                // Appending sNo gives two independently rebuilt copies of the digits, which
                // ReadFile compares.
                ret = ret + "&" + sNo;//顺序号
            }
               
            return ret;
        }

        public static string ReadFile()
        {
            string data = SystemConfig.GetConfigData("DataInfo", "", false);

            // A blank setting is treated as nothing stored. An empty file is created at path and
            // its handle closed at once, so the attribute call below finds a file to act on.
            if (data == "")
            {
                File.Create(path).Dispose();
            }
            File.SetAttributes(path, FileAttributes.Hidden | FileAttributes.System);
            // An empty store holds nothing to decode.
            if (data == "") { return ""; }

            // Decoding yields "digits&digits", with the halves taken from the symbols and from the
            // digits respectively. When they differ, data1 becomes empty and the split returns an
            // empty string instead of the digits.
            string data1 = encryption(data, false);
            if (data1.Split('&')[1] != data1.Split('&')[0]) { data1 = "";}
            return data1.Split('&')[0];
        }

        public static void WriteFile(string data)
        {
            // Stores the 28-character encoded form that ReadFile decodes, so data must meet the
            // same digit precondition as encryption.
            SystemConfig.WriteConfigData("DataInfo", encryption(data, true), false);
            File.SetAttributes(path, FileAttributes.Hidden | FileAttributes.System);
        }
        public static void DeleteFile()
        {
            // File.Delete does not throw when the file is already absent.
            File.Delete(path);
        }


    }
    /// <summary>
    /// Plain container pairing a private and a public key string, with no validation or format rule
    /// of its own.
    /// </summary>
    public class RSAKey
    {
        /// <summary>
        /// RSA私钥
        /// </summary>
        public string PrivateKey
        {
            set;
            get;
        }

        /// <summary>
        /// RSA公钥
        /// </summary>
        public string PublicKey
        {
            set;
            get;
        }
    }
}
