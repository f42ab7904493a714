using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>The player's members that its designer file calls and no file held.</summary>
    public partial class AudioPodPlayerForm
    {
        /// <summary>The name of the mutex that one running player holds.</summary>
        private const string InstanceName = "AudioPod03.Player";

        /// <summary>
        /// Builds the window, then the player's own state: the settings of AudioPod.ini in the
        /// default workspace (~/AudioPod, written on first start), the library servers and
        /// managers, the bookmarks, the watchers on the workspace, the background worker and the
        /// volume; with no bookmark the cover shows the splash. A second start finds the first one's mutex
        /// and closes at once.
        /// </summary>
        public unsafe AudioPodPlayerForm()
        {
            this.InitializeComponent();
            sbyte* name = Module1.NativeText(InstanceName);
            // One that is just ending gets two seconds to let the mutex go.
            if (this.MutexWait(name, 2000))
            {
                this.AudioPodInstanceHandle = this.MutexCreate(name);
            }
            Module1.free(name);
            if (this.AudioPodInstanceHandle == null)
            {
                this.Load += (sender, e) => this.Close();
                return;
            }
            string settingsFolder = Module1.DefaultWorkspace();
            this.properties = Module1.LoadSettings(settingsFolder);
            this.globalServers = Module1.CreateServerManager(this.properties);
            this.fileManager = Module1.CreateLibraryAccessManager(this.properties, this.globalServers);
            this.backgroundFileManager = Module1.CreateLibraryAccessManager(this.properties, this.globalServers);
            string workspace = Module1.WorkspaceFolder(this.fileManager);
            Directory.CreateDirectory(Path.Combine(workspace, "Books"));
            this.ActiveBookmarks = Module1.LoadBookmarks(this.fileManager);
            this.InitFileWatcher.Path = settingsFolder;
            this.BookmarkFileWatcher.Path = workspace;
            this.BookmarkFileWatcher.Filter = "Bookmarks.xml";
            this.SpoolerFileWatcher.Path = Path.Combine(workspace, "Books");
            this.SpoolerFileWatcher.IncludeSubdirectories = true;
            this.InitializeBackgroundWorker();
            int volume;
            this.SetVolumeSlider(int.TryParse(Module1.PropertyText(this.properties, "Volume"), out volume) ? volume : 50);
            this.ReadPreference();
            if (*(int*)((IntPtr)this.ActiveBookmarks + 12) == 0)
            {
                this.LoadCoverArt(null);
            }
            else
            {
                this.LoadBookFromBookmark(0);
            }
        }

        /// <summary>Frees what the constructor made, and lets the instance mutex go.</summary>
        public unsafe void DestroyUnmanagedMembers()
        {
            this.StopFileWatchers();
            if (this.CurrentBook != null)
            {
                Module1.DeleteProfile(this.CurrentBook, 1u);
                this.CurrentBook = null;
            }
            if (this.ActiveBookmarks != null)
            {
                Module1.DeleteBookmarkSet(this.ActiveBookmarks, 1u);
                this.ActiveBookmarks = null;
            }
            if (this.CurrentDragObject != null)
            {
                Module1.DeleteDragObject(this.CurrentDragObject, 1u);
                this.CurrentDragObject = null;
            }
            this.fileManager = Module1.DeleteLibraryAccessManager(this.fileManager);
            this.backgroundFileManager = Module1.DeleteLibraryAccessManager(this.backgroundFileManager);
            if (this.globalServers != null)
            {
                Module1.DestroyServerManager(this.globalServers);
                this.globalServers = null;
            }
            if (this.properties != null)
            {
                Module1.DestroyProperties(this.properties);
                this.properties = null;
            }
            if (this.AudioPodInstanceHandle != null)
            {
                this.MutexDelete(this.AudioPodInstanceHandle);
                this.AudioPodInstanceHandle = null;
            }
        }

        /// <summary>The read speed of the settings (ReadSpeed), 1.0 where none is set.</summary>
        public unsafe double ReadSpeed()
        {
            double speed;
            string text = this.properties == null ? null : Module1.PropertyText(this.properties, "ReadSpeed");
            return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out speed) && speed > 0.0 ? speed : 1.0;
        }

        /// <summary>Keeps rate as the read speed and sets both players to it.</summary>
        public unsafe void ReadSetRate(double rate)
        {
            sbyte* name = Module1.NativeText("ReadSpeed");
            sbyte* value = Module1.NativeText(rate.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
            Module1.SetProperty(this.properties, name, value);
            Module1.free(name);
            Module1.free(value);
            this.ReadPreference();
        }

        /// <summary>Reloads AudioPod.ini when it changes outside, and applies the volume and read speed.</summary>
        private unsafe void InitFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            apProperties* reloaded = Module1.LoadSettings(this.InitFileWatcher.Path);
            apProperties* previous = this.properties;
            this.properties = reloaded;
            *(int*)((IntPtr)this.fileManager + 12) = (int)reloaded;
            *(int*)((IntPtr)this.backgroundFileManager + 12) = (int)reloaded;
            Module1.DestroyProperties(previous);
            int volume;
            if (int.TryParse(Module1.PropertyText(reloaded, "Volume"), out volume))
            {
                this.SetVolumeSlider(volume);
            }
            this.ReadPreference();
        }

        /// <summary>Acts on a bookmark chosen in the bookmark dialog: loads its book at its bookmark.</summary>
        public void CheckClickTags()
        {
            BookmarkDialog dialog = this.BookmarkDlg;
            if (dialog != null && dialog.ClickTags != null)
            {
                string tags = dialog.ClickTags;
                dialog.ClickTags = null;
                int bookmark;
                if (int.TryParse(tags, out bookmark))
                {
                    this.LoadBookFromBookmark(bookmark);
                }
            }
        }

        /// <summary>
        /// Shows the library connection on the communications button: grey while paused, amber
        /// while a transfer runs, red after a transfer failed, green when ready.
        /// </summary>
        public unsafe void DisplayCommunicationsState()
        {
            apFtpManager* ftp = this.fileManager == null ? null : *(apFtpManager**)((IntPtr)this.fileManager + 32);
            System.Drawing.Color state;
            string text;
            if (this.PauseComms != 0)
            {
                state = System.Drawing.Color.Gray;
                text = "Library paused";
            }
            else if (ftp != null && *(int*)((IntPtr)ftp + 20) != 0)
            {
                state = System.Drawing.Color.Orange;
                text = "Library transfer";
            }
            else if (ftp != null && *(int*)((IntPtr)ftp + 24) != 0)
            {
                state = System.Drawing.Color.Red;
                text = "Library not reached";
            }
            else
            {
                state = System.Drawing.Color.LimeGreen;
                text = "Library ready";
            }
            if (this.CommunicationsButton.BackColor != state)
            {
                this.CommunicationsButton.BackColor = state;
                this.CommunicationsButton.AccessibleDescription = text;
            }
        }

        private static Exception Pending(string job)
        {
            return new NotImplementedException(job + " comes with its own issue");
        }

        public unsafe bool LoadBook(sbyte* bookIdentifier, double startPosition) { throw Pending("loading a book"); }
        public void PlayAudioSegment(int part, double start) { throw Pending("playing"); }
        public void LoadAudioSegment(int part) { throw Pending("playing"); }
        public void DoTheEnd() { throw Pending("the end of a book"); }
        public void UpdatePageCounter(int part) { throw Pending("the page counter"); }
        public void UpdateTimeCounter() { throw Pending("the time counter"); }
        public void UpdateContentBitmap() { throw Pending("the content bitmap"); }
        public unsafe void BookmarkBook(apString* book, double position, double delta) { throw Pending("bookmarks"); }
        public unsafe void SendBookmarksToServer(apBookmarkSet* bookmarks) { throw Pending("downloads"); }
        public void LoadGlobalBookmarks(bool reload) { throw Pending("downloads"); }
        public bool SendDebugToServer(bool full) { throw Pending("downloads"); }
        public void LauncheBookReader(bool visible) { throw Pending("the eBook reader"); }
        public bool RunAsEbookReader() { throw Pending("the eBook reader"); }
        public void LaunchBookmarkDialog() { throw Pending("the bookmark dialog"); }
        public void LaunchTableOfContentDialog() { throw Pending("the table of contents"); }
        public void LaunchFindDialog() { throw Pending("the find dialog"); }
        public void LaunchIllustrationDialog() { throw Pending("illustrations"); }
        public void LaunchPodLoader() { throw Pending("the loader launch"); }
        public void ProcessKeyboardHit(KeyEventArgs e) { throw Pending("keyboard control"); }
        public void apDragEnter(DragEventArgs e) { throw Pending("drops"); }
        public void apDragDrop(DragEventArgs e) { throw Pending("drops"); }
        public unsafe bool LibraryCardUpdateFromBuffer(sbyte* buffer) { throw Pending("the library card"); }
        public void DragObjectExternally() { throw Pending("drags"); }
        private void BookCover_MouseDown(object sender, MouseEventArgs e) { throw Pending("drags"); }
        private void BookCover_MouseUp(object sender, MouseEventArgs e) { throw Pending("drags"); }
        private void ContentWorker_DoWork(object sender, DoWorkEventArgs e) { throw Pending("downloads"); }
        public void StartBackgroundWorker() { throw Pending("downloads"); }
        public void DownloadImageFiles() { throw Pending("downloads"); }
        public unsafe void LoadGraphicAdvertisment(apAdvert* advert) { throw Pending("adverts"); }
        public unsafe void ReportAdvertisingClickThrough(apAdvert* advert) { throw Pending("adverts"); }
        public void DoHelp() { throw Pending("help"); }
    }
}
