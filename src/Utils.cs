/*
 * Shared helpers for the configurator: settings lookup, a text log, network probes and polling
 * loops, SSH and Telnet logins, a multipart HTTP POST used for firmware upload, and shell scripts
 * specialized per device type. The device type codes 0, 1 and 4 link several members:
 * GetDeviceType derives them from a console banner, GetScriptByDevice and
 * GetDefaultFirmareParameters switch on them, and ChangePasswordOpenWrt acts only for 4. AddToLog
 * and SendLogByEmail share log.txt in FirmwareFolder(). The URL overload of Upload wraps the
 * request overload, which builds and streams the body and then returns the response.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Tamir.SharpSsh;
using Telnet;

namespace EvneTro
{
    //-----------------------------------------------       
    public class Utils
    {
        /// <summary>
        /// Read once from application settings when the type is first used, falling back to the
        /// given default when a key is absent.
        /// </summary>
        public static string DefaultWrtIP = Setting("DefaultWrtIP", "192.168.1.1");
        public static string DefaultVelneViaIP = Setting("DefaultVelneViaIP", "192.168.50.1");
        public static string InternetTestIP = Setting("InternetTestIP", "8.8.8.8");

        public static string WindowTitle = "My WiFi Router Configurator 1.11";
        public static string DataFolderName = "VelneViaRouterConfigurator";
        //-----------------------------------------------       
        public static string Setting(string key, string defaultValue)
        {
            // AppSettings returns null only for a missing key, so a key present with an empty
            // value yields the empty string, not the default.
            return System.Configuration.ConfigurationManager.AppSettings[key] ?? defaultValue;
        }

        //-----------------------------------------------       
        public static int GetDataGridViewHeight(DataGridView dataGridView)
        {
            // Starts from the header height only when headers are shown, then adds each row's
            // height.
            int totalHeight = dataGridView.ColumnHeadersVisible ? dataGridView.ColumnHeadersHeight : 0;

            foreach (DataGridViewRow row in dataGridView.Rows)
                totalHeight += row.Height;
            return totalHeight + 2; // To compensate for cell borders.
        }

        //-----------------------------------------------       
        public const string CoovaAPConfigScript = "/usr/sbin/nvram set lan_ipaddr='192.168.50.1'\n" +
                                    "/usr/sbin/nvram set hs_ssh_admin='on'\n" +
                                    "/usr/sbin/nvram set boot_wait='on'\n" +
                                    "/usr/sbin/nvram commit\n\n" +
                                    "echo \"#!/bin/sh\nwhile sleep 1; do\n" +
                                    "wget 'http://app.provisioning.example/script/?nasid={0}&devicetype={1}' -q -O /tmp/setup.sh\n" +
                                    "if [ -e /tmp/setup.sh ];then\n" +
                                    "chmod 755 /tmp/setup.sh\n" +
                                    "/tmp/setup.sh\n" +
                                    "break\n" +
                                    "fi\n" +
                                    "done\n \" > /etc/mywificonfig\n" +
                                    "chmod 700 /etc/mywificonfig\n" +
                                    "echo '#!/bin/sh\n/etc/mywificonfig&' > /etc/init.d/S91explorer\n" +
                                    "chmod 700 /etc/init.d/S91explorer\n";


        /// <summary>
        /// Shell script for device type 0, stored in a startup variable so it runs at boot. If the
        /// WAN is enabled and the LAN address differs, it sets the address, commits and reboots. If
        /// the WAN is disabled, it sets the LAN address and DHCP for the WAN, then commits and
        /// reboots. It then writes and starts a background download-and-run loop. The
        /// triple-escaped quotes leave a backslash-quote in the shell text, so the inner quotes
        /// survive inside the single-quoted value.
        /// </summary>
        public const string DDWRTConfigScript =
                                "nvram set rc_startup='if [ $(nvram get wan_proto)  != \"disabled\" ];then\n" +
                                "   [ $(nvram get lan_ipaddr)  != \"192.168.50.1\" ] && { nvram set lan_ipaddr=192.168.50.1; nvram commit; reboot; }\n" +
                                "else\n" +
                                "   nvram set lan_ipaddr=192.168.50.1;  nvram set wan_proto=dhcp; nvram commit; reboot\n" +
                                "fi\n" +
                                "echo \"#!/bin/sh\nwhile sleep 1; do\n" +
                                "   wget \\\"http://app.provisioning.example/script/?nasid={0}&devicetype={1}\\\" -q -O /tmp/setup.sh; sleep 2;\n" +
                                "   [ -e /tmp/setup.sh ] && { sleep 2; chmod 700 /tmp/setup.sh; /tmp/setup.sh; break; }\n" +
                                "done\" > /tmp/mywificonfig; chmod 700 /tmp/mywificonfig; /tmp/mywificonfig&\n" +
                                "'\n\n" +
                                "nvram commit\n";

        /// <summary>
        /// Runs the network changes directly: if the wan or lan section is missing, it renames lan
        /// to wan with DHCP; otherwise it sets the LAN address. Either way it restarts networking,
        /// then writes a hotplug handler that downloads and runs the setup script when the wan
        /// interface comes up.
        /// </summary>
        public const string OpenWRTConfigScriptFirewallRules =
                                "if [ \"`uci get network.wan -q`\" != \"interface\" ] || [ \"`uci get network.lan -q`\" != \"interface\" ]; then\n" +
                                "   uci rename network.lan=wan; uci set network.wan.proto=dhcp; uci commit; /etc/init.d/network restart\n" +
                                "else\n" +
                                "   uci set network.lan.ipaddr=192.168.50.1; uci commit; /etc/init.d/network restart\n" +
                                "fi\n" +
                                "echo \"[ \\\"\\$ACTION\\\" = \\\"ifup\\\" -a \\\"\\$INTERFACE\\\" = \\\"wan\\\" ] && { \\ \n" +
                                "wget \\\"http://app.provisioning.example/script/?nasid={0}&devicetype={1}\\\" -q -O /tmp/setup.sh; chmod 755 /tmp/setup.sh; /tmp/setup.sh; \\ \n" +
                                "}\" > /etc/hotplug.d/iface/99-VelneVia\n";

        /// <summary>
        /// Same commands as OpenWRTConfigScriptFirewallRules, but wrapped in a single-quoted echo
        /// redirected to a file, so they are written to the device rather than executed at once;
        /// GetScriptByDevice uses this variant for type 4.
        /// </summary>
        public const string OpenWRTConfigScript =
                                "echo 'if [ \"`uci get network.wan -q`\" != \"interface\" ] || [ \"`uci get network.lan -q`\" != \"interface\" ]; then\n" +
                                "   uci rename network.lan=wan; uci set network.wan.proto=dhcp; uci commit; /etc/init.d/network restart\n" +
                                "else\n" +
                                "   uci set network.lan.ipaddr=192.168.50.1; uci commit; /etc/init.d/network restart\n" +
                                "fi\n" +
                                "echo \"[ \\\"\\$ACTION\\\" = \\\"ifup\\\" -a \\\"\\$INTERFACE\\\" = \\\"wan\\\" ] && { \\ \n" +
                                "wget \\\"http://app.provisioning.example/script/?nasid={0}&devicetype={1}\\\" -q -O /tmp/setup.sh; chmod 755 /tmp/setup.sh; /tmp/setup.sh; \\ \n" +
                                "}\" > /etc/hotplug.d/iface/99-VelneVia\n' > /etc/firewall.user\n";

        //-----------------------------------------------       
        public static void SendLogByEmail()
        {
            // Sends the whole log file as the message body over plain SMTP on port 25 with a
            // 10-second timeout; every exception is swallowed, so a failed send is silent.
            try
            {
                MailMessage email = new MailMessage();
                SmtpClient SmtpServer = new SmtpClient();
                SmtpServer.Port = 25;

                SmtpServer.Host = "smtp.mailhost.example";
                SmtpServer.EnableSsl = false;
                SmtpServer.Timeout = 10000;
                SmtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
                SmtpServer.UseDefaultCredentials = false;

                if (SmtpServer != null)
                {
                    email.To.Add("info@mailhost.example");

                    email.From = new MailAddress("info@mailhost.example", "My WiFi Router Configurator");
                    email.IsBodyHtml = false;
                    email.Subject = "My WiFi Router Configurator LOG";
                    email.Body = File.ReadAllText(Path.Combine(FirmwareFolder(), "log.txt"));
                    SmtpServer.Send(email);
                }
            }
            catch
            { }
        }

        //-----------------------------------------------       
        public static void SetCursor(Form form, bool waiting)
        {
            // UseWaitCursor applies to the form and its children, while Cursor.Current changes the
            // cursor immediately for work running on the UI thread.
            form.UseWaitCursor = waiting;
            System.Windows.Forms.Cursor.Current = waiting ? Cursors.WaitCursor : Cursors.Default;
        }

        //-----------------------------------------------       
        public static void AddToLog(string s, bool error = true)
        {
            // The file is opened, appended to and closed on each call; File.AppendText creates
            // log.txt when it is absent but throws if the folder itself does not exist.
            string logFile = Path.Combine(FirmwareFolder(), "log.txt");
            using (StreamWriter log = File.AppendText(logFile))
            {
                string logString = error ? "ERROR - " : "STEP - ";
                // DateTime.Now.ToString() uses the current culture's format, so timestamp layout
                // varies by machine.
                logString = logString + DateTime.Now.ToString() + ": " + s;
                log.WriteLine(logString);
            }
        }

        //-----------------------------------------------       
        public static void ForceRenewIPAddress()
        {
            try
            {
                // Process.Start does not wait for the command to finish, so the two-second sleep
                // is the only spacing between release and renew.
                Process.Start("cmd.exe ", "/C ipconfig /release");
                Thread.Sleep(2000);
                Process.Start("cmd.exe", "/C ipconfig /renew");
            }
            catch { }
        }

        //-----------------------------------------------       
        public static string GetLocalIPv4(string subnet)
        {
            // Returns the first IPv4 address on an up Ethernet interface whose text contains
            // subnet, or "" when none matches or enumeration fails.
            string myIP = "";
            try
            {
                foreach (var netInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    // Only Ethernet interfaces are checked, so wireless adapters, which report a
                    // different interface type, are never considered.
                    if ((netInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet) &&
                        (netInterface.OperationalStatus == OperationalStatus.Up))
                    {
                        foreach (UnicastIPAddressInformation ip in netInterface.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                            {
                                myIP = ip.Address.ToString();
                                // This is a plain substring test, not a mask comparison, so the
                                // subnet text can also match in the middle of an address.
                                if (myIP.IndexOf(subnet) >= 0)
                                    return myIP;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AddToLog("Con't get Ip Address: " + ex.Message);
            }
            return "";
        }

        //-----------------------------------------------       
        public static bool IsNewFirmwareInstalled(string ip)
        {
            // Requests the root page with 5-second timeouts and returns true when it contains any
            // of the four markers, ignoring case.
            HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create("http://" + ip);

            wReq.Timeout = 5000;
            wReq.ReadWriteTimeout = 5000;
            try
            {
                HttpWebResponse wResp = (HttpWebResponse)wReq.GetResponse();
                using (Stream resStream = wResp.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(resStream))
                    {
                        // Hyphens are removed first, so a hyphenated spelling of a marker still
                        // matches.
                        string page = reader.ReadToEnd().Replace("-", "");
                        return (page.IndexOf("WRT", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                               page.IndexOf("cgi", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                               page.IndexOf("Coova", StringComparison.InvariantCultureIgnoreCase) >= 0 ||
                               page.IndexOf("luci", StringComparison.InvariantCultureIgnoreCase) >= 0);
                    }
                }
            }
            catch (WebException)
            {
                // Only WebException is caught; other exceptions reach the caller.
                return false;
            }
        }

        //-----------------------------------------------       
        public static bool TestHttpConnection(string url, int timeOut = 5000)
        {
            // Adds the scheme when it is missing, so a bare host or IP can be passed.
            if (url.IndexOf("://") == -1)
                url = "http://" + url;

            HttpWebRequest wReq = (HttpWebRequest)WebRequest.Create(url);
            wReq.Timeout = timeOut;
            wReq.ReadWriteTimeout = timeOut;
            try
            {
                // Closed at once: an open response holds one of the two connections allowed per host.
                using (HttpWebResponse wResp = (HttpWebResponse)wReq.GetResponse())
                    return (wResp.StatusCode == HttpStatusCode.OK || wResp.StatusCode == HttpStatusCode.Unauthorized);
            }
            catch (WebException webExc)
            {
                // A malformed reply still proves something answered on the port.
                if (webExc.Status == WebExceptionStatus.ServerProtocolViolation)
                    return true;

                // Only a timeout or a refused connection counts as unreachable; any other status,
                // such as ProtocolError for a 404 or 500 reply, returns true, so in practice any
                // HTTP answer means reachable.
                if (webExc.Status == WebExceptionStatus.Timeout ||
                    webExc.Status == WebExceptionStatus.ConnectFailure)
                    return false;
                else
                    return true;
            }
        }

        //-----------------------------------------------       
        public static SshExec SSHConnect(string ip, string username, string password)
        {
            // Returns a connected MySSH as its SshExec base, or null after logging the failure;
            // exceptions never reach the caller.
            try
            {
                MySSH ssh = new MySSH(ip, username);
                ssh.Password = password;
                ssh.Connect();
                return ssh;
            }
            catch (Exception errConsole)
            {
                AddToLog("Failed SSH connection: " + errConsole.Message);
                string consoleOutput = errConsole.Message;
                if (consoleOutput.IndexOf("):") > 0)
                    consoleOutput = consoleOutput.Remove(0, consoleOutput.IndexOf("):") + 2);
                if (consoleOutput.IndexOf("\r") > 0)
                    consoleOutput = consoleOutput.Substring(0, consoleOutput.IndexOf("\r"));

                return null;
            }
        }

        //-----------------------------------------------       
        public static bool IsInernetAvailable()
        {
            // A single ping with a 2-second timeout to the configured test address.
            return Ping(InternetTestIP, 2000);
        }
        //-----------------------------------------------       

        public static bool WaitForReboot(string ip, int maxSec=60)
        {
            // Polls TestHttpConnection with no pause between tries; each try can take up to 5
            // seconds, and the deadline is checked only after a try, so with maxSec 60 the wait
            // can end about 65 seconds after it starts.
            bool rebooted = false;
            DateTime waitStart = DateTime.Now;
            while (!rebooted)
            {
                rebooted = TestHttpConnection(ip, 5000);
                // The check comes after the assignment, so success on the final try is still
                // returned as true.
                if ((DateTime.Now - waitStart).TotalSeconds > maxSec)
                    break;
            }
            if(!rebooted)
                AddToLog("Wait for reboot expired");
            return rebooted;
        }
        /// <summary>
        /// Same polling pattern as WaitForReboot, but waits for the firmware markers, with a
        /// default limit of 120 seconds.
        /// </summary>
        public static bool WaitForFirmware(string ip, int maxSec = 120)
        {
            bool installed = false;
            DateTime waitStart = DateTime.Now;
            while (!installed)
            {
                installed = IsNewFirmwareInstalled(ip);
                if ((DateTime.Now - waitStart).TotalSeconds > maxSec)
                    break;
            }
            if (!installed)
                AddToLog("Wait for reboot expired");
            return installed;
        }

        //-----------------------------------------------       
        public static string Upload(string url, UploadFile[] files, NameValueCollection form,
                                      NameValueCollection headers)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // Disabling Expect100Continue sends the body at once instead of waiting for a
            // 100-Continue reply; the setting applies to the ServicePoint shared by requests to
            // this host.
            request.ServicePoint.Expect100Continue = false;
            HttpWebResponse response = Upload(request, files, form, headers);
            using (Stream respStream = response.GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(respStream))
                {
                    string responseText = reader.ReadToEnd();
                    return responseText;
                }
            }
        }

        //-----------------------------------------------       
        public static HttpWebResponse Upload(HttpWebRequest req, UploadFile[] files, NameValueCollection form,
                                      NameValueCollection headers)
        {
            // Form fields become parts first, in key order, followed by one part per file, and the
            // body is written in that order.
            List<MimePart> mimeParts = new List<MimePart>();
            try
            {
                if (form != null)
                {
                    foreach (string key in form.AllKeys)
                    {
                        StringMimePart sPart = new StringMimePart();
                        sPart.Headers["Content-Disposition"] = "form-data; name=\"" + key + "\"";
                        sPart.StringData = form[key];
                        mimeParts.Add(sPart);
                    }
                }

                int nameIndex = 0;

                foreach (UploadFile file in files)
                {
                    StreamMimePart sPart = new StreamMimePart();
                    // Unnamed files get "file0", "file1" and so on; the counter advances only for
                    // unnamed files, and the UploadFile itself is changed.
                    if (string.IsNullOrEmpty(file.FieldName))
                        file.FieldName = "file" + nameIndex++;

                    sPart.Headers["Content-Disposition"] = "form-data; name=\"" + file.FieldName + "\"; filename=\"" +
                                                           file.FileName + "\"";
                    sPart.Headers["Content-Type"] = file.ContentType;
                    sPart.SetStream(file.Data);
                    mimeParts.Add(sPart);
                }

                // The boundary is built from the current tick count in hex, making it unlikely to
                // appear inside the body.
                string boundary = "----------" + DateTime.Now.Ticks.ToString("x");

                // Referer is a restricted header that Headers.Add rejects with an exception, so it
                // is set through the Referer property.
                foreach (string key in headers.AllKeys)
                    if (key != "Referer") req.Headers.Add(key, headers[key]);
                    else req.Referer = headers["Referer"];

                req.Headers["Accept-Encoding"] = "gzip, deflate";
                req.Headers["Accept-Language"] = "it-IT,en-US;q=0.9,fr-FR;q=0.7,en;q=0.6,es-UY;q=0.4,es-PE;q=0.3,it;q=0.1";
                req.KeepAlive = true;
                req.UserAgent = "Mozilla/5.0 (Windows NT 6.3; WOW64; rv:40.0) Gecko/20100101 Firefox/40.0";
                req.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

                req.ContentType = "multipart/form-data; boundary=" + boundary;
                req.Method = "POST";

                long contentLength = 0;

                // This is the closing delimiter, "--" + boundary + "--\r\n", written once after
                // all parts.
                byte[] boundaryBytes = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");

                foreach (MimePart mimePart in mimeParts)
                {
                    // GenerateHeaderFooterData returns each part's byte count, and the closing
                    // delimiter is added afterwards.
                    contentLength += mimePart.GenerateHeaderFooterData(boundary);
                }

                // HttpWebRequest requires exactly ContentLength bytes to be written, so the
                // lengths summed above must match the bytes written below.
                req.ContentLength = contentLength + boundaryBytes.Length;

                Console.WriteLine(req.Headers.ToString());
                byte[] buffer = new byte[8192];
                byte[] afterFile = Encoding.UTF8.GetBytes("\r\n");
                int read;
                using (var reqStream = req.GetRequestStream())
                {
                    foreach (MimePart mimePart in mimeParts)
                    {
                        reqStream.Write(mimePart.Header, 0, mimePart.Header.Length);
                        while ((read = mimePart.Data.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            reqStream.Write(buffer, 0, read);
                        }
                        // Each part's stream is disposed as soon as it has been copied.
                        mimePart.Data.Dispose();
                        reqStream.Write(afterFile, 0, afterFile.Length);
                    }
                    reqStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                }

                return (HttpWebResponse)req.GetResponse();
            }
            catch (Exception ex)
            {
                AddToLog("Failed upload firmware: " + ex.Message);
               
                // On failure, any part streams still held are disposed before the rethrow;
                // "throw;" keeps the original stack trace.
                foreach (MimePart mimePart in mimeParts)
                    if (mimePart.Data != null)
                        mimePart.Data.Dispose();

                throw;
            }
        }

        //-----------------------------------------------       
        public static int GetDeviceType(string resp)
        {
            // Upper-cases the text and strips hyphens, then tests the markers in order, so the
            // first marker found wins; a banner containing both the first and second markers
            // returns 1.
            resp = resp.ToUpper().Replace("-", "");
            if (resp.IndexOf("COOVA") >= 0)
                return 1;
            else if (resp.IndexOf("OPENWRT") >= 0)
                return 4;
            else if (resp.IndexOf("DDWRT") >= 0)
                return 0;
            
            AddToLog("Device type not found: " + resp);
            return -1;
        }

        //-----------------------------------------------       
        public static TelnetConnection TelNetLogin(string ip, string username, string password, out bool wrongAccount, out int deviceType, out string consoleOutput)
        {
            // The out values are set before the try block, so they are defined even when the
            // method returns null from the catch.
            wrongAccount = false;
            consoleOutput = "";
            deviceType = 0;
            try
            {
                TelnetConnection conn = new TelnetConnection(ip, 23, 0);
                consoleOutput = conn.Login(username, password, 500, out wrongAccount);
                if (wrongAccount)
                    return null;
                // The device type can be -1 when no marker is found in the login output.
                deviceType = Utils.GetDeviceType(consoleOutput);
                
                string control = consoleOutput.TrimEnd((char[])null);
                // The character is taken from the untrimmed string at the trimmed length minus
                // one, which is the last non-whitespace character; e.g. "a:~# \r\n" trims to
                // "a:~#", giving "#". With empty output the index is -1, Substring throws, and the
                // catch returns null.
                control = consoleOutput.Substring(control.Length - 1, 1);
                // Login counts as done only when the output ends in a shell prompt character.
                if (control != "$" && control != ">" && control != "#")
                    return null;

                return conn;
            }
            catch (Exception ex2)
            {
                AddToLog("Telnet login failed: " + ex2.Message);
                return null;
            }
        }

        //-----------------------------------------------       
        public static bool StartWebserver(WizardContext _context)
         {
             string folder = FirmwareFolder();
             try
             {
                 // Serves the firmware folder on port 8383 and keeps the server in the wizard
                 // context; on any failure the context holds null and false is returned.
                 _context.HttpServer = new HTTPServer.SimpleHTTPServer(folder, 8383);
                 return true;
             }
             catch
             {
                 _context.HttpServer = null;
                 return false;
             }
        }

        //-----------------------------------------------       
        public static bool Ping(string ip ,int timeout = 6000)
        {
            Ping pingSender = new Ping();
            PingOptions options = new PingOptions();
            // Use the default Ttl value which is 128,
            // but change the fragmentation behavior.
            options.DontFragment = true;

            // Create a buffer of 32 bytes of data to be transmitted.
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);
            // Ping.Send can throw PingException, for example for an unresolvable host, and that
            // exception is not caught here.
            PingReply reply = pingSender.Send(ip, timeout, buffer, options);
            pingSender.Dispose();
            return reply.Status == IPStatus.Success;
        }

        //-----------------------------------------------       
        public static string GetScriptByDevice(int locationID, int deviceType, bool addReboot)
        {
            string script = "";
            switch (deviceType)
            {
                case 1:
                    // Placeholders are filled with Replace rather than string.Format because the
                    // scripts contain literal braces in shell blocks, which would make Format
                    // throw; e.g. locationID 42 with type 4 turns {0} into "42" and {1} into "4".
                    script = CoovaAPConfigScript.Replace("{0}", locationID.ToString()).Replace("{1}", deviceType.ToString());
                    break;
                case 0:
                    script = DDWRTConfigScript.Replace("{0}", locationID.ToString()).Replace("{1}", deviceType.ToString());
                    break;
                case 4:
                    script = OpenWRTConfigScript.Replace("{0}", locationID.ToString()).Replace("{1}", deviceType.ToString());
                    break;
            }
            // For an unknown device type the script is empty, so the result is just "\n", or
            // "\nreboot\n" when addReboot is set.
            script = script + "\n";
            if (addReboot)
                script = script + "reboot\n";
            return script;
        }

        //-----------------------------------------------       
        public static string FirmwareFolder(bool shortPath=false)
        {
            // The short form uses a resource string as the base folder, and the default uses the
            // user's personal documents folder; both end in DataFolderName.
            if (shortPath)
                return Path.Combine(Properties.Resources.Documents, Utils.DataFolderName);
            else
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Utils.DataFolderName);
        }

        //-----------------------------------------------       
        public static string FirmwareLocalFilename(SupportedFirmwareDTO firmware, bool mini, bool onlyName = false)
        {
            string serverFilename;
            // A renamed file name takes precedence; otherwise mini selects the mini image URL or
            // the full image URL.
            if (string.IsNullOrEmpty(firmware.RenamedFirmwareImageFile))
                serverFilename = mini ? firmware.FirmwareMiniImageUrl : firmware.FirmwareImageUrl;
            else
                serverFilename = firmware.RenamedFirmwareImageFile;

            // Cut anything that follows the ".bin" extension
            if (!serverFilename.EndsWith(".bin") && serverFilename.IndexOf(".bin") >= 0)
            {
                serverFilename = serverFilename.Substring(0, serverFilename.IndexOf(".bin") + 4);                
            }

            if (onlyName)
                return Path.GetFileName(serverFilename);
            else
                return Path.Combine(FirmwareFolder(), Path.GetFileName(serverFilename));
        }

        //-----------------------------------------------       
        public static void GetDefaultFirmareParameters(SupportedFirmwareDTO firmware, out string ip, out string username, out string password)
        {
            // The IP is always DefaultWrtIP and the username always "root"; only the password
            // depends on the device type, and any type outside 0, 1 and 4 keeps the empty
            // password.
            username    = "root";
            password    = "";
            ip          = Utils.DefaultWrtIP;
            switch(firmware.DeviceType)
            {
                case 0: 
                    username = "root";
                    password = "admin";                    
                    break;
                case 4:
                    username = "root";
                    password = "";
                    break;
                case 1:
                    username = "root";
                    password = "password";
                    break;
            }
        }

        //-----------------------------------------------
        public static void ChangePasswordOpenWrt(TelnetConnection telNetConn, int deviceType, string newPassword)
        {
            // Acts only for device type 4 and enters the new password twice at the passwd prompts.
            if (deviceType == 4)
            {
                telNetConn.WriteLine("passwd");
                Thread.Sleep(2000);
                // The two-second pauses give the prompt time to arrive, and Read drains pending
                // output before the next line is sent.
                string readResult = telNetConn.Read();
                telNetConn.WriteLine(newPassword);
                Thread.Sleep(2000);
                readResult = telNetConn.Read();
                // Retype new password
                telNetConn.WriteLine(newPassword);
                // The final read follows the retyped password with no pause, and none of the read
                // results are examined.
                readResult = telNetConn.Read();
            }
        }
    }
}
