/*
 * Builds the wizard window. The constructor adds the pages in a fixed order, and all but the
 * welcome page share one WizardContext, so choices made on one page reach the later ones. Each
 * activation recentres the window on the primary screen's working area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Wizard.UI;

namespace EvneTro
{
	public class CreateWizard : Wizard.UI.WizardSheet
	{
		private System.ComponentModel.IContainer components = null;

		public CreateWizard(WizardContext context)
		{
			InitializeComponent();
			
			// The welcome page takes no context, while every other page receives the same
			// instance.
			Pages.Add(new WelcomePage());
			Pages.Add(new VelneViaAccount(context));
			Pages.Add(new SelectRouter(context));
			Pages.Add(new SelectFirmware(context));
			Pages.Add(new ConnectToLANPort(context));
			Pages.Add(new DontHaveRouter(context));
			Pages.Add(new DownloadFirmware(context));
			Pages.Add(new RouterNotListed(context));
			Pages.Add(new ManualFirmwareInstallation(context));
			Pages.Add(new ApplyConfig(context));
			Pages.Add(new SelectLocation(context));
			Pages.Add(new MikrotikConfig(context));
			Pages.Add(new ConfigurationCompleted(context));
		}

		private void CreateWizard_Activated(object sender, System.EventArgs e)
		{
			int w = Screen.PrimaryScreen.WorkingArea.Width;
			int h = Screen.PrimaryScreen.WorkingArea.Height;
			// Example: a 1920x1040 working area and a 540x200 window give (690, 420). Integer
			// division drops the odd half pixel.
			Point p = new Point((w - this.Width) / 2, (h - this.Height) / 2);
			Location = p;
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
		/// Da chiamare per il supporto della finestra di progettazione - non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CreateWizard
			// 
			this.nextButton.Location = new System.Drawing.Point(365, 8);
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(534, 132);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CreateWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "";
			this.Activated += new System.EventHandler(this.CreateWizard_Activated);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
