/*
 * Keeps a native ebook record for the book shown in the reader, opens chapters one at a time from
 * the book's folder in the workspace, and lays each chapter out in lines and pages that carry
 * start and end times. Page turns and chapter moves send audio offsets to the player through
 * PostNewPosition. PositionToPageContainingOffset works the other way, bringing into view the page
 * read at a given offset. RenderPage fills the page panel with one read-only box per line, tagged
 * with its line number, and TurnPage draws it. Chapter files missing from the workspace are
 * fetched in the background and taken in by CheckCommunicationsState, and ReleaseBook frees the
 * native records.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>
    /// The reader's loading of a book's text (Books/NOLOT/chapterN.txt, with its time span kept
    /// in chapterN.tags), laying it out in lines and pages, drawing, turning and highlighting, and
    /// keeping the audio in step.
    /// </summary>
    public unsafe partial class eBookReader
    {
        public eBookReader()
        {
            InitializeComponent();
            // Line boxes take this font, so LinePitch, and with it the number of lines per page,
            // follows its size.
            this.baseFont = new Font(FontFamily.GenericSerif, 16f, FontStyle.Regular, GraphicsUnit.Pixel);
        }

        private AudioPodPlayerForm Player
        {
            // myParentForm must be the player form, or every call made through Player fails the
            // cast.
            get { return (AudioPodPlayerForm)this.myParentForm; }
        }

        private string BookFolder()
        {
            // The folder is Books under the workspace, then the book's parsed number, for example
            // Books/1234 for book 1234.
            return Path.Combine(Module1.WorkspaceFolder(this.fileManager), "Books", Module1.ParseNumber(this.CurrentBook).ToString());
        }

        /// <summary>The chapters of the book's text in the workspace: chapter1.txt, chapter2.txt, ... in a row.</summary>
        private int CountChapters()
        {
            // Counting stops at the first gap: with chapter1.txt, chapter2.txt and chapter4.txt
            // present, the count is 2.
            int count = 0;
            while (File.Exists(Path.Combine(this.BookFolder(), "chapter" + (count + 1) + ".txt")))
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// Opens book nolot at chapter (from 0): its profile and an ebook whose chapters are
        /// loaded as they are read. The same book is kept unless reload is set.
        /// </summary>
        public void LoadEbook(int nolot, int chapter, bool reload)
        {
            // A book that is already open only moves to the chapter and redraws; nolot is compared
            // with the parsed number of the current profile.
            if (!reload && this.CurrentBook != null && this.eBook != null && Module1.ParseNumber(this.CurrentBook) == nolot)
            {
                this.LoadChapter(chapter);
                this.RenderPage();
                this.TurnPage(0);
                return;
            }
            // The previous book is freed before the new profile loads, so a failed load leaves the
            // reader with no book and an empty header.
            this.ReleaseBook();
            sbyte* number = Module1.NativeText(nolot.ToString());
            this.CurrentBook = Module1.LoadProfile(this.fileManager, number);
            Module1.free(number);
            if (this.CurrentBook == null)
            {
                this.BookHeaderLabel.Text = "";
                return;
            }
            int count = this.CountChapters();
            // The ebook record starts zero-filled and then spans the whole book, from 0 to the
            // profile's duration.
            apEbook* ebook = (apEbook*)Module1.NewZeroed(80u);
            Module1.SetStartTime(ebook, 0.0);
            Module1.SetEndTime(ebook, this.CurrentBook->duration);
            Module1.SetTotalDuration(ebook, this.CurrentBook->duration);
            apArrayList* chapters = (apArrayList*)Module1.NewZeroed(28u);
            // One null slot is added for each chapter file; ReleaseBook skips slots that are still
            // null.
            for (int slot = 0; slot < count; slot++)
            {
                Module1.AppendArrayItem(chapters, null);
            }
            *(int*)((IntPtr)ebook + 68) = (int)chapters;
            ebook->chapterCount = count;
            // -1 means no chapter is current yet, and TimeTagFilename returns null while it holds.
            ebook->chapterIndex = -1;
            this.eBook = ebook;
            // The requested chapter is clamped to the files found: with 5 chapters, a request for
            // 7 becomes 4; with none, Min gives -1 and Max lifts it to 0.
            this.LoadChapter(Math.Max(0, Math.Min(chapter, count - 1)), true);
            if (count == 0)
            {
                this.UpdateTitleAndChapter(this.CurrentBook, -1);
            }
            this.RenderPage(0);
            this.TurnPage(0);
            // RunWorkerAsync throws when the worker is already busy, hence the check before
            // starting it.
            if (!this.BackgroundDownloadWorker.IsBusy)
            {
                this.BackgroundDownloadWorker.RunWorkerAsync();
            }
        }

        /// <summary>The book's title and the chapter shown; also names the chapter that is being made.</summary>
        public void UpdateTitleAndChapter(apProfile* book, int chapter)
        {
            string title = book == null ? "" : Module1.ManagedText(book->title->pString());
            int count = this.eBook == null ? 0 : this.eBook->chapterCount;
            // With no chapters the header says there is no text; otherwise chapters count from 1,
            // so index 1 of 5 shows as Chapter 2 of 5.
            this.BookHeaderLabel.Text = count == 0 ? title + "\nNo text for this book" : title + "\nChapter " + (chapter + 1) + " of " + count;
            if (this.eBook != null)
            {
                *(int*)((IntPtr)this.eBook + 60) = chapter;
            }
        }

        /// <summary>The tags file of the current chapter, chapterN.tags beside its text.</summary>
        public apString* TimeTagFilename()
        {
            if (this.CurrentBook == null || this.eBook == null || this.eBook->chapterIndex < 0)
            {
                return null;
            }
            // Index 0 maps to chapter1.tags beside chapter1.txt; the caller receives a newly
            // allocated native string.
            return Module1.NewStringFrom(Path.Combine(this.BookFolder(), "chapter" + (this.eBook->chapterIndex + 1) + ".tags"));
        }

        private static apEbookPara* ParagraphOfLine(apEbookChapter* chapter, int line)
        {
            // The first paragraph whose line range holds the line and that has at least one line
            // is returned, so empty paragraphs are passed over.
            int count = *(int*)(*(int*)((IntPtr)chapter + 52) + 12);
            for (int index = 0; index < count; index++)
            {
                apEbookPara* para = Module1.GetParagraph(chapter, index);
                if (Module1.GetFirstLineNumber(para) <= line && line <= Module1.GetLastLineNumber(para) && Module1.GetLineCount(para, 0) > 0)
                {
                    return para;
                }
            }
            return null;
        }

        /// <summary>The text of a line of the chapter (lists keep their newest item first).</summary>
        private static apString* LineText(apEbookChapter* chapter, int line)
        {
            apEbookPara* para = ParagraphOfLine(chapter, line);
            if (para == null)
            {
                return null;
            }
            apArrayList* lines = *(apArrayList**)((IntPtr)para + 72);
            return (apString*)Module1.GetArrayItem(lines, Module1.GetLineCount(para, 0) - 1 - (line - Module1.GetFirstLineNumber(para)));
        }

        /// <summary>When a line of the chapter is read: its paragraph's start and its share of the paragraph's time.</summary>
        private static double LineTime(apEbookChapter* chapter, int line)
        {
            apEbookPara* para = ParagraphOfLine(chapter, line);
            // A line outside every paragraph gets the chapter's end time, which keeps page times
            // inside the chapter.
            return para == null ? Module1.GetChapterEnd(chapter) : Module1.GetStartTime(para) + Module1.GetOffsetForIndex(para, line - Module1.GetFirstLineNumber(para));
        }

        /// <summary>
        /// Lays the chapter out: its time span from its tags file (written from the even share
        /// where there is none), its paragraphs in lines that fit the page's width, and its pages
        /// of as many lines as the page holds, each with the time of its first and last line.
        /// </summary>
        public void FormatChapter(apEbookChapter* chapter)
        {
            if (chapter == null)
            {
                return;
            }
            sbyte* tags = this.ReadTimeTagsFromDisk();
            sbyte* start = tags == null ? null : Module1.TagValue(tags, "START");
            sbyte* end = tags == null ? null : Module1.TagValue(tags, "END");
            // Tag times are used only when both START and END are found; the paragraphs then share
            // the chapter's span between them.
            if (start != null && end != null)
            {
                Module1.SetChapterStart(chapter, Module1.atof(start));
                Module1.SetChapterEnd(chapter, Module1.atof(end));
                Module1.SpreadParagraphTimes(chapter);
            }
            else
            {
                // Otherwise the chapter's current span is written out as a new tags file, with
                // three decimals and an invariant decimal point so that atof reads it back on the
                // next load.
                apString* kept = Module1.NewStringFrom("<START>" + Module1.GetChapterStart(chapter).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture)
                    + "</START><END>" + Module1.GetChapterEnd(chapter).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture) + "</END>\n");
                this.WriteTimeTagsToDisk(kept);
                Module1.DestroyString(kept);
                Module1.delete(kept);
            }
            Module1.free(tags);
            Module1.free(start);
            Module1.free(end);

            // Line numbers run through the whole chapter: a paragraph of 3 lines that follows 7
            // earlier lines is numbered 7 to 9.
            int line = 0;
            int paragraphs = *(int*)(*(int*)((IntPtr)chapter + 52) + 12);
            for (int index = 0; index < paragraphs; index++)
            {
                apEbookPara* para = Module1.GetParagraph(chapter, index);
                this.GenerateParaLines(para);
                Module1.RecalculateLineStep(para);
                Module1.SetFirstLineNumber(para, line);
                line += Module1.GetLineCount(para, 0);
                Module1.SetLastLineNumber(para, line - 1);
            }
            *(int*)((IntPtr)chapter + 64) = line;

            // Existing page records are deleted and the list emptied before pages are rebuilt; a
            // chapter without a list gets a new zero-filled one.
            apArrayList* pages = *(apArrayList**)((IntPtr)chapter + 20);
            if (pages != null)
            {
                for (int index = *(int*)((IntPtr)pages + 12) - 1; index >= 0; index--)
                {
                    Module1.delete(Module1.GetArrayItem(pages, index));
                }
                Module1.DestroyArrayList(pages);
            }
            else
            {
                pages = (apArrayList*)Module1.NewZeroed(28u);
                *(int*)((IntPtr)chapter + 20) = (int)pages;
            }
            // Lines per page are the panel's inner height divided by the line pitch: 480 pixels at
            // 24 per line give 20, and 45 lines then give (45 + 19) / 20 = 3 pages. Both values
            // are at least 1, so an empty chapter still has one page.
            int perPage = Math.Max(1, (this.PageLayoutPanel.Height - this.PageLayoutPanel.Padding.Vertical) / this.LinePitch());
            int pageCount = Math.Max(1, (line + perPage - 1) / perPage);
            for (int page = pageCount - 1; page >= 0; page--)
            {
                apEbookPage* record = (apEbookPage*)Module1.NewZeroed(52u);
                Module1.ResetPage(record);
                Module1.SetPageNumber(record, page);
                Module1.SetPageFirstLine(record, page * perPage);
                Module1.SetPageLastLine(record, Math.Min(line, (page + 1) * perPage) - 1);
                // A page ends at the time of the next page's first line, and the last page ends at
                // the chapter's end; the first page starts at the chapter's start.
                Module1.SetPageEndTime(record, page == pageCount - 1 ? Module1.GetChapterEnd(chapter) : LineTime(chapter, (page + 1) * perPage));
                Module1.SetPageStartTime(record, page == 0 ? Module1.GetChapterStart(chapter) : LineTime(chapter, page * perPage));
                Module1.AppendArrayItem(pages, (apObject*)record);
            }
            // The current page is kept but clamped, because the new layout may have fewer pages.
            chapter->currentPage = Math.Min(Math.Max(0, chapter->currentPage), pageCount - 1);
        }

        private TextBox NewLineBox()
        {
            TextBox box = new TextBox();
            box.BorderStyle = BorderStyle.None;
            box.ReadOnly = true;
            box.BackColor = Color.White;
            box.Font = this.baseFont;
            // Each line box spans the panel's inner width less its own margins.
            box.Width = this.PageLayoutPanel.Width - this.PageLayoutPanel.Padding.Horizontal - box.Margin.Horizontal;
            return box;
        }

        private int LinePitch()
        {
            // A temporary box, disposed right away, gives the height one line takes with the
            // current font, margins included.
            using (TextBox box = this.NewLineBox())
            {
                return box.Height + box.Margin.Vertical;
            }
        }

        /// <summary>Puts the page's lines on the page panel (TurnPage draws them); returns the page shown.</summary>
        public int RenderPage(apProfile* book, apEbookChapter* chapter, int page, bool redraw)
        {
            // Old line boxes are disposed as well as removed, because Controls.Clear does not
            // dispose them.
            foreach (Control old in this.PageLayoutPanel.Controls)
            {
                old.Dispose();
            }
            this.PageLayoutPanel.Controls.Clear();
            if (book == null || chapter == null || Module1.GetPageCount(chapter) == 0)
            {
                return -1;
            }
            // The clamped page becomes the chapter's current page and is returned, so callers know
            // which page is shown.
            page = Math.Min(Math.Max(0, page), Module1.GetPageCount(chapter) - 1);
            chapter->currentPage = page;
            apEbookPage* record = Module1.iGetPage(chapter, page);
            this.PageLayoutPanel.SuspendLayout();
            // Each box is tagged with its chapter line number; HighLiteLine and mouse hits read
            // that tag.
            for (int line = Module1.GetPageFirstLine(record); line <= Module1.GetPageLastLine(record); line++)
            {
                TextBox box = this.NewLineBox();
                box.Tag = line;
                box.Text = this.ManuallyJustify(LineText(chapter, line), box);
                this.PageLayoutPanel.Controls.Add(box);
            }
            this.PageLayoutPanel.ResumeLayout(true);
            // The header is rebuilt and then given the page, for example ", page 3 of 7" for page
            // index 2.
            this.UpdateTitleAndChapter(book, this.eBook->chapterIndex);
            this.BookHeaderLabel.Text += ", page " + (page + 1) + " of " + Module1.GetPageCount(chapter);
            return page;
        }

        /// <summary>Shows a page of the current chapter, turning forward or back toward it.</summary>
        public void PositionToPage(int page)
        {
            apEbookChapter* chapter = this.eBook == null ? null : Module1.iGetCurrentChapter(this.eBook);
            if (chapter == null)
            {
                return;
            }
            // The page before rendering sets the direction of the turn: from 3 to 4 the sign is 1,
            // from 3 to 2 it is -1, and staying on 3 gives 0.
            int current = chapter->currentPage;
            int shown = this.RenderPage(this.CurrentBook, chapter, page, false);
            this.TurnPage(Math.Sign(shown - current));
        }

        /// <summary>The next page; past the last page, the next chapter.</summary>
        public void NextPage()
        {
            apEbookChapter* chapter = Module1.iGetCurrentChapter(this.eBook);
            if (chapter == null)
            {
                return;
            }
            // The forward direction is set before either the page or the chapter changes.
            this.eBook->pageDirection = 1;
            if (chapter->currentPage + 1 < Module1.GetPageCount(chapter))
            {
                this.PositionToPage(chapter->currentPage + 1);
                this.PostNewPosition(chapter->currentPage);
            }
            else
            {
                this.NextChapter();
            }
        }

        /// <summary>The next chapter from its first page, the audio moved there.</summary>
        public void NextChapter()
        {
            // At the last chapter nothing happens.
            int next = this.eBook->chapterIndex + 1;
            if (next < this.eBook->chapterCount)
            {
                this.LoadChapter(next);
                this.PositionToPage(0);
                this.PostNewPosition(0);
            }
        }

        /// <summary>The previous chapter, from its last page or its first, the audio moved there.</summary>
        public void PrevChapter(bool toLastPage)
        {
            int previous = this.eBook->chapterIndex - 1;
            if (previous >= 0)
            {
                this.LoadChapter(previous);
                apEbookChapter* chapter = Module1.iGetCurrentChapter(this.eBook);
                int page = toLastPage ? Module1.GetPageCount(chapter) - 1 : 0;
                this.PositionToPage(page);
                this.PostNewPosition(page);
            }
        }

        /// <summary>Shows the page that is read at offset seconds, loading its chapter where needed.</summary>
        public void PositionToPageContainingOffset(double offset)
        {
            apEbook* ebook = this.eBook;
            if (ebook == null || ebook->chapterCount == 0)
            {
                return;
            }
            // Outside the current chapter, a loaded chapter that holds the offset is used;
            // otherwise the chapter comes from an even share of the book: over 0 to 3600 seconds
            // with 4 chapters the share is 900, so offset 2000 gives chapter 2, counting from 0.
            bool otherChapter = !Module1.IsOffsetInCurrentChapter(ebook, offset);
            if (otherChapter)
            {
                apEbookChapter* loaded = Module1.FindChapterAtOffset(ebook, offset);
                double share = (Module1.GetEndTime(ebook) - Module1.GetStartTime(ebook)) / ebook->chapterCount;
                int chapter = loaded != null ? loaded->chapterNum : (int)((offset - Module1.GetStartTime(ebook)) / share);
                this.LoadChapter(Math.Max(0, Math.Min(chapter, ebook->chapterCount - 1)));
            }
            apEbookChapter* current = Module1.iGetCurrentChapter(ebook);
            apEbookPage* page = current == null ? null : Module1.FindPageAtOffset(current, offset);
            if (page == null && current != null && Module1.GetPageCount(current) > 0 && offset >= Module1.GetChapterEnd(current))
            {
                // The chapter's end, the book's last second, is on its last page.
                page = Module1.iGetPage(current, Module1.GetPageCount(current) - 1);
            }
            // A page is shown only when the chapter changed or the page differs, so repeated
            // position updates do not redraw the same page.
            if (page != null && (otherChapter || Module1.GetPageNumber(page) != current->currentPage))
            {
                this.PositionToPage(Module1.GetPageNumber(page));
            }
        }

        /// <summary>Moves the book's audio to offset seconds, playing on where it played.</summary>
        public void PostNewPosition(double offset)
        {
            this.Player.RepositionBook(offset);
        }

        /// <summary>Highlights a line of the chapter where the page shows it, and redraws the page.</summary>
        public void HighLiteLine(int num, bool visible)
        {
            bool changed = false;
            foreach (Control box in this.PageLayoutPanel.Controls)
            {
                // A box turns yellow only when visible is set and its tag equals num; every other
                // box goes back to white.
                Color color = visible && box.Tag is int && (int)box.Tag == num ? Color.Yellow : Color.White;
                if (box.BackColor != color)
                {
                    box.BackColor = color;
                    changed = true;
                }
            }
            // The page is redrawn only if some color actually changed.
            if (changed)
            {
                this.TurnPage(0);
            }
        }

        /// <summary>The time of the line under the mouse, or -1.</summary>
        public double GetOffsetOfMouseHit(MouseEventArgs e)
        {
            Control box = this.GetControlAtLocation(e);
            apEbookChapter* chapter = this.eBook == null ? null : Module1.iGetCurrentChapter(this.eBook);
            if (box == null || !(box.Tag is int) || chapter == null)
            {
                // -1 means no line was hit, which the mouse-down handler tests for.
                return -1.0;
            }
            return LineTime(chapter, (int)box.Tag);
        }

        /// <summary>A press on the page may start a drag of the position of the line under the mouse.</summary>
        private void RenderedPagePictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            double offset = this.GetOffsetOfMouseHit(e);
            // A drag already under way, a press that misses every line, or no open book leaves the
            // press alone.
            if (this.CurrentDragObject != null || offset < 0.0 || this.CurrentBook == null)
            {
                return;
            }
            // The drag object carries the book, the line's time, the line's text as context and
            // the press point as its origin; MouseUp releases it.
            this.CurrentDragObject = Module1.ConstructDragObject((apDragObject*)Module1.@new(40u), this.CurrentBook, offset);
            apString* line = LineText(Module1.iGetCurrentChapter(this.eBook), (int)this.GetControlAtLocation(e).Tag);
            Module1.SetDragContextLine(this.CurrentDragObject, Module1.GetCString(line));
            Module1.SetDragOrigin(this.CurrentDragObject, e.X, e.Y);
        }

        private void RenderedPagePictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            AudioPodPlayerForm.ReleaseDrag(ref this.CurrentDragObject);
        }

        public void DragObjectExternally()
        {
            AudioPodPlayerForm.DragOut(this.RenderedPagePictureBox, this.properties, ref this.CurrentDragObject);
        }

        /// <summary>A drop on the reader is kept as its drop tags and handed to the player.</summary>
        public void apDragDrop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                // Text data is kept as DropTags, but the player receives every drop, text or not.
                this.DropTags = e.Data.GetData(DataFormats.Text).ToString();
            }
            this.Player.apDragDrop(e);
        }

        /// <summary>
        /// Page Down, Right: next page; Page Up, Left: previous page; Home and End: chapters;
        /// + and -: font size; Escape: close; other keys go to the player.
        /// </summary>
        public void ProcessKeystroke(KeyEventArgs e)
        {
            // With no ebook open, every key goes to the player.
            if (this.eBook == null)
            {
                this.Player.ProcessKeyboardHit(e);
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.PageDown:
                case Keys.Right:
                    this.NextPage();
                    break;
                case Keys.PageUp:
                case Keys.Left:
                    this.PrevPage();
                    break;
                case Keys.Home:
                    this.PrevChapter(false);
                    break;
                case Keys.End:
                    this.NextChapter();
                    break;
                case Keys.Add:
                case Keys.Oemplus:
                    this.ChangeFontSize(1);
                    break;
                case Keys.Subtract:
                case Keys.OemMinus:
                    this.ChangeFontSize(-1);
                    break;
                case Keys.Escape:
                    this.BookmarkAndClose();
                    break;
                default:
                    this.Player.ProcessKeyboardHit(e);
                    // Keys not handled here return without setting Handled, which leaves that to
                    // the player.
                    return;
            }
            e.Handled = true;
        }

        /// <summary>Fetches from the library server the book's chapter texts that the workspace lacks, in turn.</summary>
        public void DownloadTextFiles()
        {
            apProfile* book = this.CurrentBook;
            apFtpManager* ftp = this.fileManager == null ? null : *(apFtpManager**)((IntPtr)this.fileManager + 32);
            // Nothing is fetched without a book, an FTP client or a non-zero value read from that
            // client.
            if (book == null || ftp == null || *(int*)((IntPtr)ftp + 12) == 0)
            {
                return;
            }
            sbyte* nolot = Module1.NativeText(Module1.ParseNumber(book).ToString());
            // Chapter files already present are skipped; the loop has no bound and ends only at
            // the first chapter that cannot be retrieved.
            for (int chapter = 1; ; chapter++)
            {
                if (File.Exists(Path.Combine(this.BookFolder(), "chapter" + chapter + ".txt")))
                {
                    continue;
                }
                sbyte* name = Module1.NativeText("chapter" + chapter + ".txt");
                int result = Module1.FtpRetrieveWithRetries(ftp, nolot, name);
                Module1.free(name);
                if (result != 0)
                {
                    break;
                }
            }
            Module1.free(nolot);
        }

        /// <summary>Takes in chapters that have arrived since the book was opened.</summary>
        public void CheckCommunicationsState()
        {
            apEbook* ebook = this.eBook;
            // Nothing is done while the download is running, so new chapters are taken in after it
            // finishes.
            if (ebook == null || this.CurrentBook == null || this.BackgroundDownloadWorker.IsBusy)
            {
                return;
            }
            // More chapter files than the ebook knows means new text has arrived; the book reloads
            // at the current chapter, or at chapter 0 when the index is still -1.
            if (this.CountChapters() > ebook->chapterCount)
            {
                this.LoadEbook(Module1.ParseNumber(this.CurrentBook), Math.Max(0, ebook->chapterIndex), true);
            }
        }

        private void ReleaseBook()
        {
            apEbook* ebook = this.eBook;
            if (ebook != null)
            {
                // Only chapters in non-null slots are released; then the slot list, the ebook
                // record and the profile are freed, and both fields are set to null so a second
                // call does nothing.
                apArrayList* chapters = *(apArrayList**)((IntPtr)ebook + 68);
                for (int index = 0; index < ebook->chapterCount; index++)
                {
                    apEbookChapter* chapter = (apEbookChapter*)Module1.GetArrayItem(chapters, index);
                    if (chapter != null)
                    {
                        ReleaseChapter(chapter);
                    }
                }
                Module1.DestroyArrayList(chapters);
                Module1.delete(chapters);
                Module1.delete(ebook);
                this.eBook = null;
            }
            if (this.CurrentBook != null)
            {
                Module1.DeleteProfile(this.CurrentBook, 1u);
                this.CurrentBook = null;
            }
        }

        private static void ReleaseChapter(apEbookChapter* chapter)
        {
            // The page list (+20) and the paragraph list (+52).
            for (int offset = 20; offset <= 52; offset += 32)
            {
                apArrayList* list = *(apArrayList**)((IntPtr)chapter + offset);
                if (list == null)
                {
                    continue;
                }
                for (int index = *(int*)((IntPtr)list + 12) - 1; index >= 0; index--)
                {
                    void* item = Module1.GetArrayItem(list, index);
                    // Paragraphs are reset, lose their line list and have their text cleared
                    // before the record itself is deleted; page records are deleted directly.
                    if (offset == 52)
                    {
                        Module1.iInitializeParagraph((apEbookPara*)item);
                        apArrayList* lines = *(apArrayList**)((IntPtr)item + 72);
                        Module1.delete(lines);
                        Module1.SetText((apEbookPara*)item, (sbyte*)null);
                    }
                    Module1.delete(item);
                }
                Module1.DestroyArrayList(list);
                Module1.delete(list);
            }
            // The chapter record is deleted last, after both of its lists.
            Module1.delete(chapter);
        }

        /// <summary>Lets the book, its text and the drag object go.</summary>
        public void ReleaseManagedResources()
        {
            this.ReleaseBook();
            AudioPodPlayerForm.ReleaseDrag(ref this.CurrentDragObject);
        }
    }
}
