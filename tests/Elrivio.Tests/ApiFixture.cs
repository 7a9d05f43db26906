/*
 * Once for the xunit collection "api", this fixture starts ElrivioApi.exe under mono on a free
 * loopback port and waits until it answers. It then rewrites the BaseAPI address in the test
 * output's ApiInteface.xml and the VideoDownloadUrl app setting, so the program under test calls
 * that process. The constructor's order matters: the base-directory fix comes first because every
 * later path is built from BaseDirectory, and the files are rewritten only after the server
 * responds. Tests receive the fixture through ApiCollection and read BaseUrl; Dispose kills the
 * process.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml;
using Xunit;

namespace Elrivio.Tests
{
    /// <summary>
    /// Starts the web API stand-in (stubs/ElrivioApi) on a free 127.0.0.1 port, points
    /// ApiInteface.xml (BaseAPI) and the VideoDownloadUrl setting of the test output folder at it,
    /// and stops it on Dispose.
    /// </summary>
    public class ApiFixture : IDisposable
    {
        /// <summary>
        /// Port is chosen once in the constructor. BaseUrl ends in a slash, so callers append
        /// relative paths such as "update/edition" or "video/".
        /// </summary>
        public int Port { get; private set; }
        public string BaseUrl { get; private set; }
        private readonly Process process;

        /// <summary>Points the test domain's base directory (the program's own folder) at dir.</summary>
        internal static void SetBaseDirectory(string dir)
        {
            ((AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain)).ApplicationBase = dir;
        }

        public ApiFixture()
        {
            // Under Mono the test domain's base directory (set by xunit) has no trailing separator, where
            // .NET's has one; the program reads BaseDirectory + "ApiInteface.xml", so give it the separator.
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/"))
            {
                // SetBaseDirectory changes the domain setup itself, so reading BaseDirectory on
                // the next line already includes the separator.
                SetBaseDirectory(AppDomain.CurrentDomain.BaseDirectory + "/");
            }
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // The path climbs five folders from the test output to the repository root; ElrivioApi
            // must already be built as Debug/net48, otherwise mono exits and WaitUntilAnswering
            // reports its exit code.
            var exe = Path.GetFullPath(Path.Combine(dir, "../../../../../stubs/ElrivioApi/bin/Debug/net48/ElrivioApi.exe"));
            // Binding port 0 makes the OS pick a free loopback port. The listener is stopped right
            // away so the child process can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            BaseUrl = "http://127.0.0.1:" + Port + "/";
            // The quoted exe path is followed by the port as the only argument, and the working
            // directory is the exe's own folder.
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe)
            });
            // The empty handler plus BeginOutputReadLine keep draining the child's redirected
            // output, so the child never blocks on a full pipe.
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            WaitUntilAnswering();

            var xmlPath = Path.Combine(dir, "ApiInteface.xml");
            var doc = new XmlDocument();
            doc.Load(xmlPath);
            // Every row under the root whose name element reads BaseAPI gets the new address. Rows
            // without a name element are skipped.
            foreach (XmlNode row in doc.DocumentElement.ChildNodes)
            {
                if (row["name"] != null && row["name"].InnerText == "BaseAPI")
                {
                    row["address"].InnerText = BaseUrl;
                }
            }
            doc.Save(xmlPath);

            // This opens the same config file that ConfigurationManager.AppSettings reads. The key
            // is removed and added again, so this works whether or not the key existed. Only
            // modified sections are saved.
            var map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("VideoDownloadUrl");
            config.AppSettings.Settings.Add("VideoDownloadUrl", BaseUrl + "video/");
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // If the new value is already visible, the reflection step is skipped. Otherwise,
            // clearing the cached cfg field makes the next AppSettings read load the saved file.
            if (ConfigurationManager.AppSettings["VideoDownloadUrl"] != BaseUrl + "video/")
            {
                // Mono's RefreshSection keeps the configuration read first; drop it so the saved file is read again.
                var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                system.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(system, null);
            }
        }

        /// <summary>
        /// Polls GET update/edition up to 200 times, 100 ms apart, which is about 20 seconds plus
        /// request time. Any successful response ends the wait. A WebException either reports the
        /// child's exit code, if it has stopped, or leads to a retry.
        /// </summary>
        private void WaitUntilAnswering()
        {
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        client.DownloadString(BaseUrl + "update/edition");
                        return;
                    }
                }
                catch (WebException)
                {
                    if (process.HasExited)
                    {
                        throw new InvalidOperationException("ElrivioApi exited with code " + process.ExitCode);
                    }
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("ElrivioApi did not answer on " + BaseUrl);
        }

        /// <summary>
        /// Kill can throw InvalidOperationException if the process exits between the HasExited
        /// check and the kill. That exception is swallowed so the Process object is still disposed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }

    /// <summary>
    /// Defines the "api" collection, so xunit creates one ApiFixture shared by every class tagged
    /// [Collection("api")] and runs their tests one after another.
    /// </summary>
    [CollectionDefinition("api")]
    public class ApiCollection : ICollectionFixture<ApiFixture>
    {
    }
}
