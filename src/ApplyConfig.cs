using System;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;
using Telnet;
using EvneTro.Properties;

namespace EvneTro
{
	/// <summary>
	/// Installs the firmware images still to install, then logs in to the router over telnet and
	/// sends it the hotspot configuration.
	/// </summary>
	public class ApplyConfig : Wizard.UI.InternalWizardPage
	{
		private readonly WizardContext _context;
		private Label lbApply;
		private System.ComponentModel.IContainer components = null;

		public ApplyConfig(WizardContext context)
		{
			_context = context;
			InitializeComponent();
			Caption = Utils.WindowTitle;

			this.Banner.Title = Resources.ApplyConfiguration;
			this.Banner.Subtitle = Resources.SendConfigurationScript;
		}

		private void ApplyConfig_SetActive(object sender, CancelEventArgs e)
		{
			Utils.AddToLog("SECTION APPLY CONFIGURATION", false);

			SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
		}

		private void ApplyConfig_WizardBack(object sender, WizardPageEventArgs e)
		{
			e.NewPage = "ConnectToLANPort";
		}

		/// <summary>
		/// Logs the failure, shows it and keeps the page, so the user can press Next again.
		/// </summary>
		private void Fail(WizardPageEventArgs e, string message, string logMessage)
		{
			Utils.SetCursor(this.ParentForm, false);
			Utils.AddToLog(logMessage, true);
			MessageBox.Show(message);
			e.Cancel = true;
		}

		private void ApplyConfig_WizardNext(object sender, WizardPageEventArgs e)
		{
			Utils.SetCursor(this.ParentForm, true);

			// Odd ToDo: the mini image comes next; even: the main image. The mini image, or a
			// main image without a mini, goes through the factory page, the main image after a
			// mini through DD-WRT's own upgrade page.
			while (!_context.FirmwareAlreadyInstalled && _context.ToDo > 4)
			{
				SupportedFirmwareDTO firmware = _context.SelectedFirmware;
				SupportedRouterDTO router = _context.SelectedRouter;
				bool mini = (_context.ToDo & 1) != 0;
				string localFile = Utils.FirmwareLocalFilename(firmware, mini);
				bool uploaded;

				Utils.AddToLog("Uploading firmware: " + localFile, false);
				if (mini || string.IsNullOrEmpty(firmware.FirmwareMiniImageUrl))
					uploaded = FirmwareUploader.Upload(router, router.ConfigIP, localFile, router.ConfigUsername, router.ConfigPassword);
				else
					uploaded = FirmwareUploader.DDWRT_Upload(localFile);

				if (!uploaded || !Utils.WaitForFirmware(Utils.DefaultWrtIP))
				{
					Fail(e, Resources.FirmwareUploadFailed, Resources.FirmwareUploadFailed + " " + localFile);
					return;
				}

				if (mini) _context.ToDo--;
				else _context.ToDo -= 2;
			}

			// With no firmware installed by this wizard the router is taken to run DD-WRT.
			SupportedFirmwareDTO installed = _context.SelectedFirmware;
			if (installed == null || _context.FirmwareAlreadyInstalled || _context.RouterNotListed)
				installed = new SupportedFirmwareDTO();

			string ip, username, password;
			Utils.GetDefaultFirmareParameters(installed, out ip, out username, out password);
			if (_context.FirmwareAlreadyInstalled && !Utils.TestHttpConnection(ip, 5000))
				ip = Utils.DefaultVelneViaIP;

			bool wrongAccount;
			int deviceType;
			string consoleOutput;
			TelnetConnection conn = Utils.TelNetLogin(ip, username, password, out wrongAccount, out deviceType, out consoleOutput);
			if (conn == null)
			{
				Fail(e, string.Format(Resources.UnableToContactRouter, ip, username, password),
					string.Format(Resources.UnableToContactRouter, ip, username, "********"));
				return;
			}

			conn.WriteLine(Utils.GetScriptByDevice(_context.SelectedLocationID, deviceType, true));
			Utils.AddToLog("Configuration sent, router answered: " + conn.Read(), false);

			Utils.ForceRenewIPAddress();
			if (!Utils.WaitForReboot(Utils.DefaultVelneViaIP))
			{
				Fail(e, Resources.RouterNotRebooted, Resources.RouterNotRebooted);
				return;
			}

			Utils.SetCursor(this.ParentForm, false);
			e.NewPage = "ConfigurationCompleted";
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplyConfig));
			this.lbApply = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbApply
			// 
			resources.ApplyResources(this.lbApply, "lbApply");
			this.lbApply.Name = "lbApply";
			// 
			// ApplyConfig
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lbApply);
			this.Name = "ApplyConfig";
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.ApplyConfig_SetActive);
			this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.ApplyConfig_WizardNext);
			this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.ApplyConfig_WizardBack);
			this.Controls.SetChildIndex(this.Banner, 0);
			this.Controls.SetChildIndex(this.lbApply, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
