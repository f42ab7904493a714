/*
 * Implements the reading window for an e-book. It loads chapter text through native helper
 * routines in Module1 and breaks paragraphs into lines that fit the hidden PageLayoutPanel. It
 * shows a page by painting that panel's child controls into a bitmap in RenderedPagePictureBox,
 * optionally with a sliding page-turn animation. The navigation buttons call the chapter and page
 * routines, which read and update the chapterIndex, currentPage and pageDirection fields of the
 * shared native eBook structure. Positions are posted back as file offsets, and audio time offsets
 * are mapped to lines for highlighting. A one-second timer polls communications, a background
 * worker runs downloads, and a press on the form background or the binding strip lets the user
 * drag the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualC;
using System.Threading;

namespace AudioPod03
{
    unsafe public partial class eBookReader : Form
    {
        /// <summary>
        /// The owning form: SendFakeEventToParent casts it to AudioPodPlayerForm, and in standalone
        /// mode mouse movement over this form hides it.
        /// </summary>
        public Form myParentForm;

        /// <summary>
        /// Point where the last mouse press landed, relative to the pressed control; the move
        /// handlers subtract it from the current pointer position so the form keeps the same offset
        /// under the cursor while dragged.
        /// </summary>
        public int MouseX, MouseY;
        /// <summary>
        /// Set between a press and a release on the form background or the binding strip; only
        /// while it is set do the move handlers reposition the form.
        /// </summary>
        public bool MouseDrag;

        /// <summary>
        /// When set, any mouse movement over this form hides myParentForm if it is visible.
        /// </summary>
        public bool standalone;

        /// <summary>
        /// Raw pointers into native structures handled through Module1; their fields are read and
        /// written directly, so each must stay valid while the form uses it.
        /// </summary>
        public apServerManager *globalServers;
        public apProperties *properties;
        public apFileManager *fileManager;
        /// <summary>
        /// While non-null, apDragEnter leaves the drop effect alone and the page mouse-move handler
        /// checks whether to start an external drag.
        /// </summary>
        public apDragObject *CurrentDragObject;
        public apArrayList *DownloadFileList;
        /// <summary>
        /// Shared book state whose chapterCount, chapterIndex and pageDirection fields drive
        /// LoadChapter, the page routines and RenderPage.
        /// </summary>
        public apEbook *eBook;
        /// <summary>
        /// Read through GetClickTags and GetDropTags and reset to null by the matching Clear
        /// methods.
        /// </summary>
        public string ClickTags;
        public string DropTags;
        /// <summary>
        /// Font used to measure text in GenerateParaLines and ManuallyJustify; ChangeFontSize
        /// replaces it with a pixel-sized font between 8 and 19.
        /// </summary>
        public Font baseFont;

        /// <summary>
        /// Profile of the open book; while it is null LoadChapter only clears the header, and
        /// HighLiteLine checks offsets against its duration.
        /// </summary>
        public apProfile *CurrentBook;

        #region  -- CLR Support --  //

        /// <summary>
        /// Supports cancellation; its DoWork handler runs DownloadTextFiles on a thread-pool
        /// thread, and LoadChapter starts it only when it is idle.
        /// </summary>
        private System.ComponentModel.BackgroundWorker BackgroundDownloadWorker;
        /// <summary>
        /// Enabled from the start and ticking every 1000 ms, it calls CheckCommunicationsState on
        /// the UI thread.
        /// </summary>
        private System.Windows.Forms.Timer IdleCommunicationsTimer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel BookmarkLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.PictureBox BookBindingPictureBox;
        private System.Windows.Forms.TableLayoutPanel PageHolderLayoutPanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button CloseDialogButton;
        private System.Windows.Forms.Button NextChapterButton;
        private System.Windows.Forms.Button NextPageButton;
        private System.Windows.Forms.Button PrevPageButton;
        private System.Windows.Forms.Button PrevChapterButton;
        private System.Windows.Forms.Button SpeakerButton;
        private System.Windows.Forms.Label BookHeaderLabel;
        /// <summary>
        /// Shows the rendered page; TurnPage replaces both its Image and BackgroundImage bitmaps
        /// and disposes the previous ones each time it runs.
        /// </summary>
        private System.Windows.Forms.PictureBox RenderedPagePictureBox;
        /// <summary>
        /// Hidden panel whose child controls TurnPage paints into the page bitmap; its size sets
        /// that bitmap's size and its inner width sets the line width in GenerateParaLines.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel PageLayoutPanel;
        #endregion

        #region -- Startup Functions --  //
        ////////////////////////////////////////////////////////////////////////////////
        //
        //  StringToCharBuffer
        //   
        //  Convert a CLR string into a standard C string
        //
        ////////////////////////////////////////////////////////////////////////////////
        public sbyte *StringToCharBuffer(String str)
        {
            // Returns null for a null string; otherwise returns the buffer produced by
            // Module1.NativeText.
            sbyte *buf = null;
            if (str != null)
            {
                buf = Module1.NativeText(str);
            }
            return buf;
        }

        /// <summary>
        /// Each LoadEbook overload below unwraps its argument one level (profile to nolot string,
        /// string to char pointer, pointer to integer through atoi) and ends here, which forwards
        /// to the three-argument form with false. A null at any level ends the chain without
        /// loading anything.
        /// </summary>
        public void LoadEbook(int nolot, int chapter)
        {
            LoadEbook(nolot, chapter, false);
        }

        public void LoadEbook(sbyte *nolot, int chapter)
        {
            if (nolot != null)
            {
                this.LoadEbook(Module1.atoi(nolot), chapter);
            }
        }

        public void LoadEbook(apString *nolot, int chapter)
        {
            if (nolot != null)
            {
                if (nolot->pString() != null)
                {
                    this.LoadEbook(nolot->pString(), chapter);
                }
            }
        }

        public void LoadEbook(apProfile *audioBook, int chapter)
        {
            if (audioBook != null)
            {
                this.LoadEbook(audioBook->nolot, chapter);
            }
        }
        /// <summary>
        /// Makes chapter num current and formats it. Beyond clearing the header, nothing happens
        /// unless CurrentBook and eBook are set and 0 &lt;= num &lt; chapterCount; a chapter that
        /// is already current is reformatted only when reload is true. Example: with chapterCount
        /// 5, LoadChapter(5) and LoadChapter(-1) only blank the header.
        /// </summary>
        public void LoadChapter(int num, bool reload)
        {
            apString *title;
            apEbook *ebook;

            BookHeaderLabel.Text = "";
            if (CurrentBook != null)
            {
                ebook = eBook;
                if (ebook != null && num >= 0 && num < ebook->chapterCount)
                {
                    if (ebook->chapterIndex != num || reload)
                    {
                        this.UpdateTitleAndChapter(CurrentBook, num);

                        // A null from iGetChapter means the chapter text is not in memory yet, so
                        // it is imported from the file named by cGetFileName, split into
                        // paragraphs and given the book title.
                        if (Module1.iGetChapter(eBook, num) == null)
                        {
                            apString *file = Module1.cGetFileName(fileManager, CurrentBook, num);
                            if (Module1.ValidStringPointer(file) && CurrentBook != null && eBook != null)
                            {
                                sbyte *chapterBuffer = Module1.ImportFileAsBuffer(file);
                                if (chapterBuffer != null)
                                {
                                    Module1.cGenerateParagraphs(eBook, chapterBuffer, CurrentBook);
                                    // The imported buffer is only needed while cGenerateParagraphs
                                    // runs and is released right after with free.
                                    Module1.free((void*)chapterBuffer);
                                }

                                title = CurrentBook->title;
                                if (Module1.ValidStringPointer(title))
                                {
                                    Module1.SetTitleFromString(eBook, title);
                                }

                                // RunWorkerAsync throws if the worker is already running, so a
                                // download started by an earlier chapter load is left to finish
                                // rather than started again.
                                if (!BackgroundDownloadWorker.IsBusy)
                                {
                                    BackgroundDownloadWorker.RunWorkerAsync();
                                }
                            }
                            // The file-name string is released here whenever the pointer is
                            // non-null, even if it failed ValidStringPointer above.
                            if (file != null)
                            {
                                Module1.DestroyString(file);
                                Module1.delete((void*)file);
                            }
                        }
                        // eBook is read again after the import; chapterIndex is only set while num
                        // is still below chapterCount, and then the current chapter is formatted.
                        ebook = eBook;
                        if (ebook != null)
                        {
                            if (num < ebook->chapterCount)
                            {
                                ebook->chapterIndex = num;
                            }
                            FormatChapter(Module1.iGetCurrentChapter(eBook));
                        }
                    }
                }
            }
        }

        public void LoadChapter(int num)
        {
            LoadChapter(num, false);
        }

        /// <summary>
        /// Moves one page back in the current chapter after setting pageDirection to -1. On page 0
        /// it calls PrevChapter(true) instead, unless chapterNum is 0, in which case nothing
        /// changes. Example: currentPage 3 positions to page 2 and posts page 2's file position.
        /// </summary>
        public void PrevPage()
        {
            apEbook *ebook;
            apEbookChapter *chapter;
            int chapterIndex;
            int downOnePage;

            eBook->pageDirection = -1;
            ebook = eBook;
            if (ebook != null)
            {
                chapterIndex = ebook->chapterIndex;
                if (chapterIndex >= 0)
                {
                    chapter = Module1.iGetChapter(ebook, chapterIndex);
                    if (chapter != null)
                    {
                        downOnePage = chapter->currentPage - 1;

                        // If we are done with the current chapter start back up in the previous chapter

                        if (downOnePage < 0)
                        {
                            if (chapter->chapterNum > 0)
                            {
                                PrevChapter(true);
                            }
                        }
                        else
                        {
                            PositionToPage(downOnePage);
                            PostNewPosition(downOnePage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Posts the position of the current chapter's currentPage; the local named currentPage
        /// holds the chapter index. Nothing is posted when eBook is null or no chapter is current.
        /// </summary>
        public void PostNewPosition()
        {
            int currentPage;
            apEbookChapter *current = null;
            apEbook *ebook;

            ebook = eBook;
            if (ebook != null)
            {
                currentPage = ebook->chapterIndex;
                if (currentPage >= 0)
                {
                    current = Module1.iGetChapter(ebook, currentPage);
                }

                if (current != null)
                {
                    PostNewPosition(current->currentPage);
                }
            }
        }

        /// <summary>
        /// Looks up pageNum's file position in the current chapter and hands it, plus 0.25, to the
        /// double overload. With no chapter, no page list or no such page, -1.0 is used, so -0.75
        /// is posted. Example: a page whose filePosition is 120.0 is posted as 120.25.
        /// </summary>
        public void PostNewPosition(int pageNum)
        {
            apEbookChapter *chapter;
            apEbookPage *page;
            double offset;
            int chapterIndex;
            apEbook *ebook;
            
            ebook = eBook;
            if (ebook != null)
            {
                chapterIndex = ebook->chapterIndex;
                chapter = null;
                if (chapterIndex >= 0)
                {
                    chapter = Module1.iGetChapter(ebook, chapterIndex);
                }

                offset = -1.0;

                if (chapter != null && chapter->pageList != 0)
                {
                    page = Module1.iGetPage(chapter, pageNum);
                    if (page != null)
                    {
                        offset = page->filePosition;
                    }
                }

                PostNewPosition(offset + 0.25);
            }
        }

        /// <summary>
        /// Breaks a paragraph's text into lines that fit the inner width of PageLayoutPanel when
        /// measured in baseFont, adding each with Module1.AddLine. With the designer layout that
        /// width is 413 - 8 - 8 = 397 pixels. The paragraph text is modified in place: control
        /// characters other than tab that end a word become spaces, and characters are briefly set
        /// to 0 to measure or add a prefix, then restored.
        /// </summary>
        public void GenerateParaLines(apEbookPara *para)
        {
            sbyte* token = null, save = null, end;
            bool endOfLine;
            bool wordEnd;
            sbyte startChar, endChar;
            bool trueEndOfLine;
            bool lineFits;
            sbyte stopCharacter = 0;
            sbyte savedCharacter = 0;
            int width = 0;

            if (para != null)
            {
                if (Module1.ValidStringPointer(para->text))
                {
                    token = para->text->pString();
                }
            }

            Size oneSpace = new Size();
            oneSpace = TextRenderer.MeasureText(" ", baseFont);

            width = PageLayoutPanel.Width - PageLayoutPanel.Padding.Left - PageLayoutPanel.Padding.Right;

            endOfLine = false;
            trueEndOfLine = false;

            if (token != null)
            {
                Module1.iInitializeParagraph(para);
                startChar = token[0];
                // Leading characters from 1 to 31 are skipped; a first character of 0 or a
                // negative value (a byte above 127 as sbyte) stops the skipping.
                if (startChar > 0)
                {
                    while (startChar < 32)
                    {
                        token = token + 1;
                        startChar = token[0];
                        if (startChar <= 0)
                        {
                            break;
                        }
                    }
                }

                // end marks the candidate line end and only moves forward, one word per pass,
                // while token jumps to each new line's start.
                end = token;
                if (token[0] != 0)
                {
                    while (true)
                    {
                        wordEnd = false;
                        if (endOfLine == false)
                        {
                            // Advances end to the next word boundary: a space, a control character
                            // other than tab (overwritten with a space), or the position just
                            // after a hyphen, so "well-known" can break after "well-". Reaching
                            // the terminating 0 sets endOfLine.
                            while (wordEnd == false)
                            {
                                end = end + 1;
                                endChar = end[0];
                                if ((endChar > 0) && (endChar < 32) && (endChar != 9))
                                {
                                    end[0] = (sbyte)32;
                                    wordEnd = true;
                                }
                                else
                                {
                                    if (endChar == 0)
                                    {
                                        endOfLine = true;
                                    }
                                    if (endChar == 32)
                                    {
                                        wordEnd = true;
                                    }
                                }
                                if (end[-1] == 45)
                                {
                                    wordEnd = true;
                                }
                                if (endOfLine != false)
                                {
                                    break;
                                }
                            }
                        }
                        if (end != null)
                        {
                            // The character at end is saved and set to 0 so the text from token to
                            // end measures as one string; it is put back before the next pass, and
                            // at the end of the text it was 0 already.
                            stopCharacter = end[0];
                            end[0] = (sbyte)0;
                        }

                        Size tokenSize = TextRenderer.MeasureText(new string(token), baseFont);
                        // A line fits only if strictly narrower than the available width.
                        lineFits = tokenSize.Width < (width);
                        if (lineFits)
                        {
                            // save remembers the last boundary at which the line still fit, and
                            // with text left the loop goes on to add the next word; when the whole
                            // remainder fits, save is cleared and the remainder becomes the last
                            // line.
                            save = end;
                            if (endOfLine == false)
                            {
                                if (end != null)
                                {
                                    end[0] = stopCharacter;
                                }
                                if (trueEndOfLine == false)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                trueEndOfLine = true;
                                save = null;
                            }
                        }
                        else
                        {
                            trueEndOfLine = true;
                        }

                        if (lineFits != false)
                        {
                            Module1.AddLine(para, token);
                        }
                        else
                        {
                            // On overflow with an earlier fitting boundary, the text up to save
                            // becomes a line and the next line starts at save, skipping the space
                            // that stood there. Example: for "one two three" where "one two" fits
                            // but "one two three" does not, save is the space after "two", so "one
                            // two" is added and token moves to "three".
                            if (save != null)
                            {
                                savedCharacter = save[0];
                                save[0] = (sbyte)0;
                            }
                            Module1.AddLine(para, token);
                            if (save != null)
                            {
                                save[0] = savedCharacter;
                                token = save;
                                if (savedCharacter == 32)
                                {
                                    token = save + 1;
                                }
                                save = null;
                            }
                            else
                            {
                                // a word too wide for a line stands on its own: the next line starts after it
                                token = (stopCharacter == 32) ? end + 1 : end;
                            }
                            //append remaining word

                            if (endOfLine != false && token[0] != 0)
                            {
                                // At the end of the text the words after the break are added as
                                // the final line, which finishes the example with "three"; the
                                // check below then leaves the loop.
                                Module1.AddLine(para, token);
                            }
                            trueEndOfLine = false;
                        }

                        if (end != null)
                        {
                            if (endOfLine != false)
                            {
                                break;
                            }
                            // Restores the character at end so the next pass can extend the line
                            // past it.
                            end[0] = stopCharacter;
                        }
                        else
                        {
                            if (endOfLine != false)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps baseFont by one pixel in the sign of delta, within 8 to 19, then reloads and
        /// reflows the current chapter and redraws the page at once. A delta of 0 reflows with the
        /// unchanged font, while a step that would leave the range, such as +1 at 19, does nothing
        /// at all. Example: a 12-pixel font with delta -5 becomes 11, not 7.
        /// </summary>
        public void ChangeFontSize(int delta)
        {
            float size = this.baseFont.Size;
            bool bumped = false;
            bool nothingChanged = false;

            if ((delta > 0) && (size < 19))
            {
                size += 1;
                bumped = true;
            }
            if ((delta < 0) && (size > 8))
            {
                size -= 1;
                bumped = true;
            }
            if (delta == 0)
            {
                nothingChanged = true;
            }

            if (bumped)
            {
                this.baseFont = new Font(baseFont.Name.ToString(), size, FontStyle.Regular, GraphicsUnit.Pixel, 0);

                // reload true makes LoadChapter reformat although the chapter index is unchanged;
                // pageDirection 0 and TurnPage(0) draw the new page in one step without animation.
                this.LoadChapter(this.eBook->chapterIndex, true);
                this.eBook->pageDirection = 0;

                this.RenderPage();
                this.TurnPage(0);
            }
            else if (nothingChanged)
            {
                this.LoadChapter(this.eBook->chapterIndex, true);
                this.eBook->pageDirection = 0;

                this.RenderPage();
                this.TurnPage(0);
            }
        }
        #endregion
        #region -- DragAndDrop Stuff --  //
        /// <summary>
        /// Accepts every drop effect only while no internal drag object is active; otherwise the
        /// effect is left as the event arrived.
        /// </summary>
        public void apDragEnter(DragEventArgs e)
        {
            if (CurrentDragObject == null)
            {
                e.Effect = DragDropEffects.All;
            }
        }

        public string GetClickTags()
        {
            return ClickTags;
        }

        public string GetDropTags()
        {
            return DropTags;
        }

        public void ClearClickTags()
        {
            ClickTags = null;
        }

        public void ClearDropTags()
        {
            DropTags = null;
        }
        #endregion
        #region -- High Lite Code --  //
        /// <summary>
        /// Maps a time offset to a line of the current chapter through iFindLineForTimeOffset and
        /// passes it to the integer overload. Offsets below 0 or at or beyond the book's duration
        /// are ignored, as is everything when there is no current book.
        /// </summary>
        public void HighLiteLine(double offset, bool visible)
        {
            int lineNum;
            apEbook *ebook;
            
            if (CurrentBook != null && offset >= 0.0 && offset < CurrentBook->duration)
            {
                ebook = eBook;
                if (ebook != null)
                {
                    lineNum = Module1.iFindLineForTimeOffset(Module1.iGetCurrentChapter(ebook), offset);
                    HighLiteLine(lineNum, visible);
                }
            }
        }

        public void HighLiteLine(double offset)
        {
            HighLiteLine(offset, true);
        }

        public void HighLiteLine(int num)
        {
            HighLiteLine(num, true);
        }
        #endregion

        #region -- Time Tag Storage Code --  //
        /// <summary>
        /// Writes tags to the file named by TimeTagFilename, then destroys and deletes the name
        /// string; tags itself stays with the caller, and nothing is written when no name is
        /// produced.
        /// </summary>
        public void WriteTimeTagsToDisk(apString *tags)
        {
            apString *tmp = TimeTagFilename();
            if (tmp != null)
            {
                if (tmp->pString() != null)
                {
                    Module1.WriteBufferToFile(tmp, tags);
                }
                Module1.DestroyString(tmp);
                Module1.delete((void*)tmp);
            }
        }

        /// <summary>
        /// Returns the time-tag file contents as a buffer for the caller, or null when no file name
        /// is produced; LoadChapter releases buffers from ImportFileAsBuffer with Module1.free.
        /// </summary>
        public sbyte *ReadTimeTagsFromDisk()
        {
            apString *tmp;
            sbyte *buffer = null;

            tmp = TimeTagFilename();
            if (tmp != null)
            {
                if (tmp->pString() != null)
                {
                    buffer = Module1.ImportFileAsBuffer(tmp->pString());
                }
                Module1.DestroyString(tmp);
                Module1.delete((void*)tmp);
            }
            return buffer;
        }

        /// <summary>
        /// Pads a line with extra spaces until it reaches the box width less a quarter of one
        /// space's width, measured in baseFont, which is also assigned to the box. Lines already
        /// that wide, and lines with no space or starting with a space, come back unchanged apart
        /// from each "--" becoming "- ".
        /// </summary>
        public string ManuallyJustify(sbyte *buffer, TextBox box)
        {
            string line;
            int end;
            int tncount = 2;
            string space = " ";
            Size lineSize = new Size();

            box.Font = this.baseFont;
            line = new string(buffer);

            if (buffer != null)
            {
                lineSize = TextRenderer.MeasureText(space, box.Font);
                int fourSpaceWidth = lineSize.Width / 4;

                int boxWidth = box.Width - fourSpaceWidth;

                // trap hyphens and spread out
                line = line.Replace("--", "- ");

                lineSize = TextRenderer.MeasureText(line, box.Font);

                end = line.IndexOf(space);
                if (lineSize.Width < boxWidth)
                {
                    // Each pass inserts a space after the gap at end and jumps tncount characters
                    // ahead to find the next gap, so every gap grows by one in turn. After the
                    // last gap the search wraps to the first and tncount rises to step past the
                    // wider gaps. Example: "a b c" becomes "a  b c", then "a  b  c", then the
                    // first gap again. The result can pass the limit by less than one space.
                    while (end > 0)
                    {
                        line = line.Insert(end + 1, space);
                        end += tncount;
                        if (end >= line.Length)
                        {
                            end = 0;
                        }
                        end = line.IndexOf(space, end);
                        if (end < 0)
                        {
                            end = line.IndexOf(space); // circle back to beginning
                            tncount += 1;
                        }

                        lineSize = TextRenderer.MeasureText(line, box.Font);

                        if (lineSize.Width >= boxWidth)
                        {
                            break;
                        }
                    }
                }
            }
            return line;
        }
        
        /// <summary>
        /// A null apString or null string inside it yields null.
        /// </summary>
        public string ManuallyJustify(apString *buffer, TextBox box)
        {
            string line = null;
            
            if (buffer != null)
            {
                if (buffer->pString() != null)
                {
                    line = this.ManuallyJustify(buffer->pString(), box);
                }
            }
            return line;
        }
        #endregion
        
        #region -- Close Function --  //
        /// <summary>
        /// Only calls Close.
        /// </summary>
        public void BookmarkAndClose()
        {
            this.Close();
        }
        #endregion

        #region -- Render & Display --  //

        public int RenderPage(apProfile *book, apEbookChapter *chapter, int page)
        {
            return RenderPage(book, chapter, page, false);
        }

        /// <summary>
        /// Renders the given page of the current chapter through the four-argument overload with
        /// false, passing a null chapter when chapterIndex is negative.
        /// </summary>
        public int RenderPage(int page)
        {
            int chapterIndex;
            apEbookChapter *current;
            apEbook *ebook;
            
            current = null;
            ebook = eBook;
            chapterIndex = ebook->chapterIndex;
            if (chapterIndex >= 0)
            {
                current = Module1.iGetChapter(ebook, chapterIndex);
            }
            return RenderPage(CurrentBook, current, page);
        }
        
        /// <summary>
        /// Re-renders the current chapter's currentPage, or page 0 without a current chapter,
        /// through the four-argument overload with true.
        /// </summary>
        public int RenderPage()
        {
            apEbookChapter *current;
            int chapterIndex, currentPage;
            apEbook *ebook;
            
            current = null;
            ebook = eBook;
            chapterIndex = ebook->chapterIndex;
            if (chapterIndex >= 0)
            {
                current = Module1.iGetChapter(ebook, chapterIndex);
            }
            currentPage = current == null ? 0 : current->currentPage;
            return RenderPage(CurrentBook, current, currentPage, true);
        }
        
        /// <summary>
        /// Paints PageLayoutPanel's child controls onto a white bitmap and copies it over the
        /// picture box background. Direction 1 reveals the new page from the right edge leftward
        /// and -1 from the left edge rightward, 15 pixels per frame with a 2-pixel dark gray line
        /// at the moving edge; any other value copies it in one step. Frames are drawn with Refresh
        /// on the calling thread. Example: a 413-pixel panel takes 28 frames (15, 30, ..., 405,
        /// then 413), the last without the line.
        /// </summary>
        public void TurnPage(int direction)
        {
            int width, height;

            Bitmap bits;
            Bitmap newPageBitmap;
            Pen linePen;
            SolidBrush whiteBrush;

            width = PageLayoutPanel.Width;
            height = PageLayoutPanel.Height;

            int endX;
            int lineX;
            int speed = 15;
            Rectangle src = new Rectangle();
            Graphics dstGraphics;
            Graphics srcGraphics;

            if (RenderedPagePictureBox.BackgroundImage != null)
            {
                // The old background is copied before it is disposed below, so the new page slides
                // in over the previous one; with no background a blank bitmap of the panel size is
                // used.
                bits = new Bitmap(RenderedPagePictureBox.BackgroundImage);
            }
            else
            {
                bits = new Bitmap(width, height);
            }

            Image oldImage = RenderedPagePictureBox.Image;
            Image oldBackground = RenderedPagePictureBox.BackgroundImage;
            // The picture box is given the new bitmap before the old ones are disposed, so it
            // never refers to a disposed image.
            RenderedPagePictureBox.Image = null;
            RenderedPagePictureBox.BackgroundImage = bits;
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
            if (oldBackground != null)
            {
                oldBackground.Dispose();
            }

            dstGraphics = Graphics.FromImage(bits as Image);

            newPageBitmap = new Bitmap(width, height);
            srcGraphics = Graphics.FromImage(newPageBitmap);

            linePen = new Pen(System.Drawing.Color.DarkGray);

            linePen.Width = 2;

            whiteBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
            srcGraphics.FillRectangle(whiteBrush, 0, 0, width, height);

            foreach (Control c in PageLayoutPanel.Controls)
            {
                // A control that fails to draw is skipped so the rest of the page still appears.
                try
                {
                    Rectangle r = c.Bounds;
                    c.DrawToBitmap(newPageBitmap, r);
                }
                catch (Exception)
                {
                }
            }

            if (direction == 1)
            {
                src.X = width;
                src.Y = 0;
                src.Width = width;
                src.Height = height;
            }
            else if (direction == -1)
            {
                src.X = 0;
                src.Y = 0;
                src.Width = 0;
                src.Height = height;

            }
            else
            {
                src.X = 0;
                src.Y = 0;
                src.Width = width;
                src.Height = height;

                dstGraphics.DrawImage(newPageBitmap, src, src, GraphicsUnit.Pixel);
            }

            if (direction == 1 || direction == -1)
            {
                endX = 0;
                bool unending = false;

                while (!unending)
                {
                    endX += speed;
                    if (endX > width)
                    {
                        endX = width;
                        unending = true;
                    }

                    if (direction == 1)
                    {
                        src.X = width - endX;
                        lineX = src.X;
                    }
                    else
                    {
                        src.Width = endX;
                        lineX = src.Width;
                    }

                    dstGraphics.DrawImage(newPageBitmap, src, src, GraphicsUnit.Pixel);

                    if (unending != true)
                    {
                        dstGraphics.DrawLine(linePen, lineX, 0, lineX, height);
                    }

                    RenderedPagePictureBox.Refresh();
                }
            }

            // Image gets its own copy of the finished background, so both bitmaps belong to the
            // picture box until the next TurnPage disposes them.
            RenderedPagePictureBox.Image = new Bitmap(RenderedPagePictureBox.BackgroundImage);
            dstGraphics.Dispose();
            srcGraphics.Dispose();
            linePen.Dispose();
            whiteBrush.Dispose();
            newPageBitmap.Dispose();
        }

        /// <summary>
        /// Finds the PageLayoutPanel child under the mouse. When no child is hit it picks by
        /// height: a point above every child gives the first child, a point in a gap gives the
        /// child above the gap, a point below all gives the last, and an empty panel gives null.
        /// </summary>
        public Control GetControlAtLocation(MouseEventArgs e)
        {
            Control request;
            int Y;
            Control lastControl;

            Y = e.Y;

            request = PageLayoutPanel.GetChildAtPoint(e.Location);

            if (request == null)
            {
                lastControl = null;
                foreach (Control current in PageLayoutPanel.Controls)
                {
                    if (request == null)
                    {
                        if (Y < current.Location.Y)
                        {
                            request = lastControl;
                        }
                    }
                    lastControl = current;
                }
                if (request == null)
                {
                    request = lastControl;
                }
            }

            return request;
        }
        #endregion

        #region -- Event Handlers --  //
        /// <summary>
        /// Double-clicking the binding strip calls LaunchSocialSpace with the properties pointer.
        /// </summary>
        private void BookBindingPictureBox_DoubleClick(object sender, EventArgs e)
        {
            Module1.LaunchSocialSpace(properties);
        }

        private void BookBindingPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            MouseX = e.X;
            MouseY = e.Y;
            MouseDrag = true;
        }

        /// <summary>
        /// Moves the form by how far the pointer has moved since the press. Example: pressed at
        /// (10, 20) and now at (15, 22), the form moves 5 right and 2 down.
        /// </summary>
        private void BookBindingPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseDrag == true)
            {
                int Xpos, Ypos;

                Xpos = e.X + (this.Location.X - MouseX);
                Ypos = e.Y + (this.Location.Y - MouseY);

                Point NewLocation = new Point(Xpos, Ypos);

                this.Location = NewLocation;
            }
        }

        private void BookBindingPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDrag = false;
        }

        private void RenderedPagePictureBox_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// A negative offset from GetOffsetOfMouseHit is not posted.
        /// </summary>
        private void RenderedPagePictureBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            double offset;

            offset = GetOffsetOfMouseHit(e);
            if (offset >= 0)
            {
                PostNewPosition(offset);
            }
        }

        /// <summary>
        /// An external drag starts only when a drag object exists and HasDraggedBeyondThreshold
        /// reports the pointer has moved far enough.
        /// </summary>
        private void RenderedPagePictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (CurrentDragObject != null && Module1.HasDraggedBeyondThreshold(CurrentDragObject, e.X, e.Y))
            {
                DragObjectExternally();
            }
        }

        private void eBookReader_MouseDown(object sender, MouseEventArgs e)
        {
            MouseX = e.X;
            MouseY = e.Y;
            MouseDrag = true;
        }

        /// <summary>
        /// In standalone mode any pointer movement over the form hides myParentForm; dragging then
        /// works as for the binding strip.
        /// </summary>
        private void eBookReader_MouseMove(object sender, MouseEventArgs e)
        {
            if (standalone)
            {
                if (myParentForm.Visible == true)
                {
                    myParentForm.Visible = false;
                }
            }

            if (MouseDrag == true)
            {
                int Xpos, Ypos;

                Xpos = e.X + (this.Location.X - MouseX);
                Ypos = e.Y + (this.Location.Y - MouseY);

                Point NewLocation = new Point(Xpos, Ypos);

                this.Location = NewLocation;
            }
        }

        private void eBookReader_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDrag = false;
        }

        private void eBookReader_DragEnter(object sender, DragEventArgs e)
        {
            apDragEnter(e);
        }

        private void eBookReader_DragDrop(object sender, DragEventArgs e)
        {
            apDragDrop(e);
        }

        private void eBookReader_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessKeystroke(e);
        }

        /// <summary>
        /// Runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private void BackgroundDownloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DownloadTextFiles();
        }

        /// <summary>
        /// Sets pageDirection to 1 and calls ProcessKeyboardHit(null) on the parent, which must be
        /// an AudioPodPlayerForm or the cast throws. DoEvents then runs pending messages and the UI
        /// thread sleeps 100 ms before returning.
        /// </summary>
        private void SendFakeEventToParent()
        {
            apEbook *ebook;
            AudioPodPlayerForm form;

            ebook = eBook;
            if (ebook != null)
            {
                ebook->pageDirection = 1;
            }

            form = (AudioPodPlayerForm)myParentForm;
            form.ProcessKeyboardHit(null);

            Application.DoEvents();
            Thread.Sleep(100);
        }
        #endregion
        #region -- Timers --  //
        private void IdleCommunicationsTimer_Tick(object sender, EventArgs e)
        {
            this.CheckCommunicationsState();
        }
        #endregion
        #region -- Button Handling --  //
        private void CloseDialoogButton_Click(object sender, EventArgs e)
        {
            this.BookmarkAndClose();
        }

        /// <summary>
        /// The speaker button acts through the parent form by way of SendFakeEventToParent.
        /// </summary>
        private void SpeakerButton_Click(object sender, EventArgs e)
        {
            this.SendFakeEventToParent();
        }
        
        /// <summary>
        /// The navigation buttons ignore clicks while eBook is null; PrevChapter gets false here
        /// but true from PrevPage.
        /// </summary>
        private void NextChapterButton_Click(object sender, EventArgs e)
        {
            if (eBook != null)
            {
                NextChapter();
            }
        }

        private void PrevChapterButton_Click(object sender, EventArgs e)
        {
            if (eBook != null)
            {
                PrevChapter(false);
            }
        }

        private void PrevPageButton_Click(object sender, EventArgs e)
        {
            if (eBook != null)
            {
                PrevPage();
            }
        }

        private void NextPageButton_Click(object sender, EventArgs e)
        {
            if (eBook != null)
            {
                NextPage();
            }
        }
        #endregion
    }
}
