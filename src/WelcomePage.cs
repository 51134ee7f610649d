/*
 * Shows the first wizard page, which takes no shared context. On activation it logs its section
 * and enables only Next.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace EvneTro
{
	public class WelcomePage : Wizard.UI.ExternalWizardPage
	{
		private Label lbWelcomeTitle;
		private Label lbWelcomeText;
		private Label lbNext;
		private PictureBox picWelcome;
		private System.ComponentModel.IContainer components = null;

		public WelcomePage()
		{
			InitializeComponent();
			// Set after InitializeComponent, so it replaces the "title" caption assigned there.
			Caption = Utils.WindowTitle;
		}

		void WelcomePage_SetActive(object sender, CancelEventArgs e)
		{
			Utils.AddToLog("SECTION WELCOME", false);

			SetWizardButtons(WizardButtons.Next);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomePage));
			this.lbWelcomeTitle = new System.Windows.Forms.Label();
			this.lbWelcomeText = new System.Windows.Forms.Label();
			this.lbNext = new System.Windows.Forms.Label();
			this.picWelcome = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picWelcome)).BeginInit();
			this.SuspendLayout();
			// 
			// Sidebar
			// 
			resources.ApplyResources(this.Sidebar, "Sidebar");
			this.Sidebar.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.Sidebar.ForeColor = System.Drawing.SystemColors.Control;
			// 
			// lbWelcomeTitle
			// 
			resources.ApplyResources(this.lbWelcomeTitle, "lbWelcomeTitle");
			this.lbWelcomeTitle.Name = "lbWelcomeTitle";
			// 
			// lbWelcomeText
			// 
			resources.ApplyResources(this.lbWelcomeText, "lbWelcomeText");
			this.lbWelcomeText.Name = "lbWelcomeText";
			// 
			// lbNext
			// 
			resources.ApplyResources(this.lbNext, "lbNext");
			this.lbNext.Name = "lbNext";
			// 
			// picWelcome
			// 
			resources.ApplyResources(this.picWelcome, "picWelcome");
			this.picWelcome.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.picWelcome.Image = global::EvneTro.Properties.Resources.Welcome2;
			this.picWelcome.Name = "picWelcome";
			this.picWelcome.TabStop = false;
			// 
			// WelcomePage
			// 
			resources.ApplyResources(this, "$this");
			this.Caption = "title";
			this.Controls.Add(this.picWelcome);
			this.Controls.Add(this.lbNext);
			this.Controls.Add(this.lbWelcomeText);
			this.Controls.Add(this.lbWelcomeTitle);
			this.Name = "WelcomePage";
			this.SetActive += new System.ComponentModel.CancelEventHandler(this.WelcomePage_SetActive);
			this.Controls.SetChildIndex(this.lbWelcomeTitle, 0);
			this.Controls.SetChildIndex(this.lbWelcomeText, 0);
			this.Controls.SetChildIndex(this.lbNext, 0);
			this.Controls.SetChildIndex(this.Sidebar, 0);
			this.Controls.SetChildIndex(this.picWelcome, 0);
			((System.ComponentModel.ISupportInitialize)(this.picWelcome)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
		}
	}
}
