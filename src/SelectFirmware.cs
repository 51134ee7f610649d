using System;
using System.Windows.Forms;

using Wizard.UI;
using Newtonsoft.Json;
using System.ComponentModel;

namespace EvneTro
{
    /// <summary>
    /// It inherits from the InternalWizardPage user control.
    /// </summary>
    public partial class SelectFirmware :  InternalWizardPage
    {
        
        
        private readonly WizardContext _context;
        private ComboBox cbFirmware;
        private Label lbAvFirmware;

        public SelectFirmware(WizardContext context)
        {
            this._context = context;
            InitializeComponent();
            base.Caption = Utils.WindowTitle;
            Banner.Subtitle = Properties.Resources.PleaseSelectFirmware;
            Banner.Title = Properties.Resources.SelectAFirmware;
        }

        private void AdvancedPasswordOptionsPage_WizardNext(object sender, WizardPageEventArgs e)
        {
            // The combo items were added in list order, so the selected index addresses the same
            // entry in SupportedFirmwareList.
            int selRow = cbFirmware.SelectedIndex;
            _context.SelectedFirmware = _context.SupportedFirmwareList[selRow];
            _context.ToDo = 6;

            if (!string.IsNullOrEmpty(_context.SelectedFirmware.FirmwareMiniImageUrl)) _context.ToDo++;
            Utils.AddToLog("Firmware selected: "+ _context.SelectedFirmware.FirmwareDescription, false);
            e.NewPage = "DownloadFirmware"; 

        }

        private void SelectFirmware_WizardBack(object sender, WizardPageEventArgs e)
        {
            e.NewPage = "SelectRouter";
        }

        private void EnableControls()
        {
            base.SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
        }

        private void gvFirmware_SelectionChanged(object sender, EventArgs e)
        {
            EnableControls();
        }

        private void SelectFirmware_SetActive(object sender, CancelEventArgs e)
        {
            Utils.AddToLog("SECTION SELECT FIRMWARE", false);
            // Cleared on every visit so that returning to this page does not append duplicate
            // entries.
            cbFirmware.Items.Clear();
            foreach (SupportedFirmwareDTO fir in _context.SupportedFirmwareList)
            {
                cbFirmware.Items.Add(fir.FirmwareDescription);
                // Later recommended entries override earlier ones. With entries A, B recommended
                // and C recommended, index 2 stays selected.
                if (fir.recommended) cbFirmware.SelectedIndex = cbFirmware.Items.Count -1;
            }
           // With an empty list, setting index 0 throws ArgumentOutOfRangeException.
           if(cbFirmware.SelectedIndex == -1) cbFirmware.SelectedIndex = 0;
           // Back and Next are enabled here without condition, because a selection exists once the
           // lines above have run.
           EnableControls();
          

        }

    }
}
