/*
 * Serves as the entry point. It makes sure the firmware folder exists, then runs the wizard form
 * on an STA thread with one new WizardContext that all pages share.
 */
using System;
using System.Windows.Forms;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;


namespace EvneTro
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            // The folder is created up front so later steps can write into it without checking.
            if (!Directory.Exists(Utils.FirmwareFolder(false)))
            {
                Directory.CreateDirectory(Utils.FirmwareFolder(false));
            }


            

            Application.EnableVisualStyles();
            Application.DoEvents();


            WizardContext wizRouter = new WizardContext();
            // The same context instance is handed to the wizard, and through it to every page.
            CreateWizard wiz = new CreateWizard(wizRouter);

            Application.Run(wiz);
        }
    }
  



}
