/*
 * Wraps the JSON calls to the remote API. Each call builds a fresh WebClient through GetWebClient,
 * serializes a request object with Json.NET, posts or downloads it, and deserializes the reply
 * into the DTO types. LoginRequest has to succeed first, because it sets CurrentToken, and every
 * later request sends that value as its Token header. A WebException is logged and turned into a
 * null result, or into a BadRequest status for login; other exceptions are not caught here.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Security;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvneTro
{
    public class APIClient
    {
        /// <summary>
        /// Request paths are appended directly with their own leading slash, as in endPoint +
        /// "/Locations/", so the configured value is used without a trailing slash.
        /// </summary>
        public string endPoint = Utils.Setting("ApiEndPoint", "https://api.hotspotcloud.example/v1");
        /// <summary>
        /// An empty string means signed out. It is still sent as the Token header, empty, on
        /// requests made before login.
        /// </summary>
        public string CurrentToken = "";

        public class RouterFilter
        {
            public int RouterID { get; set; }
        }

        public class ScriptResult
        {
            public string Script { get; set; }
        }

        public bool Logged()
        {
            // CurrentToken is reset to empty at the start of every login and replaced only by a
            // non-empty token, so this comparison alone tells whether the last login succeeded.
            return (CurrentToken != "");
        }

        /// <summary>
        /// The Token header is read when the client is built, so a client created before a login
        /// keeps the old token; each API method therefore asks for a new one.
        /// </summary>
        public WebClient GetWebClient()
        {
            WebClient client = new WebClient();

            client.Headers["Accept"] = "application/json";
            client.Headers["Content-Type"] = "application/json";
            client.Headers["Accept-Charset"] = "UTF-8";
            client.Headers["Accept-Language"] = "it";

            client.Headers["Token"] = CurrentToken;

            return client;
        }

        public LoginResult LoginRequest(string username, string password, string appSecret)
        {
            LoginResult loginResult = new LoginResult();
            // Clearing the token first means a failed login leaves the client signed out, even if
            // an earlier login had succeeded.
            CurrentToken = "";

            try
            {
                WebClient client = GetWebClient();

                OperatorUser operatorUser = new OperatorUser(username, password, appSecret);
                string requestBody = Newtonsoft.Json.JsonConvert.SerializeObject(operatorUser);

                // UploadString throws WebException both for network failures and for non-success
                // HTTP statuses, and the catch below handles both.
                string result = client.UploadString(endPoint + "/account/authenticate", "POST", requestBody);

                loginResult = JsonConvert.DeserializeObject<LoginResult>(result);
                // Only a non-empty token is stored; a response with an empty or null one keeps the
                // client signed out.
                if (!string.IsNullOrEmpty(loginResult.Token))
                    CurrentToken = loginResult.Token;
            }
            catch (WebException e)
            {
                Utils.AddToLog(e.Message, true);
                // The status is set only on failure. On success it keeps the value from the JSON
                // reply, or the Accepted default when the reply has none.
                loginResult.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
            }
            return loginResult;
        }

        public List<SupportedRouterDTO> GetSupportedRouters()
        {
            try
            {

                WebClient client = GetWebClient();

                
                // The raw JSON text has every "*****" replaced by the Any resource string before
                // it is parsed, so the replacement can land in any field.
                string result = client.DownloadString(endPoint + "/SupportedRouters/").Replace("*****", Properties.Resources.Any);

                var routers = JsonConvert.DeserializeObject<List<SupportedRouterDTO>>(result);

                return routers;
                
            }
            catch (WebException e)
            {
                Utils.AddToLog(e.Message, true);
                // A null return means the request failed, so callers must check for it before
                // using the list.
                return null;
            }
        }

        public List<SupportedFirmwareDTO> GetSupportedFirmware(int supportedRouterID)
        {
            try
            {

                WebClient client = GetWebClient();

                // The body is serialized as a single object, {"RouterID": n}.
                RouterFilter filter = new RouterFilter();
                filter.RouterID = supportedRouterID;
                string requestBody = Newtonsoft.Json.JsonConvert.SerializeObject(filter);

                string result = client.UploadString(endPoint + "/SupportedFirmware/operations/GetRouterFirmware", "POST", requestBody);

                var firmwareList = JsonConvert.DeserializeObject<List<SupportedFirmwareDTO>>(result);

                return firmwareList;
                
            }
            catch (WebException e)
            {
                Utils.AddToLog(e.Message, true);
                return null;
            }
        }

        /// <summary>
        /// A null deviceType is sent as a JSON null. Only the Script field of the reply is
        /// returned.
        /// </summary>
        public string GetScript(int locID, int? deviceType, string hotspotInterface)
        {
            try
            {
                WebClient client = GetWebClient();

                DeviceInfo deviceInfo = new DeviceInfo();
                deviceInfo.LocationID = locID;
                deviceInfo.DeviceType = deviceType;
                deviceInfo.HotspotInterface = hotspotInterface;
                string requestBody = Newtonsoft.Json.JsonConvert.SerializeObject(deviceInfo);

                string result = client.UploadString(endPoint + "/Script/operations/GetScript", "POST", requestBody);

                ScriptResult ret = JsonConvert.DeserializeObject<ScriptResult>(result);

                return ret.Script;
            }
            catch (WebException e)
            {
                Utils.AddToLog(e.Message, true);
                return null;
            }
        }

        public List<LocationDTO> GetLocations()
        {
            try
            {
                WebClient client = GetWebClient();

                string result = client.DownloadString(endPoint + "/Locations/");
                var locs = JsonConvert.DeserializeObject<List<LocationDTO>>(result);

                return locs;
                
            }
            catch (WebException e)
            {
                Utils.AddToLog(e.Message, true);
                return null;
            }
        }
    }
}
