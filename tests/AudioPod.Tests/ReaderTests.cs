/*
 * Each test makes a fresh TestWorkspace holding test book 1001 and a PlayerForm, loads the book at
 * a start offset with LoadBook and opens the reader with LauncheBookReader(false), reaching it
 * through eBookReaderDlg. The nested usings dispose the form before the workspace deletes its
 * folder. The tests then check the book's native chapter structures through Module1 functions, and
 * the reader's controls, found by name. They cover pages and lines, time-to-line lookup, paging
 * across a chapter end, missing chapter text, playback running into the next chapter, a dropped
 * book and a dragged line.
 */
extern alias player;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using M = player::Module1;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;
using apEbookChapter = player::apEbookChapter;

namespace AudioPod.Tests
{
    /// <summary>The eBook reader: chapters in pages and lines, lines found by time, turning pages, following the audio, drops and drags.</summary>
    public unsafe class ReaderTests
    {
        [Fact]
        public void SplitsAChapterIntoPagesAndLinesAndFindsTheLineForATime()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                form.LauncheBookReader(false);
                var reader = form.eBookReaderDlg;
                // The test book has two chapters, chapter1.txt and chapter2.txt, as the
                // missing-text test shows by deleting one of them.
                Assert.Equal(2, reader.eBook->chapterCount);
                apEbookChapter* chapter = M.iGetCurrentChapter(reader.eBook);
                Assert.Equal(0, chapter->chapterNum);
                // Chapter 1 of the test book, 16-pixel serif on the reader's page.
                Assert.Equal(2, M.GetPageCount(chapter));
                // This value minus one is the line expected below for a time past the chapter's
                // end, so it is the chapter's line total.
                int lines = *(int*)((byte*)chapter + 64);
                Assert.InRange(lines, 25, 35);
                Assert.Equal(6.0, M.GetChapterEnd(chapter));
                // The chapter end of 6.0 is also written to chapter1.tags, with three decimals.
                Assert.Contains("<END>6.000</END>", File.ReadAllText(Path.Combine(workspace.Folder, "Books", "1001", "chapter1.tags")));

                var second = M.GetParagraph(chapter, 1);
                Assert.Equal(0, M.iFindLineForTimeOffset(chapter, 0.0));
                // A time equal to a paragraph's start maps to that paragraph's first line.
                Assert.Equal(M.GetFirstLineNumber(second), M.iFindLineForTimeOffset(chapter, M.GetStartTime(second)));
                double middle = (M.GetStartTime(second) + M.GetEndTime(second)) / 2;
                int found = M.iFindLineForTimeOffset(chapter, middle);
                // Halfway through the paragraph, the line found lies after its first line and no
                // later than its last.
                Assert.InRange(found, M.GetFirstLineNumber(second) + 1, M.GetLastLineNumber(second));
                // 50.0 is far past the chapter end of 6.0, so the lookup clamps to the last line,
                // lines - 1.
                Assert.Equal(lines - 1, M.iFindLineForTimeOffset(chapter, 50.0));
            }
        }

        [Fact]
        public void NextPagePastTheLastPageGoesToTheNextChapterAndTheAudioFollows()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                form.LauncheBookReader(false);
                var reader = form.eBookReaderDlg;
                // The first NextPage moves from page 0 to page 1 of the two-page chapter 0. The
                // second, past the last page, opens chapter 1 at page 0.
                reader.NextPage();
                Assert.Equal(1, M.iGetCurrentChapter(reader.eBook)->currentPage);
                Assert.Equal(0, reader.eBook->chapterIndex);
                reader.NextPage();
                Assert.Equal(1, reader.eBook->chapterIndex);
                Assert.Equal(0, M.iGetCurrentChapter(reader.eBook)->currentPage);
                // The double read from the book must land between 6.0 and 6.5, just past chapter
                // 1's end of 6.0.
                Assert.InRange(*(double*)((byte*)form.CurrentBook + 120), 6.0, 6.5);

                form.PositionVirtualMediaStream(1.0);
                // 1.0 lies inside the first chapter's 0 to 6.0 span, so the reader goes back to
                // chapter index 0.
                reader.PositionToPageContainingOffset(1.0);
                Assert.Equal(0, reader.eBook->chapterIndex);
                // The book's very end is on the last chapter's last page.
                reader.PositionToPageContainingOffset(M.GetEndTime(reader.eBook));
                int pages = M.GetPageCount(M.iGetCurrentChapter(reader.eBook));
                Assert.Equal(1, reader.eBook->chapterIndex);
                // The header label text ends in "page N of N" when the reader is on the last page.
                Assert.EndsWith("page " + pages + " of " + pages, reader.Controls.Find("BookHeaderLabel", true)[0].Text);
            }
        }

        [Fact]
        public void ABookWhoseChapterTextIsMissingHasNoChaptersBeyondIt()
        {
            using (var workspace = new TestWorkspace())
            {
                // With chapter2.txt gone and chapter1.txt rewritten as one short paragraph, the
                // book has a single chapter whose text begins and ends with an accented letter.
                File.Delete(Path.Combine(workspace.Folder, "Books", "1001", "chapter2.txt"));
                File.WriteAllText(Path.Combine(workspace.Folder, "Books", "1001", "chapter1.txt"), "Été sans fin, mon été");
                using (var form = new PlayerForm())
                {
                    Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                    form.LauncheBookReader(false);
                    Assert.Equal(1, form.eBookReaderDlg.eBook->chapterCount);
                    // Accented letters at a paragraph's ends are text, not white space.
                    string line = form.eBookReaderDlg.Controls.Find("PageLayoutPanel", true)[0].Controls[0].Text;
                    // Runs of spaces are collapsed because displayed lines can be padded, as the
                    // drag test shows.
                    Assert.Equal("Été sans fin, mon été", string.Join(" ", line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)));
                    // With only one chapter, NextChapter leaves the index at 0.
                    form.eBookReaderDlg.NextChapter();
                    Assert.Equal(0, form.eBookReaderDlg.eBook->chapterIndex);
                }
                // With no chapter text at all, the reader has zero chapters and a null current
                // chapter.
                File.Delete(Path.Combine(workspace.Folder, "Books", "1001", "chapter1.txt"));
                using (var form = new PlayerForm())
                {
                    Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                    form.LauncheBookReader(false);
                    Assert.Equal(0, form.eBookReaderDlg.eBook->chapterCount);
                    Assert.True(M.iGetCurrentChapter(form.eBookReaderDlg.eBook) == null);
                    // Nothing is asserted after this: the test passes as long as the Add keystroke
                    // throws nothing with no chapter open.
                    form.eBookReaderDlg.ProcessKeystroke(new KeyEventArgs(Keys.Add));
                }
            }
        }

        [Fact]
        public void PlayingIntoTheNextChapterShowsItsFirstPageWithTheLineLit()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                // Offset 5.5 is near chapter 0's end of 6.0, which puts the reader on its second
                // page, index 1.
                Assert.True(form.LoadBook(Native.Text("1001"), 5.5));
                form.LauncheBookReader(false);
                var reader = form.eBookReaderDlg;
                Assert.Equal(1, M.iGetCurrentChapter(reader.eBook)->currentPage);
                form.SetPlayerMode(3);
                // Pump is given 3.0 and a condition on the same double reaching 6.6, which is past
                // the 6.0 boundary into chapter 1.
                PlayerBookTests.Pump(3.0, () => *(double*)((byte*)form.CurrentBook + 120) >= 6.6);
                form.SetPlayerMode(2);
                var lines = reader.Controls.Find("PageLayoutPanel", true)[0].Controls.Cast<Control>();
                Assert.Equal(1, reader.eBook->chapterIndex);
                Assert.Equal(0, lines.First().Tag);
                Assert.Contains(lines, line => line.BackColor == Color.Yellow);
            }
        }

        [Fact]
        public void ADroppedBookOpensInTheReader()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                // Book 2002 is a byte copy of 1001, with its Profile.xml rewritten so that the id
                // and the title ("Second Tide") differ.
                string second = Path.Combine(workspace.Folder, "Books", "2002");
                Directory.CreateDirectory(second);
                foreach (string file in Directory.GetFiles(Path.Combine(workspace.Folder, "Books", "1001")))
                    File.WriteAllBytes(Path.Combine(second, Path.GetFileName(file)), File.ReadAllBytes(file));
                File.WriteAllText(Path.Combine(second, "Profile.xml"), File.ReadAllText(Path.Combine(second, "Profile.xml")).Replace("1001", "2002").Replace("Test Tide", "Second Tide"));
                Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                form.LauncheBookReader(false);
                // The drop carries plain text naming the book in NOLOT and the offset in POSITION.
                var data = new DataObject(DataFormats.Text, "<NOLOT>2002</NOLOT><POSITION>1.000</POSITION>");
                form.apDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal("The Second Tide", Native.Of(M.GetTitle(form.eBookReaderDlg.CurrentBook)));
                // StringToCharBuffer keeps non-ASCII text intact: the Cyrillic string comes back
                // unchanged through ManagedText.
                Assert.Equal("Прилив", M.ManagedText(form.eBookReaderDlg.StringToCharBuffer("Прилив")));
            }
        }

        [Fact]
        public void ADraggedLineCarriesItsText()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                form.LauncheBookReader(false);
                var reader = form.eBookReaderDlg;
                // A paragraph's short last line, padded to the page's width.
                Control line = reader.Controls.Find("PageLayoutPanel", true)[0].Controls.Cast<Control>().First(box => box.Text.Contains("  "));
                var press = new MouseEventArgs(MouseButtons.Left, 1, line.Left + 5, line.Top + 2, 0);
                // OnMouseDown is protected, so it is called by reflection on the picture box, at a
                // point 5 by 2 pixels inside the chosen line's bounds.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(reader.Controls.Find("RenderedPagePictureBox", true)[0], new object[] { press });
                // The drag buffer must carry the line's words, with the padding collapsed, inside
                // CONTEXT tags.
                Assert.Contains("<CONTEXT>" + string.Join(" ", line.Text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)) + "</CONTEXT>", Native.Of(M.CreateExternalDragBuffer(reader.CurrentDragObject)));
            }
        }
    }
}
