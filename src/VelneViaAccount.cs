/*
 * Collects account credentials and keeps Next disabled until both fields have text. On Next it
 * logs in through the context's ApiClient. A successful login also loads supported routers and
 * locations into the shared WizardContext, stores the credentials and login result there, and
 * picks the following page; any failure cancels the move and shows a message. The calls run
 * synchronously with a busy cursor shown meanwhile.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;
using EvneTro.Properties;

namespace EvneTro
{
	public class VelneViaAccount : Wizard.UI.InternalWizardPage
	{
		private readonly WizardContext _context;
		private Label lbPassword;
		private TextBox tbPassword;
		private Label lbUsername;
		private TextBox tbUsername;
		private System.ComponentModel.IContainer components = null;

		public VelneViaAccount(WizardContext context)
		{
			_context = context;
			InitializeComponent();
			Caption = Utils.WindowTitle;

			this.Banner.Subtitle = Resources.PleaseEnterAccount;
			this.Banner.Title = Resources.VelneViaAccount;
		}

		void UserNamePage_SetActive(object sender, CancelEventArgs e)
		{
			Utils.AddToLog("SECTION MY WIFI ACCOUNT", false);

			EnableControls();
		}

		/// <summary>
		/// Activation and both text boxes' TextChanged events call this, so the buttons track the
		/// fields as the user types. A field holding only spaces counts as filled.
		/// </summary>
		void EnableControls()
		{
			bool b = true;

			if (string.IsNullOrEmpty(tbUsername.Text)) b = false;
			if (string.IsNullOrEmpty(tbPassword.Text)) b = false;

			if (b)
				SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
			else
				SetWizardButtons(WizardButtons.Back);
		}

		void userNameTextBox_TextChanged(object sender, EventArgs e)
		{
			EnableControls();
		}

		void UserNamePage_WizardNext(object sender, WizardPageEventArgs e)
		{
			Utils.SetCursor(this.ParentForm, true);

			// The check comes before the login call, and the cursor is restored before returning.
			if (!Utils.IsInernetAvailable())
			{
				Utils.SetCursor(this.ParentForm, false);
				e.Cancel = true;
				MessageBox.Show(Resources.PleaseConnectToInternet);
				return;
			}

			LoginResult result = _context.ApiClient.LoginRequest(tbUsername.Text, tbPassword.Text, "YOUR_API_KEY");

			Utils.SetCursor(this.ParentForm, false);

			// Only an ErrorMsg equal to the empty string counts as success.
			if (result.ErrorMsg == "")
			{
				Utils.AddToLog("Logged in: " + tbUsername.Text, false);

				Utils.SetCursor(this.ParentForm, true);

				_context.SupportedRouters = _context.ApiClient.GetSupportedRouters();

				_context.Locations = _context.ApiClient.GetLocations();

				Utils.SetCursor(this.ParentForm, false);

				// If either list is null the move is cancelled even though login succeeded, and no
				// credentials or result are stored.
				if ( (_context.Locations != null) && (_context.SupportedRouters != null) )
				{
					// A single location is chosen automatically and SelectLocation is skipped;
					// zero or several locations go to SelectLocation.
					if (_context.Locations.Count == 1)
					{
						_context.SelectedLocationID = _context.Locations[0].LocationID;
						e.NewPage = "SelectRouter";
					}
					else
						e.NewPage = "SelectLocation";

					_context.VelneViaUsername = tbUsername.Text;
					_context.VelneViaPassword = tbPassword.Text;
					_context.LoginResult = result;
				}
				else
				{
					e.Cancel = true;
					Utils.AddToLog(Resources.UnableToContactServer, true);
					MessageBox.Show(Resources.UnableToContactServer);
				}
			}
			else
			{
				e.Cancel = true;
				Utils.AddToLog(result.ErrorMsg, true);
				MessageBox.Show(result.ErrorMsg);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VelneViaAccount));
			this.lbPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.lbUsername = new System.Windows.Forms.Label();
			this.tbUsername = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// Banner
			// 
			resources.ApplyResources(this.Banner, "Banner");
			this.Banner.Subtitle = "Please enter your My WiFi Service account data:";
			this.Banner.Title = "My WiFi Service account";
			// 
			// lbPassword
			// 
			resources.ApplyResources(this.lbPassword, "lbPassword");
			this.lbPassword.Name = "lbPassword";
			// 
			// tbPassword
			// 
			resources.ApplyResources(this.tbPassword, "tbPassword");
			this.tbPassword.Name = "tbPassword";
			this.tbPassword.TextChanged += new System.EventHandler(this.userNameTextBox_TextChanged);
			// 
			// lbUsername
			// 
			resources.ApplyResources(this.lbUsername, "lbUsername");
			this.lbUsername.Name = "lbUsername";
			// 
			// tbUsername
			// 
			resources.ApplyResources(this.tbUsername, "tbUsername");
			this.tbUsername.Name = "tbUsername";
			this.tbUsername.TextChanged += new System.EventHandler(this.userNameTextBox_TextChanged);
			// 
			// VelneViaAccount
			// 
			this.Controls.Add(this.lbPassword);
			this.Controls.Add(this.tbPassword);
			this.Controls.Add(this.lbUsername);
			this.Controls.Add(this.tbUsername);
			resources.ApplyResources(this, "$this");
			this.Name = "VelneViaAccount";
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.UserNamePage_SetActive);
			this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.UserNamePage_WizardNext);
			this.Controls.SetChildIndex(this.Banner, 0);
			this.Controls.SetChildIndex(this.tbUsername, 0);
			this.Controls.SetChildIndex(this.lbUsername, 0);
			this.Controls.SetChildIndex(this.tbPassword, 0);
			this.Controls.SetChildIndex(this.lbPassword, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
