using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>The player's members that its designer file calls and no file held.</summary>
    public partial class AudioPodPlayerForm
    {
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
        public double ReadSpeed() { throw Pending("the read speed"); }
        public void ReadSetRate(double rate) { throw Pending("the read speed"); }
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
        private void InitFileWatcher_Changed(object sender, FileSystemEventArgs e) { throw Pending("settings"); }
        private void ContentWorker_DoWork(object sender, DoWorkEventArgs e) { throw Pending("downloads"); }
        public void StartBackgroundWorker() { throw Pending("downloads"); }
        public void DownloadImageFiles() { throw Pending("downloads"); }
        public void CheckClickTags() { throw Pending("click tags"); }
        public unsafe void LoadGraphicAdvertisment(apAdvert* advert) { throw Pending("adverts"); }
        public unsafe void ReportAdvertisingClickThrough(apAdvert* advert) { throw Pending("adverts"); }
        public void DisplayCommunicationsState() { throw Pending("the communications state"); }
        public void DoHelp() { throw Pending("help"); }
        public void DestroyUnmanagedMembers() { throw Pending("the start"); }
    }
}
