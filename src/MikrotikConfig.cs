/*
 * Final wizard page that sends a router configuration script over SSH. When activated it logs a
 * section marker and offers only Finish. Send fetches the script for the selected location and the
 * chosen port, connects with the typed address and credentials, runs the script, and reports the
 * result. View fetches the same script and shows it in a separate window. The Back handler does
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Wizard.UI;

namespace EvneTro
{
    /// <summary>
    /// It inherits from the InternalWizardPage user control.
    /// </summary>
    public partial class MikrotikConfig :  InternalWizardPage
    {        
    private Label lbTips;
    private GroupBox gbInfos;
    private Label lbPassword;
    private TextBox tbPassword;
    private Label lbUsername;
    private TextBox tbUsername;
    private Label lbAddress;
    private TextBox tbIP;

        /// <summary>
        /// Shared wizard state; this page reads ApiClient and SelectedLocationID from it.
        /// </summary>
        private readonly WizardContext _context;


        public MikrotikConfig(WizardContext context)
        {
            this._context = context;
            InitializeComponent();
            base.Caption = Utils.WindowTitle;
            Banner.Title = Properties.Resources.MikrotikRouter;
            Banner.Subtitle = Properties.Resources.SendConfigurationScript;
        }

        /// <summary>
        /// Leaves e.NewPage untouched.
        /// </summary>
        private void DontHaveRouter_WizardBack(object sender, WizardPageEventArgs e) {
   

        }

        private void DontHaveRouter_SetActive(object sender, CancelEventArgs e)
        {
            Utils.AddToLog("SECTION MIKROTIK", false);
            // Only Finish is offered, so Back and Next are not enabled from this page.
            base.SetWizardButtons(WizardButtons.Finish);
        }

        private void linkLabelOrder_Click(object sender, EventArgs e)
        {
        }
    private Label lbPort;
    private ComboBox cbPort;
    private Button btSend;
    private Button btView;

        private void btSend_Click(object sender, EventArgs e)
        {
            // Uses the same arguments as btView_Click, so View shows exactly what Send would send
            // for the current port text.
            string s = _context.ApiClient.GetScript(_context.SelectedLocationID, 2, cbPort.Text);
            Utils.SetCursor(ParentForm, true);
            // A null session means the connection could not be made, and the else branch below
            // handles that case.
            Tamir.SharpSsh.SshExec exec = Utils.SSHConnect(tbIP.Text, tbUsername.Text, tbPassword.Text);
             if (exec != null)
            {
                              
                // An empty string from the router counts as success; any other text is shown and
                // logged as the error.
                // Every path in this block closes the session and restores the cursor, since it
                // was set to busy before connecting.
                try { string err = exec.RunCommand(s);
                    exec.Close();
                    Utils.SetCursor(ParentForm, false);
                    if (err == "")
                        MessageBox.Show(Properties.Resources.ScriptSent);
                    else
                    {
                        Utils.AddToLog("Mikrotik send script error: " + err, true);
                        MessageBox.Show(Properties.Resources.SendingFailed + " \n" + err);
                    }
                }
                catch (Exception ex) {
                    exec.Close();
                    Utils.AddToLog("Mikrotik : " + ex.Message, true);
                    Utils.SetCursor(ParentForm, false);
                    MessageBox.Show(Properties.Resources.SendingFailed + " \n" + ex.Message);
                }       
 

            }
            else {
                Utils.SetCursor(ParentForm, false);
                // The message shown to the user contains the typed password, while the logged copy
                // on the next line puts asterisks in its place.
                string error = string.Format(Properties.Resources.UnableToContactRouter, tbIP.Text, tbUsername.Text, tbPassword.Text);
                Utils.AddToLog("Mikrotik : " + string.Format(Properties.Resources.UnableToContactRouter, tbIP.Text, tbUsername.Text, "********"), true);
                MessageBox.Show(error);               
            }

        }

        private void btView_Click(object sender, EventArgs e)
        {
            // Each click makes a new API call and opens a new modeless window. Earlier windows
            // stay open.
            ShowScript sc = new ShowScript(_context.ApiClient.GetScript(_context.SelectedLocationID, 2, cbPort.Text));
            sc.Show();
        }





    }
}
