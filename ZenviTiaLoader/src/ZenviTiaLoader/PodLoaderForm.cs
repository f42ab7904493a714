/*
 * Builds a native server record from the command-line arguments that follow the program name, and
 * shows its settings as text in a fixed-size window. Once the window first appears, a blank splash
 * dialog shows for 1.5 seconds. CreateServer allocates and zeroes the 48-byte record, turns up to
 * eight arguments into native text, hands them to ConfigureFromArgs and frees every native copy.
 * Describe reads the record back through Module1 getters and two raw int fields. The form holds
 * the record from construction until Dispose passes its strings to ReleaseString and deletes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviTiaLoader
{
    /// <summary>
    /// The loader's window: after the IntroDialog splash it shows the server record built from
    /// the command line that the player hands on (book number, host, port, folder, and the login
    /// and transfer timing values where given), in ConfigureFromArgs order.
    /// </summary>
    public unsafe class PodLoaderForm : Form
    {
        private readonly Label ConfigurationLabel = new Label();
        private readonly Timer SplashTimer = new Timer();
        private IntroDialog Splash;
        /// <summary>
        /// Set in the constructor and cleared in Dispose, so a second Dispose finds null and skips
        /// the release.
        /// </summary>
        public apServer* server;

        /// <summary>
        /// GetCommandLineArgs puts the program path first; CreateServer skips that item.
        /// </summary>
        public PodLoaderForm() : this(Environment.GetCommandLineArgs())
        {
        }

        public PodLoaderForm(string[] commandLine)
        {
            this.Text = "Pod Loader";
            this.ClientSize = new Size(360, 200);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ConfigurationLabel.Dock = DockStyle.Fill;
            this.ConfigurationLabel.Padding = new Padding(10);
            this.ConfigurationLabel.Font = new Font(FontFamily.GenericSansSerif, 10f);
            this.Controls.Add(this.ConfigurationLabel);
            // The record must exist before Describe reads it on the next line.
            this.server = CreateServer(commandLine);
            this.ConfigurationLabel.Text = Describe(this.server);
            this.SplashTimer.Interval = 1500;
            this.SplashTimer.Tick += new EventHandler(this.SplashTimer_Tick);
            this.Shown += new EventHandler(this.PodLoaderForm_Shown);
        }

        /// <summary>A new server record from the arguments after the program's name (absent ones null).</summary>
        internal static apServer* CreateServer(string[] commandLine)
        {
            // The loop writes twelve four-byte zeros over the 48 bytes, so any field that
            // ConfigureFromArgs leaves unset reads as zero or null.
            apServer* created = (apServer*)Module1.@new(48u);
            for (int offset = 0; offset < 48; offset += 4)
            {
                *(int*)((byte*)created + offset) = 0;
            }
            // Slots 0 to 7 take arguments 1 to 8; with {"loader.exe", "3", "host"} only values[0]
            // = "3" and values[1] = "host" are set and the rest stay null.
            sbyte*[] values = new sbyte*[8];
            for (int index = 0; index < values.Length; index++)
            {
                values[index] = index + 1 < commandLine.Length ? Module1.NativeText(commandLine[index + 1]) : null;
            }
            // A missing first argument is passed as "0". This text and all the argument copies are
            // freed as soon as ConfigureFromArgs returns, so the record cannot keep these
            // pointers.
            sbyte* zero = Module1.NativeText("0");
            Module1.ConfigureFromArgs(created, values[0] != null ? values[0] : zero, values[1], values[2], values[3], values[4], values[5], values[6], values[7]);
            Module1.free(zero);
            // Null slots stand for absent arguments and are not freed.
            foreach (sbyte* value in values)
            {
                if (value != null)
                {
                    Module1.free(value);
                }
            }
            return created;
        }

        /// <summary>
        /// A null host or folder is shown as empty text. The ints at offsets 36 and 40 are read
        /// straight from the record and printed in brackets after the login and transfer deltas.
        /// </summary>
        internal static string Describe(apServer* server)
        {
            apString* host = Module1.GetHostName(server);
            apString* folder = Module1.GetRootDirectory(server);
            return "Book: " + Module1.GetSessionLimit(server)
                + "\nServer: " + (host == null ? "" : Module1.ManagedText(Module1.GetCString(host)))
                + "\nPort: " + Module1.GetPort(server)
                + "\nFolder: " + (folder == null ? "" : Module1.ManagedText(Module1.GetCString(folder)))
                + "\nLogin time: " + Module1.GetLoginDelta(server) + " (" + *(int*)((byte*)server + 36) + " logins)"
                + "\nTransfer time: " + Module1.GetTransferDelta(server) + " (" + *(int*)((byte*)server + 40) + " transfers)";
        }

        private void PodLoaderForm_Shown(object sender, EventArgs e)
        {
            this.Splash = new IntroDialog();
            // The splash gets a blank 231 by 281 bitmap.
            this.Splash.SetImage(new Bitmap(231, 281));
            this.Splash.Show(this);
            // The timer's 1500 ms interval sets how long the splash stays open.
            this.SplashTimer.Start();
        }

        private void SplashTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so the splash is closed on one tick only.
            this.SplashTimer.Stop();
            if (this.Splash != null)
            {
                this.Splash.Close();
                this.Splash = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.SplashTimer.Dispose();
            }
            // The native record is freed whether or not disposing is true, because the garbage
            // collector does not reclaim it.
            if (this.server != null)
            {
                Module1.ReleaseString(null, Module1.GetHostName(this.server));
                Module1.ReleaseString(null, Module1.GetRootDirectory(this.server));
                Module1.@delete(this.server);
                this.server = null;
            }
            base.Dispose(disposing);
        }
    }
}
