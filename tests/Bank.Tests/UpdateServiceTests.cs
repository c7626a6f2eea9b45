/*
 * Checks the update lookup end to end: the VersionUrl setting is pointed at a loopback address on
 * a free port, one HttpListener response is served, and the test compares what GetUpdateInfoAsync
 * returns. Vraag rewrites that global setting before every request, so each check sees only its
 * own server.
 */
using System.Net;
using System.Net.Sockets;
using Bank_WPF.Services;
using Xunit;

namespace Bank.Tests
{
    /// <summary>
    /// The update check, against a version file served from 127.0.0.1 by the test itself.
    /// </summary>
    public class UpdateServiceTests
    {
        /// <summary>
        /// Port 0 makes the system choose an unused port. The listener is stopped right away so
        /// that the HttpListener in Vraag can bind the same port.
        /// </summary>
        private static int VrijePoort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int poort = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return poort;
        }

        /// <summary>
        /// Serves inhoud once as the version file and asks GetUpdateInfoAsync; null inhoud serves
        /// nothing.
        /// </summary>
        private static async Task<UpdateInfo> Vraag(string inhoud)
        {
            int poort = VrijePoort();
            string adres = $"http://127.0.0.1:{poort}/";
            Bank_WPF.Properties.Settings.Default["VersionUrl"] = adres + "versie.txt";
            // With null content no listener is started, so the request goes to a port where
            // nothing listens; the test for that case expects null.
            if (inhoud == null)
                return await UpdateService.GetUpdateInfoAsync();

            using var server = new HttpListener();
            server.Prefixes.Add(adres);
            server.Start();
            // The background task waits for exactly one request, so the update check below can run
            // on this thread. Awaiting antwoord afterwards surfaces any exception from the serving
            // side.
            var antwoord = Task.Run(async () =>
            {
                var ctx = await server.GetContextAsync();
                var bytes = System.Text.Encoding.UTF8.GetBytes(inhoud);
                await ctx.Response.OutputStream.WriteAsync(bytes);
                ctx.Response.Close();
            });
            var info = await UpdateService.GetUpdateInfoAsync();
            await antwoord;
            return info;
        }

        [Fact]
        public async Task HogereVersie_OokMetLabel()
        {
            var info = await Vraag("9.0.1");
            Assert.True(info.IsUpdateAvailable);
            Assert.Equal("9.0.1", info.OnlineVersion);
            Assert.Equal(UpdateService.LocalVersion, info.CurrentVersion);

            // The version is still found when a label and other lines surround it.
            info = await Vraag("Bankverrichtingen\nnieuwste: 9.0.1\n");
            Assert.True(info.IsUpdateAvailable);
            Assert.Equal("9.0.1", info.OnlineVersion);
        }

        [Fact]
        public async Task GelijkeVersie_GeenUpdate()
        {
            var info = await Vraag(UpdateService.LocalVersion);
            Assert.False(info.IsUpdateAvailable);
        }

        [Fact]
        public async Task GeenAntwoordOfGeenVersie_GeeftNull()
        {
            Assert.Null(await Vraag(null));
            Assert.Null(await Vraag("geen versie hier"));
        }
    }
}
