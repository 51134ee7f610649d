namespace EvneTro
{
    partial class ConnectToLANPort
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectToLANPort));
            this.picLAN = new System.Windows.Forms.PictureBox();
            this.lbLAN = new System.Windows.Forms.Label();
            this.lbPressNext = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picLAN)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "Connect to your Device";
            this.Banner.Title = "Connection";
            // 
            // picLAN
            // 
            resources.ApplyResources(this.picLAN, "picLAN");
            this.picLAN.BackColor = System.Drawing.Color.White;
            this.picLAN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picLAN.Image = global::EvneTro.Properties.Resources.PC_Router;
            this.picLAN.Name = "picLAN";
            this.picLAN.TabStop = false;
            // 
            // lbLAN
            // 
            resources.ApplyResources(this.lbLAN, "lbLAN");
            this.lbLAN.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lbLAN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbLAN.Name = "lbLAN";
            // 
            // lbPressNext
            // 
            resources.ApplyResources(this.lbPressNext, "lbPressNext");
            this.lbPressNext.Name = "lbPressNext";
            // 
            // ConnectToLANPort
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lbPressNext);
            this.Controls.Add(this.lbLAN);
            this.Controls.Add(this.picLAN);
            this.Name = "ConnectToLANPort";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.ConnectToLANPort_SetActive);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.ConnectToLANPort_WizardNext);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.ConnectToLANPort_WizardBack);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.picLAN, 0);
            this.Controls.SetChildIndex(this.lbLAN, 0);
            this.Controls.SetChildIndex(this.lbPressNext, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picLAN)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.PictureBox picLAN;
        private System.Windows.Forms.Label lbLAN;
        private System.Windows.Forms.Label lbPressNext;
    }
}
