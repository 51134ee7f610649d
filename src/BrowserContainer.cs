using System.Windows.Forms;

namespace EvneTro
{
    /// <summary>
    /// Window that hosts a browser uploader while it drives the router's web page.
    /// </summary>
    public class BrowserContainer : Form
    {
        public BrowserContainer()
        {
            Text = Utils.WindowTitle;
            ClientSize = new System.Drawing.Size(800, 600);
            ShowInTaskbar = false;
        }
    }
}
