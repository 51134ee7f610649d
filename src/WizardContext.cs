/*
 * Carries the shared, mutable state of one wizard run. Pages write their choices into it and read
 * earlier ones. Its single APIClient keeps the login token for all later API calls.
 */
using System.Collections.Generic;

namespace EvneTro
{
    public class WizardContext
    {
        public LoginResult LoginResult;
        public string VelneViaUsername { get; set; }
        public string VelneViaPassword { get; set; }

        public string Description { get; set; }
        public bool FirmwareAlreadyInstalled;
        public bool DontHaveRouter { get; set; }
        public bool RouterNotListed { get; set; }

        public List<SupportedRouterDTO> SupportedRouters { get; set; }
		/// <summary>
		/// This is null when the user ticks one of the alternatives instead of picking a row.
		/// </summary>
		public SupportedRouterDTO SelectedRouter;

        public List<SupportedFirmwareDTO> SupportedFirmwareList { get; set; }
		public SupportedFirmwareDTO SelectedFirmware;
        
		public List<LocationDTO> Locations { get; set; }
		public int SelectedLocationID;

        public string IPToSendConfigurationScript;
        public string RouterUsernname;
        public string RouterPassword;
        public string ScriptToSend;

        /// <summary>
        /// A single instance means the token set at login is reused by every page.
        /// </summary>
        public APIClient ApiClient = new APIClient();

        public HTTPServer.SimpleHTTPServer HttpServer = null;

        /// <summary>
        /// SelectRouter sets this to 0, 4, 6 or 7 depending on the path taken.
        /// </summary>
        public int ToDo = 0;
    }
}
