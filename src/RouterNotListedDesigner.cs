/*
 * Designer half of RouterNotListed. It creates the labels, the checkbox and two link labels, and
 * wires each link through its general Click event. It then applies localized resources and
 * subscribes SetActive, WizardNext and WizardBack. The constructor replaces the banner texts set
 * here.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace EvneTro
{
    partial class RouterNotListed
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
            // Frees the container only on explicit disposal when it exists. The base class is
            // disposed in every case.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouterNotListed));
            this.label1 = new System.Windows.Forms.Label();
            this.linkDDWRT = new System.Windows.Forms.LinkLabel();
            this.promptLabel = new System.Windows.Forms.Label();
            this.cbNoDDWRT = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.linkSupport = new System.Windows.Forms.LinkLabel();
            this.labelBeforeProcede = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "Find a supported firmware for you router";
            this.Banner.Title = "Find a Firmware";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // linkDDWRT
            // 
            resources.ApplyResources(this.linkDDWRT, "linkDDWRT");
            this.linkDDWRT.Name = "linkDDWRT";
            this.linkDDWRT.TabStop = true;
            this.linkDDWRT.Click += new System.EventHandler(this.linkDDWRT_Click);
            // 
            // promptLabel
            // 
            resources.ApplyResources(this.promptLabel, "promptLabel");
            this.promptLabel.Name = "promptLabel";
            // 
            // cbNoDDWRT
            // 
            resources.ApplyResources(this.cbNoDDWRT, "cbNoDDWRT");
            this.cbNoDDWRT.Name = "cbNoDDWRT";
            this.cbNoDDWRT.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // linkSupport
            // 
            resources.ApplyResources(this.linkSupport, "linkSupport");
            this.linkSupport.Name = "linkSupport";
            this.linkSupport.TabStop = true;
            this.linkSupport.Click += new System.EventHandler(this.linkSupport_Click);
            // 
            // labelBeforeProcede
            // 
            resources.ApplyResources(this.labelBeforeProcede, "labelBeforeProcede");
            this.labelBeforeProcede.Name = "labelBeforeProcede";
            // 
            // RouterNotListed
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelBeforeProcede);
            this.Controls.Add(this.linkSupport);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbNoDDWRT);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.linkDDWRT);
            this.Controls.Add(this.label1);
            this.Name = "RouterNotListed";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.RouterNotListed_SetActive);
            // event handlers
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.RouterNotListed_WizardNext);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.RouterNotListed_WizardBack);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.linkDDWRT, 0);
            this.Controls.SetChildIndex(this.promptLabel, 0);
            this.Controls.SetChildIndex(this.cbNoDDWRT, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.linkSupport, 0);
            this.Controls.SetChildIndex(this.labelBeforeProcede, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
