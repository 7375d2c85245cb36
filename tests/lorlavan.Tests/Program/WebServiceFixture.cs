using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The program keeps process-wide state (the log, the logged-in user, registry values): its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lorlavan.Tests.Program
{
    /// <summary>
    /// Starts the web service stand-in (built beside the tests) on the port App.config names, for
    /// the tests of the program's server communication; stops it after them.
    /// </summary>
    public class WebServiceFixture : IDisposable
    {
        private readonly Process mProcess;

        public WebServiceFixture()
        {
            var url = new Uri(lorlavan.src.XmlComm.CSettings.Instance().pWebService);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebService.exe");
            mProcess = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + url.Port) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient(url.Host, url.Port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            mProcess.Kill();
        }
    }

    [CollectionDefinition("WebService")]
    public class WebServiceCollection : ICollectionFixture<WebServiceFixture>
    {
    }
}
