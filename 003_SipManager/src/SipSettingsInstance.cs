/*
 * Holds SIP connection settings in one shared object and moves them to and from
 * App_Data/SipConfig.xml with XmlSerializer. Instance creates an empty object on first access.
 * LoadFromInitParams swaps that shared object for one read from the file, and SetInitParams
 * overwrites the file from whichever object it is called on. Both methods only log and return when
 * the file is absent, so the file must already exist for either to work.
 */
using System;
using System.IO;
using System.Web.Hosting;
using System.Xml.Serialization;
using SipManager;
using Independentsoft.Sip;
namespace SipManager
{
    [Serializable]
    public class SipSettingsInstance
    {
        /// 单例
        private static SipSettingsInstance instance;
        /// <summary>
        /// Returns the shared object, creating one on first use with default field values (null
        /// strings, port 0); a later LoadFromInitParams call replaces the object this returns.
        /// </summary>
        public static SipSettingsInstance Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SipSettingsInstance();
                }
                return instance;
            }
        }

        /// <summary>
        /// SIP域名
        /// </summary>
        private string domain;
        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }
        /// <summary>
        /// Sip端口号，一般是5060
        /// </summary>
        private int port;
        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        /// <summary>
        /// 链路协议
        /// </summary>
        private ProtocolType protocol;
        public ProtocolType Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        private string username;
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        /// <summary>
        /// 密码
        /// </summary>
        private string password;
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        /// <summary>
        /// 路由服务器地址
        /// </summary>
        private string url;
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        /// <summary>
        /// 来源SIP地址，依据格式SIP：域名或IP地址：端口
        /// </summary>
        private string from;
        public string From
        {
            get { return from; }
            set { from = value; }
        }
        /// <summary>
        /// 接收请求的SIP地址，依据格式SIP：域名或IP地址：端口
        /// </summary>
        private string contact;
        public string Contact
        {
            get { return contact; }
            set { contact = value; }
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        public void LoadFromInitParams()
        {
            string xmlpath = HostingEnvironment.MapPath("~/App_Data/SipConfig.xml");
            if (!File.Exists(xmlpath))
            {
                Log.LogManager.WriteErrorLog("配置文件不存在！");
                return;
            }
            // XmlSerializer reads the public read/write properties as elements; the static
            // Instance property is not part of the XML.
            XmlSerializer xml = new XmlSerializer(typeof(SipSettingsInstance));
            Stream fs = new FileStream(xmlpath, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
            try
            {
                // This assigns the static field rather than this object's fields, so a caller
                // holding the old reference keeps the old values and should read Instance again
                // after loading.
                instance = xml.Deserialize(fs) as SipSettingsInstance;
            }
            finally
            {
                fs.Close();
            }
        }
        /// <summary>
        /// 保存配置文件
        /// </summary>
        public void SetInitParams()
        {
            string xmlpath = HostingEnvironment.MapPath("~/App_Data/SipConfig.xml");
            // Saving is skipped when the file is missing, so this method never creates the file.
            if (!File.Exists(xmlpath))
            {
                Log.LogManager.WriteErrorLog("配置文件不存在！");
                return;
            }
            XmlSerializer xml = new XmlSerializer(typeof(SipSettingsInstance));
            // FileMode.Create truncates the existing file, so the whole file is replaced with this
            // object's properties rather than merged with what was there.
            Stream fs = new FileStream(xmlpath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            xml.Serialize(fs, this);
            fs.Close();
        }
    }
}
