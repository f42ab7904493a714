/*
 * Each test starts local FTP and web servers, points a TestWorkspace's settings at them and checks
 * what the player fetches and what state it leaves behind. The player's own loading calls are used
 * to fetch a book that is only on the server. A refused connection, a missing remote file and an
 * abort must each fail cleanly. Form tests check that a settings change rebuilds the servers and
 * moves fetched files. Native records are read at fixed byte offsets: Ftp takes the FTP manager
 * pointer at offset 32 of the workspace's manager, and Server takes the server pointer at offset
 * 12 of that. These offsets must match the native layout exactly, or the reads return unrelated
 * memory.
 */
extern alias player;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using M = player::Module1;
using apServer = player::apServer;
using apFtpManager = player::apFtpManager;
using PlayerForm = player::AudioPod03.AudioPodPlayerForm;

namespace AudioPod.Tests
{
    /// <summary>Fetches from the library's FTP server and the web, the transfer timing, a refused connection and an abort.</summary>
    public unsafe class DownloadTests
    {
        /// <summary>
        /// The test book's files sit under data/Books/1001 in the build output, and PutBookOnServer
        /// copies from there.
        /// </summary>
        private static string DataBook => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Books", "1001");

        /// <summary>
        /// Fills the server folder with book 1001: the data files plus three WAV parts, part1 to
        /// part3, written by TestWorkspace.WriteSilence.
        /// </summary>
        private static void PutBookOnServer(LibraryServers servers)
        {
            // The folder is named after the book number, so a fetch of "1001" under ServerFolder=/
            // finds it at the server root.
            string book = Path.Combine(servers.Folder, "1001");
            Directory.CreateDirectory(book);
            foreach (string file in Directory.GetFiles(DataBook)) File.Copy(file, Path.Combine(book, Path.GetFileName(file)));
            for (int part = 1; part <= 3; part++) TestWorkspace.WriteSilence(Path.Combine(book, "part" + part + ".wav"), 4);
        }

        /// <summary>
        /// Reads the apFtpManager pointer stored at byte offset 32 of the workspace's manager
        /// record.
        /// </summary>
        private static apFtpManager* Ftp(TestWorkspace workspace) => *(apFtpManager**)((byte*)workspace.Manager + 32);
        /// <summary>
        /// Reads the apServer pointer stored at byte offset 12 of the FTP manager that Ftp returns.
        /// </summary>
        private static apServer* Server(TestWorkspace workspace) => *(apServer**)((byte*)Ftp(workspace) + 12);

        [Fact]
        public void FetchesABookThatIsOnlyOnTheServerAndKeepsTheTiming()
        {
            // The servers are the outer using, so the workspace is disposed first, while the
            // servers are still running.
            using (var servers = new LibraryServers())
            using (var workspace = new TestWorkspace(false, servers.Settings("{workspace}")))
            {
                // The book goes on the server only, so LoadProfile has to fetch it into the
                // workspace.
                PutBookOnServer(servers);
                var book = M.LoadProfile(workspace.Manager, Native.Text("1001"));
                Assert.True(book != null);
                Assert.Equal("The Test Tide", Native.Of(M.GetTitle(book)));
                // Part indexes start at zero, so index 1 names part2.wav, and the path must lie in
                // the workspace's Books/1001 folder.
                string part = Native.Of(M.GetPartFileName(workspace.Manager, book, 1));
                Assert.Equal(Path.Combine(workspace.Folder, "Books", "1001", "part2.wav"), part);
                // The fetched part must match the server's copy byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(servers.Folder, "1001", "part2.wav")), File.ReadAllBytes(part));
                // After a good fetch the status is 0 and the progress reads 100 percent.
                Assert.Equal(0, M.GetFtpStatus(Ftp(workspace)));
                Assert.Equal(100.0, M.GetFtpPercentComplete(Ftp(workspace)));
                // The test pins two ints in the server record, at offsets 36 and 40, to 2 after
                // this fetch.
                Assert.Equal(2, *(int*)((byte*)Server(workspace) + 36));
                Assert.Equal(2, *(int*)((byte*)Server(workspace) + 40));
                // Index 7 lies past the book's three parts, so no file name is returned.
                Assert.True(M.GetPartFileName(workspace.Manager, book, 7) == null);
                // A file that the server lacks is refused, not a library that is not reached.
                Assert.Equal(550, M.FtpRetrieve(Ftp(workspace), Native.Text("1001"), Native.Text("chapter9.txt"), 1));
                // The 550 reply for a missing file leaves the FTP status at 0.
                Assert.Equal(0, M.GetFtpStatus(Ftp(workspace)));
                // The profile is freed here, and every test in this file passes 1u as the second
                // argument.
                M.DeleteProfile(book, 1u);
            }
        }

        [Fact]
        public void ClosingSendsTheBookmarksThatSpaceInAnEmptyWorkspaceTakesIn()
        {
            // LibraryCard=778899 is added to the settings, which is why the bookmarks file on the
            // server is named 778899.xml.
            using (var servers = new LibraryServers())
            using (var workspace = new TestWorkspace(true, servers.Settings("{workspace}") + "LibraryCard=778899\n"))
            {
                PutBookOnServer(servers);
                string card = Path.Combine(servers.Folder, "bookmarks", "778899.xml");
                // The bookmarks folder must exist on the server before the form closes, or the
                // file has nowhere to be written.
                Directory.CreateDirectory(Path.GetDirectoryName(card));
                using (var form = new PlayerForm())
                {
                    Assert.True(form.LoadBook(Native.Text("1001"), 5.0));
                    form.Show();
                    // Mode 3 plays and mode 2 stops, as PlayerBookTests shows, so a bookmark
                    // exists when the form closes.
                    form.SetPlayerMode(3);
                    form.SetPlayerMode(2);
                    form.Close();
                }
                // Closing the form sent a bookmark for book 1001 to the card's file.
                Assert.Contains("<NOLOT>1001</NOLOT>", File.ReadAllText(card));
                // The local books and bookmarks are deleted, so the next form can learn of book
                // 1001 only from the server.
                Directory.Delete(Path.Combine(workspace.Folder, "Books"), true);
                File.Delete(Path.Combine(workspace.Folder, "Bookmarks.xml"));
                using (var form = new PlayerForm())
                {
                    // Play in the emptied workspace opens book 1001, and the server's card file
                    // still holds its bookmark.
                    form.SetPlayerMode(3);
                    Assert.True(form.CurrentBook != null);
                    Assert.Equal(1001, M.ParseNumber(form.CurrentBook));
                    Assert.Contains("<NOLOT>1001</NOLOT>", File.ReadAllText(card));
                }
            }
        }

        [Fact]
        public void TheNetworkHoldStopsThePartDownloads()
        {
            using (var servers = new LibraryServers())
            using (var workspace = new TestWorkspace(false, servers.Settings("{workspace}")))
            {
                PutBookOnServer(servers);
                // A one-bookmark file naming book 1001 lets the form open that book on its own.
                File.WriteAllText(Path.Combine(workspace.Folder, "Bookmarks.xml"), "<BOOKMARKS><BOOKMARK><NOLOT>1001</NOLOT><AUDIO>0</AUDIO></BOOKMARK></BOOKMARKS>");
                using (var form = new PlayerForm())
                {
                    string last = Path.Combine(workspace.Folder, "Books", "1001", "part3.wav");
                    Assert.False(File.Exists(last));
                    // The worker waits for the FTP lock until the hold is on.
                    object ftpLock = typeof(M).GetField("FtpLock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                    form.Show();
                    // Play and the click on the communications button both happen under the lock,
                    // so the hold is on before the worker can fetch anything.
                    lock (ftpLock)
                    {
                        form.SetPlayerMode(3);
                        ((System.Windows.Forms.Button)form.Controls.Find("CommunicationsButton", true)[0]).PerformClick();
                    }
                    // The test pumps events for up to 2 seconds, and part3 must still be missing
                    // at the end.
                    PlayerBookTests.Pump(2.0, () => File.Exists(last));
                    Assert.False(File.Exists(last));
                }
            }
        }

        [Fact]
        public void ANewServerAndWorkspaceInTheSettingsReachTheManagersAndTheOpenDialogs()
        {
            using (var servers = new LibraryServers())
            using (var workspace = new TestWorkspace())
            using (var form = new PlayerForm())
            {
                // The reader and illustration dialogs are opened first, so the test can check that
                // they get the new properties.
                form.LoadBook(Native.Text("1001"), 0.0);
                form.LauncheBookReader(true);
                form.LaunchIllustrationDialog();
                string moved = Path.Combine(servers.Folder, "moved");
                Directory.CreateDirectory(moved);
                File.WriteAllText(Path.Combine(moved, "Bookmarks.xml"), "<BOOKMARKS><BOOKMARK><NOLOT>1001</NOLOT><AUDIO>0</AUDIO></BOOKMARK></BOOKMARKS>");
                // A new AudioPod.ini goes into the form's settings folder, moving the workspace to
                // "moved".
                File.WriteAllText(Path.Combine(form.SettingsFolder, "AudioPod.ini"), servers.Settings(moved));
                var before = form.properties;
                // Waits up to 5 seconds for the form to replace its properties object; the check
                // compares references.
                PlayerBookTests.Pump(5.0, () => form.properties != before);
                // The servers are built again from the settings, and the managers use them.
                Assert.Equal(servers.FtpPort, M.GetPort(*(apServer**)((byte*)*(apFtpManager**)((byte*)form.backgroundFileManager + 32) + 12)));
                // The new workspace's bookmarks are read.
                Assert.Equal(1, *(int*)((byte*)form.ActiveBookmarks + 12));
                // The dialogs hold the settings that are in force.
                Assert.True(form.eBookReaderDlg.properties == form.properties && form.IllustrationDlg.properties == form.properties);
                // A fetched file goes to the new workspace.
                PutBookOnServer(servers);
                // The fetch goes through the form's fileManager, and Profile.xml must land under
                // the moved workspace.
                var book = M.LoadProfile(form.fileManager, Native.Text("1001"));
                Assert.True(File.Exists(Path.Combine(moved, "Books", "1001", "Profile.xml")));
                M.DeleteProfile(book, 1u);
            }
        }

        [Fact]
        public void AWorkspaceMovedInSetupFromTheSettingsFolderIsTakenWithoutARestart()
        {
            using (var servers = new LibraryServers())
            using (var workspace = new TestWorkspace(false))
            {
                // The default: the settings folder is the workspace.
                File.WriteAllText(Path.Combine(M.DefaultWorkspace(), "AudioPod.ini"), servers.Settings(M.DefaultWorkspace()));
                using (var form = new PlayerForm())
                {
                    string moved = Path.Combine(workspace.Folder, "moved");
                    form.LaunchSetupDialog();
                    // The Workspace and ServerFolder boxes are filled in as a user would fill them
                    // in the setup dialog.
                    form.SetupDlg.Controls.Find("Workspace", true)[0].Text = moved;
                    form.SetupDlg.Controls.Find("ServerFolder", true)[0].Text = "/library";
                    // OK to the move.
                    var confirm = new System.Windows.Forms.Timer { Interval = 100 };
                    confirm.Tick += (sender, e) => { foreach (var open in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray()) if (open.Modal) open.DialogResult = System.Windows.Forms.DialogResult.OK; };
                    confirm.Start();
                    var before = form.properties;
                    form.SetupDlg.SaveSettings();
                    // The timer is disposed once SaveSettings returns, so later modal forms are
                    // not answered.
                    confirm.Dispose();
                    PlayerBookTests.Pump(5.0, () => form.properties != before);
                    // A missing book comes from the new server folder into the new workspace.
                    PutBookOnServer(servers);
                    // The book is moved into a library subfolder, so only the new ServerFolder
                    // "/library" can find it.
                    Directory.CreateDirectory(Path.Combine(servers.Folder, "library"));
                    Directory.Move(Path.Combine(servers.Folder, "1001"), Path.Combine(servers.Folder, "library", "1001"));
                    var book = M.LoadProfile(form.fileManager, Native.Text("1001"));
                    Assert.True(File.Exists(Path.Combine(moved, "Books", "1001", "Profile.xml")));
                    M.DeleteProfile(book, 1u);
                    // The new Bookmarks.xml is watched, and the bookmark dialog opens on it.
                    File.WriteAllText(Path.Combine(moved, "Bookmarks.xml"), "<BOOKMARKS><BOOKMARK><NOLOT>1001</NOLOT><AUDIO>0</AUDIO></BOOKMARK></BOOKMARKS>");
                    // Waits up to 5 seconds for the file watcher to read the new Bookmarks.xml and
                    // load its one bookmark.
                    PlayerBookTests.Pump(5.0, () => form.ActiveBookmarks != null && *(int*)((byte*)form.ActiveBookmarks + 12) == 1);
                    Assert.True(form.ActiveBookmarks != null && *(int*)((byte*)form.ActiveBookmarks + 12) == 1);
                    form.LaunchBookmarkDialog();
                    // A later save still reaches the player.
                    before = form.properties;
                    // A second save sets ServerFolder to "/". The check below reads that value
                    // back from the form's properties.
                    form.SetupDlg.Controls.Find("ServerFolder", true)[0].Text = "/";
                    form.SetupDlg.SaveSettings();
                    PlayerBookTests.Pump(5.0, () => form.properties != before);
                    Assert.Equal("/", M.ManagedText(M.GetProperty(form.properties, Native.Text("ServerFolder"))));
                }
            }
        }

        [Fact]
        public void AServerThatRefusesTheConnectionFailsTheFetch()
        {
            // No server listens on this port once FreePort has stopped its listener, so the
            // connection is refused.
            int closed = LibraryServers.FreePort();
            using (var workspace = new TestWorkspace(false, "Workspace={workspace}\nServerHost=127.0.0.1\nServerPort=" + closed + "\n"))
            {
                // The fetch fails, the FTP status is 2, and no Profile.xml is left in the
                // workspace.
                Assert.True(M.LoadProfile(workspace.Manager, Native.Text("1001")) == null);
                Assert.Equal(2, M.GetFtpStatus(Ftp(workspace)));
                Assert.Equal(12000 + 2 * 10000, M.GetAverageLatency(Server(workspace)));
                Assert.False(File.Exists(Path.Combine(workspace.Folder, "Books", "1001", "Profile.xml")));
            }
        }

        [Fact]
        public void AnAbortStopsATransfer()
        {
            using (var servers = new LibraryServers())
            using (var workspace = new TestWorkspace(false, servers.Settings("{workspace}")))
            {
                Directory.CreateDirectory(Path.Combine(servers.Folder, "big"));
                // SetLength makes the file 256 << 20 bytes, which is 268435456. That is large
                // enough for the transfer to still be running when the abort comes.
                using (var big = File.Create(Path.Combine(servers.Folder, "big", "large.bin"))) big.SetLength(256L << 20);
                apFtpManager* ftp = Ftp(workspace);
                int result = 0;
                // FtpRetrieve blocks, so it runs on its own thread while this thread aborts it.
                var transfer = new Thread(() => result = M.FtpRetrieve(ftp, Native.Text("big"), Native.Text("large.bin"), 1));
                transfer.Start();
                while (M.GetFtpPercentComplete(ftp) <= 0.0 && transfer.IsAlive) Thread.Sleep(5);
                M.AbortFtpTransfer(ftp, 1);
                transfer.Join();
                Assert.NotEqual(0, result);
                // After the abort the status is 1, the cancelled flag is set, the result is
                // nonzero and no partial file is left.
                Assert.Equal(1, M.GetFtpStatus(ftp));
                Assert.True(M.IsFtpCancelled(ftp));
                Assert.False(File.Exists(Path.Combine(workspace.Folder, "Books", "big", "large.bin")));
            }
        }

        [Fact]
        public void FetchesAWebPageAndTheUpdateFile()
        {
            using (var servers = new LibraryServers())
            using (var workspace = new TestWorkspace(false))
            {
                File.WriteAllText(Path.Combine(servers.Folder, "news.html"), "<html><body>New books this week</body></html>");
                File.WriteAllText(Path.Combine(servers.Folder, "update.txt"), "version=4\n");
                // The web server serves the same folder as the FTP server, so these files are
                // fetched over HTTP.
                string address = "http://127.0.0.1:" + servers.WebPort + "/";
                Assert.Equal("<html><body>New books this week</body></html>", Native.Of(M.GetWebPage(Native.Text(address + "news.html"))));
                // A missing page gives null, not an error page.
                Assert.True(M.GetWebPage(Native.Text(address + "missing.html")) == null);

                var dialog = new player::AudioPod03.AudioPodMessageDialog();
                // The dialog needs the workspace properties, because the update file is saved to
                // the workspace's Updates folder.
                dialog.properties = workspace.Properties;
                var update = dialog.DownloadUpdateFile(Native.Text(address + "update.txt"));
                Assert.Equal(Path.Combine(workspace.Folder, "Updates", "update.txt"), Native.Of(update));
                Assert.Equal("version=4\n", File.ReadAllText(Native.Of(update)));
                // Cyrillic text must survive the trip through StringToCharBuffer and ManagedText.
                Assert.Equal("Прилив", M.ManagedText(dialog.StringToCharBuffer("Прилив")));
                dialog.Dispose();
            }
        }
    }
}
