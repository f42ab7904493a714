/*
 * Loads book 1001 from a TestWorkspace and checks its profile, the part for a position, and
 * seeking and play on the player form. Position and Part read the current profile at offsets 120
 * and 104. Pump runs the form's message loop on the test thread for a bounded time, so timers and
 * playback can advance between checks. Mode 1 rewinds, 2 stops, 3 plays and 4 fast-forwards;
 * rewind and fast-forward fall back to mode 2 at either end.
 */
extern alias player;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;
using M = player::Module1;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;
using apProfile = player::apProfile;

namespace AudioPod.Tests
{
    /// <summary>A book in the workspace: loading it, finding its parts, moving and playing through it.</summary>
    public unsafe class PlayerBookTests
    {
        /// <summary>
        /// The book's position in the book is the double at offset 120, and the current part index
        /// is the int at offset 104.
        /// </summary>
        private static double Position(PlayerForm form) => *(double*)((byte*)form.CurrentBook + 120);
        private static int Part(PlayerForm form) => *(int*)((byte*)form.CurrentBook + 104);

        /// <summary>
        /// Processes pending events every 20 ms until the time runs out or the condition holds.
        /// With no condition it runs for the full time.
        /// </summary>
        internal static void Pump(double seconds, Func<bool> until = null)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds && (until == null || !until()))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void LoadsTheTestBookAndRefusesOneThatIsNotInTheWorkspace()
        {
            using (var workspace = new TestWorkspace())
            {
                apProfile* book = M.LoadProfile(workspace.Manager, Native.Text("1001"));
                Assert.True(book != null);
                Assert.Equal("The Test Tide", Native.Of(M.GetTitle(book)));
                Assert.Equal("A. Tester", Native.Of(M.GetAuthor(book)));
                // The book lasts 12.0, has three parts and two illustrations, and its second part
                // starts at 4.0.
                Assert.Equal(12.0, M.GetDuration(book));
                Assert.Equal(3, M.GetPartCount(book));
                Assert.Equal(4.0, M.GetAudioStartTime(M.GetAudioPart(book, 1)));
                Assert.Equal(2, *(int*)((byte*)M.GetIllustrations(book) + 12));
                // A title set from the book's own title, and a book before its first part.
                M.SetTitle(book, Native.Text("The Test Tide, a Longer Title"));
                // Setting the title from its own current value keeps the longer title.
                M.SetTitle(book, M.GetTitle(book));
                Assert.Equal("The Test Tide, a Longer Title", Native.Of(M.GetTitle(book)));
                *(int*)((byte*)book + 104) = -1;
                Assert.Equal(4.0, M.GetPartDuration(Native.Zeroed<player::apFileListType>(8u), book));
                M.DeleteProfile(book, 1u);
                // Book 2002 is not in the workspace, so no profile is returned.
                Assert.True(M.LoadProfile(workspace.Manager, Native.Text("2002")) == null);
            }
        }

        /// <summary>
        /// A boundary belongs to the part that starts there, so 4.0 gives part 1. The end, 12.0,
        /// gives the last part, 2.
        /// </summary>
        [Theory]
        [InlineData(0.0, 0)]
        [InlineData(4.0, 1)]
        [InlineData(12.0, 2)]
        public void FindsThePartForAPosition(double position, int part)
        {
            using (var workspace = new TestWorkspace())
            {
                apProfile* book = M.LoadProfile(workspace.Manager, Native.Text("1001"));
                Assert.Equal(part, M.FindPartIndexAt(book, position));
                M.DeleteProfile(book, 1u);
            }
        }

        [Fact]
        public void SeeksAcrossAPartAndClampsRewindAndFastForward()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                Assert.Equal("Audio Pod Audiobook Player, The Test Tide", form.Text);
                // A failed load keeps the book already open.
                Assert.False(form.LoadBook(Native.Text("2002"), 0.0));
                Assert.Equal("The Test Tide", Native.Of(M.GetTitle(form.CurrentBook)));

                // Seeking to 5.5 lands in part 1, which starts at 4.0, so the offset within the
                // part, at offset 112, is 1.5.
                form.PositionVirtualMediaStream(5.5);
                Assert.Equal(1, Part(form));
                Assert.Equal(1.5, *(double*)((byte*)form.CurrentBook + 112));
                Assert.Equal(5.5, Position(form));

                form.PositionVirtualMediaStream(1.0);
                form.SetPlayerMode(1);
                // Rewinding from 1.0 for three ticks stops at 0.0, and the mode drops back to 2.
                for (int tick = 0; tick < 3; tick++) form.UpdatePositionCounter();
                Assert.Equal(0.0, Position(form));
                Assert.Equal(2, form.CurrentPlayerMode);

                form.PositionVirtualMediaStream(10.0);
                form.SetPlayerMode(4);
                // Fast-forward from 10.0 for four ticks stops at 12.0, the book's end.
                for (int tick = 0; tick < 4; tick++) form.UpdatePositionCounter();
                Assert.Equal(12.0, Position(form));
                Assert.Equal(2, form.CurrentPlayerMode);
            }
        }

        [Fact]
        public void PlaysIntoTheNextPartAndStopsAtTheEnd()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                Assert.True(form.LoadBook(Native.Text("1001"), 3.0));
                form.SetPlayerMode(3);
                // Play from 3.0 runs into part 1 at 4.0; the pump waits up to 4 seconds for 4.5.
                Pump(4.0, () => Part(form) == 1 && Position(form) >= 4.5);
                Assert.Equal(1, Part(form));
                Assert.True(Position(form) >= 4.0);
                form.SetPlayerMode(2);
                double stopped = Position(form);
                // After a stop, the position must not move during 1.5 seconds of pumping.
                Pump(1.5);
                Assert.Equal(stopped, Position(form));

                form.PositionVirtualMediaStream(11.0);
                form.SetPlayerMode(3);
                // Play from 11.0 reaches the end at 12.0 and falls back to mode 2 by itself.
                Pump(4.0, () => form.CurrentPlayerMode == 2);
                Assert.Equal(2, form.CurrentPlayerMode);
                Assert.Equal(12.0, Position(form));
            }
        }
    }
}
