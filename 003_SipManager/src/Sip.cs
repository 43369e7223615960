/*
 * Registers with a SIP server using the settings in SipSettingsInstance, then disconnects;
 * RegisterSip sets up a shared static client and logger, accepts incoming requests and routes log
 * text to log.txt.
 */
namespace SipManager
{
    public class Sip
    {
        private static Independentsoft.Sip.Logger logger;
        private static Independentsoft.Sip.SipClient client;

        public static void RegisterSip()
        {
            // Each call builds a new client and overwrites the static one that OnReceiveRequest
            // uses.
            client = new Independentsoft.Sip.SipClient(SipSettingsInstance.Instance.Domain, 
                SipSettingsInstance.Instance.Username, SipSettingsInstance.Instance.Password);

            logger = new Independentsoft.Sip.Logger();
            logger.WriteLog += OnWriteLog;

            // Set before Connect and Register so their log output reaches OnWriteLog.
            client.Logger = logger;

            client.ReceiveRequest += OnReceiveRequest;
            client.ReceiveResponse += OnReceiveResponse;

            client.Connect();

            client.Register(SipSettingsInstance.Instance.Url, SipSettingsInstance.Instance.From, 
                SipSettingsInstance.Instance.Contact);

            client.Disconnect();
        }

        private static void OnReceiveRequest(object sender, Independentsoft.Sip.RequestEventArgs e)
        {
            // Accepts every incoming request without inspecting it.
            client.AcceptRequest(e.Request);
        }

        private static void OnReceiveResponse(object sender, Independentsoft.Sip.ResponseEventArgs e)
        {
        }

        private static void OnWriteLog(object sender, Independentsoft.Sip.WriteLogEventArgs e)
        {
            // Each log entry goes to log.txt.
            Log.LogManager.WriteLog("log.txt", e.Log);
        }
    }
}
