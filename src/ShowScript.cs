using System.Windows.Forms;

namespace EvneTro
{
    /// <summary>
    /// Window showing a configuration script, read-only and scrollable.
    /// </summary>
    public class ShowScript : Form
    {
        private TextBox tbScript;

        public ShowScript(string script)
        {
            tbScript = new TextBox();
            tbScript.Name = "tbScript";
            tbScript.Multiline = true;
            tbScript.ReadOnly = true;
            tbScript.ScrollBars = ScrollBars.Both;
            tbScript.WordWrap = false;
            tbScript.Dock = DockStyle.Fill;
            // A multiline TextBox breaks lines only on CRLF. CRLF is folded to LF first so it is
            // not doubled, and null shows as empty.
            tbScript.Text = script == null ? "" : script.Replace("\r\n", "\n").Replace("\n", "\r\n");
            Controls.Add(tbScript);
            Text = Utils.WindowTitle;
            ClientSize = new System.Drawing.Size(600, 400);
        }
    }
}
