/*
 * Appends text to size-capped log files under a folder built from settings, either on the calling
 * thread or on a new background thread per call. Writes funnel through WriteWords, which takes a
 * process-wide lock, builds the folder and file name from LogSetting and the current time, then
 * probes numbered part files until one has room. LogSetting holds the name, home folder, size cap,
 * hourly or daily naming and folder layout that every path computation reads. A static helper
 * deletes old log files and emptied folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

public class LogEngine
{
    public LogEngine()
    {
        m_Setting = new LogSetting();
    }

    public LogEngine(string name) : this()
    {
        this.m_Setting.Name = name;
    }

    /// <summary>
    /// Probes part 1, 2, 3 and so on, appending to the first existing file under MaxSizeByte or
    /// creating the first missing one. For example, with a 5 MB cap, if part 1 is full and part 2
    /// is missing, part 2 is created. Any failure is written to a new uniquely named file in the
    /// application base directory, so a failure does not reach the caller.
    /// </summary>
    private void WriteWords(object words)
    {
        // The lock object is static, so every LogEngine instance shares it and writes to the same
        // file never overlap.
        lock (_WriterLock)
        {
            StreamWriter sw = null;
            try
            {
            	string dirStr = GetCurrentDirectoryPath();
                string fileNameWithPartMark = GetFileNameWithPartMark();
                string currentFileNameWithPartMark = Path.Combine(dirStr, fileNameWithPartMark);
                
                if (!Directory.Exists(dirStr))
                {
                    Directory.CreateDirectory(dirStr);
                }

                int part = 1;
                FileInfo fi;
                while (true)
                {
                    // The file name still holds the literal {0} part mark, which this Format fills
                    // with the part number.
                    fi = new FileInfo(String.Format(currentFileNameWithPartMark, part));

                    if (fi.Exists)
                    {
                        if (fi.Length < this.Setting.MaxSizeByte)
                        {
                            sw = fi.AppendText();
                            break;
                        }
                    }
                    else
                    {
                        sw = fi.CreateText();
                        break;
                    }
                    part++;
                    
                }

                sw.Write(words);
            }
            catch (Exception ex)
            {
                using (StreamWriter exSw = File.CreateText(AppDomain.CurrentDomain.BaseDirectory + "LogEngine." +
                    DateTime.Now.ToString("yyyyMMddHHmmssfff.") +
                    new Random().Next(9999).ToString() +
                    ".log"))
                {
                    exSw.WriteLine("Exception when write words: {0}",
                        words);
                    exSw.WriteLine("Exception Message: {0}", ex.Message);
                    exSw.WriteLine("Exception StackTrace: {0}",
                        ex.StackTrace);
                }
            }
            finally
            {
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// With BackgroundThread set, each call starts its own background thread, so the call returns
    /// before the text is written. Those threads do not keep the process alive.
    /// </summary>
    public void Write(string words)
    {
        if (m_Setting.BackgroundThread)
        {
            Thread t = new Thread(WriteWords);
            t.IsBackground = true;
            t.Start(words);
        }
        else
        {
            this.WriteWords(words);
        }
    }

    /// <summary>
    /// Returns the formatted text so callers can reuse exactly what was logged.
    /// </summary>
    public string Write(string format, params object[] objs)
    {
        string content = String.Format(format, objs);
        this.Write(content);
        return content;
    }

    public string WriteLine(string format, params object[] objs)
    {
        StringBuilder content = new StringBuilder();
        content.AppendFormat(format, objs).AppendLine();

        string contentString = content.ToString();
        this.Write(contentString);
        return contentString;
    }

    /// <summary>
    /// Prefixes the entry with the current time in DateTimeFormat, which defaults to "HH:mm:ss.fff:
    /// ".
    /// </summary>
    public string WriteLineWithDataTime(string format, params object[] objs)
    {
        StringBuilder content = new StringBuilder();
        content.Append(DateTime.Now.ToString(Setting.DateTimeFormat));
        content.AppendFormat(format, objs);
        content.AppendLine();

        string contentString = content.ToString();
        this.Write(contentString);
        return contentString;
    }

    public LogEngine.LogSetting Setting
    {
        get
        {
            return this.m_Setting;
        }
    }

    /// <summary>
    /// Starts at Home and appends one folder per flag, in the order of FoldersTree. With the
    /// defaults this gives Log\yyyyMMdd. A relative Home resolves against the process working
    /// directory.
    /// </summary>
    public string GetCurrentDirectoryPath()
    {
        string result = Setting.Home;
        if (Setting.FoldersTree != null)
        {
            foreach (FolderFlag f in Setting.FoldersTree)
            {
                switch (f)
                {
                    case FolderFlag.Name:
                        result = Path.Combine(result, Setting.Name);
                        break;

                    case FolderFlag.Date:
                        result = Path.Combine(result, DateTime.Now.ToString("yyyyMMdd"));
                        break;

                    default:
                        continue;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// [logName_]yyyyMMdd[_HH]P{0:d}.log
    /// </summary>
    private string GetFileNameWithPartMark()
    {
        // Format order is separator, name, date or hour, part mark. With Name "app" this gives
        // "app_<date>_P{0}.log". With an empty Name, the leading "_" that remains is removed by
        // Trim.
        return String.Format(_LOG_FILENAME_FMT,
            _LOG_FILENAME_SEPARATOR,
            Setting.Name,
            DateTime.Now.ToString(Setting.PartOfFileNameDHFormat),
            _PART_MARK).Trim(_LOG_FILENAME_SEPARATOR);
    }

    public void ExploreFolder()
    {
        Process.Start("explorer.exe", this.GetValidFolderPath(GetCurrentDirectoryPath()));
    }

    /// <summary>
    /// Walks up the parent folders until one exists. For example, with Log\&lt;date&gt; and Log
    /// both missing, GetDirectoryName("Log") is empty, so the base directory is used.
    /// </summary>
    private string GetValidFolderPath(string path)
    {
        if (String.IsNullOrEmpty(path)) path = AppDomain.CurrentDomain.BaseDirectory;
        if (!Directory.Exists(path))
            path = GetValidFolderPath(Path.GetDirectoryName(path));
        return path;
    }

    /// <summary>
    /// Only subfolders of dirPath are scanned, so files directly in dirPath are kept. A file is
    /// deleted when its age in whole days is greater than days, so with days 7 an age of 7 days 23
    /// hours is kept. Errors are swallowed per file and per folder, so one failure does not stop
    /// the rest.
    /// </summary>
    public static void CleanUpOutdated(string dirPath, uint days, string pattern = "*.log")
    {
        try
        {
            if (Directory.Exists(dirPath))
            {
                foreach (string dir in Directory.GetDirectories(dirPath))
                {
                    try
                    {
                        DirectoryInfo di = new DirectoryInfo(dir);
                        foreach (FileInfo file in di.GetFiles(pattern, SearchOption.AllDirectories))
                        {
                            try
                            {
                                if (DateTime.Now.Subtract(file.LastWriteTime).Days > days)
                                    file.Delete();
                            }
                            catch { }
                        }

                        // A folder is removed only when no files remain anywhere beneath it. A
                        // non-recursive Delete of a folder that still holds empty subfolders
                        // throws, and that error is swallowed.
                        if (di.GetFiles("*", SearchOption.AllDirectories).Length < 1)
                        {
                            di.Delete();
                        }

                    } catch { }
                }
            }
        }
        catch { }
    }

    public enum FolderFlag
    {
        Name,
        Date
    }

    public class LogSetting
    {
        public LogSetting()
        {
            this._name = String.Empty;
            this._home = "Log";
            // Setting MaxSize and ByHour here also fills MaxSizeByte and PartOfFileNameDHFormat,
            // which the file-name and size checks need.
            this.MaxSize = 5;
            this.ByHour = false;
            this.DateTimeFormat = "HH:mm:ss.fff: ";
            this.SetFoldersTree(FolderFlag.Date);
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The name becomes both a file-name prefix and a possible folder, so
                // file-name-invalid characters are rejected.
                if (value.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    throw new ArgumentException("Contains invalid characters", "value");

                _name = value;
            }
        }

        public string Home
        {
            get
            {
                return _home;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new ArgumentNullException("value");

                if (value.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                    throw new ArgumentException("Contains invalid characters", "value");

                _home = value;
            }
        }

        /// <summary>
        /// MB
        /// </summary>
        public uint MaxSize
        {
            get
            {
                return _maxSize;
            }
            set
            {
                // Values outside 1 to 100 are ignored and the previous size is kept. For example,
                // 5 gives 5 * 1024 * 1024 = 5242880 bytes.
                if (value > 0)
                    if (value <= 100)
                    {
                        _maxSize = value;
                        MaxSizeByte = _maxSize * 1024 * 1024;
                    }
            }
        }

        /// <summary>
        /// Create New log file every hour?
        /// defaul False, by date
        /// </summary>
        public bool ByHour
        {
            get
            {
                return _byHour;
            }
            set
            {
                // Hourly naming adds _HH, so a new file set begins each hour.
                PartOfFileNameDHFormat = value ? "yyyyMMdd_HH" : DATE_FORMAT;
                _byHour = value;
            }
        }

        public string DateTimeFormat { get; set; }

        internal long MaxSizeByte;
        internal string PartOfFileNameDHFormat;
        internal const string DATE_FORMAT = "yyyyMMdd";
        private string _name;
        private string _home;
        private LogEngine.FolderFlag[] _foldersTree;
        private uint _maxSize;
        private bool _byHour;

        public FolderFlag[] FoldersTree
        {
            get
            {
                // Returns a copy, so editing the returned array does not change the layout.
                // SetFoldersTree stores the given array itself.
                return this._foldersTree.Clone() as FolderFlag[];
            }
        }

        /// <summary>
        /// Calling this with no flags leaves an empty array, so logs go directly into Home.
        /// </summary>
        public void SetFoldersTree(params FolderFlag[] folders)
        {
            this._foldersTree = folders;
        }

        public bool BackgroundThread
        {
            get;
            set;
        }
    }

    private LogEngine.LogSetting m_Setting;
    private const string _LOG_FILENAME_FMT = "{1}{0}{2}{0}P{3}.log";
    private const string _PART_MARK = "{0}";
    private const char _LOG_FILENAME_SEPARATOR = '_';
    private static readonly object _WriterLock = new object();
}
