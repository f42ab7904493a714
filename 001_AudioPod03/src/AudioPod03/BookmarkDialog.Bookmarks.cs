using System;
using System.IO;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>The bookmark dialog's members that its file calls and no file held.</summary>
    public partial class BookmarkDialog
    {
        public BookmarkDialog()
        {
            InitializeComponent();
        }

        private static Exception Pending()
        {
            return new NotImplementedException("the bookmark dialog comes with its own issue");
        }

        public void LoadBookmarkLayoutPanel() { throw Pending(); }
        public void CopySelected() { throw Pending(); }
        public void DeleteSelectedBookmarks() { throw Pending(); }
        public void DragObjectExternally() { throw Pending(); }
        public void DisposeMemberVariables() { throw Pending(); }
        public void UpdateBookmarkToolTip(Control control) { throw Pending(); }
        private void BookCover_MouseDown(object sender, MouseEventArgs e) { throw Pending(); }
        private void BookCover_MouseUp(object sender, MouseEventArgs e) { throw Pending(); }
        private void InitFileWatcher_Changed(object sender, FileSystemEventArgs e) { throw Pending(); }
    }
}
