/*
 * Stand-in for the Windows Media Player ActiveX control (a device and renderer, not rebuilt here).
 * It plays nothing aloud: it holds the URL, keeps the position moving in time while "playing"
 * (scaled by settings.rate), stops at the end of a WAV file's length, and raises PlayStateChange
 * with the control's state numbers, so the player's own code runs as it would with the control.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined, wmppsStopped, wmppsPaused, wmppsPlaying, wmppsScanForward, wmppsScanReverse,
        wmppsBuffering, wmppsWaiting, wmppsMediaEnded, wmppsTransitioning, wmppsReady, wmppsReconnecting, wmppsLast
    }
}

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;
        public _WMPOCXEvents_PlayStateChangeEvent(int newState) { this.newState = newState; }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class AxWindowsMediaPlayer : Control, ISupportInitialize
    {
        private readonly Timer clock = new Timer { Interval = 100 };
        private readonly Stopwatch running = new Stopwatch();
        private double startPosition;
        private string url = "";

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new Controls(this);
            settings = new Settings();
            clock.Tick += (s, e) => { if (Duration > 0 && Position >= Duration) End(); };
        }

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;
        public Controls Ctlcontrols { get; }
        public Settings settings { get; }
        public WMPLib.WMPPlayState playState { get; private set; } = WMPLib.WMPPlayState.wmppsUndefined;
        public AxHost.State OcxState { get; set; }
        /// <summary>Length in seconds of the loaded WAV file; 0 when unknown (then it never ends).</summary>
        public double Duration { get; private set; }

        public string URL
        {
            get { return url; }
            set
            {
                Stop(false);
                url = value ?? "";
                startPosition = 0;
                Duration = WaveLength(url);
                // Here setting the URL moves straight to Ready and, with autoStart, to Playing;
                // the real control first reports Transitioning.
                SetState(WMPLib.WMPPlayState.wmppsReady);
                if (settings.autoStart && url.Length > 0) Play();
            }
        }

        private double Position
        {
            get { return startPosition + running.Elapsed.TotalSeconds * settings.rate; }
            set { startPosition = Math.Max(0, value); if (running.IsRunning) running.Restart(); else running.Reset(); }
        }

        private void Play()
        {
            if (url.Length == 0) return;
            running.Start();
            clock.Start();
            SetState(WMPLib.WMPPlayState.wmppsPlaying);
        }

        private void Stop(bool raise)
        {
            running.Reset();
            clock.Stop();
            startPosition = 0;
            if (raise) SetState(WMPLib.WMPPlayState.wmppsStopped);
        }

        private void End()
        {
            startPosition = Duration;
            running.Reset();
            clock.Stop();
            SetState(WMPLib.WMPPlayState.wmppsMediaEnded);
        }

        private void SetState(WMPLib.WMPPlayState state)
        {
            playState = state;
            PlayStateChange?.Invoke(this, new _WMPOCXEvents_PlayStateChangeEvent((int)state));
        }

        /// <summary>Seconds of sound in a RIFF/WAVE file: the data chunk's size over the byte rate.</summary>
        private static double WaveLength(string path)
        {
            try
            {
                if (path.StartsWith("file://")) path = new Uri(path).LocalPath;
                using (var reader = new BinaryReader(File.OpenRead(path)))
                {
                    if (new string(reader.ReadChars(4)) != "RIFF") return 0;
                    reader.ReadInt32();
                    if (new string(reader.ReadChars(4)) != "WAVE") return 0;
                    int byteRate = 0;
                    while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                    {
                        string id = new string(reader.ReadChars(4));
                        int size = reader.ReadInt32();
                        if (id == "data") return byteRate > 0 ? (double)size / byteRate : 0;
                        byte[] body = reader.ReadBytes(size + (size & 1));
                        if (id == "fmt " && size >= 12) byteRate = BitConverter.ToInt32(body, 8);
                    }
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            catch (ArgumentException) { }
            catch (UriFormatException) { }
            return 0;
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) clock.Dispose();
            base.Dispose(disposing);
        }

        public class Controls
        {
            private readonly AxWindowsMediaPlayer owner;
            internal Controls(AxWindowsMediaPlayer owner) { this.owner = owner; }
            public double currentPosition { get { return owner.Position; } set { owner.Position = value; } }
            public void play() { owner.Play(); }
            public void stop() { owner.Stop(true); }
        }

        public class Settings
        {
            /// <summary>
            /// Volume is only stored and has no effect, since this stub makes no sound, unlike the
            /// real control.
            /// </summary>
            public int volume { get; set; } = 50;
            public double rate { get; set; } = 1.0;
            public bool autoStart { get; set; } = true;
        }
    }
}
