extern alias player;
using System.IO;
using Xunit;
using M = player::Module1;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;
using apEbookChapter = player::apEbookChapter;

namespace AudioPod.Tests
{
    /// <summary>The eBook reader: chapters in pages and lines, lines found by time, and turning pages.</summary>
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
                Assert.Equal(2, reader.eBook->chapterCount);
                apEbookChapter* chapter = M.iGetCurrentChapter(reader.eBook);
                Assert.Equal(0, chapter->chapterNum);
                // Chapter 1 of the test book, 16-pixel serif on the reader's page.
                Assert.Equal(2, M.ioj(chapter));
                int lines = *(int*)((byte*)chapter + 64);
                Assert.InRange(lines, 25, 35);
                Assert.Equal(6.0, M.GetChapterEnd(chapter));
                Assert.Contains("<END>6.000</END>", File.ReadAllText(Path.Combine(workspace.Folder, "Books", "1001", "chapter1.tags")));

                var second = M.inj(chapter, 1);
                Assert.Equal(0, M.iFindLineForTimeOffset(chapter, 0.0));
                Assert.Equal(M.GetFirstNumber(second), M.iFindLineForTimeOffset(chapter, M.GetStartTime(second)));
                double middle = (M.GetStartTime(second) + M.GetEndTime(second)) / 2;
                int found = M.iFindLineForTimeOffset(chapter, middle);
                Assert.InRange(found, M.GetFirstNumber(second) + 1, M.GetLastNumber(second));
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
                reader.NextPage();
                Assert.Equal(1, M.iGetCurrentChapter(reader.eBook)->currentPage);
                Assert.Equal(0, reader.eBook->chapterIndex);
                reader.NextPage();
                Assert.Equal(1, reader.eBook->chapterIndex);
                Assert.Equal(0, M.iGetCurrentChapter(reader.eBook)->currentPage);
                Assert.InRange(*(double*)((byte*)form.CurrentBook + 120), 6.0, 6.5);

                form.PositionVirtualMediaStream(1.0);
                reader.PositionToPageContainingOffset(1.0);
                Assert.Equal(0, reader.eBook->chapterIndex);
            }
        }

        [Fact]
        public void ABookWhoseChapterTextIsMissingHasNoChaptersBeyondIt()
        {
            using (var workspace = new TestWorkspace())
            {
                File.Delete(Path.Combine(workspace.Folder, "Books", "1001", "chapter2.txt"));
                using (var form = new PlayerForm())
                {
                    Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                    form.LauncheBookReader(false);
                    Assert.Equal(1, form.eBookReaderDlg.eBook->chapterCount);
                    form.eBookReaderDlg.NextChapter();
                    Assert.Equal(0, form.eBookReaderDlg.eBook->chapterIndex);
                }
                File.Delete(Path.Combine(workspace.Folder, "Books", "1001", "chapter1.txt"));
                using (var form = new PlayerForm())
                {
                    Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                    form.LauncheBookReader(false);
                    Assert.Equal(0, form.eBookReaderDlg.eBook->chapterCount);
                    Assert.True(M.iGetCurrentChapter(form.eBookReaderDlg.eBook) == null);
                }
            }
        }
    }
}
