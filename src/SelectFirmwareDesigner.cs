/*
 * Designer half of SelectFirmware. It creates the firmware combo box and its label and applies
 * localized resources. It subscribes SetActive, WizardBack and the Next handler named
 * AdvancedPasswordOptionsPage_WizardNext. The combo box uses DropDownList, so the user can only
 * pick an existing entry.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace EvneTro
{
    partial class SelectFirmware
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
            // The container is disposed only for an explicit dispose with a non-null container.
            // The base class is disposed unconditionally.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFirmware));
            this.cbFirmware = new System.Windows.Forms.ComboBox();
            this.lbAvFirmware = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "The selected router support more firmare. Please select ones";
            this.Banner.Title = "Select a Firmware";
            // 
            // cbFirmware
            // 
            this.cbFirmware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbFirmware, "cbFirmware");
            this.cbFirmware.FormattingEnabled = true;
            this.cbFirmware.Name = "cbFirmware";
            // 
            // lbAvFirmware
            // 
            resources.ApplyResources(this.lbAvFirmware, "lbAvFirmware");
            this.lbAvFirmware.Name = "lbAvFirmware";
            // 
            // SelectFirmware
            // 
            this.Controls.Add(this.lbAvFirmware);
            this.Controls.Add(this.cbFirmware);
            resources.ApplyResources(this, "$this");
            this.Name = "SelectFirmware";
            // 
            // event handlers
            // 
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.SelectFirmware_SetActive);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.AdvancedPasswordOptionsPage_WizardNext);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.SelectFirmware_WizardBack);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.cbFirmware, 0);
            this.Controls.SetChildIndex(this.lbAvFirmware, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
