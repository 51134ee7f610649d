using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvneTro.Tests
{
    /// <summary>
    /// One UI thread for every form, as Windows Forms under Mono wants; a timer on it closes each
    /// MessageBox and keeps its text.
    /// </summary>
    public static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        private static Control marshal;

        private static void Start()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                marshal = new Control();
                // Reading Handle creates the control's window on this thread, so Invoke from other
                // threads has a target before ready is set.
                IntPtr handle = marshal.Handle;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += CloseMessageBoxes;
                timer.Start();
                ready.Set();
                // A message loop with no form keeps running for the life of the process; the
                // thread is a background thread, so it does not hold the process open.
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public static void Run(Action test)
        {
            // The lock stops two first callers from each starting a UI thread.
            lock (Messages)
                if (marshal == null)
                    Start();
            Exception error = null;
            // Invoke blocks until the test ends. Its exception is caught on the UI thread and
            // rethrown here with its original stack.
            marshal.Invoke((MethodInvoker)(() =>
            {
                try { test(); }
                catch (Exception ex) { error = ex; }
            }));
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// MessageBox.Show blocks the test inside Invoke; these ticks run in the dialog's own loop
        /// and close it, so the test goes on. If the form type has no msgbox_text field, GetValue
        /// throws on the null FieldInfo.
        /// </summary>
        private static void CloseMessageBoxes(object sender, EventArgs e)
        {
            // Copied with ToList because closing a form changes OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                if (form.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add((string)text.GetValue(form));
                    form.Close();
                }
        }
    }

    /// <summary>
    /// Starts the stand-ins of stubs/ on their loopback addresses and points the settings at them.
    /// </summary>
    public static class Standins
    {
        public const string Api = "http://127.0.0.1:8080/v1";
        public const string OfflineIP = "10.231.0.2";
        public static readonly string Folder = FindStubs();
        private static Process service;

        private static string FindStubs()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder. With no stubs/service.py above it, dir ends as null
            // and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "service.py")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "stubs");
        }

        public static void PointSettings()
        {
            Utils.DefaultWrtIP = "127.0.0.2";
            Utils.DefaultVelneViaIP = "127.0.0.2";
            Online(true);
            // Started once per process and shared by every test.
            if (service == null)
                service = Start("service.py --port 8080", "127.0.0.1", 8080);
        }

        /// <summary>Offline pings the namespace of stubs/internet.sh, where no host answers.</summary>
        public static void Online(bool online)
        {
            if (!online && !NetworkInterface.GetAllNetworkInterfaces().Any(n => n.Name == "evnetro0"))
                throw new InvalidOperationException("run stubs/internet.sh setup first: 10.231.0.2 must stay on this machine");
            Utils.InternetTestIP = online ? "127.0.0.1" : OfflineIP;
        }

        public static Process Start(string arguments, string ip, int port)
        {
            // The folder and the arguments form one command line, so a space in the folder path
            // splits the script path.
            Process p = Process.Start(new ProcessStartInfo("/usr/bin/python3", Path.Combine(Folder, arguments))
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Up to 100 tries, 100 ms apart, about 10 s, for the port to accept a connection.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient(ip, port)) return p;
                }
                catch (SocketException) { Thread.Sleep(100); }
            }
            p.Kill();
            throw new TimeoutException(arguments + " did not start");
        }
    }

    /// <summary>The router stand-in on 127.0.0.2 with a log and an upload folder of its own.</summary>
    public class Router : IDisposable
    {
        /// <summary>
        /// A new folder for each router, so its log and uploads start empty.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "router-" + Guid.NewGuid().ToString("N"));
        private readonly Process process;

        public Router(string firmware = "factory", string user = "admin", string password = "admin")
        {
            Directory.CreateDirectory(Dir);
            process = Standins.Start(string.Format("router.py --firmware {0} --user \"{1}\" --password \"{2}\" --log {3}/log --uploads {3}",
                                                   firmware, user, password, Dir), "127.0.0.2", 80);
        }

        public string Log
        {
            get { return File.Exists(Dir + "/log") ? File.ReadAllText(Dir + "/log") : ""; }
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>A CreateWizard built as Program builds it, shown, with its buttons to press.</summary>
    public class Wizard : IDisposable
    {
        public readonly WizardContext Context = new WizardContext();
        public readonly CreateWizard Sheet;

        public Wizard()
        {
            // As Program does before the wizard starts.
            Directory.CreateDirectory(Utils.FirmwareFolder(false));
            Standins.PointSettings();
            Context.ApiClient.endPoint = Standins.Api;
            Sheet = new CreateWizard(Context);
            Sheet.Show();
            // Cleared after Show, so a test sees only the dialogs that come after.
            Ui.Messages.Clear();
        }

        public string Page
        {
            get { return Sheet.ActivePage.Name; }
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches the active page and its children; throws unless exactly one control has
            // that name.
            return (T)Sheet.ActivePage.Controls.Find(name, true).Single();
        }

        public Button Button(string name)
        {
            // Searches the whole sheet, where the wizard's own buttons live.
            return (Button)Sheet.Controls.Find(name, true).Single();
        }

        public void Next()
        {
            Button("nextButton").PerformClick();
        }

        public void SignIn(string user, string password)
        {
            Next();
            Find<TextBox>("tbUsername").Text = user;
            Find<TextBox>("tbPassword").Text = password;
            Next();
        }

        /// <summary>Signs alice in (one location) and picks the router with that model.</summary>
        public void ChooseRouter(string model, string user = "alice", string password = "alice-pass")
        {
            SignIn(user, password);
            PickRouter(model);
        }

        public void PickRouter(string model)
        {
            DataGridView grid = Find<DataGridView>("gvRouters");
            grid.ClearSelection();
            // Single throws unless exactly one row has that model. ClearSelection leaves this row
            // as the only selected one.
            grid.Rows.Cast<DataGridViewRow>().Single(r => ((SupportedRouterDTO)r.DataBoundItem).Model == model).Selected = true;
            Next();
        }

        /// <summary>From the start through download and connection to the page after it.</summary>
        public void ConnectRouter(string model)
        {
            ChooseRouter(model);
            // Only some routers get this page.
            if (Page == "SelectFirmware")
                Next();
            // Next stays disabled until the download ends.
            WaitFor(() => Button("nextButton").Enabled);
            Next();
            Standins.Online(false);
            Next();
        }

        public void WaitFor(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                // When this runs on the UI thread, as inside Ui.Run, DoEvents lets the wizard's
                // pending work run while it waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done is checked once more, so a condition met on the last pass still passes.
            Assert.True(done(), "timed out on page " + Page);
        }

        public void Dispose()
        {
            Sheet.Dispose();
        }
    }
}
