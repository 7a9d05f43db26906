using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Elrivio.AutoUpdater.AutoUpdateHelper;
using Xunit;
using Updater = Elrivio.AutoUpdater.AutoUpdateHelper.AutoUpdater;

namespace Elrivio.Tests
{
    /// <summary>
    /// The updater's AutoUpdateHelper against the API stand-in's published edition. Each test
    /// writes AutoUpdater.config where AutoUpdater reads it: the output folder, whose shipped one
    /// is put back afterwards, or for the window's download a folder of its own.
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
        public void Update_NewerEdition_TheWindowFetchesOnlyFilesWhoseSizeDiffers_AndWritesLastver()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string published = Path.GetFullPath(Path.Combine(bin, "../../../../../stubs/ElrivioApi/update"));
            // the updater's folder, away from the test's (where the window would start the player):
            // one file as published, one left short by a failed download
            string dir = Path.Combine(Path.GetTempPath(), "upd_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(published, "changelog.txt"), Path.Combine(dir, "changelog.txt"));
            File.WriteAllBytes(Path.Combine(dir, "readme-update.txt"), new byte[10]);
            new Config { Lastver = "1.0.0.0", ServerUrl = api.BaseUrl + "update/" }.SaveConfig(Path.Combine(dir, Config.FileName));
            ApiFixture.SetBaseDirectory(dir);
            try
            {
                string baseUrl = string.Empty;
                var files = new Updater().Update(ref baseUrl);
                Assert.Equal(new[] { "readme-update.txt" }, files.Select(f => f.FileName));
                var window = new DownloadProgress(files, baseUrl);
                window.Show();
                for (int i = 0; i < 300 && !window.IsDisposed; i++) { Application.DoEvents(); Thread.Sleep(50); }
                Assert.True(window.IsDisposed);

                Assert.Equal(File.ReadAllBytes(Path.Combine(published, "readme-update.txt")), File.ReadAllBytes(Path.Combine(dir, "readme-update.txt")));
                Assert.Equal(new Updater().GetLatestEdition().LastVer, Config.LoadConfig(Path.Combine(dir, Config.FileName)).Lastver);
                // a second start fetches nothing
                Assert.Empty(new Updater().Update(ref baseUrl));
            }
            finally
            {
                ApiFixture.SetBaseDirectory(bin);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Update_EditionNoNewerThanLocal_FetchesNothing()
        {
            // newer than the stand-in's 2.1.0 by number, older as a string
            WriteConfig("10.0", api.BaseUrl + "update/");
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
