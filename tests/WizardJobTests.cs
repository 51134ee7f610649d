using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using EvneTro.Properties;
using Xunit;

namespace EvneTro.Tests
{
    /// <summary>One test for each job, through the wizard as a user goes through it.</summary>
    public class WizardJobTests
    {
        [Fact]
        public void Start_ShowsWelcomeThenAccountPageWithNextDisabled()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    Assert.Equal("WelcomePage", w.Page);
                    Assert.Equal(Utils.WindowTitle, w.Sheet.Text);
                    Assert.True(Directory.Exists(Utils.FirmwareFolder()));
                    w.Next();
                    Assert.Equal("VelneViaAccount", w.Page);
                    // Next stays disabled until both user name and password hold text.
                    Assert.False(w.Button("nextButton").Enabled);
                    w.Find<TextBox>("tbUsername").Text = "alice";
                    Assert.False(w.Button("nextButton").Enabled);
                    w.Find<TextBox>("tbPassword").Text = "x";
                    Assert.True(w.Button("nextButton").Enabled);
                }
            });
        }

        [Fact]
        public void SignIn_WithSeveralLocations_LoadsListsAndShowsLocations()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.SignIn("bob", "bob-pass");
                    Assert.Equal("SelectLocation", w.Page);
                    Assert.Equal(3, w.Context.Locations.Count);
                    Assert.Contains(w.Context.SupportedRouters, r => r.Model == "TL-WR841N");
                    Assert.Equal(3, w.Find<DataGridView>("gvLocations").Rows.Count);
                    Assert.Equal("bob", w.Context.VelneViaUsername);
                }
            });
        }

        [Fact]
        public void SignIn_WithOneLocation_SkipsToRouterSelection()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.SignIn("alice", "alice-pass");
                    Assert.Equal("SelectRouter", w.Page);
                    // With a single location the wizard picks it (101) itself and skips the
                    // location page.
                    Assert.Equal(101, w.Context.SelectedLocationID);
                }
            });
        }

        [Fact]
        public void SignIn_WrongPassword_StaysWithServiceMessage()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.SignIn("alice", "wrong");
                    Assert.Equal("VelneViaAccount", w.Page);
                    // The service's own message is shown, and LoginResult stays null after a
                    // refused login.
                    Assert.Equal(new[] { "Wrong user name or password." }, Ui.Messages);
                    Assert.Null(w.Context.LoginResult);
                }
            });
        }

        [Fact]
        public void SignIn_Offline_AsksToConnect()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    // Going offline only after the wizard is open shows the connection is checked
                    // at sign-in.
                    Standins.Online(false);
                    w.SignIn("alice", "alice-pass");
                    Assert.Equal("VelneViaAccount", w.Page);
                    Assert.Equal(new[] { Resources.PleaseConnectToInternet }, Ui.Messages);
                }
            });
        }

        [Fact]
        public void SelectLocation_SecondRow_SetsItsIdAndMovesOn()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.SignIn("bob", "bob-pass");
                    DataGridView grid = w.Find<DataGridView>("gvLocations");
                    // Next is disabled until a row is selected; the second row is location 202.
                    Assert.False(w.Button("nextButton").Enabled);
                    grid.Rows[1].Selected = true;
                    w.Next();
                    Assert.Equal("SelectRouter", w.Page);
                    Assert.Equal(202, w.Context.SelectedLocationID);
                }
            });
        }

        [Fact]
        public void SelectRouter_RoutesEachChoiceToItsPage()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.ChooseRouter("TL-WR841N");
                    Assert.Equal("SelectFirmware", w.Page);
                    Assert.Equal(2, w.Context.SupportedFirmwareList.Count);
                    w.Button("backButton").PerformClick();

                    DataGridView grid = w.Find<DataGridView>("gvRouters");
                    // The ID column is bound but hidden.
                    Assert.False(grid.Columns["SupportedRouterID"].Visible);
                    w.Find<TextBox>("tbSearch").Text = "wrt-g54";
                    Assert.Equal(new[] { "WRT-G54" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((SupportedRouterDTO)r.DataBoundItem).Model));
                    grid.Rows[0].Selected = true;
                    w.Next();
                    Assert.Equal("DownloadFirmware", w.Page);
                    Assert.Equal(6, w.Context.ToDo);
                    // Back is enabled only once the download job ends, hence the wait.
                    w.WaitFor(() => w.Button("backButton").Enabled);
                    w.Button("backButton").PerformClick();

                    // The search still holds "wrt-g54" from before; clearing it lists hAP lite
                    // again.
                    w.Find<TextBox>("tbSearch").Text = "";
                    w.PickRouter("hAP lite");
                    Assert.Equal("MikrotikConfig", w.Page);
                }
                // A fresh wizard for each route, so a router or checkbox chosen earlier cannot
                // carry over.
                using (Wizard w = new Wizard())
                {
                    w.ChooseRouter("WHR-G300N");
                    Assert.Equal("ConnectToLANPort", w.Page);
                    Assert.True(w.Context.FirmwareAlreadyInstalled);
                    Assert.NotNull(w.Context.SelectedRouter);
                }
                string[] options = { "cbNotListed", "cbDontHaveRouter", "cbFirmwareAlreadyInstalled" };
                string[] pages = { "RouterNotListed", "DontHaveRouter", "ConnectToLANPort" };
                for (int i = 0; i < options.Length; i++)
                    using (Wizard w = new Wizard())
                    {
                        w.SignIn("alice", "alice-pass");
                        w.Find<CheckBox>(options[i]).Checked = true;
                        w.Next();
                        Assert.Equal(pages[i], w.Page);
                        // None of these options leaves a router selected.
                        Assert.Null(w.Context.SelectedRouter);
                    }
            });
        }

        [Fact]
        public void SelectFirmware_PreselectsRecommended()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.ChooseRouter("TL-WR841N");
                    // The recommended firmware is listed first and preselected; its label keeps
                    // the double space before the mark.
                    Assert.Equal(0, w.Find<ComboBox>("cbFirmware").SelectedIndex);
                    Assert.Equal("DDWRT  (recommended)", w.Find<ComboBox>("cbFirmware").Text);
                    w.Next();
                    Assert.Equal(11, w.Context.SelectedFirmware.SupportedFirmwareID);
                    Assert.Equal(7, w.Context.ToDo);
                    Assert.Equal("DownloadFirmware", w.Page);
                }
            });
        }

        [Fact]
        public void Download_SavesMainAndMiniImages()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.ChooseRouter("TL-WR841N");
                    w.Next();
                    // Next is enabled only after both images are saved; each file must match the
                    // bytes served at its URL.
                    w.WaitFor(() => w.Button("nextButton").Enabled);
                    SupportedFirmwareDTO firmware = w.Context.SelectedFirmware;
                    WebClient web = new WebClient();
                    Assert.Equal(web.DownloadData(firmware.FirmwareImageUrl), File.ReadAllBytes(Utils.FirmwareLocalFilename(firmware, false)));
                    Assert.Equal(web.DownloadData(firmware.FirmwareMiniImageUrl), File.ReadAllBytes(Utils.FirmwareLocalFilename(firmware, true)));
                    Assert.Empty(Ui.Messages);
                }
            });
        }

        [Fact]
        public void Download_MissingImage_LeavesOnlyBack()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    // WNR2000's image is missing: only Back is enabled, the label reports the
                    // failure, and exactly one message is shown.
                    w.ChooseRouter("WNR2000");
                    w.WaitFor(() => w.Button("backButton").Enabled);
                    Assert.False(w.Button("nextButton").Enabled);
                    Assert.Equal(Resources.DownloadFailed, w.Find<Label>("lbProgr").Text);
                    Assert.Single(Ui.Messages);
                }
            });
        }

        [Fact]
        public void Connect_RefusedWhileOnline()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.ChooseRouter("WHR-G300N");
                    // The LAN step will not go on while the computer is online; the other paths
                    // call Standins.Online(false) first.
                    w.Next();
                    Assert.Equal("ConnectToLANPort", w.Page);
                    Assert.Equal(new[] { Resources.ComputerConnectedToInternet }, Ui.Messages);
                }
            });
        }

        [Fact]
        public void Connect_RouterDown_ShowsItsAddressAndAccount()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.ConnectRouter("WRT-G54");
                    Assert.Equal("ConnectToLANPort", w.Page);
                    Assert.Equal(new[] { string.Format(Resources.UnableToConnectToLan, "127.0.0.2", "", "admin") }, Ui.Messages);
                }
            });
        }

        [Fact]
        public void Connect_RouterUp_GoesToApplyOrManualInstallation()
        {
            Ui.Run(() =>
            {
                using (new Router())
                {
                    using (Wizard w = new Wizard())
                    {
                        w.ConnectRouter("WRT-G54");
                        Assert.Equal("ApplyConfig", w.Page);
                    }
                    using (Wizard w = new Wizard())
                    {
                        // Mono 6.8 cannot open the firmware folder the page opens (mono/mono#17204).
                        Assert.Throws<Win32Exception>(() => w.ConnectRouter("WNR3500L"));
                        // The page changes before the folder is opened, so this holds even when
                        // Process.Start throws.
                        Assert.Equal("ManualFirmwareInstallation", w.Page);
                    }
                }
            });
        }

        [Fact]
        public void ManualInstallation_ExplainsAndGoesToApply()
        {
            Ui.Run(() =>
            {
                using (new Router())
                using (Wizard w = new Wizard())
                {
                    try
                    {
                        w.ConnectRouter("WNR3500L");
                        // Where the folder opened, labelCommon was filled.
                        string text = w.Find<Label>("labelCommon").Text;
                        Assert.Contains("127.0.0.2", text);
                        Assert.Contains("netgear-wnr3500l-dd-wrt.bin", text);
                        Assert.Contains(Utils.FirmwareFolder(true), text);
                    }
                    catch (Win32Exception)
                    {
                        // Debian's Mono 6.8: Process.Start on a folder throws (mono/mono#17204).
                    }
                    Assert.Equal("ManualFirmwareInstallation", w.Page);
                    Assert.Equal(6, w.Context.ToDo);
                    w.Next();
                    Assert.Equal("ApplyConfig", w.Page);
                    Assert.Equal(4, w.Context.ToDo);
                }
            });
        }

        [Fact]
        public void ApplyConfig_TpLinkFromFactory_InstallsAndConfigures()
        {
            Ui.Run(() =>
            {
                using (Router router = new Router())
                using (Wizard w = new Wizard())
                {
                    w.ConnectRouter("TL-WR841N");
                    Assert.Equal("ApplyConfig", w.Page);
                    w.Next();
                    Assert.Equal("ConfigurationCompleted", w.Page);
                    Assert.Empty(Ui.Messages);
                    string log = router.Log;
                    // Both images are uploaded, the mini one to Firmware.htm and the main one to
                    // upgrade.cgi, and the telnet session gets the script for location 101, type
                    // 0, and a reboot.
                    Assert.Contains("UPLOAD /incoming/Firmware.htm " + router.Dir + "/tplink-wr841n-factory-to-dd-wrt-mini.bin", log);
                    Assert.Contains("UPLOAD /upgrade.cgi " + router.Dir + "/tplink-wr841n-dd-wrt.bin", log);
                    Assert.Contains("TELNET nvram set rc_startup=", log);
                    Assert.Contains("nasid=101&devicetype=0", log);
                    Assert.Contains("TELNET reboot", log);
                }
            });
        }

        [Fact]
        public void ApplyConfig_WrongFactoryPassword_StaysAndLogsUpload()
        {
            Ui.Run(() =>
            {
                using (Router router = new Router(password: "changed"))
                using (Wizard w = new Wizard())
                {
                    // Taken before the run, so only log text written by this test is searched.
                    long logStart = LogLength();
                    w.ConnectRouter("TL-WR841N");
                    w.Next();
                    Assert.Equal("ApplyConfig", w.Page);
                    Assert.Equal(new[] { Resources.FirmwareUploadFailed }, Ui.Messages);
                    Assert.Contains("Failed upload firmware", LogSince(logStart));
                    Assert.Equal(7, w.Context.ToDo);
                }
            });
        }

        [Fact]
        public void RouterNotListed_GoesToRouterOrDontHaveRouter()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.SignIn("alice", "alice-pass");
                    w.Find<CheckBox>("cbNotListed").Checked = true;
                    w.Next();
                    // With no box checked, Next from RouterNotListed reaches ConnectToLANPort;
                    // cbNoDDWRT sends it to DontHaveRouter instead.
                    w.Next();
                    Assert.Equal("ConnectToLANPort", w.Page);
                    w.Button("backButton").PerformClick();
                    w.Find<CheckBox>("cbNoDDWRT").Checked = true;
                    w.Next();
                    Assert.Equal("DontHaveRouter", w.Page);
                }
            });
        }

        [Fact]
        public void DontHaveRouter_OffersFinishAndBack()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    w.SignIn("alice", "alice-pass");
                    w.Find<CheckBox>("cbDontHaveRouter").Checked = true;
                    w.Next();
                    Assert.Equal("DontHaveRouter", w.Page);
                    // This is an end page: Finish and Back work, Next does not.
                    Assert.True(w.Button("finishButton").Enabled);
                    Assert.False(w.Button("nextButton").Enabled);
                    Assert.True(w.Button("backButton").Enabled);
                    Assert.StartsWith("https://", w.Find<LinkLabel>("linkLabelOrder").Text);
                }
            });
        }

        [Fact]
        public void Mikrotik_ViewsAndSendsTheScript()
        {
            // A unique log name keeps runs from reading each other's sent script.
            string log = Path.Combine(Path.GetTempPath(), "mikrotik-" + Guid.NewGuid().ToString("N"));
            using (System.Diagnostics.Process mikrotik = Standins.Start("mikrotik.py --password secret --log " + log, "127.0.0.3", 22))
            {
                try
                {
                    Ui.Run(() =>
                    {
                        using (Wizard w = new Wizard())
                        {
                            w.ChooseRouter("hAP lite");
                            w.Find<ComboBox>("cbPort").SelectedItem = "ether3";
                            w.Find<Button>("btView").PerformClick();
                            ShowScript window = Application.OpenForms.OfType<ShowScript>().Single();
                            string script = window.Controls.Find("tbScript", true).Single().Text;
                            window.Close();
                            Assert.Contains("interface=ether3", script);
                            Assert.Contains("location-101", script);

                            w.Find<TextBox>("tbIP").Text = "127.0.0.3";
                            w.Find<TextBox>("tbPassword").Text = "secret";
                            w.Find<Button>("btSend").PerformClick();
                            Assert.Equal(new[] { Resources.ScriptSent }, Ui.Messages);
                            // What arrives is the viewed script plus one newline.
                            Assert.Equal(script + "\n", File.ReadAllText(log));

                            Ui.Messages.Clear();
                            long logStart = LogLength();
                            w.Find<TextBox>("tbPassword").Text = "wrong";
                            w.Find<Button>("btSend").PerformClick();
                            Assert.Equal(new[] { string.Format(Resources.UnableToContactRouter, "127.0.0.3", "admin", "wrong") }, Ui.Messages);
                            string added = LogSince(logStart);
                            // The message box shows the typed password, but the log masks it with
                            // asterisks and never holds the password itself.
                            Assert.Contains(string.Format(Resources.UnableToContactRouter, "127.0.0.3", "admin", "********"), added);
                            Assert.DoesNotContain("wrong", added);

                            // The link drops while the script runs: the failure is shown, the cursor is back.
                            mikrotik.Kill();
                            mikrotik.WaitForExit();
                            using (System.Diagnostics.Process dropping = Standins.Start("mikrotik.py --password secret --drop --log " + log, "127.0.0.3", 22))
                            {
                                Ui.Messages.Clear();
                                w.Find<TextBox>("tbPassword").Text = "secret";
                                w.Find<Button>("btSend").PerformClick();
                                dropping.Kill();
                                Assert.StartsWith(Resources.SendingFailed, Ui.Messages.Single());
                                // The wait cursor must be cleared after a failure too.
                                Assert.False(w.Sheet.UseWaitCursor);
                            }
                        }
                    });
                }
                finally
                {
                    // Kill on a process that has already exited throws, and the normal path has
                    // already killed it, hence the check.
                    if (!mikrotik.HasExited)
                        mikrotik.Kill();
                }
            }
        }

        [Fact]
        public void ConfigurationCompleted_AccessPointTipAndFinishCloses()
        {
            Ui.Run(() =>
            {
                using (Router router = new Router())
                using (Wizard w = new Wizard())
                {
                    // TL-WA901ND gets the access-point tip, and its script uses /usr/sbin/nvram.
                    w.ConnectRouter("TL-WA901ND");
                    w.Next();
                    Assert.Equal("ConfigurationCompleted", w.Page);
                    Assert.Contains("Access Point LAN", w.Find<Label>("lbWANTip").Text);
                    Assert.Contains("TELNET /usr/sbin/nvram set hs_ssh_admin='on'", router.Log);
                    w.Button("finishButton").PerformClick();
                    // Finish hides the sheet.
                    Assert.False(w.Sheet.Visible);
                }
            });
        }

        [Fact]
        public void Log_RecordsEachPageInOrder_OnTheAlreadyInstalledPath()
        {
            Ui.Run(() =>
            {
                using (Router router = new Router("DD-WRT", "root", "admin"))
                using (Wizard w = new Wizard())
                {
                    long logStart = LogLength();
                    w.SignIn("alice", "alice-pass");
                    w.Find<CheckBox>("cbFirmwareAlreadyInstalled").Checked = true;
                    w.Next();
                    // Offline is set only once ConnectToLANPort is reached: sign-in needs the
                    // connection, and the next step refuses to run while online.
                    Standins.Online(false);
                    w.Next();
                    w.Next();
                    Assert.Equal("ConfigurationCompleted", w.Page);
                    // With firmware already installed nothing is uploaded; only the script is
                    // sent.
                    Assert.DoesNotContain("UPLOAD", router.Log);
                    Assert.Contains("nasid=101&devicetype=0", router.Log);
                    // Keeps the text after ": SECTION " (10 characters), e.g. "...: SECTION
                    // CONNECT LAN PORT" gives "CONNECT LAN PORT".
                    string[] sections = LogSince(logStart).Split('\n').Where(l => l.Contains(": SECTION "))
                        .Select(l => l.Substring(l.IndexOf(": SECTION ") + 10).Trim()).ToArray();
                    Assert.Equal(new[] { "MY WIFI ACCOUNT", "SELECT ROUTER MODEL", "CONNECT LAN PORT", "APPLY CONFIGURATION", "CONFIGURATION COMPLETED" }, sections);
                }
            });
        }

        /// <summary>
        /// The wizard's log lives in the firmware folder.
        /// </summary>
        private static string LogFile
        {
            get { return Path.Combine(Utils.FirmwareFolder(), "log.txt"); }
        }

        private static long LogLength()
        {
            // 0 when no log exists yet, so LogSince then reads the whole file.
            return File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
        }

        private static string LogSince(long start)
        {
            using (FileStream f = File.OpenRead(LogFile))
            {
                // Tests share one log file; seeking to the earlier length leaves only what was
                // appended since.
                f.Seek(start, SeekOrigin.Begin);
                return new StreamReader(f).ReadToEnd();
            }
        }
    }
}
