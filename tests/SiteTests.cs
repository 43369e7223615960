/*
 * Integration tests that drive the running site over HTTP with plain HttpWebRequests and regexes
 * over the returned HTML. Send never follows redirects, so tests can assert on 302 and Location;
 * Get requires 200 and returns the body. SubmitLogin first replays the login page's hidden fields,
 * so the postback carries the page's view state. The last test reads the site's log files on disk,
 * so it depends on the source folder's position relative to the test output and on today's date.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LanroDex.Tests
{
    /// <summary>
    /// Through the site that run.sh serves on 127.0.0.1:8080.
    /// </summary>
    public class SiteTests
    {
        private const string Site = "http://127.0.0.1:8080";

        private static HttpWebResponse Send(string path, string form = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + path);
            // Turned off so that a 302 comes back as itself; following the redirect would hide the
            // Location header the tests check.
            request.AllowAutoRedirect = false;
            if (form != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream())) writer.Write(form);
            }
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                // GetResponse throws a WebException on 4xx and 5xx statuses; returning its
                // response lets callers assert on any status.
                return (HttpWebResponse)e.Response;
            }
        }

        private static string Body(HttpWebResponse response)
        {
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream())) return reader.ReadToEnd();
        }

        private static string Get(string path)
        {
            HttpWebResponse response = Send(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return Body(response);
        }

        private static HttpWebResponse SubmitLogin(string role, string password, string card, string user)
        {
            // Posting btnSubmit by name is what makes ASP.NET raise that button's click on the
            // server.
            StringBuilder form = new StringBuilder("btnSubmit=1");
            // Copies every hidden input, such as view state, with its value URL-encoded because
            // those values can hold characters like + and /.
            foreach (Match hidden in Regex.Matches(Get("/Login.aspx"), "type=\"hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form.AppendFormat("&{0}={1}", hidden.Groups[1].Value, HttpUtility.UrlEncode(hidden.Groups[2].Value));
            // These values are not encoded; callers pass only plain word characters or empty
            // strings.
            form.AppendFormat("&cboRoles={0}&txtPassword={1}&txtCardID={2}&txtUserName={3}", role, password, card, user);
            return Send("/Login.aspx", form.ToString());
        }

        [Fact]
        public void Login_ListsRolesByDisplayIndex_OrdinaryUsersSelected()
        {
            // Group 1 catches the selected attribute and group 2 the value; the ComboBox writes
            // selected before value.
            MatchCollection options = Regex.Matches(Get("/Login.aspx"), "<option (selected=\"selected\" )?value=\"(\\w*)\"");

            // Exactly these two values are expected, so no empty option may be rendered, and the
            // first one is pre-selected.
            Assert.Equal(new[] { "OrdinaryUsers", "Administrator" }, options.Cast<Match>().Select(m => m.Groups[2].Value));
            Assert.True(options[0].Groups[1].Success);
        }

        [Theory]
        [InlineData("", "p", "1", "u", "请选择角色！")]
        [InlineData("OrdinaryUsers", "", "1", "u", "请输入密码！！")]
        [InlineData("OrdinaryUsers", "p", "", "u", "请输入卡号！！")]
        [InlineData("Administrator", "p", "", "", "请输入用户名！！")]
        public void Login_Submit_AlertsFirstMissingField(string role, string password, string card, string user, string message)
        {
            // Each row leaves out one field and expects that field's alert. The Administrator row
            // leaves both card and user empty, yet expects only the user-name alert.
            string page = Body(SubmitLogin(role, password, card, user));

            Assert.Contains("alert(\"温馨提示\\n" + message + "\");", page);
            // The page is shown again after the failed postback, so the role list must have
            // survived in view state.
            Assert.Contains("value=\"Administrator\"", page);
        }

        [Fact]
        public void Login_CompleteSubmit_RedirectsToIndex()
        {
            using (HttpWebResponse response = SubmitLogin("Administrator", "p", "", "u"))
            {
                // A complete Administrator login with an empty card number is expected to answer
                // 302 to /Index.aspx.
                Assert.Equal(HttpStatusCode.Found, response.StatusCode);
                Assert.Equal("/Index.aspx", response.Headers["Location"]);
            }
        }

        [Fact]
        public void Index_ShowsSixDepartmentTrees_EachPersonOpensTab()
        {
            // Decoded first so that the quotes in the onclick script and the Chinese text match
            // literally.
            string page = HttpUtility.HtmlDecode(Get("/Index.aspx"));
            // Group 1 is the tab id, group 2 the tab title and group 3 the link text. Only enabled
            // nodes with a click handler render as links; other nodes render as spans.
            MatchCollection people = Regex.Matches(page, "onclick=\"addTab\\('(\\w+)','/WebForm1.aspx','([^']+)'\\);[^\"]*\">([^<]+)</a>");

            foreach (string department in new[] { "IT部", "财务部", "采购部", "销售部", "人事部", "行政部" })
                Assert.Matches("<h3>\\s*" + department + "\\s*</h3>", page);
            // 23 people are expected, each with a distinct tab id and a tab titled with the same
            // text as the link.
            Assert.Equal(23, people.Count);
            Assert.Equal(23, people.Cast<Match>().Select(m => m.Groups[1].Value).Distinct().Count());
            Assert.All(people.Cast<Match>(), m => Assert.Equal(m.Groups[2].Value, m.Groups[3].Value));
            // ADS1 renders as a span, meaning it is disabled or has no click handler.
            Assert.Contains("<span>ADS1</span>", page);
            Assert.Contains("function addTab(id, url, title)", page);
            Assert.Contains("href=\"SignOut.aspx\"", page);
        }

        [Fact]
        public void TestHandler_AnswersNineTaskRowsAsStoreJson()
        {
            JObject store = JObject.Parse(Get("/Ajax/Test.ashx"));

            Assert.Equal(9, (int)store["total"]);
            Assert.Equal(9, ((JArray)store["data"]).Count);
            Assert.Equal("市内交通费报销", (string)store["data"][0]["TaskTitel"]);
        }

        [Fact]
        public void SignOut_MissingPage_Test_WebForm1_Render()
        {
            string signOut = Get("/SignOut.aspx");
            Assert.Contains("您已安全退出系统", signOut);
            Assert.Contains("href=\"Login.aspx\"", signOut);

            string error;
            using (HttpWebResponse missing = Send("/NoSuchPage.aspx"))
            {
                // An unknown page is expected to answer 302 to Error.aspx, possibly with a query
                // string, rather than 404.
                Assert.Equal(HttpStatusCode.Found, missing.StatusCode);
                error = missing.Headers["Location"];
            }
            Assert.StartsWith("/Error.aspx", error);
            Assert.Contains("您访问的页面不存在", Get(error));

            Assert.Contains("<p>Test</p>", Get("/Test.aspx"));
            Assert.Contains("<p>WebForm1</p>", Get("/WebForm1.aspx"));
        }

        [Fact]
        public void ApplicationStart_RegistersWithRegistrar_LogsExchangeAndStartup()
        {
            // Climbs four levels from the test output folder to the site's source folder, where
            // the site writes its App_Data logs.
            string site = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../004_LanroDex/src"));
            // Logs are filed under a yyyy年MM月 folder, then a day folder with no leading zero, such
            // as 5日.
            string day = Path.Combine(site, "App_Data", "log", DateTime.Now.ToString("yyyy年MM月"), DateTime.Now.Day + "日");
            string sipLog = Path.Combine(day, "log.txt.Log"), systemLog = Path.Combine(day, "System.xml");
            // Records the SIP log's current length and the number of startup entries, so that only
            // what this restart adds is checked.
            int before = File.Exists(sipLog) ? File.ReadAllBytes(sipLog).Length : 0, startups = Startups(systemLog);

            // A changed Web.config makes the site start again at the next request.
            File.SetLastWriteTimeUtc(Path.Combine(site, "Web.config"), DateTime.UtcNow);
            string[] entries = new string[0];
            // Polls for up to 30 seconds, until there are six entries and the sixth is the final
            // response to the REGISTER with CSeq 2.
            for (int i = 0; i < 30 && !(entries.Length >= 6 && entries[5].Contains("CSeq: 2 REGISTER")); i++)
            {
                Thread.Sleep(1000);
                // A request is needed to make the restarted application actually start and
                // register.
                Get("/Login.aspx");
                byte[] log = File.Exists(sipLog) ? File.ReadAllBytes(sipLog) : new byte[0];
                // Splits the newly added text on the separator lines (equals signs around a
                // number) that begin each logged message.
                entries = Regex.Split(Encoding.UTF8.GetString(log, before, log.Length - before), "^=+\\d.*=+\\r?\\n", RegexOptions.Multiline)
                    .Where(e => e.Length > 0).ToArray();
            }

            // Each entry is reduced to its direction word plus the request method or response
            // status. The expected order is REGISTER, a 401 challenge, REGISTER again, then an
            // OPTIONS from the server answered with 200 while waiting, then the final 200.
            Assert.Equal(new[] { "发送到 REGISTER", "接收自 401", "发送到 REGISTER", "接收自 OPTIONS", "发送到 200", "接收自 200" },
                entries.Select(e => e.Split('\n')).Select(l => l[0].Split(' ')[0] + " " + l[1].Split(' ')[l[1].StartsWith("SIP/2.0") ? 1 : 0]));
            // The second REGISTER must carry Digest credentials for the user lanrodex.
            Assert.Contains("Authorization: Digest username=\"lanrodex\"", entries[2]);
            Assert.Contains("CSeq: 1 OPTIONS", entries[4]);
            // Exactly one new startup entry is expected for this restart.
            Assert.Equal(startups + 1, Startups(systemLog));
        }

        private static int Startups(string systemLog)
        {
            // Counts the System elements whose Message is the log-started text; a missing file
            // counts as zero.
            return File.Exists(systemLog) ? XElement.Load(systemLog).Elements("System").Count(e => e.Element("Message").Value == "日志已启动！") : 0;
        }
    }
}
