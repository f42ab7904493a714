/*
 * The test writes its own settings text through TestWorkspace, with {workspace} replaced by the
 * temporary folder, then starts a player and checks that Workspace, Volume and ReadSpeed come from
 * that text, that no book is loaded, that the bookmark set is empty and that a Books folder
 * exists. A second player started while the first still lives gets neither an instance handle nor
 * properties. One started after the first is disposed gets the handle again, so the nesting of the
 * using blocks is what the test relies on.
 */
extern alias player;
using System.IO;
using Xunit;
using M = player::Module1;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;

namespace AudioPod.Tests
{
    /// <summary>The player's start: its settings, its bookmarks and the single-instance rule.</summary>
    public unsafe class PlayerStartTests
    {
        [Fact]
        public void StartReadsTheSettingsFileAndOpensAnEmptyBookmarkSetAndASecondStartFindsTheFirst()
        {
            using (var workspace = new TestWorkspace(false, "# made by the test\nWorkspace={workspace}\nVolume=35\nReadSpeed=1.5\n"))
            {
                using (var first = new PlayerForm())
                {
                    Assert.Equal(workspace.Folder, M.ManagedText(M.GetProperty(first.properties, Native.Text("Workspace"))));
                    Assert.True(first.CurrentBook == null);
                    Assert.Equal("35", M.ManagedText(M.GetProperty(first.properties, Native.Text("Volume"))));
                    // ReadSpeed() turns the "1.5" of the settings text into the double 1.5.
                    Assert.Equal(1.5, first.ReadSpeed());
                    Assert.Equal(0, *(int*)((byte*)first.ActiveBookmarks + 12));
                    Assert.True(Directory.Exists(Path.Combine(workspace.Folder, "Books")));
                    Assert.True(first.AudioPodInstanceHandle != null);
                    // Started inside the first player's using, so the first one still holds the
                    // instance here.
                    using (var second = new PlayerForm())
                    {
                        Assert.True(second.AudioPodInstanceHandle == null);
                        Assert.True(second.properties == null);
                    }
                }
                // Once the first has ended, a new start holds the instance again.
                using (var again = new PlayerForm())
                {
                    Assert.True(again.AudioPodInstanceHandle != null);
                }
            }
        }
    }
}
