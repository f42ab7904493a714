/*
 * Tests of the player form: copying a book position out as text and as a drag file, taking a
 * library card, choosing the advert for the current minute, and a message dialog that closes
 * itself. Each test except the last builds a TestWorkspace and a player form. The advert test
 * writes the position straight into CurrentBook and calls the private AdvertisingProcess by
 * reflection. Pump runs the Windows Forms message loop so timers can fire while the test waits.
 */
extern alias player;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using M = player::Module1;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;

namespace AudioPod.Tests
{
    /// <summary>A book position carried out, the library card, the advert of a minute, and the message countdown.</summary>
    public unsafe class CopyCardAdvertTests
    {
        /// <summary>
        /// Pump handles pending messages about every 20 ms until the time is up, so 3.5 seconds
        /// gives roughly 175 rounds of DoEvents on the test thread.
        /// </summary>
        private static void Pump(double seconds)
        {
            var clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        [Fact]
        public void MakesTheDragBufferAndFileOfABookPosition()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                Assert.True(form.LoadBook(Native.Text("1001"), 5.5));
                // The drag object is built in 40 bytes from @new and freed with DeleteDragObject
                // at the end of this block.
                var drag = M.ConstructDragObject((player::apDragObject*)M.@new(40u), form.CurrentBook, 5.5);
                // Chapter and page are 0 for this book, and the position is written to three
                // decimals, so 5.5 becomes 5.500.
                Assert.Equal("<NOLOT>1001</NOLOT><CHAPTER>0</CHAPTER><PAGE>0</PAGE><POSITION>5.500</POSITION><TITLE>The Test Tide</TITLE>",
                    Native.Of(M.CreateExternalDragBuffer(drag)));
                // The drag file is named after the book number with the .apd extension, in the
                // workspace's Drag folder.
                Assert.Equal(Path.Combine(workspace.Folder, "Drag", "1001.apd"), Native.Of(M.CreateDragFileName(form.properties, drag)));
                M.DeleteDragObject(drag, 1u);

                // Ctrl+C on the player writes that same drag file, checked on the next line.
                form.ProcessKeyboardHit(new KeyEventArgs(Keys.C | Keys.Control));
                Assert.Contains("<POSITION>5.500</POSITION>", File.ReadAllText(Path.Combine(workspace.Folder, "Drag", "1001.apd")));
                // The copy ends with the drag file on the clipboard (after its text).
                Assert.Equal(Path.Combine(workspace.Folder, "Drag", "1001.apd"), Clipboard.GetFileDropList()[0]);
            }
        }

        [Fact]
        public void TakesALibraryCardAndRefusesOneWithoutABarcode()
        {
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                // The player starts as a guest. A card with no BARCODE and text that is not a card
                // are both refused, and it stays a guest.
                Assert.True(M.GuestID(form.properties));
                Assert.False(form.LibraryCardUpdateFromBuffer(Native.Text("<LIBRARYCARD><HOLDER>M. Reader</HOLDER></LIBRARYCARD>")));
                Assert.False(form.LibraryCardUpdateFromBuffer(Native.Text("a shopping list")));
                Assert.True(M.GuestID(form.properties));
                // A card file dropped on the player.
                string card = Path.Combine(workspace.Folder, "card.xml");
                File.WriteAllText(card, "<LIBRARYCARD><BARCODE>2900012345</BARCODE><HOLDER>M. Reader</HOLDER><ACTIVE>yes</ACTIVE></LIBRARYCARD>");
                var data = new DataObject(DataFormats.FileDrop, new[] { card });
                // apDragDrop is called directly with a file-drop list. The card it reads ends the
                // guest state, and its barcode is saved to AudioPod.ini in DefaultWorkspace.
                form.apDragDrop(new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.False(M.GuestID(form.properties));
                Assert.Contains("LibraryCard=2900012345", File.ReadAllText(Path.Combine(M.DefaultWorkspace(), "AudioPod.ini")));
            }
        }

        [Fact]
        public void ShowsTheAdvertOfTheMinute()
        {
            using (var workspace = new TestWorkspace())
            {
                string ads = Path.Combine(workspace.Folder, "Ads");
                Directory.CreateDirectory(Path.Combine(ads, "local"));
                // Two adverts of 30 seconds each; ad1 has an image and ad2 a text file in the
                // local folder named by NAME.
                File.WriteAllText(Path.Combine(ads, "ads.xml"), "<ADSET><NAME>local</NAME>"
                    + "<AD><ID>1</ID><SECONDS>30</SECONDS><LINK>http://127.0.0.1/one</LINK></AD>"
                    + "<AD><ID>2</ID><SECONDS>30</SECONDS><LINK>http://127.0.0.1/two</LINK></AD></ADSET>");
                using (var bitmap = new System.Drawing.Bitmap(20, 10)) bitmap.Save(Path.Combine(ads, "local", "ad1.png"));
                File.WriteAllText(Path.Combine(ads, "local", "ad2.txt"), "Read more at the harbour library");
                using (var form = new PlayerForm())
                {
                    Assert.True(form.AdvertActive);
                    Assert.True(form.LoadBook(Native.Text("1001"), 0.0));
                    MethodInfo advertising = typeof(PlayerForm).GetMethod("AdvertisingProcess", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Mode 3 is set only for these calls and reset to 2 at the end.
                    form.CurrentPlayerMode = 3;
                    // Minute 1, second 35: the second advert, inside its last 30 seconds.
                    *(double*)((byte*)form.CurrentBook + 120) = 95.0;
                    advertising.Invoke(form, null);
                    Assert.True(form.CurrentAdvertisment != null);
                    // The advert's ID is read as the int at offset 12. 95 s is minute 1 with 35
                    // seconds over, and 35 is at least 60 − 30.
                    Assert.Equal(2, *(int*)((byte*)form.CurrentAdvertisment + 12));
                    // Minute 0, second 10: too early in the minute for the first advert.
                    *(double*)((byte*)form.CurrentBook + 120) = 10.0;
                    advertising.Invoke(form, null);
                    Assert.True(form.CurrentAdvertisment == null);
                    // Minute 5: no advert in that slot.
                    *(double*)((byte*)form.CurrentBook + 120) = 340.0;
                    advertising.Invoke(form, null);
                    // 340 s is minute 5 with 40 seconds over. 40 is late enough, but no advert
                    // matches minute 5.
                    Assert.True(form.CurrentAdvertisment == null);
                    form.CurrentPlayerMode = 2;
                }
            }
        }

        [Fact]
        public void TheCountdownClosesAMessageDialog()
        {
            // The test expects a dialog created with 2 to close on its own within the 3.5 seconds
            // pumped below.
            var dialog = PlayerForm.MessageDialog(null, 2, Native.Text("Title"), Native.Text("Closing soon"), 0);
            Assert.True(dialog.Visible);
            Pump(3.5);
            Assert.False(dialog.Visible);
            // Closing by countdown leaves DialogResult set to Cancel.
            Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
        }
    }
}
