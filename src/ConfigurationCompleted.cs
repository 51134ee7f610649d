/*
 * Shows the last wizard page. On activation it logs the section and picks a test picture and tip
 * wording based on whether the chosen device is a router. It then leaves only Finish enabled. The
 * selected device comes from the shared WizardContext that earlier pages fill in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;
using EvneTro.Properties;

namespace EvneTro
{
   public class ConfigurationCompleted : Wizard.UI.InternalWizardPage
   {
      private readonly WizardContext _context;
      private Label lbWANTip;
      private PictureBox picWAN;
      private System.ComponentModel.IContainer components = null;

      public ConfigurationCompleted(WizardContext context)
      {
         _context = context;
         InitializeComponent();
         // These values are set after InitializeComponent, so the resource strings replace the
         // caption and banner texts it assigns.
         Caption = Utils.WindowTitle;
         this.Banner.Title = Resources.ConfigurationCompleted;
         this.Banner.Subtitle = Resources.TestHotspot;
      }

      private void ConfigurationCompleted_SetActive(object sender, CancelEventArgs e)
      {
         Utils.AddToLog("SECTION CONFIGURATION COMPLETED", false);

         // Keeps the picture as wide as the tip label on every activation.
         picWAN.Width = lbWANTip.Width;

         // A null selection falls to the else branch and keeps the router picture. Both Replace
         // calls run whatever language the text is in, and a phrase that isn't present leaves the
         // text unchanged. After one replacement, a later activation finds nothing more to
         // replace.
         if (_context.SelectedRouter != null && !_context.SelectedRouter.Router)
         {
            picWAN.Image = Resources.Test_WiFi_Access_Point;
            lbWANTip.Text = lbWANTip.Text.Replace("router's WAN", "Access Point LAN");
            lbWANTip.Text = lbWANTip.Text.Replace("WAN del router", "LAN dell'Access Point");
         }
         else
            picWAN.Image = Resources.Test_WiFi;

         SetWizardButtons(WizardButtons.Finish);
      }

      #region Windows Form Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationCompleted));
            this.lbWANTip = new System.Windows.Forms.Label();
            this.picWAN = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picWAN)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "Test your hotspot";
            this.Banner.Title = "Configutation completed";
            // 
            // lbWANTip
            // 
            this.lbWANTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.lbWANTip.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lbWANTip, "lbWANTip");
            this.lbWANTip.Name = "lbWANTip";
            // 
            // picWAN
            // 
            this.picWAN.BackColor = System.Drawing.Color.White;
            this.picWAN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picWAN.Image = global::EvneTro.Properties.Resources.Test_WiFi;
            resources.ApplyResources(this.picWAN, "picWAN");
            this.picWAN.Name = "picWAN";
            this.picWAN.TabStop = false;
            // 
            // ConfigurationCompleted
            // 
            this.Controls.Add(this.lbWANTip);
            this.Controls.Add(this.picWAN);
            this.Name = "ConfigurationCompleted";
            resources.ApplyResources(this, "$this");
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.ConfigurationCompleted_SetActive);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.picWAN, 0);
            this.Controls.SetChildIndex(this.lbWANTip, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picWAN)).EndInit();
            this.ResumeLayout(false);

      }
      #endregion
   }
}
