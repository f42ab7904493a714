using System;

namespace AudioPod03
{
    /// <summary>The message dialog's members that its file calls and no file held.</summary>
    public partial class AudioPodMessageDialog
    {
        public AudioPodMessageDialog()
        {
            InitializeComponent();
        }

        private static Exception Pending()
        {
            return new NotImplementedException("the message dialog comes with its own issue");
        }

        public void DisplayTimeRemaining() { throw Pending(); }
        private void ReportTimer_Tick(object sender, EventArgs e) { throw Pending(); }
        public void IDisposableEventsDispose() { throw Pending(); }
    }
}
