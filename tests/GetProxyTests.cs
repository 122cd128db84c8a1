/*
 * Serves a fixed PAC script from a local HttpListener and checks GetProxy.GetProxyForUrlUsingPac
 * against each branch of it. The expectations fix the result format: PROXY prefixes are dropped,
 * several entries are joined by ';', and DIRECT or an unreachable script gives null.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace timetableWatcher_V3.Tests
{
    public class GetProxyTests
    {
        const string Pac =
            "function FindProxyForURL(url, host) {\n" +
            "    if (dnsDomainIs(host, '.schule.test')) return 'DIRECT';\n" +
            "    if (shExpMatch(url, 'https://*')) return 'PROXY secure.test:8443';\n" +
            "    return 'PROXY a.test:3128; PROXY b.test:8080; DIRECT';\n" +
            "}\n";

        /// <summary>
        /// Port 0 makes the OS choose an unused port, and the probe is stopped so the listener can
        /// bind it.
        /// </summary>
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void GetProxyForUrlUsingPacFollowsTheScript()
        {
            string pacUrl = "http://127.0.0.1:" + FreePort() + "/proxy.pac";
            using var listener = new HttpListener();
            // HttpListener prefixes must end in '/', so only the file name is removed.
            listener.Prefixes.Add(pacUrl.Replace("proxy.pac", ""));
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    byte[] body = Encoding.UTF8.GetBytes(Pac);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            Assert.Equal("secure.test:8443", GetProxy.GetProxyForUrlUsingPac("https://www.example.org/", pacUrl));
            // The fallback list loses its PROXY prefixes and the trailing DIRECT, which gives
            // "a.test:3128;b.test:8080".
            Assert.Equal("a.test:3128;b.test:8080", GetProxy.GetProxyForUrlUsingPac("http://www.example.org/plan", pacUrl));
            Assert.Null(GetProxy.GetProxyForUrlUsingPac("http://www.schule.test/", pacUrl));
            // A fresh port has nothing listening, so the script cannot be fetched and null comes
            // back.
            Assert.Null(GetProxy.GetProxyForUrlUsingPac("http://www.example.org/", "http://127.0.0.1:" + FreePort() + "/proxy.pac"));
        }
    }
}
