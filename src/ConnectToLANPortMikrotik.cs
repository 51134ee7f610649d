/*
 * A wizard page that, on Next, sends a setup script to a MikroTik router and then resets the
 * router so that it runs the script. The Next handler first refuses to go on while the PC can
 * reach the internet. It then uploads the script over FTP and issues the reset over SSH, using the
 * address and credentials held in the shared WizardContext. Only an empty SSH reply moves the
 * wizard to the completion page. Every other outcome shows a message and cancels, so the user
 * stays on this page and can retry.
 */
namespace EvneTro
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;
    using Tamir.SharpSsh;
    using Wizard.UI;
    using FluentFTP;

    public class ConnectToLANPortMikrotik : InternalWizardPage
    {
        /// <summary>
        /// Shared wizard state supplying the router address, username, password and the extra
        /// script text read by the Next handler.
        /// </summary>
        private readonly WizardContext _context;
        private System.ComponentModel.IContainer components;
        private PictureBox picLAN;
        private Label lbLAN;
        private Label lbPressNext;


        //***************************************************************

        public ConnectToLANPortMikrotik( WizardContext context )
        {
            _context = context;
            // The banner title and subtitle assigned by the designer are replaced by the resource
            // strings set just after this call.
            InitializeComponent();
            Caption = Utils.WindowTitle;
            Banner.Title = Properties.Resources.RouterConnection;
            Banner.Subtitle = Properties.Resources.ConnectPCtoRouter;
        }


        //***************************************************************

        private void ConnectToLANPort_WizardNext( object sender, WizardPageEventArgs e )
        {
            Utils.SetCursor( ParentForm, true );
            // The cursor is reset before the message box, and e.Cancel keeps the wizard on this
            // page.
            if( Utils.IsInernetAvailable() )
            {
                Utils.SetCursor( ParentForm, false );
                MessageBox.Show( Properties.Resources.ComputerConnectedToInternet );
                e.Cancel = true;
                return;
            }

            FtpClient client = new FtpClient( _context.IPToSendConfigurationScript );
            client.Credentials = new NetworkCredential( _context.RouterUsernname, _context.RouterPassword );

            try
            {
                client.Connect();
                // The script waits 15 seconds, replaces the DHCP client on ether1 with a fresh
                // enabled one, then appends the context script. The spaces inside the string
                // literals become part of the file text.
                string script = ":delay 15s" +
                           "\r\n                           /ip dhcp-client remove [find interface=ether1]" +
                           "\r\n                           /ip dhcp-client add disabled=no interface=ether1" +
                          "\r\n                          " + _context.ScriptToSend;

                // The local copy is written and uploaded under the same file name. The remote copy
                // is overwritten, and the reset command below refers to that name.
                string scriptFile = System.IO.Path.Combine( Utils.FirmwareFolder( false ), "velnevia.rsc" );
                using( StreamWriter outputFile = File.CreateText( scriptFile ) )
                    outputFile.WriteLine( script );

                client.UploadFile( scriptFile, "velnevia.rsc", FtpRemoteExists.Overwrite );
                client.Disconnect();
            }
            catch
            {
                // This catch covers the FTP connect, the local file write and the upload.
                client.Dispose();
                Utils.SetCursor( ParentForm, false );
                // Two copies of the same message are built. The one shown to the user contains the
                // real password, while the logged one masks it with asterisks.
                string message = string.Format
                    (
                    Properties.Resources.UnableToContactRouter,
                    _context.IPToSendConfigurationScript,
                    _context.RouterUsernname,
                    _context.RouterPassword
                    );
                string logMessage = string.Format
                    (
                    Properties.Resources.UnableToContactRouter,
                    _context.IPToSendConfigurationScript,
                    _context.RouterUsernname,
                    "****"
                    );

                Utils.AddToLog( "Mikrotik : " + logMessage, true );
                MessageBox.Show( message );
                e.Cancel = true;
                return;
            }

            // A null result is treated as an unreachable router and handled in the else branch.
            SshExec ssh = Utils.SSHConnect( _context.IPToSendConfigurationScript, _context.RouterUsernname, _context.RouterPassword );
            if( ssh != null )
            {
                // Wipes the configuration without restoring defaults, and has the router run the
                // uploaded file after the reset.
                string cmd = "/system reset-configuration no-default=yes run-after-reset=\"velnevia.rsc\"";
                try
                {
                    string res = ssh.RunCommand( cmd );
                    ssh.Close();
                    Utils.SetCursor( ParentForm, false );
                    // Only an empty reply counts as success. Any returned text is logged and
                    // shown, and the handler then falls through to the cancel at the end.
                    if( res == "" )
                    {
                        Utils.SetCursor( ParentForm, false );
                        e.NewPage = "ConfigurationCompleted";
                        return;
                    }
                    else
                    {
                        Utils.AddToLog( "Mikrotik send script error: " + res, true );
                        MessageBox.Show( Properties.Resources.SendingFailed + " \n" + res );
                    }
                }
                catch( Exception ex )
                {
                    ssh.Close();
                    Utils.AddToLog( "Mikrotik : " + ex.Message, true );
                    Utils.SetCursor( ParentForm, false );
                    MessageBox.Show( ex.Message );
                }
            }
            else
            {
                Utils.SetCursor( ParentForm, false );
                string message = string.Format
                    (
                    Properties.Resources.UnableToContactRouter,
                    _context.IPToSendConfigurationScript,
                    _context.RouterUsernname,
                    _context.RouterPassword
                    );
                string logMessage = string.Format
                    (
                    Properties.Resources.UnableToContactRouter,
                    _context.IPToSendConfigurationScript,
                    _context.RouterUsernname,
                    "****"
                    );
                Utils.AddToLog( "Mikrotik : " + logMessage, true );
                MessageBox.Show( message );
            }
            // Reached by every SSH path except success.
            Utils.SetCursor( ParentForm, false );
            e.Cancel = true;
        }


        //***************************************************************

        private void ConnectToLANPort_WizardBack( object sender, WizardPageEventArgs e )
        {
            // Back jumps by page name to the MikroTik settings page rather than to whichever page
            // came before.
            e.NewPage = "MikrotikConfig";
        }


        //***************************************************************

        private void ConnectToLANPort_SetActive( object sender, CancelEventArgs e )
        {
            Utils.AddToLog( "SECTION CONNECT LAN PORT MIKROTIK", false );
            // Runs each time the page is activated, matching the picture width to the label width.
            picLAN.Width = lbLAN.Width;
        }


        #region Code généré par le Concepteur Windows Form
        /// <summary>Nettoyage des ressources utilisées.</summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
                components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof( ConnectToLANPortMikrotik));
            this.picLAN = new System.Windows.Forms.PictureBox();
            this.lbLAN = new System.Windows.Forms.Label();
            this.lbPressNext = new System.Windows.Forms.Label();
            ( (System.ComponentModel.ISupportInitialize)( this.picLAN )).BeginInit();
            this.SuspendLayout();
            // 
            // Banner
            // 
            resources.ApplyResources( this.Banner, "Banner" );
            this.Banner.Subtitle = "Connect to your Device";
            this.Banner.Title = "Connection";
            // 
            // picLAN
            // 
            resources.ApplyResources( this.picLAN, "picLAN" );
            this.picLAN.BackColor = System.Drawing.Color.White;
            this.picLAN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picLAN.Image = Properties.Resources.PC_Mikrotik;
            this.picLAN.Name = "picLAN";
            this.picLAN.TabStop = false;
            // 
            // lbLAN
            // 
            resources.ApplyResources( this.lbLAN, "lbLAN" );
            this.lbLAN.BackColor = System.Drawing.Color.FromArgb( ((int)( ((byte)( 255 )) )), ((int)( ((byte)( 255 )) )), ((int)( ((byte)( 192 )) )) );
            this.lbLAN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbLAN.Name = "lbLAN";
            // 
            // lbPressNext
            // 
            resources.ApplyResources( this.lbPressNext, "lbPressNext" );
            this.lbPressNext.Name = "lbPressNext";
            // 
            // ConnectToLANPortMikrotik
            // 
            resources.ApplyResources( this, "$this" );
            this.Controls.Add( this.lbPressNext );
            this.Controls.Add( this.lbLAN );
            this.Controls.Add( this.picLAN );
            this.Name = "ConnectToLANPortMikrotik";
            this.SetActive += new System.ComponentModel.CancelEventHandler( this.ConnectToLANPort_SetActive );
            this.WizardNext += new Wizard.UI.WizardPageEventHandler( this.ConnectToLANPort_WizardNext );
            this.WizardBack += new Wizard.UI.WizardPageEventHandler( this.ConnectToLANPort_WizardBack );
            this.Controls.SetChildIndex( this.Banner, 0 );
            this.Controls.SetChildIndex( this.picLAN, 0 );
            this.Controls.SetChildIndex( this.lbLAN, 0 );
            this.Controls.SetChildIndex( this.lbPressNext, 0 );
            ( (System.ComponentModel.ISupportInitialize)( this.picLAN )).EndInit();
            this.ResumeLayout( false );

        }
        #endregion
    }
}
