using System.ComponentModel;
using System.Windows.Forms;

using Wizard.UI;
using System.Diagnostics;
using Newtonsoft.Json;
namespace EvneTro
{
    /// <summary>
    /// It inherits from the InternalWizardPage user control.
    /// </summary>
    public partial class ManualFirmwareInstallation :  InternalWizardPage
    {
        private readonly WizardContext _context;
        private Label labelCommon;
        /// <summary>
        /// Holds the unformatted label template, so that each activation formats from the original
        /// placeholders and not from text that an earlier visit already filled in.
        /// </summary>
        private string commonText;
        private Label promptLabel;

        public ManualFirmwareInstallation(WizardContext context)
        {
            this._context = context;
            InitializeComponent();
            base.Caption = Utils.WindowTitle;
            Banner.Title = Properties.Resources.ManuaFirmwareInstallation;
            Banner.Subtitle = "";
            // Read only after InitializeComponent, because that call creates labelCommon and loads
            // its text from resources.
            commonText = labelCommon.Text;
        }

        private void ManualFirmwareInstallation_WizardBack(object sender, WizardPageEventArgs e) {
            e.NewPage = "ConnectToLANPort";
        }

        private void ManualFirmwareInstallation_WizardNext(object sender, WizardPageEventArgs e)
        {
            e.NewPage = "ApplyConfig";
            // Odd values drop by 1 and even values by 2. For example, 7 becomes 6 and 6 becomes 4.
            if ((_context.ToDo & 1) != 0) _context.ToDo--;
            else _context.ToDo -= 2;
        }
        private Label labelBeforeProcede;

        private void ManualFirmwareInstallation_SetActive(object sender, CancelEventArgs e)
        {
            Utils.AddToLog("SECTION MANUAL FIRMWARE INSTALLATION", false);
            base.SetWizardButtons(WizardButtons.Back | WizardButtons.Next);
            // Process.Start hands the path returned for false to the shell, which opens a browser
            // window for a directory.
            Process.Start(Utils.FirmwareFolder(false));
            string localFileName;
            string firmwareFolderName = Utils.FirmwareFolder(true);
            if ((_context.ToDo & 1) == 0) 
            {
                localFileName = Utils.FirmwareLocalFilename(_context.SelectedFirmware, false, true);                    
            }
            else 
            {
                localFileName = Utils.FirmwareLocalFilename(_context.SelectedFirmware, true, true);
            }


            // The template's placeholders {0} to {4} receive the address, username, password, file
            // name and folder name in that order. A placeholder above {4} makes string.Format
            // throw a FormatException.
            labelCommon.Text = string.Format(commonText, _context.SelectedRouter.ConfigIP, 
                    _context.SelectedRouter.ConfigUsername, _context.SelectedRouter.ConfigPassword,
                                localFileName, firmwareFolderName);


            
        }




    }
}
