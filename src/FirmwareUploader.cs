/*
 * Uploads a firmware image file to a router over HTTP, and the vendor and model strings passed to
 * Upload pick the procedure. Some procedures post the file as a multipart form through
 * Utils.Upload, with an Authorization header or cookie and, for some, extra form fields. Two
 * others host a browser-control uploader on a dedicated STA thread and block the caller until that
 * thread ends. The HTTP procedures turn any exception into a false result and write it to the log
 * through Utils.AddToLog.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace EvneTro
{
    public class FirmwareUploader
    {
        /// <summary>
        /// Encodes the text's UTF-8 bytes as Base64; TPLINK_Upload uses it to build the credential
        /// part of its login cookie.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }

        //----------------------------------------------------
        public static string CreateMD5(string input)
        {
            // Use input string to calculate MD5 hash
            MD5 md5 = System.Security.Cryptography.MD5.Create();
            // Encoding.ASCII turns every non-ASCII character into '?' before hashing, so two
            // passwords that differ only in such characters hash alike.
            byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("X2"));
            }
            // "X2" writes two uppercase hex digits per byte, and lowering gives a 32-character
            // lowercase digest, e.g. byte 0xAB becomes "ab".
            return sb.ToString().ToLower();
        }
        #region Upload firmware

        //----------------------------------------------------
        public static bool TPLINK_Upload(string ip, string imageFileName, string username = "admin", string password="admin")
        {
            string siteRoot = "";
            string cookie = "";
            string basicAuth = "";
            string indexPage= "";
            // Set only on the fallback path; after a successful upload it triggers one extra GET
            // with the Basic-authenticated WebClient.
            bool resetPasswoed = false;
            var headers = new NameValueCollection();
            // Stays null on the cookie path, so Utils.Upload then sends the file part alone with
            // no form fields.
            NameValueCollection formData = null;

            WebClient wc = new WebClient();
            try
            {
                string str = CreateMD5(password);
                // The cookie carries the password as its MD5 hex digest, e.g. admin/admin gives
                // "Basic " + Base64("admin:" + 32 hex digits), then URI-escaped.
                cookie = "Basic " + Base64Encode(username + ":" + str);
                cookie = "Authorization=" + Uri.EscapeUriString(cookie);
                // The same cookie goes on the WebClient for the login pages and into headers for
                // the later upload request.
                wc.Headers.Add(HttpRequestHeader.Cookie, cookie);
                headers.Add("Cookie", cookie);

                // Try the cookie based login
                indexPage = wc.DownloadString(string.Format("http://{0}/userRpm/LoginRpm.htm?Save=Save", ip));
                // Drops everything before the first "http:" in the login reply; if there is none,
                // IndexOf gives -1, Remove throws, and control moves to the Basic-authentication
                // catch block.
                indexPage = indexPage.Remove(0, indexPage.IndexOf("http:"));
                // siteRoot is the URL prefix before "/userRpm/", later joined with the upload
                // path; a missing marker throws and also leads to the fallback.
                siteRoot = indexPage.Substring(0, indexPage.IndexOf("/userRpm/"));
                // text2 runs up to the first quote-semicolon pair; fetching it with the cookie is
                // the last step, and its failure also selects the fallback.
                string text2 = indexPage.Substring(0, indexPage.IndexOf("\";"));
                string text3 = wc.DownloadString(text2);
            }
            catch (Exception)
            {
                // Try with basic authentication
                string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
                basicAuth = "Basic " + credentials;
                // On this path headers may already hold the Cookie added before the failure, so
                // the upload can send both the cookie and this Authorization header.
                headers.Add("Authorization", basicAuth);
                siteRoot = string.Format("http://{0}", ip);

                resetPasswoed = true;
                formData = new NameValueCollection();
                formData.Add("Upgrade", "Upgrade");

                wc.Headers.Add(HttpRequestHeader.Authorization, basicAuth);
                // These headers stay on wc for the post-upload GET, which runs only on this path.
                wc.Headers.Add(HttpRequestHeader.Referer, string.Format("http://{0}/incoming/Firmware", ip));
            }

            // Added for both paths; Utils.Upload sets a "Referer" key through the request's
            // Referer property instead of the header collection.
            headers.Add("Referer", siteRoot + "/userRpm/SoftwareUpgradeRpm.htm");
            UploadFile[] files = new UploadFile[1];
            files[0] = new UploadFile(imageFileName, "filename", "application/octet-stream");
            string upUrl = siteRoot + "/incoming/Firmware.htm";



            try
            {
                // The response text is not examined; any upload that returns without an exception
                // counts as success.
                string text = Utils.Upload(upUrl, files, formData, headers);
                if (resetPasswoed)
                    wc.DownloadString(string.Format("http://{0}/userRpm/FirmwareUpdateTemp.htm", ip));
                return true;
            }
            catch (Exception ex)
            {
                string s = ex.Message + "\n" + (ex.StackTrace != null ? ex.StackTrace : "");
                if (ex.InnerException != null)
                    s = s + "\n" + ex.InnerException.Message;
                Utils.AddToLog("Tp-Link upload failed (2): " + s);
                return false;
            }
            finally
            {
                // Runs on both return paths, so the WebClient is disposed whether the upload
                // succeeded or not.
                wc.Dispose();
            }
        }

        //----------------------------------------------------
        public static void SetDefaultHeaders(WebClient wc)
        {
        }

        //----------------------------------------------------
        public static bool DLINK_Upload(string ip, string imageFileName, 
                                        string username = "admin", string password = "admin")
        {
            // Written inside the thread delegate and read only after Join, so the caller sees the
            // value the uploader returned.
            bool result = false;
            Thread virtbrowse = new Thread(new ThreadStart(delegate
            {
                DLINK_WebBrowserUploader wbu = new DLINK_WebBrowserUploader();
                BrowserContainer bc = new BrowserContainer();
                bc.Controls.Add(wbu);
                bc.Show();

                result = wbu.UploadFirmware(ip, username, password, imageFileName);
                // After UploadFirmware returns, the thread also calls Wait with 50000 before it
                // ends, so Join below blocks for that time as well.
                wbu.Wait(50000);
            }));

            // The browser control needs a single-threaded apartment, and the state has to be set
            // before Start.
            virtbrowse.ApartmentState = ApartmentState.STA;
            virtbrowse.Start();
            virtbrowse.Join();

            return result;
        }

        //----------------------------------------------------
        public static bool Generic_Upload_BasicAuthentication(string upUrl, string imageFileName,
                                        string username = "", string password = "admin", NameValueCollection postData = null)
        {
            // The outer catch covers building the header and the UploadFile; the inner one covers
            // the network upload, and both log and return false.
            try
            {
                // Build authentication header
                string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
                NameValueCollection headers = new NameValueCollection();
                headers.Add("Authorization", "Basic " + credentials);

                UploadFile[] files = new UploadFile[1];
                // The multipart field is named "file", while TPLINK_Upload uses "filename".
                files[0] = new UploadFile(imageFileName, "file", "application/octet-stream");

                try
                {
                    Utils.Upload(upUrl, files, postData, headers);
                    return true;
                }
                catch (Exception ex)
                {
                    Utils.AddToLog("Generic_BasicAuthentication failed: " + ex.Message);
                    return false;
                }
            }
            catch (Exception ex)
            {
                 Utils.AddToLog("Generic_BasicAuthentication failed: " + ex.Message);
                return false;
            }
        }
        
        //----------------------------------------------------
        public static bool LinkSys_E_Upload(string ip, string imageFileName, string username = "", string password = "admin")
        {
            bool result = false;
            Thread virtbrowse = new Thread(new ThreadStart(delegate
            {
                LinkSysE_WebBrowserUploader wbu = new LinkSysE_WebBrowserUploader();
                BrowserContainer bc = new BrowserContainer();
                bc.Controls.Add(wbu);
                bc.Show();

                result = wbu.UploadFirmware(ip, username, password, imageFileName);
                wbu.Wait(50000);
            }));

            virtbrowse.ApartmentState = ApartmentState.STA;
            virtbrowse.Start();
            virtbrowse.Join();

            return result;
        }

        //----------------------------------------------------
        public static bool ASUS_RT_Upload(string ip, string imageFileName, 
                                        string username = "", string password = "admin")
        {
            // Utils.Upload writes these form fields before the file part, in the order they are
            // added here.
            NameValueCollection postData = new NameValueCollection();
            postData.Add("current_page", "upload.asp");
            postData.Add("preferred_lang", "EN");

            return Generic_Upload_BasicAuthentication(string.Format("http://{0}/upgrade.cgi", ip), 
                    imageFileName, username, password, postData);
        }

        //----------------------------------------------------
        public static bool LinkSys_Upload(string ip, string imageFileName, 
                                        string username = "", string password = "admin")
        {
            // Same endpoint and header as ASUS_RT_Upload, but with no extra form fields.
            return Generic_Upload_BasicAuthentication(string.Format("http://{0}/upgrade.cgi", ip),
                    imageFileName, username, password, null);
        }

        //----------------------------------------------------
        public static bool DDWRT_Upload(string imageFileName, string username = "root", string password = "admin")
        {
            NameValueCollection postData = new NameValueCollection();
            postData.Add("erase", "1");
            // Always targets Utils.DefaultWrtIP, since there is no ip parameter, and adds an
            // "erase" field set to "1".
            return Generic_Upload_BasicAuthentication(string.Format("http://{0}/upgrade.cgi", Utils.DefaultWrtIP),
                    imageFileName, username, password, postData);
        }

        #endregion

        //----------------------------------------------------
        public static bool Upload(SupportedRouterDTO router, string ip, string imageFileName, 
                                string username = "", string password = "admin")
        {
            // Hyphens are removed and the text upper-cased before comparing, e.g. "Ab-c" becomes
            // "ABC"; the model also loses spaces, so "RT-X 1" becomes "RTX1".
            string vendor = router.VendorName.Replace("-", "").ToUpper();
            string model = router.Model.Replace("-", "").Replace(" ", "").ToUpper(); 

            if(vendor == "TPLINK")
                return TPLINK_Upload(ip, imageFileName, username, password);
            else if (vendor == "LINKSYS")
            {
                // Models beginning with "WRTG54" after normalization take the form-post path; all
                // other models of this vendor use the browser-control uploader.
                if (model.StartsWith("WRTG54"))
                    return LinkSys_Upload(ip, imageFileName, username, password);
                else
                    return LinkSys_E_Upload(ip, imageFileName, username, password);
            }
            else if (vendor == "ASUS")
            {
                // Models of this vendor that do not start with "RT" fall through to the final
                // false.
                if (model.StartsWith("RT"))
                    return ASUS_RT_Upload(ip, imageFileName, username, password);
            }
            else if (vendor == "DLINK")
            {
                return DLINK_Upload(ip, imageFileName, username, password);
            }

            // Reached for unrecognized vendors and for the unmatched model case above.
            return false;
        }
    }
}
