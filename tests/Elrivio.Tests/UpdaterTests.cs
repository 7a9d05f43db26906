using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Elrivio.AutoUpdater.AutoUpdateHelper;
using Xunit;
using Updater = Elrivio.AutoUpdater.AutoUpdateHelper.AutoUpdater;

namespace Elrivio.Tests
{
    /// <summary>
    /// The updater's AutoUpdateHelper against the API stand-in's published edition. Each test
    /// writes AutoUpdater.config in the output folder (where AutoUpdater reads it) and puts the
    /// shipped one back afterwards.
    /// </summary>
    [Collection("api")]
    public class UpdaterTests : IDisposable
    {
        private readonly ApiFixture api;
        private readonly string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Config.FileName);
        private readonly string shipped;

        public UpdaterTests(ApiFixture api)
        {
            this.api = api;
            shipped = File.ReadAllText(configPath);
        }

        public void Dispose()
        {
            File.WriteAllText(configPath, shipped);
        }

        private void WriteConfig(string lastver, string serverUrl)
        {
            new Config { Lastver = lastver, ServerUrl = serverUrl }.SaveConfig(configPath);
        }

        [Fact]
        public void Update_NewerEdition_ListsOnlyFilesWhoseSizeDiffers()
        {
            WriteConfig("1.0.0.0", api.BaseUrl + "update/");
            string baseUrl = string.Empty;
            var files = new Updater().Update(ref baseUrl);

            Assert.Equal(api.BaseUrl + "update/files/", baseUrl);
            var file = files.First(f => !File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f.FileName)));
            string local = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.FileName);
            try
            {
                // fetched as the window fetches it: the served bytes match the published size
                using (var client = new WebClient())
                    client.DownloadFile(baseUrl + Uri.EscapeDataString(file.FileName), local);
                Assert.Equal(file.FileNameSize, new FileInfo(local).Length);
                string again = string.Empty;
                Assert.DoesNotContain(new Updater().Update(ref again), f => f.FileName == file.FileName);

                // a file left short by a failed download is fetched next time
                File.WriteAllBytes(local, new byte[file.FileNameSize / 2]);
                Assert.Contains(new Updater().Update(ref again), f => f.FileName == file.FileName);
            }
            finally
            {
                File.Delete(local);
            }
        }

        [Theory]
        [InlineData("equal")]     // same version: not newer
        [InlineData("10.0")]      // newer than the stand-in's 2.1.0 by number, older as a string
        public void Update_EditionNoNewerThanLocal_FetchesNothing(string lastver)
        {
            WriteConfig("0.0", api.BaseUrl + "update/");
            RemoteFile remote = new Updater().GetLatestEdition();
            WriteConfig(lastver == "equal" ? remote.LastVer : lastver, api.BaseUrl + "update/");

            // the player's check: Config.Lastver against GetLatestEdition().LastVer
            Assert.False(new Version(remote.LastVer) > new Version(Config.LoadConfig(configPath).Lastver));
            string baseUrl = string.Empty;
            Assert.Empty(new Updater().Update(ref baseUrl));
            Assert.Equal(string.Empty, baseUrl);
        }

        [Fact]
        public void GetLatestEdition_ServerDown_ReturnsNull()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            WriteConfig("1.0.0.0", "http://127.0.0.1:" + port + "/update/");

            Assert.Null(new Updater().GetLatestEdition());
            string baseUrl = string.Empty;
            Assert.Empty(new Updater().Update(ref baseUrl));
        }
    }
}
