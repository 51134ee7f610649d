/*
 * Downloads the selected firmware image, then its mini image when one is listed, showing progress
 * and holding the wizard buttons until done. Activation resets both bars and starts the main
 * download. Its completion handler either chains into the mini download or enables Next, and a
 * failure at either stage leaves only Back. Both stages use the m_WebClient field, with a new
 * WebClient for each, and write to local paths from Utils.FirmwareLocalFilename. Next always leads
 * to ConnectToLANPort.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;
using System.Net;
using EvneTro.Properties;

namespace EvneTro
{
	public class DownloadFirmware : Wizard.UI.InternalWizardPage
	{
		private readonly WizardContext _context;
		/// <summary>
		/// Holds the client of the running stage; the main-stage client is replaced when the mini
		/// stage starts.
		/// </summary>
		private System.Net.WebClient m_WebClient;
		private ProgressBar pbFirmware;
		private ProgressBar pbFirmwareMini;
		private Label lbPressNext;
		private Label lbProgr;
		private Label lbProgrMini;
		private System.ComponentModel.IContainer components = null;

		public DownloadFirmware(WizardContext context)
		{
			_context = context;
			InitializeComponent();
			Caption = Utils.WindowTitle;

			this.Banner.Title = Resources.FirmwareDownload;
			this.Banner.Subtitle = "";
		}

		/// <summary>
		/// Shows the busy cursor, which the completion handler resets. DownloadFileAsync returns at
		/// once, so the page stays responsive and results arrive through the two events.
		/// SelectedFirmware must be set with a valid URL, since new Uri throws on an empty or
		/// malformed string.
		/// </summary>
		private void StartDownload()
		{
			Utils.SetCursor(this.ParentForm, true);

			lbProgr.Text = Resources.FirmwwareDownloadInProgress;

			m_WebClient = new WebClient();
			m_WebClient.DownloadProgressChanged += DownloadProgressChanged;
			m_WebClient.DownloadFileCompleted += DownloadFileCompleted;
			Uri uri = new Uri(_context.SelectedFirmware.FirmwareImageUrl);
			// The first false picks the main image's local name; StartDownloadMini passes true
			// here.
			String local_filename = Utils.FirmwareLocalFilename(_context.SelectedFirmware, false, false);
			m_WebClient.DownloadFileAsync(uri, local_filename);
		}

		private void StartDownloadMini()
		{
			Utils.SetCursor(this.ParentForm, true);

			lbProgrMini.Text = Resources.MiniFirmwwareDownloadInProgress;
			lbProgrMini.Visible = true;
			pbFirmwareMini.Visible = true;

			m_WebClient = new WebClient();
			m_WebClient.DownloadProgressChanged += DownloadMiniProgressChanged;
			m_WebClient.DownloadFileCompleted += DownloadMiniFileCompleted;
			Uri uri = new Uri(_context.SelectedFirmware.FirmwareMiniImageUrl);
			String local_filename = Utils.FirmwareLocalFilename(_context.SelectedFirmware, true, false);
			m_WebClient.DownloadFileAsync(uri, local_filename);
		}

		private void DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// ProgressPercentage runs from 0 to 100, matching the range set on activation.
			pbFirmware.Value = e.ProgressPercentage;
		}

		private void DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			Utils.SetCursor(this.ParentForm, false);

			// A failed download logs and shows the error and enables only Back, and lbPressNext
			// stays hidden.
			if (e.Error != null)
			{
				Utils.AddToLog("Failed to download: " + e.Error.Message, true);
				SetWizardButtons(WizardButtons.Back);
				lbProgr.Text = Resources.DownloadFailed;
				MessageBox.Show(e.Error.Message);
			}
			else
			{
				lbProgr.Text = Resources.DownloadCompleted;

				// A null or empty mini URL skips the second stage.
				if (!string.IsNullOrEmpty(_context.SelectedFirmware.FirmwareMiniImageUrl))
				{
					StartDownloadMini();
				}
				else
				{
					// for some images there is no mini image, so There is no need to wait for then mini one

					SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
					lbPressNext.Visible = true;
				}
			}
		}

		void DownloadMiniProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			pbFirmwareMini.Value = e.ProgressPercentage;
		}

		void DownloadMiniFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			Utils.SetCursor(this.ParentForm, false);

			// A failure here leaves only Back even though the main image finished.
			if (e.Error != null)
			{
				SetWizardButtons(WizardButtons.Back);
				lbProgrMini.Text = Resources.DownloadFailed;
				MessageBox.Show(e.Error.Message);
			}
			else
			{
				lbProgrMini.Text = Resources.DownloadCompleted;
				SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
				lbPressNext.Visible = true;
			}
		}

		private void ProgressPage_SetActive(object sender, CancelEventArgs e)
		{
			Utils.AddToLog("SECTION DOWNLOAD", false);
			
			lbProgrMini.Visible = false;
			pbFirmwareMini.Visible = false;

			// Value is set before the range, which works because 0 lies inside the default 0 to
			// 100 range.
			pbFirmware.Value = 0;
			pbFirmware.Minimum = 0;
			pbFirmware.Maximum = 100;

			pbFirmwareMini.Value = 0;
			pbFirmwareMini.Minimum = 0;
			pbFirmwareMini.Maximum = 100;

			lbPressNext.Visible = false;
			// Zero disables every button until a completion handler enables some again.
			SetWizardButtons(0);
			
			StartDownload();
		}

		private void DownloadFirmware_WizardNext(object sender, WizardPageEventArgs e)
		{
			e.NewPage = "ConnectToLANPort";
		}

		private void DownloadFirmware_WizardBack(object sender, WizardPageEventArgs e)
		{
			// A count of exactly 1 sends Back to SelectRouter; any other count, zero included,
			// sends it to SelectFirmware.
			if (_context.SupportedFirmwareList.Count == 1)
				e.NewPage = "SelectRouter";
			else
				e.NewPage = "SelectFirmware";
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadFirmware));
			this.pbFirmware = new System.Windows.Forms.ProgressBar();
			this.pbFirmwareMini = new System.Windows.Forms.ProgressBar();
			this.lbPressNext = new System.Windows.Forms.Label();
			this.lbProgr = new System.Windows.Forms.Label();
			this.lbProgrMini = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Banner
			// 
			resources.ApplyResources(this.Banner, "Banner");
			this.Banner.Subtitle = "";
			this.Banner.Title = "Downloading firmware...";
			// 
			// pbFirmware
			// 
			resources.ApplyResources(this.pbFirmware, "pbFirmware");
			this.pbFirmware.Name = "pbFirmware";
			// 
			// pbFirmwareMini
			// 
			resources.ApplyResources(this.pbFirmwareMini, "pbFirmwareMini");
			this.pbFirmwareMini.Name = "pbFirmwareMini";
			// 
			// lbPressNext
			// 
			resources.ApplyResources(this.lbPressNext, "lbPressNext");
			this.lbPressNext.Name = "lbPressNext";
			// 
			// lbProgr
			// 
			resources.ApplyResources(this.lbProgr, "lbProgr");
			this.lbProgr.Name = "lbProgr";
			// 
			// lbProgrMini
			// 
			resources.ApplyResources(this.lbProgrMini, "lbProgrMini");
			this.lbProgrMini.Name = "lbProgrMini";
			// 
			// DownloadFirmware
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lbProgrMini);
			this.Controls.Add(this.lbProgr);
			this.Controls.Add(this.lbPressNext);
			this.Controls.Add(this.pbFirmwareMini);
			this.Controls.Add(this.pbFirmware);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "DownloadFirmware";
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.ProgressPage_SetActive);
			this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.DownloadFirmware_WizardNext);
			this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.DownloadFirmware_WizardBack);
			this.Controls.SetChildIndex(this.pbFirmware, 0);
			this.Controls.SetChildIndex(this.Banner, 0);
			this.Controls.SetChildIndex(this.pbFirmwareMini, 0);
			this.Controls.SetChildIndex(this.lbPressNext, 0);
			this.Controls.SetChildIndex(this.lbProgr, 0);
			this.Controls.SetChildIndex(this.lbProgrMini, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
