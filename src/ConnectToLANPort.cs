/*
 * Wizard page that asks the user to cable the computer to the device and checks that link before
 * going on. On Next it refuses to continue while the internet is reachable, then probes the device
 * over HTTP and picks the following page from the firmware state in the shared context. On Back it
 * picks the earlier page from the same flags. On activation it logs the section and shows an
 * access point or router picture.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Wizard.UI;

namespace EvneTro
{
    public partial class ConnectToLANPort : InternalWizardPage
    {
       
        /// <summary>
        /// Holds the chosen router, firmware and flags that all three handlers read.
        /// </summary>
        readonly WizardContext _context;
        public ConnectToLANPort(WizardContext context)
        {            
            _context = context;
            InitializeComponent();
            Caption = Utils.WindowTitle;

            Banner.Title = global::EvneTro.Properties.Resources.RouterConnection;
            Banner.Subtitle = global::EvneTro.Properties.Resources.ConnectPCtoRouter;
        }
       

        /// <summary>
        /// Leaves e.NewPage unset on every failure and sets e.Cancel, so the wizard stays on this
        /// page.
        /// </summary>
        private void ConnectToLANPort_WizardNext(object sender, WizardPageEventArgs e)
        {
            Utils.SetCursor(ParentForm, true);
            
            // A reachable internet is taken as the computer not being cabled to the device alone,
            // so moving on is blocked.
            if (Utils.IsInernetAvailable())
            {
                Utils.SetCursor(ParentForm, false);
                MessageBox.Show(global::EvneTro.Properties.Resources.ComputerConnectedToInternet);
                e.Cancel = true;
            }
            else
            {
                // The default address is used whenever no listed router supplies its own ConfigIP.
                string ip;
                if (_context.FirmwareAlreadyInstalled)
                    ip = Utils.DefaultWrtIP;  // <-- glitch, we can't know what an R with custom firmware is using
                else
                    if(_context.RouterNotListed)
                        ip = Utils.DefaultWrtIP;
                    else
                        ip = _context.SelectedRouter.ConfigIP;


                // Each probe is given 5000 as its limit. The fallback address is tried only when
                // custom firmware is already installed.
                if (Utils.TestHttpConnection(ip, 5000) || (_context.FirmwareAlreadyInstalled && Utils.TestHttpConnection(Utils.DefaultVelneViaIP, 5000)))
                {
                    // && binds tighter than ||, so an installed firmware or a router that is not
                    // listed goes to ApplyConfig even when SelectedFirmware is null.
                    if (_context.SelectedFirmware != null && _context.SelectedFirmware.AutoUploadFromFromFactory==true || _context.FirmwareAlreadyInstalled || _context.RouterNotListed)
                        e.NewPage = "ApplyConfig";
                    else
                        e.NewPage = "ManualFirmwareInstallation";
                }
                else
                {
                    // With no selected router, the message shows fixed credentials instead of the
                    // router's own.
                    if(_context.SelectedRouter != null)
                        MessageBox.Show(string.Format(global::EvneTro.Properties.Resources.UnableToConnectToLan, ip, _context.SelectedRouter.ConfigUsername, _context.SelectedRouter.ConfigPassword));
                    else
                        MessageBox.Show(string.Format(global::EvneTro.Properties.Resources.UnableToConnectToLan, ip, "root", "admin"));
                    e.Cancel = true;
                }
                Utils.SetCursor(ParentForm, false);
            }            
        }

        private void ConnectToLANPort_WizardBack(object sender, WizardPageEventArgs e)
        {
            if (_context.RouterNotListed)
                e.NewPage = "RouterNotListed";
            else
            {
                if (_context.FirmwareAlreadyInstalled) // no firmware page because there are no firmware to download
                    e.NewPage = "SelectRouter";
                else
                {
                    // With one supported firmware, Back skips the firmware choice and returns to
                    // router selection.
                    if (_context.SupportedFirmwareList.Count == 1)
                        e.NewPage = "SelectRouter";
                    else
                        e.NewPage = "SelectFirmware";
                }
            }
        }

        private void ConnectToLANPort_SetActive(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Utils.AddToLog("SECTION CONNECT LAN PORT", false);

            picLAN.Width = lbLAN.Width;

            // A null router falls to the router picture, so the access point picture needs a
            // selected router whose Router flag is false.
            if (_context.SelectedRouter != null && !_context.SelectedRouter.Router)
                picLAN.Image = global::EvneTro.Properties.Resources.PC_AccessPoint;	
            else
                picLAN.Image = global::EvneTro.Properties.Resources.PC_Router;
        }
    }
}
