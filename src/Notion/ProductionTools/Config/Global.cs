/*
 * Holds the settings objects for a production test tool and a helper that encrypts and decrypts
 * text with RSA. Most classes are plain field containers filled from outside, with numeric
 * settings kept as strings. Getter methods turn those strings into numbers and fall back to fixed
 * defaults when parsing fails; two of them also convert seconds to milliseconds. The FuncTestCfg
 * getters read through the Global.funcTestCfg member rather than their own instance. RSAHelper
 * splits input into blocks that fit one RSA operation, joins the results and Base64-encodes them;
 * Decrypt undoes that block by block.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Languages;
using System.Windows.Forms;

namespace Notion.ProductionTools.Config
{
    /// <summary>
    /// Numeric settings here are stored as strings. The three Get methods below parse them on
    /// demand, so a malformed value surfaces as a fallback number rather than an exception.
    /// </summary>
    public class CommonCfg
    {
        public string FlashBP;                      //flash BP
        public string ConfirmUsermode;                 //格式化之前是否提示确认USERMODE
        public string useMDB;                       //mdb
        public string compareWithMainBoard;         //相同主板码
        public string switchUserMode;               //切换用户模式
        public string ATCmdUnLock;                  //（AT+yulock=0）？
        public string ChkWlanQualityCount;          //WIFI质量测试次数
        public string CombinWorkstations;           //手机类产品是否需要开启两台工位合并过站
        public string SpotCheck;                    //抽检开关(0不抽检打开页面，1抽检开，2抽检不开)
        public string chkIMEIResource;              //检查工厂(写到MDBc)
        public string chkScanGetIMEI;               //数据分离（IMEI2扫描）
        public string chkScanGetPCBASN;             //数据分离（PCBASN扫描）
        public string chkScanGetESIM;               //eSIM[设备默认支持]
        public string chkSelfStart;                 //自动测试
        public string SelfStartTime;                //自动测试时间间隔
        public string DbNameForRead;                //MDB中SN文件夹下的Access文件名
        public string TableNameForRead;             //MDB中SN文件夹下的Access文件中的表名
        /// <summary>
        /// Typed enum rather than string, so whatever fills this object must already map the text
        /// to an MDBType value.
        /// </summary>
        public MDBType DBVerForRead;                //MDB中SN文件夹下的Access文件打开方式
        public string MDBPassword;                  //MDB密码
        /// <summary>
        /// Plain int, so it is not guarded by a parsing getter like the string timing fields; it
        /// defaults to 0 until set.
        /// </summary>
        public int PromptrepeatWaitTime;            //tips时间
        public string check_asrflag;                //检查asrflag值
        public string cksum_value;                  //检测cksum值
        public string LanMAC;                       //写lanmac地址
        public string MACSplit;                     //mac地址生成
        public string VoicePrompt;                  //声音提示设置
        public bool DialogTips;                     //弹出窗口提示
        public string COMWaitTime;                  //串口等待时间
        public string KingKey;                      //金钥匙升级时使用的密码
        public string CPEKingKey;                   //cpe金钥匙升级时使用的密码
        public string GetIMEI;                      //模式切换扣电获取IMEI[设备默认支持]
        public string OpenWrt;                      //上电AT口
        public string ResetWaitTime;                //复位等待时间
        public string WlanWaitTime;                 //WIFI等待时间
        public string CPECloseSSH;                  //cpe关闭SSH
        public string https;                        //https开关
        public bool pbkdf2;                         //3241产品密钥WPA-PSK /AES
        public string WebUIUser;
        public string WebUIPassWord;
        public string WebUIpwd;
        public string P28BRARANIX;                      //休眠电流测试开关
        /// <summary>
        /// Counters left at 0 by the empty constructor; nothing in this class updates them.
        /// </summary>
        public long CountSuccess;                   //成功数
        public long CountFail;                      //失败数
        public string SSHWaitTime;                  //SSH等待时间
        public string SDIO3;                        //是否更新4G口MAC到无线模块
        public string IMEI14;                       //6252产品IMEI仅写全局码
        public string BandConfirmation;             //手机类产品设置问题件界面频段确认窗口提示时间
        public string checkSlic;                    //二次退网率测试通过数判定（手机专用）
        public string writeflashflag;               //一键写号是否需要写入升级标志
        public string checkRICCID;                  //二次退网率测试插拔次数 (手机专用)
        public string checkESIM;                    //二次退网率测试成功率 (手机专用)
        public string checkESIM2;                   //三次退网率测试成功率 (手机专用)
        public string checkESIM3;                   //三次退网率测试，(手机专用)
        public string checkESIM19;                  //手机产品规则更改
        public string checkESIM219;                 //手机产品规则更改
        public string checkESIM319;                 //手机产品规则更改
        public string checkSingleChipcpe;           //切换是否等待单芯片（CPE专用）
        public string delaytime;                    //ATE关闭后等待时间
        public string readlock;                     //8937产品，读取加锁状态
        public string scantype;
        public string PowerBank;
        public string ledtesthelptips;              //指示等代开KEY是否按下 时间
        public string CheckNetwork;                 //netattr一致
        public string P50NewRule;
        public string WifiTranscode;
        public string WIFIStrenthNewRule;
        public string DoubleSIMSwtich;

        public CommonCfg()
        {

        }

        /// <summary>
        /// Returns the configured number unchanged, with no unit conversion. Null or empty gives 1
        /// because the parse is skipped, while text that cannot be parsed gives 15. Examples: "20"
        /// gives 20, "" gives 1, "abc" gives 15.
        /// </summary>
        public int GetResetWaitTime()
        {
            int second = 1;
            try
            {

                if (!string.IsNullOrEmpty(ResetWaitTime))
                {
                    // Convert.ToInt32 throws FormatException for non-numeric text and
                    // OverflowException beyond int range. The catch below handles both, and
                    // negative numbers pass through unchecked.
                    second = System.Convert.ToInt32(ResetWaitTime);
                }
            }
            catch
            {
                second = 15;
            }
            return second;
        }

        /// <summary>
        /// Same pattern as GetResetWaitTime, but both the empty case and the parse-failure case
        /// give 2: "5" gives 5, "x" gives 2.
        /// </summary>
        public int GetSSHWaitTime()
        {
            int second = 2;
            try
            {
                if (!string.IsNullOrEmpty(SSHWaitTime))
                {
                    second = System.Convert.ToInt32(SSHWaitTime);
                }
            }
            catch
            {
                second = 2;
            }
            return second;
        }

        /// <summary>
        /// Null, empty or unparseable text all give 4, and any parsed integer, including 0 or a
        /// negative one, is returned as is.
        /// </summary>
        public int GetCOMWaitTime()
        {
            int second = 4;
            try
            {
                if (!string.IsNullOrEmpty(COMWaitTime))
                {
                    second = System.Convert.ToInt32(COMWaitTime);
                }
            }
            catch
            {
                second = 4;
            }
            return second;
        }
    }

    /// <summary>
    /// Three flags plus the card currently in use. The constructor sets the flags to false
    /// explicitly, and on_work starts as SimCardType.Unknown through its initializer.
    /// </summary>
    public class EsimCfg
    {
        //On_work 为true代表不可修改，false代表可修改
        public bool sim;
        public bool esim1;
        public bool esim2;
        public SimCardType on_work = SimCardType.Unknown;
        public EsimCfg()
        {
            sim = false;
            esim1 = false;
            esim2 = false;
        }
    }
    /// <summary>
    /// Flag set with every flag false by default; no constructor or logic.
    /// </summary>
    public class OneKeyWrite
    {
        public bool pcbasn;
        public bool sn;
        public bool imei;
        public bool mac;
        public bool wifimac;
        public bool g5wifimac;
    }

    /// <summary>
    /// String bag with no defaults; every field is null until assigned.
    /// </summary>
    public class WebUIConfig
    {
        public string Host;
        public string WebUIUrl;
        public string WebUIUser;
        public string WebUIPasswd;
        public string CGSID;
        public string IMEI;
    }

    /// <summary>
    /// Settings held as strings. Each getter parses one field read through Global.funcTestCfg, not
    /// through this, so calling it on another FuncTestCfg object still returns the value held by
    /// Global.funcTestCfg. If that member is null, the resulting NullReferenceException is caught
    /// and the default is returned.
    /// </summary>
    public class FuncTestCfg
    {

        public string LockPnCode;         //手机产品：空号段
        public string QueryInterfaceOfKeytest;    //手机产品：循环检查三次KEY
        public string CPEkeynum;          //CPE类产品：Reset按键次数
        public string KeytestTime;        //KEY按下时等待时间
        public string OledtestTime;       //Oled测试时间
        public string LedtestTime;        //LED灯测试时间
        public string OnekeyUsermode;        //写入后进入userMode模式的时间
        public string VoltageCali;        //reset电压校准时间
        public string TestOrder;          //测试阶段USB
        public string Banks2Pass;       //报告中显示BANKS为空（主工位制LIB）
        public string LedContents;        //指示灯颜色
        public string LedtestCPSyncAP; //指示灯和AP端同步读取ADC值（8906）
        public string AltairCpLedNum;     //SMT指示灯个数
        public string Check_Scan_Type;
        public string Check_SN_FromDB;
        public string Check_MAC_FromDB;
        public string Check_WIFIMAC_FromDB;
        public string Check_WIFIKEY_FromDB;
        public string Check_SSID_FromDB;
        public string Check_5gWIFIMAC_FromDB;
        public string Check_5gWIFIKEY_FromDB;
        public string Check_5gSSID_FromDB;
        public string Check_LanMAC_FromDB;
        public string Check_LANMAC_FromDB;        //读取【LANMAC】时不进行二次退网；
        public string AdminKeyValue;        //SMT混合写号【管理密钥】
        public string U26CKeytest;
        public string USBMode;              //usb智能上下线
        public string Cycliclightingled;
        //充电电流上限
        public string ChargeCurrentGate;
        //电流采样
        public string TDMPort;
        public string SamplingFrequency;
        public string TestTime;
        public string Mifi1826test;
        public string UART1;    //智能串口ON开关
        public string UART2;    //智能串口ON开关
        public string MTK1826led;
        public string CameraCheckled;   //结尾指示灯常亮
        public string CheckledOnOnly;
        public string PowerGreen;
        public string AutoTestKey;
        public string AutoTestKeyPort;
        public string ManualSample;
        public string esim_switch_wait;
        public string imei_scan_wait;

        public string chkPowerShut;

        public string ChipIDigit;
        public string ADCmin;
        public string ADCmax;

        public string LH;

        /// <summary>
        /// The starting 16 is always overwritten. A null field gives 0, because Convert.ToInt16
        /// returns 0 for a null string. Empty or non-numeric text, or a value outside the Int16
        /// range, throws and gives 16. Example: "32" gives 32.
        /// </summary>
        public int GetChipIDigit()
        {
            // 芯片ID位数, 默认16位
            int chipid = 16;
            try
            {
                chipid = System.Convert.ToInt16(Global.funcTestCfg.ChipIDigit);
            }
            catch
            {
                chipid = 16;
            }
            return chipid;
        }

        public double GetCurrentGate()
        {
            double gate = 300;
            try
            {
                gate = System.Convert.ToDouble(Global.funcTestCfg.ChargeCurrentGate);
            }
            catch
            {
                gate = 300;
            }
            return gate;
        }

        /// <summary>
        /// "5" gives 5, null gives 0 and unparseable text gives 3. The parsed value is not
        /// range-checked.
        /// </summary>
        public int GetSampling()
        {
            int gate = 3;
            try
            {
                gate = System.Convert.ToInt32(Global.funcTestCfg.SamplingFrequency);
            }
            catch
            {
                gate = 3;
            }

            return gate;
        }

        /// <summary>
        /// The initial 10 is never returned, because every path overwrites it. Valid text gives its
        /// integer, null gives 0, and empty or invalid text gives 5.
        /// </summary>
        public int GetSamplingTime()
        {
            int gate = 10;
            try
            {
                gate = System.Convert.ToInt32(Global.funcTestCfg.TestTime);
            }
            catch
            {
                gate = 5;
            }
            return gate;
        }

        /// <summary>
        /// "4" gives 4, null gives 0 and bad text gives 3, with no unit conversion.
        /// </summary>
        public int GetCycliclightingled()
        {
            int waitTime = 3;
            try
            {
                waitTime = System.Convert.ToInt32(Global.funcTestCfg.Cycliclightingled);
            }
            catch
            {
                waitTime = 3;
            }
            return waitTime;
        }

        /// <summary>
        /// Parses KeytestTime: null gives 0, empty or invalid text gives 10.
        /// </summary>
        public int GetKeyTestWaitTime()
        {
            int waitTime = 10;
            try
            {
                waitTime = System.Convert.ToInt32(Global.funcTestCfg.KeytestTime);
            }
            catch
            {
                waitTime = 10;
            }
            return waitTime;
        }

        /// <summary>
        /// Parses LedtestTime with the same rules: null gives 0, empty or invalid text gives 10.
        /// </summary>
        public int GetLedTestWaitTime()
        {
            int waitTime = 10;
            try
            {
                waitTime = System.Convert.ToInt32(Global.funcTestCfg.LedtestTime);
            }
            catch
            {
                waitTime = 10;
            }
            return waitTime;
        }

        /// <summary>
        /// Parses OledtestTime: null gives 0, empty or invalid text gives 10.
        /// </summary>
        public int GetOLedTestWaitTime()
        {
            int waitTime = 10;
            try
            {
                waitTime = System.Convert.ToInt32(Global.funcTestCfg.OledtestTime);
            }
            catch
            {
                waitTime = 10;
            }
            return waitTime;
        }

        /// <summary>
        /// Count rather than time: "3" gives 3, null gives 0, invalid text gives 1. Zero or
        /// negative counts are not rejected here.
        /// </summary>
        public int GetKeyTestNum()
        {
            int keynum = 1;
            try
            {
                keynum = System.Convert.ToInt32(Global.funcTestCfg.CPEkeynum);
            }
            catch
            {
                keynum = 1;
            }
            return keynum;
        }

        /// <summary>
        /// The only FuncTestCfg getter that converts units. The setting is in seconds and the
        /// result is in milliseconds: "2" gives 2000, invalid text gives 1000, and null gives 0.
        /// </summary>
        public int GetEsimWait()
        {
            int esimwait = 1;
            try
            {
                esimwait = System.Convert.ToInt32(Global.funcTestCfg.esim_switch_wait);
            }
            catch
            {
                esimwait = 1;
            }
            // The multiply happens after parsing, outside the try, so a configured value above
            // 2147483 exceeds the int range at this step instead of falling back to 1000.
            return esimwait * 1000;
        }
    }

    /// <summary>
    /// Holds three numbers set only through the constructor. There is no parameterless constructor,
    /// so every instance needs all three values.
    /// </summary>
    public class Imei2PwdCfg
    {
        public int coefficient;// 系数
        public double Besquare;
        public double dConst;

        public Imei2PwdCfg(int Coefficient, double Besquare, double dConst)
        {
            this.coefficient = Coefficient;
            this.Besquare = Besquare;
            this.dConst = dConst;
        }
    }

    /// <summary>
    /// Static helper with no instance state. Both keys are RSA key XML strings read by
    /// FromXmlString, and padding is PKCS#1 v1.5 because fOAEP is passed as false.
    /// </summary>
    public class RSAHelper
    {

        //公钥
        private static string PublicKey = "<RSAKeyValue><Modulus>3L3q2yfkz/RkupMRK8SVuh2uh6jElPoW5//PZi9sPKWLRhRnfnWRXDaO8KlmV0+a8tb4KLdGa/1nb5BbU/l0HWRrBR9B9ELf5NW/iCcZbZluREzBXp8pui5dO5ZYfm/SAPxjhouQckreQ64WLAAXGHSnHQ+an40hMQV81GGlVOU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        //私钥
        private static string PrivateKey = "YOUR_RSA_PRIVATE_KEY_XML";

        /// <summary>
        /// 加密 
        /// 如果数据比较长的话，需要采用分段加密的方式
        /// </summary>
        /// <param name="data">被加密的字符串</param>
        public static string Encrypt(string data)
        {
            // Encodes the text as UTF-8 and encrypts with the embedded PublicKey. A null data
            // throws from GetBytes before any RSA work, and an empty string returns an empty
            // Base64 string because the block loop runs zero times.
            return Encrypt(PublicKey, System.Text.Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// 加密数据
        /// </summary>
        /// <param name="publicKey">公钥</param>
        /// <param name="plainbytes">被加密的字节数组</param>
        /// <returns></returns>
        public static string Encrypt(string publicKey, byte[] plainbytes)
        {
            // Used for the public key, so only encryption is possible with this instance.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                //RSA不是对称算法，公钥和私钥都通过XML表示，其中包含Modulus和Exponent两个元素，分别表示模数和指数。
                rsa.FromXmlString(publicKey);

                // PKCS#1 v1.5 padding takes 11 bytes of each block, so this is the largest
                // plaintext chunk per Encrypt call. If KeySize is 1024, chunks are 117 bytes. A
                // 200-byte input then becomes chunks of 117 and 83 bytes, each encrypting to 128
                // bytes, for 256 bytes before Base64.
                int bufferSize = (rsa.KeySize / 8) - 11;
                byte[] buffer = new byte[bufferSize];
                using (MemoryStream inputStream = new MemoryStream(plainbytes), outStream = new MemoryStream())
                {
                    while (true)
                    {
                        // The last read may return fewer than bufferSize bytes, and 0 marks the
                        // end of input.
                        int readSize = inputStream.Read(buffer, 0, bufferSize);
                        if (readSize <= 0)
                        {
                            break;
                        }
                        //分段加密
                        byte[] temp = new byte[readSize];
                        // Copies only the bytes actually read, so a short final chunk does not
                        // carry stale bytes left in buffer by the previous read.
                        Array.Copy(buffer, 0, temp, 0, readSize);
                        // Each output block is a full KeySize/8 bytes whatever the chunk length,
                        // which is what lets Decrypt split the concatenation at fixed block
                        // boundaries.
                        byte[] encryptedBytes = rsa.Encrypt(temp, false);
                        outStream.Write(encryptedBytes, 0, encryptedBytes.Length);
                    }
                    byte[] resultBytes = outStream.ToArray();       //转化为字节数组。
                    // Clear releases the key before return; the enclosing using block would also
                    // dispose it.
                    rsa.Clear();
                    return Convert.ToBase64String(resultBytes);
                }
            }
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="data">被解密的字符串</param>
        public static string Decrypt(string data)
        {
            // Base64-decodes the input, which throws FormatException on invalid Base64, then
            // decrypts with PrivateKey. That key must be the private half matching PublicKey for
            // text from Encrypt(string) to come back.
            return Decrypt(PrivateKey, Convert.FromBase64String(data));
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="privateKey">私钥</param>
        /// <param name="cipherbytes">被解密的字节数组</param>
        /// <returns></returns>
        public static string Decrypt(string privateKey, byte[] cipherbytes)
        {
            // FromXmlString needs the private key parameters in the XML here, since RSA decryption
            // cannot be done with the public part alone.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(privateKey);

                // Ciphertext blocks are exactly KeySize/8 bytes, with no padding allowance,
                // mirroring how Encrypt wrote them. Input whose length is not a multiple of this
                // leaves a short last block that rsa.Decrypt rejects.
                int bufferSize = rsa.KeySize / 8;
                byte[] buffer = new byte[bufferSize];
                using (MemoryStream inputStream = new MemoryStream(cipherbytes), outStream = new MemoryStream())
                {
                    while (true)
                    {
                        // Empty cipherbytes exit on the first read, so the result is an empty
                        // string.
                        int readSize = inputStream.Read(buffer, 0, bufferSize);
                        if (readSize <= 0)
                        {
                            break;
                        }

                        byte[] temp = new byte[readSize];
                        Array.Copy(buffer, 0, temp, 0, readSize);
                        // Each block yields the original chunk of up to KeySize/8 - 11 bytes. The
                        // chunks are appended in order, so block order from Encrypt must be
                        // preserved.
                        byte[] rawBytes = rsa.Decrypt(temp, false);
                        outStream.Write(rawBytes, 0, rawBytes.Length);
                    }
                    byte[] resultBytes = outStream.ToArray();
                    rsa.Clear();
                    // UTF-8 decoding happens only after all blocks are joined, so a multi-byte
                    // character split across two chunks is rebuilt correctly.
                    return System.Text.Encoding.UTF8.GetString(resultBytes);
                }
            }
        }
    }

    /// <summary>
    /// Property bag with no logic: two ints, two bit fields and six Imei2PwdCfg groups, all null or
    /// 0 until assigned.
    /// </summary>
    public class Auth
    {
        public int iToolID { get; set; }
        public string Indate { get; set; }
        public int sshBit { get; set; }
        public int LockBit { get; set; }
        public Imei2PwdCfg ssh { get; set; }
        public Imei2PwdCfg lock8 { get; set; }
        public Imei2PwdCfg lock16front { get; set; }
        public Imei2PwdCfg lock16back { get; set; }
        public Imei2PwdCfg ATUnlock16front { get; set; }
        public Imei2PwdCfg ATUnlock16back { get; set; }
    }

    /// <summary>
    /// Flags all default to false, except CheckWIFICAL, which is a string and starts null.
    /// </summary>
    public class OneKeyRead
    {
        public bool pcbasn;
        public bool sn;
        public bool imei;
        public bool mac;
        public bool wifimac;
        public bool g5wifimac;
        public bool CpVer;
        public bool ApVer;  //读取ap版本号
        public bool VCardID; //读取VCardID值
        public bool ChipID; //读取芯片ID值
        public bool R_5GWIFIKEY_Onekey;
        public bool R_5GSSID_Onekey;
        public bool R_5GWIFI_Strength_Onekey;
        public bool R_SSID_Onekey;
        public bool R_WIFIKEY_Onekey;
        public bool R_Band_Onekey;
        public bool R_BandLte_Onekey; //单独读LTE频段
        public bool R_Banks_Onekey;
        public bool R_SIM_Onekey;
        public bool R_SD_Onekey;
        public bool R_WIFI_Onekey;
        public bool R_5GWIFI_Onekey;
        public bool R_WIFI_Strength_Onekey;
        public bool R_Charger_Onekey;
        public bool R_ICCID_Onekey;
        public bool OledTest_Onekey;
        public bool LedTest_Onekey;
        public bool Keytest_Onekey;
        public bool RFCheck_Onekey;
        public bool RFRSSI_Onekey;
        public bool CalBanks_Onekey;
        public bool NonCalBanks_Onekey;
        public bool R_CalBanks_Onekey;
        public bool Sinagle_Onekey;
        public bool NonSinagle_Onekey;
        public bool R_Sinagle_Onekey;
        public bool Production_Onekey;
        public bool NonProduction_Onekey;
        public bool R_Mode_Onekey;
        public bool LockPn_Onekey;
        public bool UnLockPn_Onekey;
        public bool R_LockPn_Onekey;
        public bool OpenATE_Onekey;
        public bool CloseATE_Onekey;
        public bool CheckATE_Onekey;
        public bool Restart_Onekey;
        public bool Reset_Onekey;
        public bool ReadRSSI_Onekey;
        public bool ChargingCurrnet_Onekey;
        public bool USB;
        public bool CloseSSH_Onekey;
        public bool UART1;
        public bool UART2;
        public bool ReadCPVerOwn;
        public bool ReadAPVerOwn;
        public bool check_ip_Onekey;
        //二次退网率_eSIM
        public bool check_ESIM_Onekey;
        public bool check_ESIM2_Onekey;
        public bool check_ESIM3_Onekey;
        //联调侧_eSIM
        public bool check_ESIM_JointTest;
        public bool check_ESIM2_JointTest;
        public bool check_ESIM3_JointTest;
        //联调侧_SIM
        public bool check_SIM_JointTest;

        public bool PS09;
        public bool W_WIFIPower_Onekey;
        public bool ReadADC;
        public bool ReadMMI;
        public bool CheckTypeA_Onekey;
        /// <summary>
        /// The one string among these flags, so it has to be compared as text rather than tested as
        /// a bool.
        /// </summary>
        public string CheckWIFICAL;
        public bool BTCheck;
        public bool Changeinter;//切换AT通道
        public bool checkBattery_Onekey;
        public bool Network1803_Onekey;
        public bool CheckBrLanIP_Onekey;
        public bool CheckNAL_Onekey;
        public bool CheckDeviceModel_Onekey;
        public bool CheckCustomerCode_Onekey;
        public bool CheckShortCode_Onekey;
    }

    /// <summary>
    /// One scanned code type, holding the value read from each scanned source alongside the
    /// expected length and comparison fields.
    /// </summary>
    public class ScanItem
    {
        public string Name;
        public int CheckLen;
        public string DeviceValue;
        public string BoxValue;
        public string BatteryValue;
        public string Append1Value;
        public string Append2Value;
        public string Battery1Value;
        public string Battery2Value;
        public string BoardValue;
        public string Warrantycard;
        public string ReaultValue;
        public string SameValue;
        public string Reault;

        /// <summary>
        /// Every string value starts empty, so callers can compare or concatenate without null
        /// checks. Reault is not set here and stays null, and CheckLen starts at 0.
        /// </summary>
        public ScanItem(string name)
        {
            DeviceValue = string.Empty;
            BoxValue = string.Empty;
            BatteryValue = string.Empty;
            Append1Value = string.Empty;
            Append2Value = string.Empty;
            Battery1Value = string.Empty;
            Battery2Value = string.Empty;
            BoardValue = string.Empty;
            Warrantycard = string.Empty;
            ReaultValue = string.Empty;
            SameValue = string.Empty;
            Name = name;
            CheckLen = 0;
        }

    }

    public class PackingConfig
    {
        /// <summary>
        /// Each ScanItem is created with its Name at construction, so a new PackingConfig always
        /// has these three items with empty values.
        /// </summary>
        public ScanItem IMEI = new ScanItem("IMEI");
        public ScanItem MAC = new ScanItem("MAC");
        public ScanItem SN = new ScanItem("SN");

        public string UploadIMSI_MSISDN;                        //上传IMSI和MISDN的开关
        public string BindICCIDAndIMEI;                         //绑定ICCID和IMEI的开关
        public string UseMDB;                                   //Use MDB
        public string UsbMode;                                  //USB never stop
        public string ClearWaitTime;                            //扫描间隔时间
        public string UploadMAC;                                //上传LAN和WLAN MAC的开关
        public string UploadChargeSN;                           //上传充电头SN的开关
        public string PreAppend1;                               //附件1前缀
        public string Compare2;                                 //比较产品条码与附件1中的条码的前缀
        /// <summary>
        /// Integer length fields default to 0 until assigned.
        /// </summary>
        public int LenAppend1;                                  //附件1号码长度
        public string PreBattery1;                              //电池1前缀
        public int LenBattery1;                                 //电池1长度
        public string ChargeSNPreList;                          //充电头SN前缀
        public string UploadChargeSN2;                          //上传附件2充电头SN的开关
        public string PreAppend2;                               //附件前缀2
        public int LenAppend2;                                  //附件2号码长度
        public string PreBattery2;                              //电池2前缀
        public int LenBattery2;                                 //电池2长度
        public string ChargeSNPreList2;                         //附件2前缀
        public string DataFile;                                 //数据融合
        public string ScanASN;                                  //是否扫描ASN;

        public PackingConfig()
        {
        }

        /// <summary>
        /// The setting is in seconds and may be fractional; the result is in milliseconds. "0.5"
        /// gives 500, "2" gives 2000, and null, empty or invalid text gives 1000.
        /// </summary>
        public int GetClearWaitTime()
        {
            float gate = 1;
            try
            {
                if (!string.IsNullOrEmpty(ClearWaitTime))
                {
                    // float.Parse follows the current culture, so a decimal comma or point in the
                    // setting is read according to the machine's regional settings.
                    gate = float.Parse(ClearWaitTime);
                }
            }
            catch
            {
                gate = 1;
            }
            // The cast truncates toward zero: "0.0015" gives 1.5 ms, which becomes 1. Negative
            // inputs give negative results.
            return (int)(gate * 1000);
        }
    }

    /// <summary>
    /// Serial port settings whose defaults come from Clear plus the parity initializer, giving no
    /// parity.
    /// </summary>
    public class SerialsConfig
    {
        public string portName;
        public System.IO.Ports.Parity parity = System.IO.Ports.Parity.None;
        public int baudRate;
        public int dataBits;
        public int timeout;

        /// <summary>
        /// Sets the defaults at construction: port "None", 115200 baud, 8 data bits, a 3000
        /// timeout.
        /// </summary>
        public SerialsConfig()
        {
            Clear();
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void Clear()
        {
            // The literal "None" rather than null, so code that opens the port has to treat this
            // text as "no port chosen".
            this.portName = "None";
            this.baudRate = 115200;
            this.dataBits = 8;
            this.timeout = 3000;
        }
    }

    public class SingleRead
    {
        public bool pcbasn;
        public bool sn;
        public bool imei;
        public bool mac;
        public bool wifimac;
        public bool g5wifimac;
        public bool cpver;
        public bool apver;
        public bool onekey_Single;
        public bool R_5GWIFIKEY_Single;
        public bool R_5GSSID_Single;
        public bool R_5GWIFI_Strength_Single;
        public bool R_SSID_Single;
        public bool R_WIFIKEY_Single;
        public bool R_Band_Single;
        public bool R_Banks_Single;
        public bool R_SIM_Single;
        public bool R_SD_Single;
        public bool R_WIFI_Single;
        public bool R_5GWIFI_Single;
        public bool R_WIFI_Strength_Single;
        public bool R_Charger_Single;
        public bool R_ICCID_Single;
        public bool Oled_Single;
        public bool Led_Single;
        public bool Keytest_Single;
        public bool RFCheck_Single;
        public bool RFRSSI_Single;
        public bool CalBanks_Single;
        public bool NonCalBanks_Single;
        public bool R_CalBanks_Single;
        public bool Sinagle_Single;
        public bool NonSinagle_Single;
        public bool R_Sinagle_Single;
        public bool Production_Single;
        public bool NonProduction_Single;
        public bool R_Mode_Single;
        public bool LockPn_Single;
        public bool UnLockPn_Single;
        public bool R_LockPn_Single;
        public bool OpenATE_Single;
        public bool CloseATE_Single;
        public bool CheckATE_Single;
        public bool Restart_Single;
        public bool Reset_Single;
        public bool ReadRSSI_Single;
        public bool USB_Single;
        public bool OpenWIFICAL_Single;
        public bool CheckWIFICAL_Single;
    }

    public class SingleWrite
    {
        public bool pcbasn;
        public bool sn;
        public bool imei;
        public bool mac;
        public bool wifimac;
        public bool wifimac_fast;
        public bool g5wifimac;
        public bool wifimac_2gmrd;
        public bool wifimac_5gmrd;
        public bool onekey_Single;
    }

    /// <summary>
    /// SSH connection settings with port 22 and WIFIModeType.G24 as defaults.
    /// </summary>
    public class SSHConfig
    {
        public WIFIModeType wifiMode = WIFIModeType.G24;
        public string Gateway;          // Host
        public string ModuleGateway;          // ModuleHost
        public string UserName;         //UserName
        public string Password;         //Password
        public string ModulePassword;      //密码
        public int port;                //端口


        /// <summary>
        /// Strings start empty, not null, through Clear.
        /// </summary>
        public SSHConfig()
        {
            Clear();
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        private void Clear()
        {
            this.Gateway = "";
            this.ModuleGateway = "";
            this.UserName = "";
            this.Password = "";
            this.port = 22;
        }

        /// <summary>
        /// Builds a new SSHConfig, which runs Clear, then copies the listed fields across, so later
        /// edits to the copy do not change this object.
        /// </summary>
        public SSHConfig Clone()
        {
            SSHConfig config = new SSHConfig();
            config.Gateway = Gateway;
            config.ModuleGateway = ModuleGateway;
            config.UserName = UserName;
            config.Password = Password;
            config.port = port;
            config.wifiMode = wifiMode;
            return config;
        }
    }

    /// <summary>
    /// String settings with no defaults or logic; all null until assigned.
    /// </summary>
    public class StationCfg
    {
        public string CompareWithIMEI2;
        public string CompareImei2WithReadCCID;
        public string SysatoSimlockcheck;
        public string ResetAfterTest;
        public string BankSwitch2OSDMode;
        public string Bank2Pass;
        public string TipRepeate;
        public string IMSICheck;
    }

    /// <summary>
    /// The constructor takes scanType first and typeValue second, the reverse of the order the
    /// properties are declared in, so positional calls must follow the constructor.
    /// </summary>
    public class TypeSacn
    {
        public string TypeValue { get; set; }
        public string ScanType { get; set; }

        public TypeSacn(string scanType, string typeValue)
        {
            this.ScanType = scanType;
            this.TypeValue = typeValue;
        }
    }

    /// <summary>
    /// Flags default to false and strings to null. No method here reads them, so any order in which
    /// the listed write steps run is decided by the callers.
    /// </summary>
    public class WriteNumCfg
    {
        public bool SMT_Onekey;
        public bool W_SN_after_PCBASN;      //SMT一键写号写完PCBA SN后是否自动写SN
        public bool W_MAC_after_PCBASN;     //SMT一键写号写完PCBA SN后是否自动写MAC
        public bool W_WIFIMAC_after_PCBASN; //SMT一键写号写完PCBA SN后是否自动写WIFIMAC
        public bool W_5GWIFIMAC_After_PCBASN; // SMT一键写号写完PCBA SN后是否自动写5GWIFIMAC
        public bool W_MAC_after_SN;         //SMT一键写号写完SN后是否自动写MAC
        public string defaut_mac_prefix;     //SMT混版区分MAc

        public bool ACCESS_Onekey;
        public bool W_WIFIMAC_FromDB_After_W_IMEI;//ACCESS一键写号写完IMEI后是否自动重数据库获取WIFIMAC并写入模块
        public bool W_MAC_FromDB_After_W_IMEI;//ACCESS一键写号写完IMEI后是否自动重数据库获取MAC并写入模块
        public bool W_MAC_FromDB_After_W_SN;//ACCESS一键写号写完SN后是否自动重数据库获取MAC并写入模块
        public bool W_SN_FromDB_After_W_IMEI;//ACCESS一键写号写完IMEI后是否自动重数据库获取SN并写入模块
        public bool W_brlanIP_FromDB_After_W_IMEI;//ACCESS一键写号写完IMEI后是否自动重数据库获取BrlanIP并写入模块=》7603CPE扩展
        public bool R_PCBASN_Before_W_IMEI;     //M2E ACCESS一键写号在写IMEI前需要读取PCBASN同步到云
        public bool W_PCBASN_After_W_SN;        //ACCESS一键写号在写SN号后需要写号PCBASN

        public bool CalibrateAfterOnekeyW;      //一键写号后标定

        public bool only_Write_MTK_MAC;     //一键写号只写6252Global MAC
        public bool Check_CpVer_Before_Onekey_W;   //一键写号前检查AP/CP版本号
        public bool Check_ApVer_Before_Onekey_W;   //一键写号前检查AP/CP版本号
        public bool ReadIMEI_Before_Onekey_W;   //一键写号前先读IMEI
        public bool Restart_After_Onekey_W;     //一键写号写完SN自动重启
        public bool Reset_After_Onekey_W;       //一键写号写完SN后自动恢复出厂
        public bool PROD1_After_Onekey_W;        //一键写号写完SN后自动写PROD1
        public bool PROD0_After_Onekey_W;        //一键写号写完SN后自动写PROD0
        public string CosurFocus;           //设置写号界面焦点所在区域
        public string ClearUI;                  //写号完成后是否需要清空界面
        public string OnlyWIMEI14;                  //6252产品IMEI仅写全局码
        public bool SMT_W_IMEI;             //SMT写号结束完之后，写IMEI
        public bool SMT_W_PCBASN;           //SMT写号结束完之后，写PCBASN

        /// <summary>
        /// Kept as a string like the other numeric settings, so it needs parsing before use as a
        /// length.
        /// </summary>
        public string SN_Length;
    }

}
