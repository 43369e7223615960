/*
 * Application-level event handlers for the site. Only Application_Start does any work: it loads
 * the SIP settings and registers SIP once when the application starts. Every other handler is
 * empty.
 */
using System;
using System.Web;
using Log;
using SipManager;

namespace LanroDex
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// Runs once per application start. Nothing else here calls registration again, so a
        /// failure logged below leaves SIP unregistered until the next start.
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            // 注册失败只记入错误日志，网站照常服务
            try
            {
                // Settings are loaded first so that they are in place before RegisterSip runs.
                SipSettingsInstance.Instance.LoadFromInitParams();
                Sip.RegisterSip();
            }
            catch (Exception ex)
            {
                LogManager.WriteErrorLog(ex);
            }
        }

        protected void Session_Start(object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        protected void Session_End(object sender, EventArgs e)
        {
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
