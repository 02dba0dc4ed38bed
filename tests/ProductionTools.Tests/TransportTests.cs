using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Notion.ProductionTools;
using Notion.ProductionTools.Components;
using Xunit;

namespace ProductionTools.Tests
{
    /// <summary>
    /// A pseudo-terminal answering AT commands, made by socat: the modem echoes each command, then
    /// answers OK (with a value line), ERROR for AT+ERR, and nothing at all for AT+SILENT.
    /// Mono's SerialPort opens the pty only with the ioctl shim preloaded
    /// (LD_PRELOAD=stubs/bin/ioctl_shim.so, see the README).
    /// </summary>
    public class PtyModem : IDisposable
    {
        /// <summary>
        /// The script strips the CR from each line, drops empty lines, and echoes the command
        /// followed by \r\r\n before its answer, so a reply begins with the command text as the
        /// serial tests expect.
        /// </summary>
        private const string Responder =
            "while IFS= read -r line; do\n" +
            "  cmd=$(printf '%s' \"$line\" | tr -d '\\r')\n" +
            "  case \"$cmd\" in\n" +
            "    AT+SILENT*|'') ;;\n" +
            "    AT+ERR*) printf '%s\\r\\r\\n+CME ERROR: 10\\r\\n' \"$cmd\" ;;\n" +
            "    *) printf '%s\\r\\r\\n*MRD_IMEI: 861234567890123\\r\\n\\r\\nOK\\r\\n' \"$cmd\" ;;\n" +
            "  esac\n" +
            "done\n";

        private readonly string dir;
        private readonly Process socat;

        public string PortName { get; private set; }

        public PtyModem()
        {
            // A random eight-hex-digit directory per fixture keeps concurrent runs from sharing a
            // pty link or script.
            dir = Path.Combine(Path.GetTempPath(), "pt-pty-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "modem.sh"), Responder);
            PortName = Path.Combine(dir, "ttyS");
            // raw,echo=0 keeps the pty from echoing or translating line ends itself, so the only
            // echo is the one the script prints.
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + PortName + " \"SYSTEM:sh " + Path.Combine(dir, "modem.sh") + "\"")
            {
                UseShellExecute = false
            });
            // Waits up to 50 × 100 ms, about 5 s, for socat to create the link; if the link never
            // appears, the constructor returns anyway.
            for (int i = 0; i < 50 && !File.Exists(PortName); i++)
            {
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            // Kill throws InvalidOperationException when socat has already exited; that is ignored
            // so the directory is still removed.
            try
            {
                socat.Kill();
                socat.WaitForExit(2000);
            }
            catch (InvalidOperationException)
            {
            }
            Directory.Delete(dir, true);
        }
    }

    public class SerialToolTests : IClassFixture<PtyModem>
    {
        private readonly PtyModem modem;

        public SerialToolTests(PtyModem modem)
        {
            this.modem = modem;
        }

        /// <summary>
        /// Opens a new SerialTool per call and closes it in finally, even when SyncSendData throws,
        /// so the next test can open the same pty; the reply text comes back through msg.
        /// </summary>
        private bool Send(string cmd, int timeout, ref string msg)
        {
            SerialTool tool = new SerialTool(modem.PortName, 115200, Parity.None, 8);
            tool.Timeout(timeout);
            try
            {
                return tool.SyncSendData(cmd, ref msg, "OK", "\r\n");
            }
            finally
            {
                tool.Close();
            }
        }

        [Fact]
        public void EchoThenOk()
        {
            string msg = "";
            // msg doubles as the failure message, showing what the modem sent.
            Assert.True(Send("AT*MRD_IMEI?", 3000, ref msg), msg);
            Assert.StartsWith("AT*MRD_IMEI?", msg);
            Assert.Contains("*MRD_IMEI: 861234567890123\r\n", msg);
            Assert.EndsWith("OK\r\n", msg);
        }

        [Fact]
        public void ErrorEndsTheWait()
        {
            string msg = "";
            Stopwatch watch = Stopwatch.StartNew();
            Assert.False(Send("AT+ERR", 3000, ref msg));
            // Under 2000 ms against a 3000 ms timeout shows that the ERROR line, not the timeout,
            // ended the wait.
            Assert.True(watch.ElapsedMilliseconds < 2000);
            Assert.Contains("AT+ERR", msg);
            Assert.Contains("+CME ERROR: 10", msg);
        }

        [Fact]
        public void NoAnswerTimesOut()
        {
            string msg = "";
            Stopwatch watch = Stopwatch.StartNew();
            Assert.False(Send("AT+SILENT", 800, ref msg));
            // With no answer, the call lasts at least the 800 ms timeout and reports "timeout" in
            // msg.
            Assert.True(watch.ElapsedMilliseconds >= 800);
            Assert.Contains("timeout", msg);
        }
    }

    public class HttpRequestHelperTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string url;

        /// <summary>
        /// A local server that answers every request with its method, path, content type and body,
        /// and sets a session cookie on /login.cgi.
        /// </summary>
        public HttpRequestHelperTests()
        {
            // Binding port 0 lets the system pick a free loopback port, which is released again so
            // that HttpListener can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(url + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (listener.IsListening)
                {
                    // GetContext blocks until a request arrives; once Dispose stops the listener
                    // it throws, and the catch ends the thread.
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    if (context.Request.Url.AbsolutePath == "/login.cgi")
                    {
                        context.Response.Headers.Add("Set-Cookie", "CGSID=s3ss10n; Path=/");
                    }
                    // A GET carries no content type and no body, so its reply is "METHOD path |  |
                    // " with two spaces between the bars, as the Get test checks.
                    byte[] reply = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery
                        + " | " + context.Request.ContentType + " | " + body);
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener was stopped
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }

        [Fact]
        public void Get()
        {
            HttpWebResponse response = HttpRequestHelper.CreateGetHttpResponse(url + "/interface/getProConfig?batch=B1", 0, null, null);
            Assert.Equal("GET /interface/getProConfig?batch=B1 |  | ", HttpRequestHelper.GetResponseString(response));
        }

        [Fact]
        public void PostJson()
        {
            HttpWebResponse response = HttpRequestHelper.CreatePostHttpResponse(url + "/optlog/save", "{\"imei\":\"1\"}", null);
            string text = HttpRequestHelper.GetResponseString(response);
            Assert.StartsWith("POST /optlog/save | application/json", text);
            Assert.EndsWith("| {\"imei\":\"1\"}", text);
        }

        [Fact]
        public void NoServerGivesEmptyText()
        {
            // Nothing is expected to listen on port 1, so the connection fails and the helper's
            // response text is empty.
            Assert.Equal("", HttpRequestHelper.GetResponseString(HttpRequestHelper.CreateGetHttpResponse("http://127.0.0.1:1/x", 0, null, null)));
        }

        [Fact]
        public void LoginReturnsSessionCookie()
        {
            string cgsid = "";
            // The cookie comes back as name=value only, without the Path attribute the server
            // sent.
            Assert.True(HttpRequestHelper.Login(url + "/login.cgi?Action=Digest&username=admin", "text/html", ref cgsid));
            Assert.Equal("CGSID=s3ss10n", cgsid);
            cgsid = "";
            Assert.True(HttpRequestHelper.LoginP28_Post(url + "/login.cgi?Action=Digest", "Action=Digest&username=admin", ref cgsid));
            Assert.Equal("CGSID=s3ss10n", cgsid);
        }
    }
}

namespace ProductionTools.Tests
{
    /// <summary>
    /// The two SSH sessions against the device stand-in's sshd (main system and module).
    /// </summary>
    [Collection("Global state")]
    public class SshHelperTests
    {
        [Fact]
        public void MainSystemAndModuleRunCommandsAndReportFailures()
        {
            Stand.Setup(PlatformType.Type1826, "imei=861234567890128");
            string output = "", msg = "";
            Assert.True(SSHHelperEx.GetInstance().Connect().RunSSHCommand("echo main", ref output, ref msg), msg);
            Assert.Equal("main", output.Trim());
            Assert.True(SSHModelHelper.GetInstance().Connect().RunSSHCommand("serial_atcmd 'AT*MRD_IMEI?'", ref output, ref msg), msg);
            Assert.Contains("861234567890128", output);

            output = "";
            // the batch form says whether the batch ran: a command's own exit code does not fail it, as it fails one command
            Assert.True(SSHHelperEx.GetInstance().Connect().RunSSHCommands(new[] { "echo a", "no_such_command", "echo b" }, ref output, ref msg), msg);
            Assert.Contains("a", output);
            Assert.Contains("b", output);
            // A single command with a non-zero exit fails, unlike the same command inside the
            // batch above.
            Assert.False(SSHHelperEx.GetInstance().Connect().RunSSHCommand("no_such_command", ref output, ref msg));
        }
    }
}
