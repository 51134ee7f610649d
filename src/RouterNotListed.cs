/*
 * Wizard page for a router that is not in the supported list. Two link labels each start their own
 * displayed text through the shell. A checkbox decides where Next goes: checked leads to
 * "DontHaveRouter" and unchecked to "ConnectToLANPort". Back returns to "SelectRouter", and
 * activation only writes a log marker.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using Wizard.UI;

namespace EvneTro
{
    /// <summary>
    /// It inherits from the InternalWizardPage user control.
    /// </summary>
    public partial class RouterNotListed :  InternalWizardPage
    {
        private Label label1;
        private LinkLabel linkDDWRT;
        private readonly WizardContext _context;
        private Label promptLabel;
        private CheckBox cbNoDDWRT;
        private Label label2;
        private LinkLabel linkSupport;   


        public RouterNotListed(WizardContext context)
        {
            this._context = context;
            InitializeComponent();
            base.Caption = Utils.WindowTitle;
            Banner.Title = Properties.Resources.FindSupportedFirmware;
            Banner.Subtitle = "";
        }

        private void RouterNotListed_WizardBack(object sender, WizardPageEventArgs e) {
            e.NewPage = "SelectRouter";

        }

        private void RouterNotListed_WizardNext(object sender, WizardPageEventArgs e)
        {
            // The checkbox is the only input that changes the route. It is read when Next is
            // pressed, not when it is clicked.
            if (cbNoDDWRT.Checked) e.NewPage = "DontHaveRouter";
            else e.NewPage = "ConnectToLANPort";

        }

        private Label labelBeforeProcede;


        private void linkSupport_Click(object sender, EventArgs e)
        {
            // The label's own text is passed to Process.Start, so the resource text of this link
            // must be a launchable address.
            System.Diagnostics.Process.Start(linkSupport.Text);
        }

        private void linkDDWRT_Click(object sender, EventArgs e)
        {
            // Follows the same rule as linkSupport_Click: the text loaded from resources is what
            // gets launched.
            System.Diagnostics.Process.Start(linkDDWRT.Text);
        }

        private void RouterNotListed_SetActive(object sender, CancelEventArgs e)
        {
            Utils.AddToLog("SECTION ROUTER NOT LISTED", false);
        }



    }
}
