using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace EvneTro
{
	// nothing new really
	public class LinkSysE_WebBrowserUploader : BaseWebBrowserUploader
    {
        public bool UploadFirmware(string ip, string login, string password, string filename)
        {
			// Runs before navigation. Its failures are swallowed, so the upload goes ahead either
			// way.
			ByPassIntroWizard();
			string[] pages = { "Upgrade.asp", "Adminupgrade.asp" };
			return UploadFirmware(ip, login, password, filename, pages);
        }

		// the stupid linksys webservers don't preserve the session id between navigations
		// we need to do this to fix it up
		// put here because only this uploader inherits the basic version
		public override void GoToUrl(string url)
		{
			string navigateRemainder = "";
			if (Url != null)
			{
				string currUrl = Url.ToString();

				// Carries everything from ';' onward in the current URL (session part and any
				// query) onto the new URL.
				if (currUrl.IndexOf(";") >= 0)
					navigateRemainder = currUrl.Remove(0, currUrl.IndexOf(";"));
			}
			base.GoToUrl(url + navigateRemainder);
		}

		// Calls the firmware upgrade intro wizard and does as if it completed it
		// parsing all the http requests is the hard part in exchange for avoiding to create a .net wrapper for the api
		public void ByPassIntroWizard()
		{
			try
			{
				APIClient conn = new APIClient();
				System.Net.WebClient wclient = conn.GetWebClient();

				// The default address from the settings, not the ip argument of UploadFirmware.
				string wrt = Utils.DefaultWrtIP;
				string res1 = wclient.DownloadString("http://" + wrt);
				string res2 = wclient.DownloadString(" http://" + wrt + ":52000/Unsecured.asp?" + wrt);

				string res3 = wclient.UploadString("http://" + wrt + ":52000/Unsecured.cgi", "POST", "submit_button=Unsecured&change_action=&gui_action=Apply&next_url=" + wrt);
				string res4 = wclient.UploadString("http://" + wrt + ":52000/UnsecuredEnable.cgi", "POST", "submit_button=UnsecuredEnable&change_action=&gui_action=Apply&next_url=" + wrt + "&wait_time=19&submit_type=");
				Wait(3000);
				return;
			}
			catch
			{

			}
		}
	}
}
