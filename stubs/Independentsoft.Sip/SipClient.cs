// Stand-in for Independentsoft.Sip, a commercial library that no package registry serves: a small SIP
// client over UDP with only the members SipManager uses. It works synchronously on the caller's thread,
// so its events (and the logging they do) run on that thread too.
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Independentsoft.Sip
{
    public enum ProtocolType
    {
        Udp
    }

    public class WriteLogEventArgs : EventArgs
    {
        public WriteLogEventArgs(string log) { Log = log; }
        public string Log { get; private set; }
    }

    public class RequestEventArgs : EventArgs
    {
        public RequestEventArgs(Request request) { Request = request; }
        public Request Request { get; private set; }
    }

    public class ResponseEventArgs : EventArgs { }

    public class Logger
    {
        public event EventHandler<WriteLogEventArgs> WriteLog;

        internal void Write(string log)
        {
            if (WriteLog != null) WriteLog(this, new WriteLogEventArgs(log));
        }
    }

    /// <summary>
    /// A request received from the server: its start line and header lines.
    /// </summary>
    public class Request
    {
        internal Request(string[] lines) { Lines = lines; }
        internal string[] Lines { get; private set; }
    }

    public class SipClient
    {
        private const int Port = 5060;
        private const int ReceiveTimeout = 5000;
        private readonly string domain;
        private readonly string username;
        private readonly string password;
        private UdpClient socket;
        private int cseq;

        public SipClient(string domain, string username, string password)
        {
            this.domain = domain;
            this.username = username;
            this.password = password;
        }

        public Logger Logger { get; set; }
        public event EventHandler<RequestEventArgs> ReceiveRequest;
        public event EventHandler<ResponseEventArgs> ReceiveResponse;

        /// <summary>
        /// Opens a UDP socket towards the domain on port 5060.
        /// </summary>
        public void Connect()
        {
            socket = new UdpClient();
            socket.Client.ReceiveTimeout = ReceiveTimeout;
            socket.Connect(domain, Port);
        }

        /// <summary>
        /// Sends REGISTER and waits for the final response, answering one Digest challenge. Requests
        /// that arrive meanwhile raise ReceiveRequest; no answer within the timeout throws.
        /// </summary>
        public void Register(string url, string from, string contact)
        {
            string callId = NewId(), tag = NewId(), authorization = null;
            while (true)
            {
                StringBuilder request = new StringBuilder();
                request.Append("REGISTER ").Append(url).Append(" SIP/2.0\r\n");
                request.Append("Via: SIP/2.0/UDP ").Append(socket.Client.LocalEndPoint).Append(";rport;branch=z9hG4bK").Append(NewId()).Append("\r\n");
                request.Append("Max-Forwards: 70\r\n");
                request.Append("From: <").Append(from).Append(">;tag=").Append(tag).Append("\r\n");
                request.Append("To: <").Append(from).Append(">\r\n");
                request.Append("Call-ID: ").Append(callId).Append("\r\n");
                request.Append("CSeq: ").Append(++cseq).Append(" REGISTER\r\n");
                request.Append("Contact: <").Append(contact).Append(">\r\n");
                if (authorization != null) request.Append(authorization).Append("\r\n");
                request.Append("Content-Length: 0\r\n\r\n");
                Send(request.ToString());

                string[] response;
                int status;
                do
                {
                    response = ReceiveResponseLines();
                    status = int.Parse(response[0].Split(' ')[1]);
                } while (status < 200);

                if ((status == 401 || status == 407) && authorization == null)
                {
                    bool proxy = status == 407;
                    authorization = Authorize(proxy ? "Proxy-Authorization" : "Authorization",
                        Header(response, proxy ? "Proxy-Authenticate" : "WWW-Authenticate"), url);
                    continue;
                }
                if (ReceiveResponse != null) ReceiveResponse(this, new ResponseEventArgs());
                return;
            }
        }

        /// <summary>
        /// Answers the request with 200 OK.
        /// </summary>
        public void AcceptRequest(Request request)
        {
            StringBuilder response = new StringBuilder("SIP/2.0 200 OK\r\n");
            foreach (string name in new[] { "Via", "From", "To", "Call-ID", "CSeq" })
            {
                foreach (string line in request.Lines)
                {
                    if (IsHeader(line, name)) response.Append(line).Append("\r\n");
                }
            }
            response.Append("Content-Length: 0\r\n\r\n");
            Send(response.ToString());
        }

        public void Disconnect()
        {
            socket.Close();
        }

        private void Send(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            socket.Send(data, data.Length);
            Log("发送到 " + socket.Client.RemoteEndPoint, message);
        }

        /// <summary>
        /// Receives until a response arrives, handing requests to ReceiveRequest on the way.
        /// </summary>
        private string[] ReceiveResponseLines()
        {
            while (true)
            {
                IPEndPoint remote = null;
                string message = Encoding.UTF8.GetString(socket.Receive(ref remote));
                Log("接收自 " + remote, message);
                int end = message.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                string[] lines = (end < 0 ? message : message.Substring(0, end)).Split(new[] { "\r\n" }, StringSplitOptions.None);
                if (lines[0].StartsWith("SIP/2.0 ", StringComparison.Ordinal)) return lines;
                if (ReceiveRequest != null) ReceiveRequest(this, new RequestEventArgs(new Request(lines)));
            }
        }

        private void Log(string direction, string message)
        {
            if (Logger != null) Logger.Write(direction + "\r\n" + message);
        }

        /// <summary>
        /// The Digest answer (RFC 2617, MD5 without qop) to a REGISTER challenge.
        /// </summary>
        private string Authorize(string header, string challenge, string uri)
        {
            string realm = Param(challenge, "realm"), nonce = Param(challenge, "nonce"), opaque = Param(challenge, "opaque");
            string response = Md5(Md5(username + ":" + realm + ":" + password) + ":" + nonce + ":" + Md5("REGISTER:" + uri));
            string answer = string.Format("{0}: Digest username=\"{1}\", realm=\"{2}\", nonce=\"{3}\", uri=\"{4}\", response=\"{5}\", algorithm=MD5",
                header, username, realm, nonce, uri, response);
            return opaque == null ? answer : answer + ", opaque=\"" + opaque + "\"";
        }

        private static string Param(string challenge, string name)
        {
            Match match = Regex.Match(challenge ?? string.Empty, "\\b" + name + "=(?:\"([^\"]*)\"|([^,\\s]*))");
            if (!match.Success) return null;
            return match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Value;
        }

        private static string Header(string[] lines, string name)
        {
            foreach (string line in lines)
            {
                if (IsHeader(line, name)) return line.Substring(name.Length + 1).Trim();
            }
            return null;
        }

        private static bool IsHeader(string line, string name)
        {
            return line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase);
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
            }
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
