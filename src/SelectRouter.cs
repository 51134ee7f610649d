using System;
using System.Windows.Forms;
using Wizard.UI;
using System.Collections.Generic;

namespace EvneTro
{
    public partial class SelectRouter : InternalWizardPage
    {
        private readonly WizardContext _context;
        /// <summary>
        /// A single static font object is shared by every instance and every column, so no font is
        /// created per activation.
        /// </summary>
        private static readonly System.Drawing.Font CellFont = new System.Drawing.Font("Microsoft Sans Serif", 8f, System.Drawing.FontStyle.Regular);

        public SelectRouter(WizardContext context)
        {
            _context = context;
            InitializeComponent();

            Caption = Utils.WindowTitle;
            Banner.Subtitle = Properties.Resources.PleaseSelectRouter;
            Banner.Title = Properties.Resources.RouterSelection;
        }

        /// <summary>
        /// Each space-separated word is matched on its own and any match is appended; a router
        /// matching two words is listed once.
        /// </summary>
        private List<SupportedRouterDTO> GetRouters(string wizModelFilter)
        {
            try
            {
                List<SupportedRouterDTO> ret = new List<SupportedRouterDTO>();

                // A null or empty search returns the shared SupportedRouters list itself rather
                // than a copy. A search of only spaces is not empty, so it yields an empty list.
                if (!String.IsNullOrEmpty(wizModelFilter))
                {
                    // Splitting on single spaces gives empty items for repeated spaces; the Trim
                    // check below skips them.
                    string[] filters = wizModelFilter.Trim().Split(new char[] { ' ' });

                    foreach (string filter in filters)
                    {
                        if (filter.Trim() != "")
                        {
                            string filter2 = filter.Replace('-', ' ');
                            // Each word is tried three ways: as typed, with dashes as spaces, and
                            // with dashes removed. For example, "tplink" fails the first two
                            // against a vendor "TP-LINK", but the dash-free form "TPLINK" matches.
                            string filter3 = filter.Replace("-", "");

                            // Contains uses reference equality, since the DTO does not override
                            // Equals, so duplicates are detected only when they are the same
                            // object from the context list.
                            foreach (SupportedRouterDTO item in _context.SupportedRouters)
                                if ((item.VendorName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) != -1)
                                || (item.Model.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) != -1)
                                || (item.VendorName.Replace('-', ' ').IndexOf(filter2, StringComparison.InvariantCultureIgnoreCase) != -1)
                                || (item.Model.Replace('-', ' ').IndexOf(filter2, StringComparison.InvariantCultureIgnoreCase) != -1)
                                || (item.VendorName.Replace("-", "").IndexOf(filter3, StringComparison.InvariantCultureIgnoreCase) != -1)
                                || (item.Model.Replace("-", "").IndexOf(filter3, StringComparison.InvariantCultureIgnoreCase) != -1))
                                    if (!ret.Contains(item))
                                        ret.Add(item);
                        }
                    }
                }
                else
                    return _context.SupportedRouters;

                return ret;
            }
            catch
            {
                // Any exception, such as a null SupportedRouters list or a null VendorName or
                // Model, makes the whole result null.
                return null;
            }
        }

        private void EnableControls()
        {
            // The grid allows no multi-select, so one selected row is the most it can have. Any
            // ticked box counts as a choice even with no row selected.
            if (((gvRouters.SelectedRows.Count == 1) || (cbDontHaveRouter.Checked) || (cbNotListed.Checked)) || (cbFirmwareAlreadyInstalled.Checked))
                SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            else
                SetWizardButtons(WizardButtons.Back);

            // The grid is disabled while any alternative is ticked; RowPrePaint uses this Enabled
            // state to grey the rows.
            gvRouters.Enabled = (!cbDontHaveRouter.Checked) && (!cbNotListed.Checked) && (!cbFirmwareAlreadyInstalled.Checked);
        }

        private void PasswordPage_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Utils.AddToLog("SECTION SELECT ROUTER MODEL", false);

            try
            {
                // The grid is rebound on every activation, so returning to this page applies the
                // current search text. The cleared selection means no router counts as picked
                // until the user clicks one.
                gvRouters.DataSource = GetRouters(tbSearch.Text);
                gvRouters.ClearSelection();
                gvRouters.RowHeadersVisible = false;

                foreach (DataGridViewColumn gridCol in gvRouters.Columns)
                {
                    // Mono names generated columns after their DisplayName; the lookups below use
                    // the property name, as .NET does.
                    gridCol.Name = gridCol.DataPropertyName;
                    gridCol.DefaultCellStyle.Font = CellFont;
                }
                // Sizes the grid so its right margin equals its left one.
                gvRouters.Width = this.Width - gvRouters.Left * 2;

                // A missing column makes this lookup return null, and the access then throws; for
                // example, a null data source leaves no columns at all. The catch below only logs
                // that.
                gvRouters.Columns["VendorName"].HeaderText = Properties.Resources.Vendor;
                gvRouters.Columns["VendorName"].DisplayIndex = 0;
                gvRouters.Columns["Model"].HeaderText = Properties.Resources.Model;
                gvRouters.Columns["Model"].DisplayIndex = 1;
                gvRouters.Columns["Version"].HeaderText = Properties.Resources.Version;
                gvRouters.Columns["Version"].DisplayIndex = 2;
                gvRouters.Columns["Version"].Width = 80;
                gvRouters.Columns["FirmwareList"].HeaderText = "Firmware";
                gvRouters.Columns["FirmwareList"].DisplayIndex = 3;
                gvRouters.Columns["SupportedRouterID"].Visible = false;
            }
            catch (Exception ex)
            {
                Utils.AddToLog("Select router section init: " + ex.Message, true);
            }
            // Button state is refreshed even when the grid setup failed, so Back stays available.
            tbSearch.Focus();
            EnableControls();
        }

        private void PasswordPage_WizardNext(object sender, WizardPageEventArgs e)
        {
            _context.ToDo = 0;  //if the wizard goes back, I need to recalculate this.

            //Store selected router
            _context.DontHaveRouter = cbDontHaveRouter.Checked;
            _context.RouterNotListed = cbNotListed.Checked;
            _context.FirmwareAlreadyInstalled = cbFirmwareAlreadyInstalled.Checked;
            // Cleared so that the checkbox paths never carry a router chosen on an earlier pass.
            _context.SelectedRouter = null;

            // The checks run in a fixed priority order, but the Click handlers already keep at
            // most one box ticked.
            if (_context.DontHaveRouter)
                e.NewPage = "DontHaveRouter";
            else
            {
                if (_context.RouterNotListed)
                    e.NewPage = "RouterNotListed";
                else
                {
                    if (_context.FirmwareAlreadyInstalled)
                    {
                        Utils.AddToLog("FirmwareAlreadyInstalled", false);
                        e.NewPage = "ConnectToLANPort";
                        _context.ToDo = 4;
                    }
                    else
                    {
                        // Reaching this line means no box is ticked, so EnableControls allowed
                        // Next only with exactly one selected row, and index 0 exists.
                        _context.SelectedRouter = (SupportedRouterDTO)gvRouters.SelectedRows[0].DataBoundItem;

                        if (_context.SelectedRouter.DDWRTPreinstalled)
                        {
                            // The flag is set even though the box is unticked, so later pages
                            // follow the same path as a ticked "already installed" box. The return
                            // skips the router log line.
                            _context.FirmwareAlreadyInstalled = true;
                            Utils.AddToLog("DDWRT Preinstalled", false);
                            e.NewPage = "ConnectToLANPort";
                            _context.ToDo = 4;
                            return;
                        }

                        Utils.AddToLog("Router selected: " + _context.SelectedRouter.VendorName + " " + _context.SelectedRouter.Model + " " + _context.SelectedRouter.Version, false);

                        // Routers with VendorID 5 skip the firmware lookup and go to the
                        // MikrotikConfig page.
                        if (_context.SelectedRouter.VendorID == 5)
                        {
                            e.NewPage = "MikrotikConfig";
                            _context.ToDo = 4;
                        }
                        else

                        {
                            // The wait cursor covers the blocking API call and is reset on both
                            // the failure and the success path.
                            Utils.SetCursor(ParentForm, true);
                            _context.SupportedFirmwareList = _context.ApiClient.GetSupportedFirmware(_context.SelectedRouter.SupportedRouterID);

                            // A null list means the request failed. Cancelling keeps the user on
                            // this page so they can retry after connecting.
                            if (_context.SupportedFirmwareList == null)
                            {
                                Utils.SetCursor(ParentForm, false);
                                e.Cancel = true;
                                MessageBox.Show(Properties.Resources.PleaseConnectToInternet);
                                return;
                            }
                            Utils.SetCursor(ParentForm, false);

                            // A single firmware is chosen automatically. Zero entries, like
                            // several, go to SelectFirmware.
                            if (_context.SupportedFirmwareList.Count == 1)
                            {
                                _context.SelectedFirmware = _context.SupportedFirmwareList[0];
                                Utils.AddToLog("Firmware selected: " + _context.SelectedFirmware.FirmwareDescription, false);
                                _context.ToDo = 6;
                                if (!string.IsNullOrEmpty(_context.SelectedFirmware.FirmwareMiniImageUrl))
                                    _context.ToDo++;
                                e.NewPage = "DownloadFirmware";
                            }
                            else
                            {
                                e.NewPage = "SelectFirmware";
                            }
                        }
                    }
                }
            }
        }

        private void SelectRouter_WizardBack(object sender, WizardPageEventArgs e)
        {
            // Back goes to location selection only when there was more than one location to choose
            // from.
            if (_context.Locations.Count > 1)
                e.NewPage = "SelectLocation";
            else
                e.NewPage = "VelneViaAccount";
        }

        /// <summary>
        /// The grid's selection and click events and all three checkboxes' CheckedChanged events
        /// are wired to this handler, so every change refreshes the buttons.
        /// </summary>
        private void gvRouters_SelectionChanged(object sender, EventArgs e)
        {
            Utils.AddToLog("selection changed", false);
            EnableControls();
        }

        private void cbNotListed_Click(object sender, EventArgs e)
        {
            // The three Click handlers keep the alternatives mutually exclusive. Unticking the
            // other boxes raises their CheckedChanged, which runs EnableControls again, and the
            // cleared selection drops any picked row.
            cbDontHaveRouter.Checked = false;
            cbFirmwareAlreadyInstalled.Checked = false;
            gvRouters.ClearSelection();
        }

        private void cbDontHaveRouter_Click(object sender, EventArgs e)
        {
            cbNotListed.Checked = false;
            cbFirmwareAlreadyInstalled.Checked = false;
            gvRouters.ClearSelection();
        }
        
        private void cbFirmwareAlreadyInstalled_Click(object sender, EventArgs e)
        {
            cbDontHaveRouter.Checked = false;
            cbNotListed.Checked = false;
            gvRouters.ClearSelection();
        }


        private void gvRouters_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Rows are painted white or light grey depending on whether any alternative has
            // disabled the grid.
            if (gvRouters.Enabled)
                gvRouters.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.White;
            else
                gvRouters.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            // The grid is refiltered on every change of the text, using the same matching rules as
            // on activation.
            gvRouters.DataSource = GetRouters(tbSearch.Text);
        }


    }
}
