using System;

namespace AudioPod03
{
    /// <summary>The message dialog's countdown, its transfer report and its release of timers and strings.</summary>
    public partial class AudioPodMessageDialog
    {
        public AudioPodMessageDialog()
        {
            InitializeComponent();
        }

        /// <summary>The seconds left before the dialog closes by itself.</summary>
        public void DisplayTimeRemaining()
        {
            this.TimeLabel.Text = this.TimeRemaining.ToString();
            this.TimeLabel.Refresh();
        }

        /// <summary>The download's progress, from the file manager's transfer.</summary>
        private unsafe void ReportTimer_Tick(object sender, EventArgs e)
        {
            apFtpManager* ftp = this.fileManager == null ? null : *(apFtpManager**)((IntPtr)this.fileManager + 32);
            if (ftp != null)
            {
                this.MessageProgressBar.Value = Math.Max(0, Math.Min(this.MessageProgressBar.Maximum, (int)Module1.GetFtpPercentComplete(ftp)));
            }
        }

        /// <summary>Stops the timers and lets the dialog's strings go.</summary>
        public unsafe void IDisposableEventsDispose()
        {
            this.SelfDestructTimer.Enabled = false;
            this.ReportTimer.Enabled = false;
            if (this.URL != null)
            {
                Module1.DeleteString(this.URL, 1u);
            }
            if (this.UpdateFile != null)
            {
                Module1.DeleteString(this.UpdateFile, 1u);
            }
            this.URL = null;
            this.UpdateFile = null;
        }
    }
}
