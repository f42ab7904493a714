using System;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>The reader's members that its files call and no file held.</summary>
    public unsafe partial class eBookReader
    {
        public eBookReader()
        {
            InitializeComponent();
        }

        private static Exception Pending()
        {
            return new NotImplementedException("the eBook reader comes with its own issue");
        }

        public void LoadEbook(int nolot, int chapter, bool reload) { throw Pending(); }
        public int RenderPage(apProfile* book, apEbookChapter* chapter, int page, bool redraw) { throw Pending(); }
        public void UpdateTitleAndChapter(apProfile* book, int chapter) { throw Pending(); }
        public void FormatChapter(apEbookChapter* chapter) { throw Pending(); }
        public void PrevChapter(bool toLastPage) { throw Pending(); }
        public void NextChapter() { throw Pending(); }
        public void NextPage() { throw Pending(); }
        public void PositionToPage(int page) { throw Pending(); }
        public void PositionToPageContainingOffset(double offset) { throw Pending(); }
        public void PostNewPosition(double offset) { throw Pending(); }
        public apString* TimeTagFilename() { throw Pending(); }
        public double GetOffsetOfMouseHit(MouseEventArgs e) { throw Pending(); }
        public void DragObjectExternally() { throw Pending(); }
        public void apDragDrop(DragEventArgs e) { throw Pending(); }
        public void ProcessKeystroke(KeyEventArgs e) { throw Pending(); }
        public void DownloadTextFiles() { throw Pending(); }
        public void CheckCommunicationsState() { throw Pending(); }
        public void ReleaseManagedResources() { throw Pending(); }
        private void RenderedPagePictureBox_MouseDown(object sender, MouseEventArgs e) { throw Pending(); }
        private void RenderedPagePictureBox_MouseUp(object sender, MouseEventArgs e) { throw Pending(); }
    }
}
