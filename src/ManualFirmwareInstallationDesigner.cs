/*
 * Designer half of ManualFirmwareInstallation. InitializeComponent creates the three labels and
 * applies localized resources to them and to the page. It also subscribes the SetActive,
 * WizardNext and WizardBack handlers from the other half, and Dispose releases the component
 * container. The constructor later overwrites the banner texts set here.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace EvneTro
{
    partial class ManualFirmwareInstallation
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
            // The container is disposed only on an explicit dispose, when it exists. The base
            // class is disposed in both cases.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManualFirmwareInstallation));
            this.labelCommon = new System.Windows.Forms.Label();
            this.promptLabel = new System.Windows.Forms.Label();
            this.labelBeforeProcede = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "Manual firmware installation";
            this.Banner.Title = "Firmware installation";
            // 
            // labelCommon
            // 
            resources.ApplyResources(this.labelCommon, "labelCommon");
            this.labelCommon.Name = "labelCommon";
            // 
            // promptLabel
            // 
            resources.ApplyResources(this.promptLabel, "promptLabel");
            this.promptLabel.Name = "promptLabel";
            // 
            // labelBeforeProcede
            // 
            resources.ApplyResources(this.labelBeforeProcede, "labelBeforeProcede");
            this.labelBeforeProcede.Name = "labelBeforeProcede";
            // 
            // ManualFirmwareInstallation
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.labelBeforeProcede);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.labelCommon);
            this.Name = "ManualFirmwareInstallation";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.ManualFirmwareInstallation_SetActive);
            // event handlers
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.ManualFirmwareInstallation_WizardNext);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.ManualFirmwareInstallation_WizardBack);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.labelCommon, 0);
            this.Controls.SetChildIndex(this.promptLabel, 0);
            this.Controls.SetChildIndex(this.labelBeforeProcede, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
