using Elrivio.Comm;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Elrivio.Tests
{
    public class CommCache
    {
        public string Name { get; set; }
        public int Count { get; set; }
    }

    public class CommTests
    {
        [Fact]
        public void DesRoundTripAndMd5()
        {
            string secret = DesSecurity.DesEncrypt("学员 abc-123", "CHANGEME");
            Assert.Matches("^[0-9A-F]+$", secret);
            Assert.Equal("学员 abc-123", DesSecurity.DesDecrypt(secret, "CHANGEME"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5.Encrypt("abc"));
            Assert.Equal("3cd24fb0d6963f7d", Md5.Encrypt("abc", 16));
        }

        [Fact]
        public void NumberToChineseAndIdCard()
        {
            Assert.Equal("三", CommFunction.NumberToChinese(3));
            Assert.Equal("一十二", CommFunction.NumberToChinese(12));
            Assert.Equal("三百四十五", CommFunction.NumberToChinese(345));
            Assert.True(CommFunction.IsIdCard("11010519491231002X"));
            Assert.True(CommFunction.IsIdCard("110105491231002"));
            Assert.False(CommFunction.IsIdCard("11010519491231002Y"));
            Assert.False(CommFunction.IsIdCard("12345"));
            Assert.False(CommFunction.IsIdCard(null));
        }

        [Fact]
        public void XmlHelperInsertUpdateGetDelete()
        {
            var xml = new XmlHelper("VideoDownload", "commtest", "VideoDownload");
            xml.DeleteNodes("VideoDownload/Video");
            Assert.True(xml.InsertNode("Video", false, "VideoDownload", null, new Dictionary<string, string> { { "VideoId", "v1" }, { "Progress", "0" } }));
            Assert.True(xml.UpdateNode("VideoDownload/Video", null, new Dictionary<string, string> { { "Progress", "50" } }));
            Assert.Equal("50", xml.GetNode("VideoDownload/Video/Progress"));
            Assert.Equal("v1", xml.GetNodes("VideoDownload/Video").Single()["VideoId"]);
            Assert.True(xml.DeleteNodes("VideoDownload/Video"));
            Assert.False(xml.IsNodeExist("VideoDownload/Video"));

            // _lopen fails on a file that is gone: the file counts as occupied and writes are refused
            File.Delete(Path.Combine("Data", "commtest", "VideoDownload.xml"));
            Assert.True(xml.IsXmlOccupy());
            Assert.False(xml.InsertNode("Video", false, "VideoDownload", null, new Dictionary<string, string> { { "VideoId", "v2" } }));
        }

        [Fact]
        public void XmlOperationSavesEncryptedAndLoads()
        {
            XmlOperation.Add<CommCache>("commtest", "cache", new CommCache { Name = "课程", Count = 7 });
            string file = Directory.GetFiles(Path.Combine("Data", "commtest"), "cache*.xml").Single();
            Assert.DoesNotContain("课程", File.ReadAllText(file));
            var loaded = XmlOperation.GetEntity<CommCache>("commtest", "cache");
            Assert.Equal("课程", loaded.Name);
            Assert.Equal(7, loaded.Count);
            Assert.Null(XmlOperation.GetEntity<CommCache>("nobody", "cache"));
        }

        [Fact]
        public void ConvertDataTableAndJson()
        {
            var table = new DataTable("Video");
            table.Columns.Add("VideoId");
            table.Columns.Add("Title");
            table.Rows.Add("v1", "第一课");
            var ds = ConvertDataTable.ConvertXMLToDataSet(ConvertDataTable.ConvertDataTableToXML(table));
            Assert.Equal("第一课", ds.Tables["Video"].Rows[0]["Title"]);
            Assert.Null(ConvertDataTable.ConvertXMLToDataSet("<broken>"));

            string json = JsonSerializer<CommCache>.SerializerObjectToJson(new CommCache { Name = "a", Count = 2 });
            Assert.Equal(2, JsonSerializer<CommCache>.DeserializeJsonToObject(json).Count);
            Assert.Equal("b", JsonSerializer<CommCache>.DeserializeJsonToList("[" + json + ",{\"Name\":\"b\"}]")[1].Name);
            Assert.Null(JsonSerializer<CommCache>.DeserializeJsonToObject("{not json"));
        }

        [Fact]
        public void NetworkAndDiskSerialThroughWin32StandIn()
        {
            Assert.True(CommFunction.IsNetworkAvailable(""));
            int serial = HardDiskVal.HDVal();
            Assert.NotEqual(0, serial);
            Assert.Equal(serial, HardDiskVal.HDVal());
            Assert.Equal(0, HardDiskVal.HDVal("Q"));
        }

        [Fact]
        public void VideoDownloadPausesResumesCompletesAndDeletes()
        {
            byte[] video = Enumerable.Range(0, 600000).Select(i => (byte)(i * 7)).ToArray();
            var ranges = new List<string>();
            int port;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var server = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { return; }
                    if (ctx.Request.Url.AbsolutePath != "/video/vid1/1")
                    {
                        ctx.Response.StatusCode = 404;
                        ctx.Response.Close();
                        continue;
                    }
                    string range = ctx.Request.Headers["Range"];
                    ranges.Add(range);
                    int from = range == null ? 0 : int.Parse(range.Substring(6).TrimEnd('-'));
                    if (range != null)
                    {
                        ctx.Response.StatusCode = 206;
                        ctx.Response.AddHeader("Content-Range", "bytes " + from + "-" + (video.Length - 1) + "/" + video.Length);
                    }
                    ctx.Response.ContentLength64 = video.Length - from;
                    try { ctx.Response.OutputStream.Write(video, from, video.Length - from); ctx.Response.Close(); } catch { }
                }
            }) { IsBackground = true };
            server.Start();

            string configFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            string originalConfig = File.ReadAllText(configFile);
            try
            {
                // the download stand-in reads VideoDownloadUrl from the config file on each call
                var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configFile }, ConfigurationUserLevel.None);
                config.AppSettings.Settings["VideoDownloadUrl"].Value = "http://127.0.0.1:" + port + "/video/";
                config.Save();

                var download = new Elrivio.VideoDownLoad.ClassDownLoad("elrivio", "elrivio-secret", "elrivio-token");
                var progress = new List<long>();
                var log = new List<string>();
                bool pauseOnce = true;
                download.OnDownloadProgress += (id, received, total) =>
                {
                    progress.Add(received);
                    if (pauseOnce && received < total) { pauseOnce = false; download.PauseDownload(); }
                };
                download.OnCurrentBitRate += (id, input, real) => log.Add("bitrate " + real);
                download.OnPauseDownloadEvent += id => log.Add("pause " + id);
                download.OnDownloadCompleted += (id, type, ok) => log.Add("done " + id);
                download.OnErrorInfo += (id, code, msg) => log.Add("error " + code + " " + msg);
                download.OnDeleteEventInfo += (ok, id, bitRate, msg) => log.Add("delete " + ok);

                string folder = @"Data\commtest\Video";
                string file = Path.Combine("Data", "commtest", "Video", "vid1_1", "vid1.mp4");
                download.DeleteVideo("vid1", 1, folder);
                log.Clear();

                download.StartDownLoad("vid1", 1, folder);
                Assert.Equal(new[] { "bitrate 1", "pause vid1" }, log);
                long paused = new FileInfo(file).Length;
                Assert.InRange(paused, 1, video.Length - 1);

                download.StartDownLoad("vid1", 1, folder);
                Assert.Equal("done vid1", log.Last());
                Assert.Equal(new string[] { null, "bytes=" + paused + "-" }, ranges);
                Assert.Equal(video.Length, progress.Last());
                Assert.Equal(video, File.ReadAllBytes(file));

                download.StartDownLoad("nosuch", 1, folder);
                Assert.Equal("error -4 视频信息获取失败", log.Last());

                Assert.Equal(1, download.DeleteVideo("vid1", 1, folder));
                Assert.Equal("delete True", log.Last());
                Assert.False(Directory.Exists(Path.GetDirectoryName(file)));
                Assert.Equal(-2, download.DeleteVideo("vid1", 1, folder));
            }
            finally
            {
                File.WriteAllText(configFile, originalConfig);
                listener.Stop();
            }
        }
    }
}
