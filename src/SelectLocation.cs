/*
 * Wizard page for choosing a location from the context's Locations list. On activation it binds
 * the list to a grid, clears the selection and fits the grid's size and font. Next is enabled only
 * while exactly one row is selected. Next stores that row's LocationID and goes to "SelectRouter",
 * and Back goes to "VelneViaAccount".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Wizard.UI;
using Newtonsoft.Json;

namespace EvneTro
{
    /// <summary>
    /// It inherits from the InternalWizardPage user control.
    /// </summary>
    public partial class SelectLocation :  InternalWizardPage
    {
      
        private readonly WizardContext _context;
        private DataGridView gvLocations;
        /// <summary>
        /// Static, so one font object is created once and shared by every instance of this page.
        /// </summary>
        private static readonly System.Drawing.Font CellFont = new System.Drawing.Font("Microsoft Sans Serif", 10, System.Drawing.FontStyle.Regular);

        public SelectLocation(WizardContext context)
        {
            this._context = context;
            InitializeComponent();
            base.Caption = Utils.WindowTitle;
            Banner.Subtitle = Properties.Resources.SelectALocation;
            Banner.Title = Properties.Resources.LocationSelection;
        }

        private void SelectLocation_WizardNext(object sender, WizardPageEventArgs e)
        {
            // EnableControls enables Next only with exactly one selected row, so index 0 exists
            // here. Because the grid is bound straight to Locations, the row index matches the
            // list index.
            int selRow = gvLocations.SelectedRows[0].Index;
            _context.SelectedLocationID = _context.Locations[selRow].LocationID;

            
            e.NewPage = "SelectRouter";
            


        }

        private void EnableControls() {
            // Fewer or more than one selected row leaves only Back enabled.
            if (gvLocations.SelectedRows.Count == 1) base.SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else base.SetWizardButtons(WizardButtons.Back);
        }

        private void SelectLocation_SetActive(object sender, CancelEventArgs e)
        {
            Utils.AddToLog("SECTION SELECT LOCATION", false);
            gvLocations.DataSource = _context.Locations;
            // Leaves no row selected after binding, so Next stays disabled until the user picks a
            // row.
            gvLocations.ClearSelection();
            gvLocations.RowHeadersVisible = false;

            // Under 10 locations, the grid shrinks to the helper's computed height plus 2 pixels.
            // With 10 or more it keeps the designer height.
            if (_context.Locations.Count < 10) gvLocations.Height = Utils.GetDataGridViewHeight(gvLocations) + 2;
            foreach (DataGridViewColumn col in gvLocations.Columns) {
                col.DefaultCellStyle.Font = CellFont;
            }
            // Keeps equal margins on both sides. For example, a page 500 wide with the grid at
            // Left 20 gives a grid width of 460.
            gvLocations.Width = this.Width - gvLocations.Left * 2;
            EnableControls();
        }

        /// <summary>
        /// Also subscribed to the grid's Click event, so the buttons are re-evaluated on clicks as
        /// well as on selection changes.
        /// </summary>
        private void gvLocations_SelectionChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void SelectLocation_WizardBack(object sender, WizardPageEventArgs e)
        {
             e.NewPage = "VelneViaAccount";
        }

    }
}
