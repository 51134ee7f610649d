namespace EvneTro
{
    partial class SelectRouter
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectRouter));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cbNotListed = new System.Windows.Forms.CheckBox();
            this.gvRouters = new System.Windows.Forms.DataGridView();
            this.cbDontHaveRouter = new System.Windows.Forms.CheckBox();
            this.lbSearch = new System.Windows.Forms.Label();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.cbFirmwareAlreadyInstalled = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gvRouters)).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources(this.Banner, "Banner");
            this.Banner.Subtitle = "Please select your router model222";
            this.Banner.Title = "Router Selection";
            // 
            // cbNotListed
            // 
            resources.ApplyResources(this.cbNotListed, "cbNotListed");
            this.cbNotListed.Name = "cbNotListed";
            this.cbNotListed.UseVisualStyleBackColor = true;
            this.cbNotListed.CheckedChanged += new System.EventHandler(this.gvRouters_SelectionChanged);
            this.cbNotListed.Click += new System.EventHandler(this.cbNotListed_Click);
            // 
            // gvRouters
            // 
            this.gvRouters.AllowUserToAddRows = false;
            this.gvRouters.AllowUserToDeleteRows = false;
            this.gvRouters.AllowUserToResizeRows = false;
            this.gvRouters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvRouters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            resources.ApplyResources(this.gvRouters, "gvRouters");
            this.gvRouters.MultiSelect = false;
            this.gvRouters.Name = "gvRouters";
            this.gvRouters.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvRouters.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvRouters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvRouters.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.gvRouters_RowPrePaint);
            this.gvRouters.SelectionChanged += new System.EventHandler(this.gvRouters_SelectionChanged);
            this.gvRouters.Click += new System.EventHandler(this.gvRouters_SelectionChanged);
            // 
            // cbDontHaveRouter
            // 
            resources.ApplyResources(this.cbDontHaveRouter, "cbDontHaveRouter");
            this.cbDontHaveRouter.Name = "cbDontHaveRouter";
            this.cbDontHaveRouter.UseVisualStyleBackColor = true;
            this.cbDontHaveRouter.CheckedChanged += new System.EventHandler(this.gvRouters_SelectionChanged);
            this.cbDontHaveRouter.Click += new System.EventHandler(this.cbDontHaveRouter_Click);
            // 
            // lbSearch
            // 
            resources.ApplyResources(this.lbSearch, "lbSearch");
            this.lbSearch.Name = "lbSearch";
            // 
            // tbSearch
            // 
            resources.ApplyResources(this.tbSearch, "tbSearch");
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // cbFirmwareAlreadyInstalled
            // 
            resources.ApplyResources(this.cbFirmwareAlreadyInstalled, "cbFirmwareAlreadyInstalled");
            this.cbFirmwareAlreadyInstalled.Name = "cbFirmwareAlreadyInstalled";
            this.cbFirmwareAlreadyInstalled.UseVisualStyleBackColor = true;
            this.cbFirmwareAlreadyInstalled.CheckedChanged += new System.EventHandler(this.gvRouters_SelectionChanged);
            this.cbFirmwareAlreadyInstalled.Click += new System.EventHandler(this.cbFirmwareAlreadyInstalled_Click);
            // 
            // SelectRouter
            // 
            this.Controls.Add(this.cbFirmwareAlreadyInstalled);
            this.Controls.Add(this.lbSearch);
            this.Controls.Add(this.tbSearch);
            this.Controls.Add(this.cbDontHaveRouter);
            this.Controls.Add(this.gvRouters);
            this.Controls.Add(this.cbNotListed);
            resources.ApplyResources(this, "$this");
            this.Name = "SelectRouter";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.PasswordPage_SetActive);
            this.WizardNext += new Wizard.UI.WizardPageEventHandler(this.PasswordPage_WizardNext);
            this.WizardBack += new Wizard.UI.WizardPageEventHandler(this.SelectRouter_WizardBack);
            this.Controls.SetChildIndex(this.cbNotListed, 0);
            this.Controls.SetChildIndex(this.Banner, 0);
            this.Controls.SetChildIndex(this.gvRouters, 0);
            this.Controls.SetChildIndex(this.cbDontHaveRouter, 0);
            this.Controls.SetChildIndex(this.tbSearch, 0);
            this.Controls.SetChildIndex(this.lbSearch, 0);
            this.Controls.SetChildIndex(this.cbFirmwareAlreadyInstalled, 0);
            ((System.ComponentModel.ISupportInitialize)(this.gvRouters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbNotListed;
        private System.Windows.Forms.DataGridView gvRouters;
        private System.Windows.Forms.CheckBox cbDontHaveRouter;
        private System.Windows.Forms.Label lbSearch;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.CheckBox cbFirmwareAlreadyInstalled;

    }
}
