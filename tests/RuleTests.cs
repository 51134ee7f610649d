using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvneTro.Properties;
using Xunit;

namespace EvneTro.Tests
{
    /// <summary>The rules the jobs rest on, each case a fault it would catch.</summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the firmware folder and settings are in
        /// place before each case, including the ones that write files into that folder.
        /// </summary>
        public RuleTests()
        {
            Directory.CreateDirectory(Utils.FirmwareFolder());
            Standins.PointSettings();
        }

        [Fact]
        public void RouterSearch_MatchesHyphensWordsAndNothing()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.SignIn("alice", "alice-pass");
                    TextBox search = w.Find<TextBox>("tbSearch");
                    DataGridView grid = w.Find<DataGridView>("gvRouters");
                    // Each call replaces the search text rather than adding to it, then reads the
                    // models bound to the rows still shown.
                    System.Func<string, string[]> models = text =>
                    {
                        search.Text = text;
                        return grid.Rows.Cast<DataGridViewRow>().Select(r => ((SupportedRouterDTO)r.DataBoundItem).Model).ToArray();
                    };
                    // Case and hyphens are ignored: "hap-lite" finds "hAP lite" and "WRTG54" finds
                    // "WRT-G54".
                    Assert.Equal(new[] { "hAP lite" }, models("hap-lite"));
                    Assert.Equal(new[] { "WRT-G54" }, models("WRTG54"));
                    Assert.Equal(new[] { "WRT-G54" }, models("wrt g54"));
                    // Each word matches on its own, here a different vendor each; empty text lists
                    // every supported router.
                    Assert.Equal(new[] { "RT-N16", "WHR-G300N" }, models("asus buffalo"));
                    Assert.Empty(models("zyxel"));
                    Assert.Equal(w.Context.SupportedRouters.Count, models("").Length);
                }
            });
        }

        [Fact]
        public void FirmwareLocalFilename_MainMiniRenamedAndQuery()
        {
            SupportedFirmwareDTO firmware = new SupportedFirmwareDTO
            {
                FirmwareImageUrl = "http://host/fw/main.bin",
                FirmwareMiniImageUrl = "http://host/fw/mini.bin"
            };
            // Without the third argument the result is a full path in the firmware folder; with
            // it, only the file name.
            Assert.Equal(Path.Combine(Utils.FirmwareFolder(), "main.bin"), Utils.FirmwareLocalFilename(firmware, false));
            Assert.Equal("mini.bin", Utils.FirmwareLocalFilename(firmware, true, true));
            // The query string is cut off, and a RenamedFirmwareImageFile, once set, replaces the
            // name taken from the URL.
            firmware.FirmwareImageUrl = "http://host/fw/std.bin?build=33555";
            Assert.Equal("std.bin", Utils.FirmwareLocalFilename(firmware, false, true));
            firmware.RenamedFirmwareImageFile = "renamed.bin";
            Assert.Equal("renamed.bin", Utils.FirmwareLocalFilename(firmware, false, true));
        }

        [Fact]
        public void ScriptByDevice_PicksScriptAndReboot()
        {
            // Device type picks the script: 0 DD-WRT, 1 Coova, 4 OpenWrt, 2 none at all; only the
            // last argument appends the reboot.
            string ddwrt = Utils.GetScriptByDevice(7, 0, true);
            Assert.StartsWith("nvram set rc_startup=", ddwrt);
            Assert.Contains("nasid=7&devicetype=0", ddwrt);
            Assert.EndsWith("nvram commit\n\nreboot\n", ddwrt);
            string coova = Utils.GetScriptByDevice(7, 1, false);
            Assert.StartsWith("/usr/sbin/nvram set lan_ipaddr", coova);
            Assert.Contains("nasid=7&devicetype=1", coova);
            Assert.DoesNotContain("reboot", coova);
            string openwrt = Utils.GetScriptByDevice(7, 4, true);
            Assert.StartsWith("echo 'if [", openwrt);
            Assert.Contains("nasid=7&devicetype=4", openwrt);
            Assert.Equal("\n", Utils.GetScriptByDevice(7, 2, false));
        }

        [Fact]
        public void DeviceType_FromBanner()
        {
            Assert.Equal(0, Utils.GetDeviceType("DD-WRT v24-sp2 std"));
            // An OpenWrt banner gives 4 even when it names ddwrt, and a CoovaAP banner gives 1
            // although it names OpenWrt; an unknown banner gives -1.
            Assert.Equal(4, Utils.GetDeviceType("OpenWrt 19.07 (ddwrt-compatible)"));
            Assert.Equal(1, Utils.GetDeviceType("CoovaAP on OpenWrt"));
            Assert.Equal(-1, Utils.GetDeviceType("BusyBox"));
        }

        [Fact]
        public void TestHttpConnection_OkUnauthorizedAndRefused()
        {
            // The scheme is optional, and a refused connection gives false rather than an
            // exception.
            Assert.True(Utils.TestHttpConnection("http://127.0.0.1:8080/v1/firmware/asus-rtn16-dd-wrt.bin"));
            Assert.True(Utils.TestHttpConnection("127.0.0.1:8080/v1/Locations/"));
            Assert.False(Utils.TestHttpConnection("127.0.0.9:8080"));
        }

        [Fact]
        public void FirmwareUpload_SendsFileAndFieldsByVendor()
        {
            string file = Path.Combine(Path.GetTempPath(), "upload-test.bin");
            // 70000 bytes in a repeating, non-uniform pattern, so a short or reordered copy fails
            // the byte compare; the count also shows in the upload log line.
            byte[] data = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, data);
            SupportedRouterDTO asus = new SupportedRouterDTO { VendorName = "ASUS", Model = "RT-N16" };
            SupportedRouterDTO netgear = new SupportedRouterDTO { VendorName = "Netgear", Model = "WNR3500L" };
            using (Router router = new Router())
            {
                // Netgear gets no automatic upload: the call returns false.
                Assert.False(FirmwareUploader.Upload(netgear, "127.0.0.2", file, "admin", "admin"));
                Assert.True(FirmwareUploader.Upload(asus, "127.0.0.2", file, "admin", "admin"));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(router.Dir, "upload-test.bin")));
                // The ASUS upload posts to /upgrade.cgi with the form fields current_page and
                // preferred_lang.
                Assert.Contains("UPLOAD /upgrade.cgi " + router.Dir + "/upload-test.bin 70000 current_page=upload.asp preferred_lang=EN", router.Log);
                // Mono's WebBrowser has no engine: the browser uploads fail and must say so.
                Assert.False(FirmwareUploader.Upload(new SupportedRouterDTO { VendorName = "D-Link", Model = "DIR-600" }, "127.0.0.2", file, "admin", "admin"));
                Assert.False(FirmwareUploader.Upload(new SupportedRouterDTO { VendorName = "Linksys", Model = "E1000" }, "127.0.0.2", file, "", "admin"));
            }
        }

        [Fact]
        public void Webserver_ServesOnlyTheFirmwareFolder()
        {
            // This file sits in the Personal folder, outside the firmware folder; asking for it by
            // name must give 404, not its contents.
            string secret = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "webserver-private.txt");
            File.WriteAllText(secret, "private");
            File.WriteAllText(Path.Combine(Utils.FirmwareFolder(), "served.bin"), "firmware");
            WizardContext context = new WizardContext();
            Assert.True(Utils.StartWebserver(context));
            System.Net.WebClient web = new System.Net.WebClient();
            Assert.Equal("firmware", web.DownloadString("http://127.0.0.1:8383/served.bin"));
            System.Net.WebException missing = Assert.Throws<System.Net.WebException>(() => web.DownloadString("http://127.0.0.1:8383/webserver-private.txt"));
            // Deleted before the status check, so a failing assert there leaves no file behind.
            File.Delete(secret);
            Assert.Equal(System.Net.HttpStatusCode.NotFound, ((System.Net.HttpWebResponse)missing.Response).StatusCode);
        }

        [Fact]
        public void ApiClient_NullOnFailureAndAnyReplaced()
        {
            APIClient client = new APIClient { endPoint = Standins.Api };
            // Before login each list call returns null instead of throwing.
            Assert.Null(client.GetSupportedRouters());
            Assert.Null(client.GetLocations());
            Assert.Null(client.GetSupportedFirmware(1));
            Assert.Equal("", client.LoginRequest("alice", "alice-pass", "key").ErrorMsg);
            Assert.Equal(Resources.Any, client.GetSupportedRouters().Single(r => r.Model == "RT-N16").Version);
            // A refused port comes back as a BadRequest result, not an exception.
            Assert.Equal(System.Net.HttpStatusCode.BadRequest,
                         new APIClient { endPoint = "http://127.0.0.1:9/v1" }.LoginRequest("alice", "alice-pass", "key").HttpStatusCode);
        }

        [Fact]
        public void TelnetLogin_WrongAccountGivesNoConnection()
        {
            using (new Router("DD-WRT", "root", "admin"))
            {
                bool wrongAccount;
                int deviceType;
                string output;
                Assert.Null(Utils.TelNetLogin("127.0.0.2", "root", "bad", out wrongAccount, out deviceType, out output));
                Assert.True(wrongAccount);
                Assert.NotNull(Utils.TelNetLogin("127.0.0.2", "root", "admin", out wrongAccount, out deviceType, out output));
                Assert.False(wrongAccount);
                Assert.Equal(0, deviceType);
            }
        }
    }
}
