using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LannoNix.Tests
{
    /// <summary>
    /// Starts the broker stand-in (stubs/KiwoomStub, built beforehand) on a free loopback port and
    /// points the program at it; one for the whole run, since the program reads the addresses once.
    /// </summary>
    public class StubFixture : IDisposable
    {
        private readonly Process process;
        public readonly string Url;

        public StubFixture()
        {
            // Port 0 makes the OS choose a free port. The listener is stopped so the stub can bind
            // that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;

            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            string dll = Path.Combine(dir, "stubs", "KiwoomStub", "bin", "Debug", "net10.0", "KiwoomStub.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls " + Url)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            // Both pipes must be read so the child never blocks on a full buffer. Stdout is
            // dropped and stderr is echoed.
            process.OutputDataReceived += (s, e) => { };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) Console.Error.WriteLine("[stub] " + e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();

            Environment.SetEnvironmentVariable("KIWOOM_REST_URL", Url);
            Environment.SetEnvironmentVariable("KIWOOM_WS_URL", "ws://127.0.0.1:" + port + "/api/dostk/websocket");
            // Removes saved orders and settings so the run starts from empty state.
            File.Delete(LannoNix.Constants.ORDER_FILE_PATH);
            File.Delete(LannoNix.Constants.CONFIG_FILE_PATH);

            var until = DateTime.Now.AddSeconds(60);
            while (true)
            {
                // Retries every 200 ms. Once the 60 s pass or the stub exits, the filter lets the
                // exception escape and the fixture fails.
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) when (DateTime.Now < until && !process.HasExited) { System.Threading.Thread.Sleep(200); }
            }
        }

        /// <summary>Drives the stand-in: POST path with a JSON body.</summary>
        public void Post(string path, string json)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                web.UploadString(Url + path, json);
            }
        }

        public void Dispose()
        {
            // Kill throws this when the process has already exited.
            try { process.Kill(); } catch (InvalidOperationException) { }
        }
    }

    /// <summary>
    /// Tests in this collection share one stub and, with parallelization off, never open windows at
    /// the same time.
    /// </summary>
    [CollectionDefinition("window")]
    public class WindowCollection : ICollectionFixture<StubFixture> { }
}
