namespace EvneTro
{
    partial class DontHaveRouter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DontHaveRouter));
            this.lbInfoText = new System.Windows.Forms.Label();
            this.linkLabelOrder = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "How to buy a router";
            this.Banner.Title = "Find a router";
            // 
            // lbInfoText
            // 
            resources.ApplyResources(this.lbInfoText, "lbInfoText");
            this.lbInfoText.Name = "lbInfoText";
            // 
            // linkLabelOrder
            // 
            resources.ApplyResources(this.linkLabelOrder, "linkLabelOrder");
            this.linkLabelOrder.Name = "linkLabelOrder";
            this.linkLabelOrder.TabStop = true;
            this.linkLabelOrder.Click += new System.EventHandler(this.linkLabelOrder_Click);
            // 
            // DontHaveRouter
            // 
            this.Controls.Add(this.linkLabelOrder);
            this.Controls.Add(this.lbInfoText);
            resources.ApplyResources(this, "$this");
            this.Name = "DontHaveRouter";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.DontHaveRouter_SetActive);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.DontHaveRouter_WizardBack);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.lbInfoText, 0);
            this.Controls.SetChildIndex(this.linkLabelOrder, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbInfoText;
        private System.Windows.Forms.LinkLabel linkLabelOrder;

    }
}
