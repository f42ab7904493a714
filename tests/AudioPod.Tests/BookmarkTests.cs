/*
 * Tests the player's native bookmark code through Module1 and through the player form, each inside
 * its own TestWorkspace. The two helpers treat a bookmark set as an array list: the count is the
 * raw int at offset 12 and items come from GetArrayItem. One test round-trips three bookmarks
 * through SaveBookmarks and LoadBookmarks, and one loads from a workspace that has no bookmark
 * file. Two tests write Bookmarks.xml before the form is built, so the form's start-up loading
 * picks it up, and then drive bookmarking and the bookmark dialog.
 */
extern alias player;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using M = player::Module1;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;
using apBookmark = player::apBookmark;
using apBookmarkSet = player::apBookmarkSet;

namespace AudioPod.Tests
{
    /// <summary>The bookmark file, the player's bookmarking and the bookmark dialog.</summary>
    public unsafe class BookmarkTests
    {
        /// <summary>
        /// Every count assertion in these tests goes through this raw read of offset 12.
        /// </summary>
        private static int Count(apBookmarkSet* set) => *(int*)((byte*)set + 12);
        /// <summary>
        /// The set pointer is cast to apArrayList, and each item comes back as a bookmark pointer.
        /// </summary>
        private static apBookmark* At(apBookmarkSet* set, int index) => (apBookmark*)M.GetArrayItem((player::apArrayList*)set, index);

        [Fact]
        public void SavesAndLoadsSeveralBookmarks()
        {
            using (var workspace = new TestWorkspace())
            {
                // The set and bookmarks are allocated zeroed, so every field the setters do not
                // touch starts at zero.
                apBookmarkSet* set = (apBookmarkSet*)M.NewZeroed(40u);
                // The title with &, < and > checks that XML special characters survive saving. 0.0
                // checks a zero time, and 7261.25 checks a time past two hours. The ebook time is
                // half the audio time.
                foreach (var (nolot, title, seconds) in new[] { ("1001", "Tide & <Time>", 12.5), ("2002", "Second", 0.0), ("3003", "Third", 7261.25) })
                {
                    apBookmark* bookmark = (apBookmark*)M.NewZeroed(44u);
                    M.SetBookmarkNolotFromText(bookmark, Native.Text(nolot));
                    M.SetTitleText(bookmark, Native.Text(title));
                    M.SetBookmarkAudioTime(bookmark, seconds);
                    M.SetBookmarkEbookTime(bookmark, seconds / 2);
                    M.AddBookmark(set, bookmark);
                }
                // The set is marked modified before saving, and the assertion below expects
                // SaveBookmarks to clear the flag.
                M.MarkModifiedFromTimestamp(set);
                M.SaveBookmarks(workspace.Manager, set);
                Assert.False(M.IsModified(set));

                // Items are compared index by index, so loading must keep the saved order.
                apBookmarkSet* loaded = M.LoadBookmarks(workspace.Manager);
                Assert.Equal(3, Count(loaded));
                for (int index = 0; index < 3; index++)
                {
                    Assert.Equal(Native.Of(M.GetBookmarkNolot(At(set, index))), Native.Of(M.GetBookmarkNolot(At(loaded, index))));
                    Assert.Equal(Native.Of(M.GetTitleText(At(set, index))), Native.Of(M.GetTitleText(At(loaded, index))));
                    Assert.Equal(M.GetBookmarkAudioTime(At(set, index)), M.GetBookmarkAudioTime(At(loaded, index)));
                    Assert.Equal(M.GetBookmarkEbookTime(At(set, index)), M.GetBookmarkEbookTime(At(loaded, index)));
                }
                // This expects the first bookmark added to sit at index 2 of the loaded set, so
                // the set's order is not the order of the AddBookmark calls.
                Assert.Equal("Tide & <Time>", Native.Of(M.GetTitleText(At(loaded, 2))));
            }
        }

        [Fact]
        public void AMissingFileGivesNoBookmarks()
        {
            using (var workspace = new TestWorkspace())
            {
                // A missing file still gives a set, empty rather than null.
                apBookmarkSet* loaded = M.LoadBookmarks(workspace.Manager);
                Assert.True(loaded != null);
                Assert.Equal(0, Count(loaded));
            }
        }

        [Fact]
        public void BookmarkingTwiceMovesTheBookmarkAndTheDialogDeletesIt()
        {
            using (var workspace = new TestWorkspace())
            {
                // A bookmark of a book that the workspace lacks is dropped at the start.
                File.WriteAllText(Path.Combine(workspace.Folder, "Bookmarks.xml"),
                    "<BOOKMARKS><BOOKMARK><NOLOT>2002</NOLOT><AUDIO>1</AUDIO></BOOKMARK><BOOKMARK><NOLOT>1001</NOLOT><AUDIO>2</AUDIO></BOOKMARK></BOOKMARKS>");
                // Building the form loads the file and rewrites it without 2002. It also opens
                // book 1001 at the bookmark's 2 seconds, read as the double at offset 120 of
                // CurrentBook.
                using (var form = new PlayerForm())
                {
                    Assert.Equal(1, Count(form.ActiveBookmarks));
                    Assert.Equal(2.0, *(double*)((byte*)form.CurrentBook + 120));
                    Assert.DoesNotContain("2002", File.ReadAllText(Path.Combine(workspace.Folder, "Bookmarks.xml")));

                    form.PositionVirtualMediaStream(9.0);
                    // Bookmarking the same book again moves its one bookmark to the player's 9.0
                    // seconds instead of adding a second one.
                    form.BookmarkCurrentBook(0.0);
                    Assert.Equal(1, Count(form.ActiveBookmarks));
                    Assert.Equal(9.0, M.GetBookmarkAudioTime(At(form.ActiveBookmarks, 0)));

                    // The dialog's panel holds one entry per bookmark. The tag of an entry's first
                    // child holds the bookmark as drag text, with the position to three decimals.
                    form.LaunchBookmarkDialog();
                    var dialog = form.BookmarkDlg;
                    var panel = (FlowLayoutPanel)dialog.Controls.Find("BookmarkLayoutPanel", true)[0];
                    Assert.Single(panel.Controls);
                    Assert.Contains("<POSITION>9.000</POSITION>", panel.Controls[0].Controls[0].Tag.ToString());
                    // Deleting acts on CurrentObject. The file check after it shows that the
                    // deletion is saved at once.
                    dialog.CurrentObject = panel.Controls[0];
                    dialog.DeleteSelectedBookmarks();
                    Assert.Empty(panel.Controls);
                    Assert.DoesNotContain("<BOOKMARK>", File.ReadAllText(Path.Combine(workspace.Folder, "Bookmarks.xml")));
                }
            }
        }

        [Fact]
        public void TheDialogsKeysAndDragTakeTheHighlightedBookmark()
        {
            using (var workspace = new TestWorkspace())
            {
                File.WriteAllText(Path.Combine(workspace.Folder, "Bookmarks.xml"),
                    "<BOOKMARKS><BOOKMARK><NOLOT>1001</NOLOT><TITLE>The Test Tide</TITLE><AUDIO>2</AUDIO></BOOKMARK></BOOKMARKS>");
                using (var form = new PlayerForm())
                {
                    // The player stands at 5.5 s, yet the tooltip below shows 00:00:02, so the
                    // dialog uses the bookmark's own time.
                    form.PositionVirtualMediaStream(5.5);
                    form.LaunchBookmarkDialog();
                    var dialog = form.BookmarkDlg;
                    Control cover = dialog.Controls.Find("BookmarkLayoutPanel", true)[0].Controls[0].Controls[0];
                    // Tab highlights the bookmark, Enter chooses it, Ctrl+C copies it (not the player's book).
                    dialog.ProcessKeyStroke(new KeyEventArgs(Keys.Tab));
                    dialog.ProcessKeyStroke(new KeyEventArgs(Keys.Enter));
                    // Enter puts the highlighted entry's tag into ClickTags.
                    Assert.Equal(cover.Tag, dialog.ClickTags);
                    dialog.ProcessKeyStroke(new KeyEventArgs(Keys.C | Keys.Control));
                    // The clipboard gets the tag followed by one newline.
                    Assert.Equal(cover.Tag + "\n", Clipboard.GetText());
                    // Mouse-overs and a drag keep the book's title.
                    dialog.UpdateBookmarkToolTip(cover);
                    dialog.UpdateBookmarkToolTip(cover);
                    // The tooltip format is "title at hh:mm:ss", so 2 seconds gives 00:00:02, and
                    // the repeat mouse-over must not change it.
                    Assert.Equal("The Test Tide at 00:00:02", dialog.toolTips.GetToolTip(cover));
                    // OnMouseDown is protected, so it is invoked by reflection. A left press at
                    // (5, 5) on the entry sets CurrentDragObject.
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cover, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    Assert.EndsWith("<TITLE>The Test Tide</TITLE>", Native.Of(M.CreateExternalDragBuffer(dialog.CurrentDragObject)));
                    // Cyrillic text must come back unchanged through StringToCharBuffer and
                    // ManagedText.
                    Assert.Equal("Прилив", M.ManagedText(dialog.StringToCharBuffer("Прилив")));
                }
            }
        }
    }
}
