using System;
using System.Windows.Forms;
using Wizard.UI;

namespace EvneTro
{
    public partial class DontHaveRouter : InternalWizardPage
    {
        /// <summary>
        /// Shared state for the whole wizard; this page only reads it to decide navigation and does
        /// not own or dispose it.
        /// </summary>
        private readonly WizardContext _context;

        public DontHaveRouter(WizardContext context)
        {
            _context = context;
            InitializeComponent();

            Caption = Utils.WindowTitle;
            Banner.Title = Properties.Resources.HowToBuyARouter;
            Banner.Subtitle = "";
        }

        private void DontHaveRouter_WizardBack(object sender, WizardPageEventArgs e)
        {
            // Going back always lands on router selection, since only that page's Next handler
            // routes here.
            e.NewPage = "SelectRouter";
        }

        private void DontHaveRouter_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Utils.AddToLog("SECTION DON'T HAVE A ROUTER", false);
            // This is a dead end of the wizard, so Finish is offered, and Back returns to router
            // selection through the handler above.
            SetWizardButtons(WizardButtons.Back | WizardButtons.Finish);
        }


        private void linkLabelOrder_Click(object sender, EventArgs e)
        {
            // The link label's own text is passed to the shell, so the label must hold a full
            // address for the default handler to open it.
            System.Diagnostics.Process.Start(linkLabelOrder.Text);
        }
    }
}
