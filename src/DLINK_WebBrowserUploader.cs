using System.Windows.Forms;

namespace EvneTro
{
	// d-link variant, searches for the firmware pages that the browser can navigate to 
	public class DLINK_WebBrowserUploader : BaseWebBrowserUploader
	{
		public bool UploadFirmware(string ip, string login, string password, string filename)
		{
			// Tried in this order; the first page that loads gets the upload.
			string[] pages = { "tools_firmw.htm", "tools_firmware.php", "tools_firmware.htm", "firmware.htm", "firmware.php" };
			return UploadFirmware(ip, login, password, filename, pages);
		}
	}
}
