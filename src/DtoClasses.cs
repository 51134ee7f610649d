using System.ComponentModel;

namespace EvneTro
{
    public class OperatorUser
    {
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// The lower-case name is serialized as is, so the JSON field is "applicationSecret".
        /// </summary>
        public string applicationSecret { get; set; }
        public int ClientVersion { get; set; }

        public OperatorUser(string username, string password, string appSecret)
        {
            Username = username;
            Password = password;
            applicationSecret = appSecret;
            // Every login request carries the fixed value 101.
            ClientVersion = 101;
        }
    }

    public class DeviceInfo
    {
        public int LocationID { get; set; }
        public int? DeviceType { get; set; }
        public string HotspotInterface { get; set; }
    }


    public class SupportedRouterDTO
    {
        /// <summary>
        /// This property has no Browsable(false), so it gets a grid column; SelectRouter hides that
        /// column itself.
        /// </summary>
        public int SupportedRouterID { get; set; }

        [DisplayName("Vendor")]
        public string VendorName { get; set; }

        [DisplayName("Model")]
        public string Model { get; set; }

        [DisplayName("Version")]
        public string Version { get; set; }

        [DisplayName("Firmware")]
        public string FirmwareList { get; set; }

        [Browsable(false)]
        public string ConfigIP { get; set; }

        [Browsable(false)]
        public string ConfigUsername { get; set; }

        [Browsable(false)]
        public string ConfigPassword { get; set; }

        [Browsable(false)]
        public string AdditionalInfo { get; set; }

        [Browsable(false)]
        public int VendorID { get; set; }

        /// <summary>
        /// When true, SelectRouter skips firmware selection and goes straight to the LAN-port step.
        /// </summary>
        [Browsable(false)]
        public bool DDWRTPreinstalled { get; set; }

        [Browsable(false)]
        public bool Router { get; set; }
    }

    public class SupportedFirmwareDTO
    {
        [Browsable(false)]
        public int SupportedFirmwareID { get; set; }

        [Browsable(false)]
        public string FirmwareImageUrl { get; set; }

        [Browsable(false)]
        public string AdditionalInfo { get; set; }

        [Browsable(false)]
        public string FirmwareSupportUrl { get; set; }

        [Browsable(false)]
        public int SupportedRouterID { get; set; }

        [Browsable(false)]
        public bool recommended { get; set; }

        [Browsable(false)]
        public bool Preconfigured { get; set; }

        [Browsable(false)]
        public int DeviceType { get; set; }

        [Browsable(false)]
        public bool AutoUploadFromFromFactory { get; set; }

        [Browsable(false)]
        public string FirmwareMiniImageUrl { get; set; }

        [Browsable(false)]
        public string RenamedFirmwareImageFile { get; set; }

        /// <summary>
        /// Computed and get-only, so deserialization never sets it; it is the only visible column
        /// of the firmware grid.
        /// </summary>
        [DisplayName("Firmware")]
        public string FirmwareDescription
        {
            get
            {
                // The int is cast to FirmwareType, and a value with no matching enum member prints
                // as the bare number. For example, recommended = true gives the member name
                // followed by "  (recommended)" with two spaces.
                string ret = ((FirmwareType)DeviceType).ToString();
                if (recommended) ret += "  (recommended)";
                return ret;
            }
        }
    }

    public class LocationDTO
    {
        [DisplayName("Location name")]
        public string Description { get; set; }


        [Browsable(false)]
        public int LocationID { get; set; }
        
        [Browsable(false)]
        public int DeviceType { get; set; }
    }

}
