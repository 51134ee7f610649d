using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EvneTro.Tests
{
    /// <summary>One test for each job, through the wizard as a user goes through it.</summary>
    public class WizardJobTests
    {
        [Fact]
        public void Start_ShowsWelcomeThenAccountPageWithNextDisabled()
        {
            Ui.Run(() =>
            {
                using (Wizard w = new Wizard())
                {
                    Assert.Equal("WelcomePage", w.Page);
                    Assert.Equal(Utils.WindowTitle, w.Sheet.Text);
                    Assert.True(Directory.Exists(Utils.FirmwareFolder()));
                    w.Next();
                    Assert.Equal("VelneViaAccount", w.Page);
                    Assert.False(w.Button("nextButton").Enabled);
                    w.Find<TextBox>("tbUsername").Text = "alice";
                    Assert.False(w.Button("nextButton").Enabled);
                    w.Find<TextBox>("tbPassword").Text = "x";
                    Assert.True(w.Button("nextButton").Enabled);
                }
            });
        }
    }
}
