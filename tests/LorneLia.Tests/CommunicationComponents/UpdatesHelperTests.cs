/*
 * Runs CheckIfNewVersionIsAvailable against a local HttpListener on a free port that answers every
 * request with the current text in answer. The check reports through a callback, so Check blocks
 * on an event for up to 20 seconds and returns the value the callback passed. True is expected for
 * YES, false for NO, and false once the listener has stopped.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CommonComponentsScs.Configuration;
using CommunicationComponents;
using Xunit;

namespace LorneLia.Tests
{
    public class UpdatesHelperTests
    {
        /// <summary>
        /// Binding to port 0 lets the system choose an unused port, which is read back and then
        /// released for the HttpListener.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static bool Check(Settings settings)
        {
            bool? result = null;
            using (var done = new ManualResetEvent(false))
            {
                UpdatesHelper.CheckIfNewVersionIsAvailable(settings, available => { result = available; done.Set(); });
                Assert.True(done.WaitOne(20000));
            }
            return result.Value;
        }

        [Fact]
        public void NewVersionIsReportedOnlyWhenTheUpdatesFileSaysYes()
        {
            int port = FreePort();
            Settings settings = Settings.Instance();
            settings.WebAddress = "http://127.0.0.1:" + port + "/";
            string requested = null;
            string answer = "YES";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(settings.WebAddress);
                listener.Start();
                new Thread(() =>
                {
                    while (listener.IsListening)
                    {
                        HttpListenerContext context;
                        // GetContext throws once the listener stops, and that ends this background
                        // thread.
                        try { context = listener.GetContext(); } catch { return; }
                        requested = context.Request.Url.AbsolutePath;
                        byte[] body = Encoding.ASCII.GetBytes(answer);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                Assert.True(Check(settings));
                // The request path must have the form /updates/…_<UI culture>.txt.
                Assert.StartsWith("/updates/", requested);
                Assert.EndsWith("_" + CommunicationComponentsHelper.GetCurrentCultureUI() + ".txt", requested);

                answer = "NO";
                Assert.False(Check(settings));
                listener.Stop();
            }

            // With nothing listening, the check is expected to report false rather than throw.
            Assert.False(Check(settings));
        }
    }
}
