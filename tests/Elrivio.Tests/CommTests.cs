/*
 * Tests of the Elrivio.Comm helpers that need no server: DES and MD5, the number and ID-card
 * helpers, and the XML helpers that keep their content DES-encrypted under Data/<folder>. They
 * also cover the encrypted entity cache and its age limit, DataTable/XML and JSON conversion, and
 * the network and disk-serial checks. The XML tests work under Data/commtest relative to the
 * working directory. They clear their own nodes first or let expiry remove the file, so reruns
 * start from the same state.
 */
using Elrivio.Comm;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace Elrivio.Tests
{
    /// <summary>
    /// Entity for the cache and JSON tests: Name carries non-ASCII text and Count a number.
    /// </summary>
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
            // DES output is uppercase hex, and decrypting it with the same key gives back the
            // exact text, Chinese characters and punctuation included.
            Assert.Matches("^[0-9A-F]+$", secret);
            Assert.Equal("学员 abc-123", DesSecurity.DesDecrypt(secret, "CHANGEME"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5.Encrypt("abc"));
            // The 16-character MD5 is the middle of the 32-character digest, characters 8 through
            // 23.
            Assert.Equal("3cd24fb0d6963f7d", Md5.Encrypt("abc", 16));
        }

        [Fact]
        public void NumberToChineseAndIdCard()
        {
            Assert.Equal("三", CommFunction.NumberToChinese(3));
            Assert.Equal("一十二", CommFunction.NumberToChinese(12));
            Assert.Equal("三百四十五", CommFunction.NumberToChinese(345));
            // 10 keeps the leading 一, and 105 inserts 零 for the zero tens digit.
            Assert.Equal("一十", CommFunction.NumberToChinese(10));
            Assert.Equal("一百零五", CommFunction.NumberToChinese(105));
            // Both the 18- and 15-digit forms pass. An 18-digit number with a wrong final check
            // character fails, as do short input and null.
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
            // Once the file is gone, InsertNode returns false rather than recreating it.
            Assert.True(xml.IsXmlOccupy());
            Assert.False(xml.InsertNode("Video", false, "VideoDownload", null, new Dictionary<string, string> { { "VideoId", "v2" } }));

            // the sibling update changes only the parent whose key matches, in the encrypted file
            string file = Path.Combine("Data", "commtest", "Sibling.xml");
            // The root's whole inner XML is written as one DES-encrypted text under the same key,
            // the layout XmlHelper reads and writes.
            File.WriteAllText(file, "<VideoDownload>" + DesSecurity.DesEncrypt("<Video><VideoId>v1</VideoId><Progress>0</Progress></Video><Video><VideoId>v2</VideoId><Progress>0</Progress></Video>", "CHANGEME") + "</VideoDownload>");
            Assert.True(new XmlHelper("Sibling", "commtest", "VideoDownload").UpdateSiblingNode("VideoDownload/Video", new Dictionary<string, string> { { "VideoId", "v1" } }, new Dictionary<string, string> { { "Progress", "50" } }));
            var doc = new System.Xml.XmlDocument();
            doc.Load(file);
            // Decrypting the root's content gives plain XML again, so XPath can check each Video
            // by its VideoId.
            doc.DocumentElement.InnerXml = DesSecurity.DesDecrypt(doc.DocumentElement.InnerXml, "CHANGEME");
            Assert.Equal("50", doc.SelectSingleNode("VideoDownload/Video[VideoId='v1']/Progress").InnerText);
            Assert.Equal("0", doc.SelectSingleNode("VideoDownload/Video[VideoId='v2']/Progress").InnerText);
        }

        [Fact]
        public void XmlOperationSavesEncryptedAndLoads()
        {
            XmlOperation.Add<CommCache>("commtest", "cache", new CommCache { Name = "课程", Count = 7 });
            string file = Directory.GetFiles(Path.Combine("Data", "commtest"), "cache*.xml").Single();
            // The saved file does not contain the plain name, so the entity is stored encrypted. A
            // folder with no cache gives null.
            Assert.DoesNotContain("课程", File.ReadAllText(file));
            var loaded = XmlOperation.GetEntity<CommCache>("commtest", "cache");
            Assert.Equal("课程", loaded.Name);
            Assert.Equal(7, loaded.Count);
            Assert.Null(XmlOperation.GetEntity<CommCache>("nobody", "cache"));

            // online, a cache kept for 3 days is read on its second day and dropped on its sixth
            // (Mono takes a file's creation time from its last write)
            File.SetCreationTime(file, DateTime.Now.AddDays(-1));
            // Both creation and write times are set, so the age check gives the same result
            // whichever time it uses. The expired read also deletes the file.
            File.SetLastWriteTime(file, DateTime.Now.AddDays(-1));
            Assert.Equal("课程", XmlOperation.GetEntity<CommCache>("commtest", "cache", 3).Name);
            File.SetCreationTime(file, DateTime.Now.AddDays(-5));
            File.SetLastWriteTime(file, DateTime.Now.AddDays(-5));
            Assert.Null(XmlOperation.GetEntity<CommCache>("commtest", "cache", 3));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ConvertDataTableAndJson()
        {
            var table = new DataTable("Video");
            table.Columns.Add("VideoId");
            table.Columns.Add("Title");
            table.Rows.Add("v1", "第一课");
            // A one-row table round-trips through XML into a DataSet; malformed XML gives null
            // instead of an exception.
            var ds = ConvertDataTable.ConvertXMLToDataSet(ConvertDataTable.ConvertDataTableToXML(table));
            Assert.Equal("第一课", ds.Tables["Video"].Rows[0]["Title"]);
            Assert.Null(ConvertDataTable.ConvertXMLToDataSet("<broken>"));

            string json = JsonSerializer<CommCache>.SerializerObjectToJson(new CommCache { Name = "a", Count = 2 });
            Assert.Equal(2, JsonSerializer<CommCache>.DeserializeJsonToObject(json).Count);
            // The second list item has only Name, so its Count keeps the default.
            Assert.Equal("b", JsonSerializer<CommCache>.DeserializeJsonToList("[" + json + ",{\"Name\":\"b\"}]")[1].Name);
            // Invalid JSON gives null instead of an exception.
            Assert.Null(JsonSerializer<CommCache>.DeserializeJsonToObject("{not json"));
        }

        [Fact]
        public void NetworkAndDiskSerialThroughWin32StandIn()
        {
            // With an empty argument, the network check reports available. The disk serial is
            // nonzero and the same on repeated calls, while drive "Q" gives 0.
            Assert.True(CommFunction.IsNetworkAvailable(""));
            int serial = HardDiskVal.HDVal();
            Assert.NotEqual(0, serial);
            Assert.Equal(serial, HardDiskVal.HDVal());
            Assert.Equal(0, HardDiskVal.HDVal("Q"));
        }
    }
}
