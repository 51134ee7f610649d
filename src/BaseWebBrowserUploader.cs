using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace EvneTro
{
	// simplex wrapper over EnWebBrowser to upload the firmware (login, navigate to update page)

	public class BaseWebBrowserUploader : EnWebBrowser
	{
		// if the login form exists searches the username/password/submit fields
		// fills in the element values 
		// NOTE: the router may not have that username field

		public bool Login(string username, string password)
		{            
			Console.WriteLine(DateTime.Now.Second.ToString() + " Login Start");

			// A page with no visible password field counts as already logged in.
			if (FindPasswordField() == null)
			{
				return true;
			}

			HtmlElement user = FindUsernameField();
			HtmlElement pass = FindPasswordField();
			
			if (pass != null)
			{
				HtmlElement submit = FindSubmitButton(pass);
				if (!string.IsNullOrEmpty(password))
					pass.SetAttribute("value", password);
				if (user!=null && !string.IsNullOrEmpty(username))
					user.SetAttribute("value", username);
				if (submit != null)
				{
					submit.InvokeMember("click");
					 System.Console.WriteLine(DateTime.Now.Second.ToString() + " Login clicked");
					 // Success is measured only by the password field being gone after the page
					 // settles.
					 if (WaitForComplete())
					 {					 
						 HtmlElement p = FindPasswordField(); // not sure if the other elements are valid after
						 System.Console.WriteLine(DateTime.Now.Second.ToString() + " end-login");
						 if (p != null) System.Console.WriteLine(DateTime.Now.Second.ToString() + " password found,login failed");
						return p == null; // if password still exists the credentials failed
					 }
					 else return false;						
				}
				else
					return false;
			}
			else
				return false;

		}

		// post the proper firmware file to the update form
		public bool PostFirmware(string filename)
		{
			// Must come before the click so that a confirm dialog from the page does not block the
			// wait.
			InjectAlertBlocker();
			Focus();							// this is a particularly ugly hack
			BringToFront(); 
			Application.DoEvents();

			HtmlElement file = null;
			HtmlElementCollection frms = Document.GetElementsByTagName("form");

			if (frms.Count==1) // fails to find in case of wnr1000v3
				file = FindInputField("file");
			else
			{
				foreach (HtmlElement form in frms)
					if (form.InnerHtml.IndexOf("firmware", StringComparison.InvariantCultureIgnoreCase) >= 0)
						file = GetElementAfter(form, "input", "file");
				if (file == null)
					file = FindInputField("file");               // wnr-3500-l fails here !!!
			}

			if (file != null)
			{
				HtmlElement submit = FindSubmitButton(file);
				if (submit != null)
				{
					
					// The file input can't be set from code, so the path is typed with SendKeys.
					// This needs the browser's window to have focus, which is why the
					// Focus/BringToFront calls above are there.
					file.Focus();			             //	it only works like this
					Wait(500);
					// The keystrokes go to whichever window has focus at that moment. SendKeys'
					// own characters in the path are put in braces so that they are typed as they are.
					SendKeys.SendWait("     " + Regex.Replace(filename, @"[+^%~(){}\[\]]", "{$0}") + "{ENTER}");
					Wait(500);
					
					submit.InvokeMember("Click");
					Wait(500);
					Console.WriteLine("posted");
					// Fixed 20 s pause for the upload. It returns true whether or not the router
					// accepted the file.
					Wait(20000);
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}

		
		// gives the new browser a chance to log in if auth is required 
		// default action is NOP
		public virtual bool PreLogin() 
		{
			return true;
		}

		// tight logic: returns only if all the steps are sucessful
		// used by the d-link and linksys uploaders
		public bool UploadFirmware(string ip, string login, string password, string filename, string[] firmwarePages)
		{
			ip = ip.Trim();
			// Adds the prefix here because GoToExistingPag builds page URLs from ip directly.
			if (ip.IndexOf("://")==-1)
				ip = "http://" + ip;
				if (NavigateAndWait(ip))
					if (PreLogin())
						if (Login(login, password))
						{
							System.Console.WriteLine(DateTime.Now.Second.ToString() + " Logged-in");
							if (GoToExistingPag(ip, firmwarePages))
							{
								System.Console.WriteLine(DateTime.Now.Second.ToString() + " Navigate in firmware");
								return PostFirmware(filename);
							}
						}			
			// fails if the firmware page is never hit
			return false;
		}
	}
}
