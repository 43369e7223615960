/*
 * Writes application logs under a per-day folder in App_Data, as either plain-text .Log files or
 * XML files. LogPath works out the day folder and creates it when needed; every writer builds its
 * file name from it. The text writers append a timestamped block and swallow any failure. The XML
 * writers reload the whole file and insert each new entry at the top. Most writers lock the shared
 * obj, and the static constructor records a start entry in System.xml the first time the class is
 * used.
 */
using System;
using System.Text;
using System.IO;
using System.Web;
using System.Linq;
using System.Xml.Linq;
using System.Web.Hosting;

namespace Log
{
    /// <summary>
    /// 日志文件
    /// </summary>
    public enum LogFile
    {
        /// <summary>
        /// Each member's name becomes a file name for the text logs, or an element name for the XML
        /// logs.
        /// </summary>
        Trace = 0,
        Warning,
        Error,
        SQL,
        System
    }

    /// <summary>
    /// 日志管理对象
    /// </summary>
    public class LogManager
    {
        #region 参数配置
        private const bool IsSendEmail = true;//是否发送邮件
        private const string ErrorSendEmailName = "errors@mail.example";
        #endregion

        #region 属性及变量
        /// <summary>
        /// The one lock shared by every writer here; because it is public, outside code that locks
        /// it also blocks logging.
        /// </summary>
        public static object obj = new object();

        /// <summary>
        /// When empty, LogPath works out a dated folder; any other value is returned as it stands.
        /// </summary>
        private static string _logPath = string.Empty;
        /// <summary>
        /// SQL跟踪日志写入器
        /// </summary>
        public static StreamWriter LogStreamWriter
        {
            get
            {
                lock (obj)
                {
                    // Each read opens a new appending writer on SQL-Trace.txt, which the caller
                    // owns and must dispose; the lock covers only its creation.
                    return new StreamWriter(string.Format("{0}SQL-Trace.txt", LogPath), true);
                }
            }
        }
        public static string LogPath
        {
            get
            {
                lock (obj)
                {
                    // The computed path is never stored in _logPath, so each read rebuilds it from
                    // the current date and a long-running process moves to a new folder when the
                    // day changes.
                    if (_logPath == string.Empty)
                    {
                        // Folder is App_Data/log/<year年month月>/<day日>, with the day not
                        // zero-padded, so the fifth of a month gives "5日".
                        string logPath = string.Format("{0}/log/{1}/{2}日", HostingEnvironment.MapPath("~/App_Data"), DateTime.Now.ToString("yyyy年MM月"), DateTime.Now.Day);
                        if (!Directory.Exists(logPath)) Directory.CreateDirectory(logPath);
                        // The trailing slash lets callers append a bare file name.
                        return string.Format("{0}/", logPath);
                    }
                    return _logPath;
                }
            }
            // Any non-empty value fixes the log folder; it should end in a separator, because file
            // names are appended to it directly.
            set { _logPath = value; }
        }

        /// <summary>
        /// Goes between the folder and the file name in WriteLog only; the XML writers ignore it.
        /// </summary>
        private static string _logFilePrefix = string.Empty;
        /// <summary>
        /// 日志文件前缀
        /// </summary>
        public static string LogFilePrefix
        {
            get
            {
                return _logFilePrefix;
            }
            set { _logFilePrefix = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static LogManager()
        {
            // Runs once before the first use of any member, so the first log call also writes this
            // start entry to System.xml.
            WriteXmlLog("日志已启动！", LogFile.System);
        }
        #endregion

        #region 方法成员
        /// <summary>
        /// 写系统xml日志
        /// </summary>
        /// <param name="_text">日志内容</param>
        /// <param name="_logFile">日志文件类型</param>
        public static void WriteXmlLog(string _text, LogFile _logFile)
        {
            // Monitor locks are re-entrant, so LogPath taking obj again on the same thread doesn't
            // block.
            lock (obj)
            {
                string _sysXmlPath = string.Format("{0}System.xml", LogPath);
                WriteXmlLogByPath(_sysXmlPath, _logFile, _text);
            }
        }
        /// <summary>
        /// 写系统xml日志
        /// </summary>
        /// <param name="_text">日志内容</param>
        /// <param name="_logFile">日志文件类型</param>
        public static void WriteXmlLog(string _fileName, LogFile _logFile, string _text)
        {
            lock (obj)
            {
                // _fileName gets ".xml" added, so "Orders" writes Orders.xml in the day folder.
                string _sysXmlPath = string.Format("{0}{1}.xml", LogPath, _fileName);
                WriteXmlLogByPath(_sysXmlPath, _logFile, _text);
            }
        }

        /// <summary>
        /// 写系统xml日志
        /// </summary>
        /// <param name="_text">日志内容</param>
        /// <param name="_logFile">日志文件类型</param>
        public static void WriteXmlLog(string _fileName, LogFile _logFile, string _text, params XElement[] _xElements)
        {
            lock (obj)
            {
                string _sysXmlPath = string.Format("{0}{1}.xml", LogPath, _fileName);
                WriteXmlLogByPath(_sysXmlPath, _logFile, _text, _xElements);
            }
        }

        /// <summary>
        /// 指定物理路径写系统xml日志
        /// </summary>
        /// <param name="_sysXmlPath">日志物理路径</param>
        /// <param name="_logFile">日志文件类型</param>
        /// <param name="_text">日志内容</param>
        public static void WriteXmlLogByPath(string _sysXmlPath, LogFile _logFile, string _text)
        {
            // This method takes no lock itself; it relies on callers holding obj, because it
            // reads, changes and rewrites the whole file.
            XElement oldXem = null;
            if (File.Exists(_sysXmlPath))
            {
                // The full document is loaded and saved on every call, so write cost grows with
                // the file; a malformed file throws here.
                oldXem = XElement.Load(_sysXmlPath);
                XElement xem = new XElement(_logFile.ToString(), new XElement("DateTime", new XCData(DateTime.Now.ToString("yy-MM-dd HH:mm:ss"))), new XElement("Message", new XCData(_text)));
                // AddFirst keeps the newest entry at the top, for example
                // <Error><DateTime/><Message/></Error> above older ones under the <Log> root.
                oldXem.AddFirst(xem);
            }
            else
            {
                // A missing file starts a new <Log> root holding this one entry; the timestamp
                // uses a two-digit year.
                oldXem = new XElement("Log", new XElement(_logFile.ToString(), new XElement("DateTime", new XCData(DateTime.Now.ToString("yy-MM-dd HH:mm:ss"))), new XElement("Message", new XCData(_text))));
            }
            oldXem.Save(_sysXmlPath);
        }

        /// <summary>
        /// 指定物理路径写系统xml日志
        /// </summary>
        /// <param name="_sysXmlPath">日志物理路径</param>
        /// <param name="_logFile">日志文件类型</param>
        /// <param name="_text">日志内容</param>
        public static void WriteXmlLogByPath(string _sysXmlPath, LogFile _logFile, string _text, params XElement[] _xElements)
        {
            XElement oldXem = null;
            if (File.Exists(_sysXmlPath))
            {
                oldXem = XElement.Load(_sysXmlPath);
                XElement xem = new XElement(_logFile.ToString(), new XElement("DateTime", new XCData(DateTime.Now.ToString("yy-MM-dd HH:mm:ss"))), new XElement("Message", new XCData(_text)));
                // Extra elements sit after Message inside the entry; a null or empty array adds
                // nothing.
                if (_xElements != null && _xElements.Length > 0)
                {
                    xem.Add(_xElements);
                }
                oldXem.AddFirst(xem);
            }
            else
            {
                // Here _xElements is passed straight in as content; XElement skips null content,
                // so a null array is also fine on this path.
                oldXem = new XElement("Log", new XElement(_logFile.ToString(), new XElement("DateTime", new XCData(DateTime.Now.ToString("yy-MM-dd HH:mm:ss"))), new XElement("Message", new XCData(_text)), _xElements));
            }
            oldXem.Save(_sysXmlPath);
        }

        /// <summary>
        /// 在指定日志文件中追加一个信息
        /// </summary>
        public static void WriteLog(string logFile, string msg)
        {
            try
            {
                lock (obj)
                {
                    StringBuilder sb = new StringBuilder();
                    // For example, with an empty prefix, LogFile.Error gives "<LogPath>Error.Log".
                    sb.Append(LogPath).Append(LogFilePrefix).Append(logFile).Append(".Log");
                    using (StreamWriter file = File.AppendText(sb.ToString()))
                    {
                        // Each entry begins with a separator line holding a full Chinese-format
                        // timestamp, then the message on the next lines.
                        file.WriteLine("==============================={0}===============================", DateTime.Now.ToString("yyyy年MM月dd日 HH时mm分ss秒"));
                        file.WriteLine(msg);
                        // The URL line appears only inside an HTTP request; background threads
                        // have no current context.
                        if (HttpContext.Current != null) file.WriteLine(string.Format("当前请求URL：{0}", HttpContext.Current.Request.Url.ToString()));
                        file.Flush();
                        file.Close();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 在指定日志文件中追加一个信息
        /// </summary>
        public static void WriteLog(LogFile logFile, string msg)
        {
            // The enum name is the file name, so this writes to Trace.Log, Error.Log and so on.
            WriteLog(logFile.ToString(), msg);
        }

        /// <summary>
        /// 在跟踪日志文件中追加一个信息
        /// </summary>
        public static void WriteTraceLog(string msg)
        {
            WriteLog(LogFile.Trace, msg);
        }

        /// <summary>
        /// 在错误日志文件中追加一个信息
        /// </summary>
        /// <param name="msg">异常信息</param>
        public static void WriteErrorLog(string msg)
        {
            WriteLog(LogFile.Error, msg);
        }

        /// <summary>
        /// 在错误日志文件中追加一个异常信息
        /// </summary>
        /// <param name="ex">异常对象</param>
        public static void WriteErrorLog(Exception ex)
        {
            // A null ex throws here, before the swallowing try in WriteLog.
            StringBuilder msg = GetExceptionInfo(ex);
            WriteLog(LogFile.Error, msg.ToString());
        }

        /// <summary>
        /// 获取异常详细信息
        /// </summary>
        private static StringBuilder GetExceptionInfo(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("[消息]").Append(ex.Message);
            sb.Append("\r\n[引发异常的方法]").Append(ex.TargetSite);
            sb.Append("\r\n[堆栈]").Append(ex.StackTrace);
            sb.Append("\r\n[源]").Append(ex.Source);
            // Data entries print as "[key]value", one per line.
            foreach (var v in ex.Data.Keys)
            {
                sb.Append("\r\n[").Append(v).Append("]").Append(ex.Data[v]);
            }
            // Only one level of inner exception is reported, and it is skipped when its message
            // matches the outer one, as in a simple rethrow wrapper.
            if (ex.InnerException != null && ex.InnerException.Message != ex.Message)
            {
                sb.AppendLine("____________________________________________________________________________________");
                sb.Append("[消息]").Append(ex.InnerException.Message);
                sb.Append("\r\n[引发异常的方法]").Append(ex.InnerException.TargetSite);
                sb.Append("\r\n[堆栈]").Append(ex.InnerException.StackTrace);
                sb.Append("\r\n[源]").Append(ex.InnerException.Source);
                sb.AppendLine("____________________________________________________________________________________");
            }
            // Browser, platform and client IP are added only when the error happens during a web
            // request.
            if (HttpContext.Current != null)
            {
                if (HttpContext.Current.Request.Browser != null)
                {
                    sb.Append("\r\n[浏览器]").Append(HttpContext.Current.Request.Browser.Browser).Append("   标识：").Append(HttpContext.Current.Request.Browser.Id).Append("   版本：").Append(HttpContext.Current.Request.Browser.Version).Append("   主版本：").Append(HttpContext.Current.Request.Browser.MajorVersion).Append("   是否爬虫：").Append(HttpContext.Current.Request.Browser.Crawler).Append("   是否移动设备：").Append(HttpContext.Current.Request.Browser.IsMobileDevice);
                    sb.Append("\r\n[操作系统]").Append(HttpContext.Current.Request.Browser.Platform).Append("   是否支持Cookie：").Append(HttpContext.Current.Request.Browser.Cookies).Append("   IP：").Append(HttpContext.Current.Request.UserHostAddress);
                }
            }

            return sb;
        }

        /// <summary>
        /// 添加警告日志
        /// </summary>
        public static void WriteWarningLog(string msg)
        {
            WriteLog(LogFile.Warning, msg);
        }
        #endregion
    }
}
