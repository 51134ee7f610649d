/*
 * Designer half of MikrotikConfig. It builds a group box holding the address, username and
 * password text boxes, a port combo box filled with nine resource strings, and Send and View
 * buttons wired to their click handlers. Only SetActive and WizardBack are subscribed, so this
 * page has no Next handler. Dispose releases the component container.
 */
namespace EvneTro
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using Wizard.UI;

    partial class MikrotikConfig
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
            // The container is disposed only when disposing is true and it is not null. The base
            // class is disposed either way.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MikrotikConfig));
            this.lbTips = new System.Windows.Forms.Label();
            this.gbInfos = new System.Windows.Forms.GroupBox();
            this.lbPassword = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.lbUsername = new System.Windows.Forms.Label();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.lbAddress = new System.Windows.Forms.Label();
            this.tbIP = new System.Windows.Forms.TextBox();
            this.lbPort = new System.Windows.Forms.Label();
            this.cbPort = new System.Windows.Forms.ComboBox();
            this.btSend = new System.Windows.Forms.Button();
            this.btView = new System.Windows.Forms.Button();
            this.gbInfos.SuspendLayout();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "Send configuration script";
            this.Banner.Title = "Mikrotik router";
            // 
            // lbTips
            // 
            this.lbTips.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lbTips.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbTips, "lbTips");
            this.lbTips.Name = "lbTips";
            // 
            // gbInfos
            // 
            this.gbInfos.Controls.Add(this.lbPassword);
            this.gbInfos.Controls.Add(this.tbPassword);
            this.gbInfos.Controls.Add(this.lbUsername);
            this.gbInfos.Controls.Add(this.tbUsername);
            this.gbInfos.Controls.Add(this.lbAddress);
            this.gbInfos.Controls.Add(this.tbIP);
            resources.ApplyResources(this.gbInfos, "gbInfos");
            this.gbInfos.Name = "gbInfos";
            this.gbInfos.TabStop = false;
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
            // 
            // lbAddress
            // 
            resources.ApplyResources(this.lbAddress, "lbAddress");
            this.lbAddress.Name = "lbAddress";
            // 
            // tbIP
            // 
            resources.ApplyResources(this.tbIP, "tbIP");
            this.tbIP.Name = "tbIP";
            // 
            // lbPort
            // 
            resources.ApplyResources(this.lbPort, "lbPort");
            this.lbPort.Name = "lbPort";
            // 
            // cbPort
            // 
            this.cbPort.FormattingEnabled = true;
            this.cbPort.Items.AddRange(new object[] {
            resources.GetString("cbPort.Items"),
            resources.GetString("cbPort.Items1"),
            resources.GetString("cbPort.Items2"),
            resources.GetString("cbPort.Items3"),
            resources.GetString("cbPort.Items4"),
            resources.GetString("cbPort.Items5"),
            resources.GetString("cbPort.Items6"),
            resources.GetString("cbPort.Items7"),
            resources.GetString("cbPort.Items8")});
            resources.ApplyResources(this.cbPort, "cbPort");
            this.cbPort.Name = "cbPort";
            // 
            // btSend
            // 
            resources.ApplyResources(this.btSend, "btSend");
            this.btSend.Name = "btSend";
            this.btSend.UseVisualStyleBackColor = true;
            this.btSend.Click += new System.EventHandler(this.btSend_Click);
            // 
            // btView
            // 
            resources.ApplyResources(this.btView, "btView");
            this.btView.Name = "btView";
            this.btView.UseVisualStyleBackColor = true;
            this.btView.Click += new System.EventHandler(this.btView_Click);
            // 
            // MikrotikConfig
            // 
            this.Controls.Add(this.btView);
            this.Controls.Add(this.btSend);
            this.Controls.Add(this.cbPort);
            this.Controls.Add(this.lbPort);
            this.Controls.Add(this.gbInfos);
            this.Controls.Add(this.lbTips);
            resources.ApplyResources(this, "$this");
            this.Name = "MikrotikConfig";
            // 
            // event handlers
            // 
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.DontHaveRouter_SetActive);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.DontHaveRouter_WizardBack);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.lbTips, 0);
            this.Controls.SetChildIndex(this.gbInfos, 0);
            this.Controls.SetChildIndex(this.lbPort, 0);
            this.Controls.SetChildIndex(this.cbPort, 0);
            this.Controls.SetChildIndex(this.btSend, 0);
            this.Controls.SetChildIndex(this.btView, 0);
            this.gbInfos.ResumeLayout(false);
            this.gbInfos.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
