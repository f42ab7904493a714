/*
 * Each test loads book 1001 from a TestWorkspace. It checks which illustration covers a position
 * and what the index search finds, and that saved settings read back. Illustration indexes are
 * read at offset 16 of an illustration record. The book's position is a double at offset 120 of
 * the current profile.
 */
extern alias player;
using System.IO;
using System.Linq;
using Xunit;
using M = player::Module1;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;
using apProfile = player::apProfile;

namespace AudioPod.Tests
{
    /// <summary>Illustrations by position, the index search of the find dialog, and the settings file.</summary>
    public unsafe class IllustrationFindSetupTests
    {
        /// <summary>
        /// A position before the first illustration gives none, shown as -1; later positions give
        /// indexes 0 and 1.
        /// </summary>
        [Theory]
        [InlineData(1.0, -1)]
        [InlineData(3.0, 0)]
        [InlineData(9.0, 1)]
        public void FindsTheIllustrationForAPosition(double position, int expected)
        {
            using (var workspace = new TestWorkspace())
            {
                apProfile* book = M.LoadProfile(workspace.Manager, Native.Text("1001"));
                var illustration = M.FindIllustrationAt(book, position);
                // The int at offset 16 of the illustration is its index.
                Assert.Equal(expected, illustration == null ? -1 : *(int*)((byte*)illustration + 16));
                if (illustration != null)
                {
                    // The file is named from the index plus one, so position 9.0 gives index 1 and
                    // illustration2.png.
                    Assert.Equal(Path.Combine(workspace.Folder, "Books", "1001", "illustration" + (expected + 1) + ".png"), Native.Of(M.GetIllustrationFileName(workspace.Manager, book, illustration)));
                }
                M.DeleteProfile(book, 1u);
            }
        }

        [Fact]
        public void PlayingOpensTheIllustrationOfThePosition()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                // The book opens at 3.0, where illustration 0 applies, so play shows
                // illustration1.png, whose path the picture box keeps in its Tag.
                Assert.True(form.LoadBook(Native.Text("1001"), 3.0));
                form.SetPlayerMode(3);
                Assert.NotNull(form.IllustrationDlg);
                Assert.Equal(Path.Combine(workspace.Folder, "Books", "1001", "illustration1.png"), form.IllustrationDlg.IllustrationPictureBox.Tag);
                form.SetPlayerMode(2);
            }
        }

        [Fact]
        public void FindsIndexEntriesAndMovesTheBookToOne()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                form.LaunchFindDialog();
                var find = form.FindDlg;
                // The search for "THE" finds entries that contain "the" in lower case. It finds
                // two entries, and listed entries begin with two spaces.
                find.FindTextBox.Text = "THE";
                find.FindEntries();
                Assert.Equal(2, find.ResultListBox.Items.Count);
                Assert.StartsWith("  Gulls on the fish market", find.ResultListBox.Items[0].ToString());
                find.ResultListBox.SelectedIndex = 1;
                // Moving to the second result puts the book at 7.0.
                find.MoveToSelection();
                Assert.Equal(7.0, *(double*)((byte*)form.CurrentBook + 120));

                find.FindTextBox.Text = "zebra";
                find.FindEntries();
                // No match gives the single item "Not found". Moving to it leaves the position at
                // 7.0.
                Assert.Equal(new object[] { "Not found" }, find.ResultListBox.Items.Cast<object>().ToArray());
                find.ResultListBox.SelectedIndex = 0;
                find.MoveToSelection();
                Assert.Equal(7.0, *(double*)((byte*)form.CurrentBook + 120));

                // A position past the last entry has no entry.
                var index = M.LoadIndexFile(workspace.Manager, Native.Text("1001"));
                // The current position is set to the int at offset 12 of the index. That position
                // has no entry, so the string is null and the number is 0.
                M.SetIndexCurrentPosition(index, *(int*)((byte*)index + 12));
                Assert.True(M.GetIndexCurrentString(index) == null);
                Assert.Equal(0, M.ParseIndexCurrentNumber(index));
                M.DestroyIndex(index);
            }
        }

        [Fact]
        public void ASettingSavedIsReadBack()
        {
            using (var workspace = new TestWorkspace())
            {
                M.SetProperty(workspace.Properties, Native.Text("Volume"), Native.Text("80"));
                M.SetProperty(workspace.Properties, Native.Text("SocialSpace"), Native.Text("http://127.0.0.1/community"));
                // Settings are written to the default workspace's AudioPod.ini and then loaded
                // again into a separate properties object.
                Assert.True(M.SaveSettings(workspace.Properties, M.DefaultWorkspace()));
                var loaded = M.LoadSettings(M.DefaultWorkspace());
                Assert.Equal("80", M.ManagedText(M.GetProperty(loaded, Native.Text("Volume"))));
                Assert.Equal("http://127.0.0.1/community", M.ManagedText(M.GetProperty(loaded, Native.Text("SocialSpace"))));
                Assert.Equal(workspace.Folder, M.ManagedText(M.GetProperty(loaded, Native.Text("Workspace"))));
                // The Workspace line is written first in the file.
                Assert.StartsWith("Workspace=", File.ReadAllText(Path.Combine(M.DefaultWorkspace(), "AudioPod.ini")));
                // Only the loaded copy is destroyed; the workspace's own properties stay in use.
                M.DestroyProperties(loaded);
            }
        }
    }
}
