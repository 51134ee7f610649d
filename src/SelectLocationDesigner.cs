/*
 * Designer half of SelectLocation. It sets up a read-only grid with hidden column headers, single
 * full-row selection, filled column widths and no user adding, deleting or resizing of rows. Both
 * SelectionChanged and Click are routed to one handler. It also subscribes the page's SetActive,
 * WizardNext and WizardBack handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard.UI;

namespace EvneTro
{
    partial class SelectLocation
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
            // Frees the container only on explicit disposal when one exists. The base class is
            // disposed either way.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectLocation));
            this.gvLocations = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gvLocations)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "You have more locations, please select the one to configure";
            this.Banner.Title = "Select Location";
            // 
            // gvLocations
            // 
            this.gvLocations.AllowUserToAddRows = false;
            this.gvLocations.AllowUserToDeleteRows = false;
            this.gvLocations.AllowUserToResizeRows = false;
            this.gvLocations.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvLocations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvLocations.ColumnHeadersVisible = false;
            resources.ApplyResources(this.gvLocations, "gvLocations");
            this.gvLocations.MultiSelect = false;
            this.gvLocations.Name = "gvLocations";
            this.gvLocations.ReadOnly = true;
            this.gvLocations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvLocations.SelectionChanged += new System.EventHandler(this.gvLocations_SelectionChanged);
            this.gvLocations.Click += new System.EventHandler(this.gvLocations_SelectionChanged);
            // 
            // SelectLocation
            // 
            this.Controls.Add(this.gvLocations);
            resources.ApplyResources(this, "$this");
            this.Name = "SelectLocation";
            // 
            // event handlers
            // 
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.SelectLocation_SetActive);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.SelectLocation_WizardNext);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.SelectLocation_WizardBack);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.gvLocations, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gvLocations)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
 
    }
}
