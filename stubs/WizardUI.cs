// Stand-in for the Wizard.UI library (wizard frame and pages) that no registry serves.
// Only the members the configurator calls, written from its callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Wizard.UI
{
    [Flags]
    public enum WizardButtons
    {
        None = 0,
        Back = 1,
        Next = 2,
        Finish = 4
    }

    /// <summary>Cancel keeps the page; NewPage names the next page, null means the neighbour.</summary>
    public class WizardPageEventArgs : CancelEventArgs
    {
        public string NewPage { get; set; }
    }

    public delegate void WizardPageEventHandler(object sender, WizardPageEventArgs e);

    public class WizardPage : UserControl
    {
        public string Caption { get; set; }

        public event CancelEventHandler SetActive;
        public event WizardPageEventHandler WizardNext;
        public event WizardPageEventHandler WizardBack;

        public void SetWizardButtons(WizardButtons buttons)
        {
            WizardSheet sheet = ParentForm as WizardSheet;
            if (sheet != null)
                sheet.SetWizardButtons(buttons);
        }

        internal void RaiseSetActive(CancelEventArgs e)
        {
            if (SetActive != null) SetActive(this, e);
        }

        internal void RaiseWizardNext(WizardPageEventArgs e)
        {
            if (WizardNext != null) WizardNext(this, e);
        }

        internal void RaiseWizardBack(WizardPageEventArgs e)
        {
            if (WizardBack != null) WizardBack(this, e);
        }
    }

    /// <summary>Strip at the top of an inner page with a bold title and a subtitle.</summary>
    public class WizardBanner : Panel
    {
        private readonly Label titleLabel = new Label();
        private readonly Label subtitleLabel = new Label();

        public WizardBanner()
        {
            Dock = DockStyle.Top;
            Height = 64;
            BackColor = Color.White;
            titleLabel.Font = new Font(Font, FontStyle.Bold);
            titleLabel.SetBounds(16, 10, 500, 20);
            subtitleLabel.SetBounds(32, 32, 480, 28);
            Controls.Add(titleLabel);
            Controls.Add(subtitleLabel);
        }

        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        public string Subtitle
        {
            get { return subtitleLabel.Text; }
            set { subtitleLabel.Text = value; }
        }
    }

    public class InternalWizardPage : WizardPage
    {
        public WizardBanner Banner { get; private set; }

        public InternalWizardPage()
        {
            Banner = new WizardBanner();
            Controls.Add(Banner);
        }
    }

    /// <summary>Outer page (welcome) with a picture strip on the left.</summary>
    public class ExternalWizardPage : WizardPage
    {
        public PictureBox Sidebar { get; private set; }

        public ExternalWizardPage()
        {
            Sidebar = new PictureBox();
            Sidebar.Dock = DockStyle.Left;
            Sidebar.Width = 164;
            Controls.Add(Sidebar);
        }
    }

    /// <summary>The wizard window: shows one page of Pages at a time above a row of buttons.</summary>
    public class WizardSheet : Form
    {
        private readonly List<WizardPage> pages = new List<WizardPage>();
        private readonly Panel pagePanel = new Panel();
        private readonly Panel buttonPanel = new Panel();
        protected Button backButton = new Button();
        protected Button nextButton = new Button();
        protected Button finishButton = new Button();
        private WizardPage activePage;

        public WizardSheet()
        {
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 40;
            pagePanel.Dock = DockStyle.Fill;
            InitButton(backButton, "backButton", "< &Back");
            InitButton(nextButton, "nextButton", "&Next >");
            InitButton(finishButton, "finishButton", "&Finish");
            nextButton.Location = new Point(365, 8);
            backButton.Click += delegate { MovePage(false); };
            nextButton.Click += delegate { MovePage(true); };
            finishButton.Click += delegate { Close(); };
            Controls.Add(pagePanel);
            Controls.Add(buttonPanel);
        }

        private void InitButton(Button button, string name, string text)
        {
            button.Name = name;
            button.Text = text;
            button.Size = new Size(75, 23);
            button.Enabled = false;
            buttonPanel.Controls.Add(button);
        }

        public IList<WizardPage> Pages
        {
            get { return pages; }
        }

        public WizardPage ActivePage
        {
            get { return activePage; }
        }

        protected override void OnLoad(EventArgs e)
        {
            Size largest = Size.Empty;
            foreach (WizardPage page in pages)
                largest = new Size(Math.Max(largest.Width, page.Width), Math.Max(largest.Height, page.Height));
            foreach (WizardPage page in pages)
            {
                page.Visible = false;
                page.Dock = DockStyle.Fill;
                pagePanel.Controls.Add(page);
            }
            ClientSize = new Size(Math.Max(largest.Width, finishButton.Width + nextButton.Right + 16),
                                  largest.Height + buttonPanel.Height);
            backButton.Location = new Point(nextButton.Left - backButton.Width, nextButton.Top);
            finishButton.Location = new Point(nextButton.Right + 8, nextButton.Top);
            base.OnLoad(e);
            if (pages.Count > 0)
                ActivatePage(pages[0]);
        }

        public void SetWizardButtons(WizardButtons buttons)
        {
            backButton.Enabled = (buttons & WizardButtons.Back) != 0;
            nextButton.Enabled = (buttons & WizardButtons.Next) != 0;
            finishButton.Enabled = (buttons & WizardButtons.Finish) != 0;
        }

        private void MovePage(bool forward)
        {
            WizardPageEventArgs e = new WizardPageEventArgs();
            if (forward)
                activePage.RaiseWizardNext(e);
            else
                activePage.RaiseWizardBack(e);
            if (e.Cancel)
                return;

            WizardPage next = null;
            if (e.NewPage != null)
                next = pages.Find(p => p.Name == e.NewPage);
            else
            {
                int index = pages.IndexOf(activePage) + (forward ? 1 : -1);
                if (index >= 0 && index < pages.Count)
                    next = pages[index];
            }
            if (next == null)
                throw new InvalidOperationException("No wizard page named " + e.NewPage);
            ActivatePage(next);
        }

        private void ActivatePage(WizardPage page)
        {
            if (activePage != null)
                activePage.Visible = false;
            activePage = page;
            Text = page.Caption;
            page.Visible = true;
            page.BringToFront();
            page.RaiseSetActive(new CancelEventArgs());
        }
    }
}
