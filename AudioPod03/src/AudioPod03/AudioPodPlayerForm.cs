using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>The player's start and close, its settings, books, parts, workers, drags, adverts, dialogs and launches.</summary>
    public partial class AudioPodPlayerForm
    {
        /// <summary>The name of the mutex that one running player holds.</summary>
        private const string InstanceName = "AudioPod03.Player";

        /// <summary>
        /// Builds the window, then the player's own state: the settings of AudioPod.ini in the
        /// default workspace (~/AudioPod, written on first start), the library servers and
        /// managers, the bookmarks, the watchers on the workspace, the background worker and the
        /// volume; with no bookmark the cover shows the splash. A second start finds the first one's mutex
        /// and closes at once.
        /// </summary>
        public unsafe AudioPodPlayerForm()
        {
            this.InitializeComponent();
            sbyte* name = Module1.NativeText(InstanceName);
            // One that is just ending gets two seconds to let the mutex go.
            if (this.MutexWait(name, 2000))
            {
                this.AudioPodInstanceHandle = this.MutexCreate(name);
            }
            Module1.free(name);
            if (this.AudioPodInstanceHandle == null)
            {
                this.Load += new EventHandler(this.SecondInstance_Load);
                return;
            }
            string settingsFolder = Module1.DefaultWorkspace();
            this.properties = Module1.LoadSettings(settingsFolder);
            this.globalServers = Module1.CreateServerManager(this.properties);
            this.fileManager = Module1.CreateLibraryAccessManager(this.properties, this.globalServers);
            this.backgroundFileManager = Module1.CreateLibraryAccessManager(this.properties, this.globalServers);
            string workspace = Module1.WorkspaceFolder(this.fileManager);
            Directory.CreateDirectory(Path.Combine(workspace, "Books"));
            this.ActiveBookmarks = Module1.LoadBookmarks(this.fileManager);
            if (Module1.ErrorInBookmarkProfilePairs(this.ActiveBookmarks, this.fileManager))
            {
                Module1.SaveBookmarks(this.fileManager, this.ActiveBookmarks);
            }
            this.CurrentAdSet = Module1.LoadAdSet(this.fileManager);
            this.AdvertActive = this.CurrentAdSet != null;
            this.InitFileWatcher.Path = settingsFolder;
            this.BookmarkFileWatcher.Path = workspace;
            this.BookmarkFileWatcher.Filter = "Bookmarks.xml";
            this.SpoolerFileWatcher.Path = Path.Combine(workspace, "Books");
            this.SpoolerFileWatcher.IncludeSubdirectories = true;
            // A fetched file arrives under its own name by a rename.
            this.SpoolerFileWatcher.Renamed += new RenamedEventHandler(this.SpoolerFileWatcher_Changed);
            this.InitializeBackgroundWorker();
            // The workers end while the window can still pump their completion, before Dispose frees the book;
            // then the bookmarks go to the library server.
            this.FormClosing += new FormClosingEventHandler(this.AudioPodPlayerForm_FormClosing);
            int volume;
            name = Module1.NativeText("Volume");
            this.SetVolumeSlider(int.TryParse(Module1.ManagedText(Module1.GetProperty(this.properties, name)), out volume) ? volume : 50);
            Module1.free(name);
            this.ReadPreference();
            // A book number on the command line, else the last bookmark, else the splash.
            sbyte* argument = this.GetCommandLineArgument(1);
            bool loaded = argument != null && this.LoadBook(argument, 0.0);
            if (argument != null)
            {
                Module1.free(argument);
            }
            if (!loaded && *(int*)((IntPtr)this.ActiveBookmarks + 12) > 0)
            {
                this.LoadBookFromBookmark(0);
            }
            if (this.CurrentBook == null)
            {
                this.LoadCoverArt(null);
            }
            this.Shown += new EventHandler(this.AudioPodPlayerForm_Shown);
        }

        /// <summary>A second start closes as soon as its window loads.</summary>
        private void SecondInstance_Load(object sender, EventArgs e)
        {
            this.Close();
        }

        private void AudioPodPlayerForm_Shown(object sender, EventArgs e)
        {
            this.CheckForUpdate();
        }

        private void AudioPodPlayerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.StopBackgroundWorkers(true);
            this.SyncBookmarksWithLibrary(true);
        }

        /// <summary>Closes the dialogs, frees what the constructor made, and lets the instance mutex go.</summary>
        public unsafe void DestroyUnmanagedMembers()
        {
            // The dialogs hold the settings and managers freed below.
            foreach (Form dialog in this.OwnedForms)
            {
                dialog.Dispose();
            }
            this.StopFileWatchers();
            this.StopBackgroundWorkers(true);
            if (this.CurrentBook != null)
            {
                Module1.DeleteProfile(this.CurrentBook, 1u);
                this.CurrentBook = null;
            }
            if (this.ActiveBookmarks != null)
            {
                Module1.DeleteBookmarkSet(this.ActiveBookmarks, 1u);
                this.ActiveBookmarks = null;
            }
            ReleaseDrag(ref this.CurrentDragObject);
            if (this.CurrentAdSet != null)
            {
                this.UnloadAdvertisment();
                Module1.DestroyAdSet(this.CurrentAdSet);
                this.CurrentAdSet = null;
            }
            this.fileManager = Module1.DeleteLibraryAccessManager(this.fileManager);
            this.backgroundFileManager = Module1.DeleteLibraryAccessManager(this.backgroundFileManager);
            if (this.globalServers != null)
            {
                Module1.DestroyServerManager(this.globalServers);
                this.globalServers = null;
            }
            if (this.properties != null)
            {
                Module1.DestroyProperties(this.properties);
                this.properties = null;
            }
            if (this.AudioPodInstanceHandle != null)
            {
                this.MutexDelete(this.AudioPodInstanceHandle);
                this.AudioPodInstanceHandle = null;
            }
        }

        /// <summary>The read speed of the settings (ReadSpeed), 1.0 where none is set.</summary>
        public unsafe double ReadSpeed()
        {
            double speed;
            sbyte* name = Module1.NativeText("ReadSpeed");
            string text = this.properties == null ? null : Module1.ManagedText(Module1.GetProperty(this.properties, name));
            Module1.free(name);
            return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out speed) && speed > 0.0 ? speed : 1.0;
        }

        /// <summary>Keeps rate as the read speed and sets both players to it.</summary>
        public unsafe void ReadSetRate(double rate)
        {
            sbyte* name = Module1.NativeText("ReadSpeed");
            sbyte* value = Module1.NativeText(rate.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture));
            Module1.SetProperty(this.properties, name, value);
            Module1.free(name);
            Module1.free(value);
            this.ReadPreference();
        }

        /// <summary>
        /// Reloads AudioPod.ini when it changes outside or in setup, builds the servers again from
        /// it, points the managers, the watchers and the open dialogs at both and at the workspace
        /// (reading its bookmarks), and applies the volume and read speed.
        /// </summary>
        private unsafe void InitFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            apProperties* reloaded = Module1.LoadSettings(this.InitFileWatcher.Path);
            apProperties* previous = this.properties;
            apServerManager* previousServers = this.globalServers;
            this.properties = reloaded;
            this.globalServers = Module1.CreateServerManager(reloaded);
            Module1.SetLibraryAccess(this.fileManager, reloaded, this.globalServers);
            Module1.SetLibraryAccess(this.backgroundFileManager, reloaded, this.globalServers);
            string workspace = Module1.WorkspaceFolder(this.fileManager);
            Directory.CreateDirectory(Path.Combine(workspace, "Books"));
            this.BookmarkFileWatcher.Path = workspace;
            this.SpoolerFileWatcher.Path = Path.Combine(workspace, "Books");
            this.BookmarkFileWatcher_Changed(sender, e);
            if (this.BookmarkDlg != null)
            {
                this.BookmarkDlg.WatchWorkspace(this.SettingsFolder, workspace);
                this.BookmarkDlg.properties = reloaded;
                this.BookmarkDlg.globalServers = this.globalServers;
            }
            if (this.eBookReaderDlg != null)
            {
                this.eBookReaderDlg.properties = reloaded;
                this.eBookReaderDlg.globalServers = this.globalServers;
            }
            if (this.IllustrationDlg != null)
            {
                this.IllustrationDlg.properties = reloaded;
                this.IllustrationDlg.globalServers = this.globalServers;
            }
            Module1.DestroyServerManager(previousServers);
            Module1.DestroyProperties(previous);
            int volume;
            sbyte* name = Module1.NativeText("Volume");
            string text = Module1.ManagedText(Module1.GetProperty(reloaded, name));
            Module1.free(name);
            if (int.TryParse(text, out volume))
            {
                this.SetVolumeSlider(volume);
            }
            this.ReadPreference();
        }

        /// <summary>
        /// Acts on a bookmark chosen in the bookmark dialog (its drag tags): loads its book at its
        /// bookmark, or at the tags' position where the bookmarks no longer hold it.
        /// </summary>
        public unsafe void CheckClickTags()
        {
            BookmarkDialog dialog = this.BookmarkDlg;
            if (dialog == null || dialog.ClickTags == null)
            {
                return;
            }
            sbyte* tags = StringToCharBuffer(dialog.ClickTags);
            dialog.ClickTags = null;
            sbyte* nolot = Module1.TagValue(tags, "NOLOT");
            sbyte* position = Module1.TagValue(tags, "POSITION");
            if (nolot != null)
            {
                int index = -1;
                int count = this.ActiveBookmarks == null ? 0 : *(int*)((IntPtr)this.ActiveBookmarks + 12);
                for (int bookmark = 0; bookmark < count && index < 0; bookmark++)
                {
                    apString* label = Module1.GetBookmarkNolot((apBookmark*)Module1.GetArrayItem((apArrayList*)this.ActiveBookmarks, bookmark));
                    if (label != null && Module1.CompareTo(label, nolot) == 0)
                    {
                        index = bookmark;
                    }
                }
                if (index >= 0)
                {
                    this.LoadBookFromBookmark(index);
                }
                else
                {
                    this.LoadBook(nolot, position != null ? Module1.atof(position) : 0.0);
                }
            }
            Module1.free(tags);
            Module1.free(nolot);
            Module1.free(position);
        }

        /// <summary>
        /// Drags a book position out of the program: the drag object's tags as text, and its drag
        /// file (written first) as a file; then lets the drag object go.
        /// </summary>
        public static unsafe void DragOut(Control source, apProperties* prop, ref apDragObject* dragObj)
        {
            if (dragObj == null)
            {
                return;
            }
            apString* buffer = Module1.CreateExternalDragBuffer(dragObj);
            apString* path = Module1.CreateDragFileName(prop, dragObj);
            DataObject data = new DataObject();
            if (buffer != null)
            {
                data.SetText(Module1.ManagedText(Module1.GetCString(buffer)));
                if (path != null && Module1.WriteBufferToFile(path, buffer))
                {
                    data.SetData(DataFormats.FileDrop, new string[] { Module1.ManagedText(Module1.GetCString(path)) });
                }
                Module1.DeleteString(buffer, 1u);
            }
            source.DoDragDrop(data, DragDropEffects.Copy);
            ReleaseDrag(ref dragObj);
            if (path != null)
            {
                Module1.DeleteString(path, 1u);
            }
        }

        /// <summary>Frees a drag object that is held (the mouse went up, the drag ended) and clears its holder.</summary>
        public static unsafe void ReleaseDrag(ref apDragObject* dragObj)
        {
            if (dragObj != null)
            {
                apDragObject* released = dragObj;
                dragObj = null;
                Module1.DeleteDragObject(released, 1u);
            }
        }

        /// <summary>Drags the current book's position out.</summary>
        public unsafe void DragObjectExternally()
        {
            DragOut(this.BookCoverPictureBox, this.properties, ref this.CurrentDragObject);
        }

        /// <summary>A press on the cover may start a drag of the book's position.</summary>
        private unsafe void BookCover_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.CurrentBook != null && this.CurrentDragObject == null)
            {
                apDragObject* memory = (apDragObject*)Module1.@new(40u);
                this.CurrentDragObject = Module1.ConstructDragObject(memory, this.CurrentBook, *(double*)((IntPtr)this.CurrentBook + 120));
                Module1.SetDragOrigin(this.CurrentDragObject, e.X, e.Y);
            }
        }

        private unsafe void BookCover_MouseUp(object sender, MouseEventArgs e)
        {
            ReleaseDrag(ref this.CurrentDragObject);
        }

        /// <summary>
        /// Opens the eBook reader on the current book at the page of its position (made once,
        /// owned by the player); shown when visible is set.
        /// </summary>
        public unsafe void LauncheBookReader(bool visible)
        {
            if (this.CurrentBook == null)
            {
                return;
            }
            if (this.eBookReaderDlg == null)
            {
                eBookReader reader = new eBookReader();
                reader.myParentForm = this;
                reader.properties = this.properties;
                reader.fileManager = this.fileManager;
                reader.globalServers = this.globalServers;
                this.OwnDialog(reader, this.Width, 0);
                this.eBookReaderDlg = reader;
            }
            this.eBookReaderDlg.LoadEbook(this.CurrentBook, 0);
            this.eBookReaderDlg.PositionToPageContainingOffset(*(double*)((IntPtr)this.CurrentBook + 120));
            if (visible)
            {
                this.eBookReaderDlg.Show();
            }
        }

        /// <summary>The folder of AudioPod.ini, the default workspace.</summary>
        public string SettingsFolder
        {
            get { return this.InitFileWatcher.Path; }
        }

        /// <summary>Moves the book to offset seconds, playing on where it played.</summary>
        public unsafe void RepositionBook(double offset)
        {
            if (this.CurrentBook == null || offset < 0.0)
            {
                return;
            }
            bool playing = this.CurrentPlayerMode == 3;
            if (playing)
            {
                this.SetPlayerMode(2);
            }
            this.PositionVirtualMediaStream(offset);
            if (playing)
            {
                this.SetPlayerMode(3);
            }
        }

        /// <summary>Makes a dialog the player's own, placed x, y from the player.</summary>
        private void OwnDialog(Form dialog, int x, int y)
        {
            dialog.HandleDestroyed += new EventHandler(this.OwnedDialog_Destroyed);
            this.AddOwnedForm(dialog);
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.Location = new System.Drawing.Point(this.Location.X + x, this.Location.Y + y);
        }

        /// <summary>Forgets a dialog of the player's once its window is gone.</summary>
        private void OwnedDialog_Destroyed(object sender, EventArgs e)
        {
            Form dialog = (Form)sender;
            this.RemoveOwnedForm(dialog);
            if (dialog == this.eBookReaderDlg)
            {
                this.eBookReaderDlg = null;
            }
            if (dialog == this.FindDlg)
            {
                this.FindDlg = null;
            }
            if (dialog == this.BookmarkDlg)
            {
                this.BookmarkDlg = null;
            }
            if (dialog == this.TableOfContentDlg)
            {
                this.TableOfContentDlg = null;
            }
            if (dialog == this.IllustrationDlg)
            {
                this.IllustrationDlg = null;
            }
        }

        /// <summary>Opens the find dialog, made once and owned by the player.</summary>
        public void LaunchFindDialog()
        {
            if (this.FindDlg == null)
            {
                this.FindDlg = new FindDialog();
                this.FindDlg.myParentForm = this;
                this.OwnDialog(this.FindDlg, 30, 20);
            }
            this.FindDlg.Show();
        }

        /// <summary>
        /// Reads a library card (LIBRARYCARD with BARCODE, PIN, HOLDER, ACTIVE, VERIFIED) and keeps
        /// its barcode and holder with the settings; a buffer without a barcode is refused.
        /// </summary>
        public unsafe bool LibraryCardUpdateFromBuffer(sbyte* buffer)
        {
            sbyte* card = Module1.TagValue(buffer, "LIBRARYCARD");
            sbyte* barcode = card == null ? null : Module1.TagValue(card, "BARCODE");
            bool taken = barcode != null && *barcode != 0;
            if (taken)
            {
                apLibraryCard* record = (apLibraryCard*)Module1.NewZeroed(32u);
                Module1.SetLibraryCardBarcode(record, barcode);
                string[] tags = { "PIN", "HOLDER", "ACTIVE", "VERIFIED" };
                foreach (string tag in tags)
                {
                    sbyte* value = Module1.TagValue(card, tag);
                    if (value != null)
                    {
                        switch (tag)
                        {
                            case "PIN": Module1.SetLibraryCardPin(record, value); break;
                            case "HOLDER": Module1.SetLibraryCardHolderName(record, value); break;
                            case "ACTIVE": Module1.SetLibraryCardActive(record, value); break;
                            default: Module1.SetLibraryCardVerified(record, value); break;
                        }
                        Module1.free(value);
                    }
                }
                sbyte* name = Module1.NativeText("LibraryCard");
                Module1.SetProperty(this.properties, name, Module1.GetLibraryCardBarcode(record));
                Module1.free(name);
                name = Module1.NativeText("LibraryHolder");
                sbyte* holder = Module1.GetLibraryCardHolderName(record);
                sbyte* empty = Module1.NativeText("");
                Module1.SetProperty(this.properties, name, holder != null ? holder : empty);
                Module1.free(empty);
                Module1.free(name);
                Module1.free(Module1.GetLibraryCardBarcode(record));
                Module1.free(Module1.GetLibraryCardPin(record));
                Module1.free(Module1.GetLibraryCardHolderName(record));
                Module1.free(Module1.GetLibraryCardNote(record));
                Module1.delete(record);
                this.InitFileWatcher.EnableRaisingEvents = false;
                Module1.SaveSettings(this.properties, this.SettingsFolder);
                this.InitFileWatcher.EnableRaisingEvents = true;
            }
            Module1.free(card);
            Module1.free(barcode);
            return taken;
        }

        /// <summary>Shows the advert's picture (Ads/NAME/adN.png), or its text (adN.txt) where it has no picture.</summary>
        public unsafe void LoadGraphicAdvertisment(apAdvert* advert)
        {
            int id = *(int*)((IntPtr)advert + 12);
            apString* file = Module1.GetAdvertFileName(this.fileManager, this.CurrentAdSet, id);
            if (file != null)
            {
                try
                {
                    using (Bitmap picture = new Bitmap(Module1.ManagedText(Module1.GetCString(file))))
                    {
                        this.AdvertPictureBox.BackgroundImage = new Bitmap(picture);
                    }
                    this.CurrentAdvertisment = advert;
                }
                catch (ArgumentException)
                {
                }
            }
            else
            {
                file = Module1.GetAdvertFileName(this.fileManager, this.CurrentAdSet, id, false);
                if (file != null && this.LoadTextAdvertisment(Module1.GetCString(file), Module1.GetCString(*(apString**)((IntPtr)advert + 28))))
                {
                    this.CurrentAdvertisment = advert;
                }
            }
            if (file != null)
            {
                Module1.DestroyString(file);
                Module1.delete(file);
            }
        }

        /// <summary>Reports a click on an advert to the ad service, here a line of Ads/clickthrough.log.</summary>
        public unsafe void ReportAdvertisingClickThrough(apAdvert* advert)
        {
            string link = Module1.ManagedText(Module1.GetCString(*(apString**)((IntPtr)advert + 28)));
            string folder = Path.Combine(Module1.WorkspaceFolder(this.fileManager), "Ads");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "clickthrough.log"), DateTime.Now.ToString("s") + " " + *(int*)((IntPtr)advert + 12) + " " + link + "\n");
        }

        /// <summary>Opens the help page that comes with the player (Help.html beside it).</summary>
        public unsafe void DoHelp()
        {
            sbyte* page = Module1.NativeText(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help.html")).AbsoluteUri);
            Module1.LaunchBrowser(page);
            Module1.free(page);
        }

        /// <summary>
        /// Starts the pod loader beside the player for the current book, with the library
        /// server's host, port, folder and timing (the loader's ConfigureFromArgs order).
        /// </summary>
        public unsafe void LaunchPodLoader()
        {
            string arguments = this.CurrentBook == null ? "0" : Module1.ParseNumber(this.CurrentBook).ToString();
            apArrayList* servers = this.globalServers == null ? null : *(apArrayList**)((IntPtr)this.globalServers + 12);
            apServer* server = servers == null ? null : (apServer*)Module1.GetArrayItem(servers, 0);
            if (server != null)
            {
                arguments += " \"" + this.SafeStringCreate(Module1.GetDnsName(server)) + "\" " + Module1.GetPort(server)
                    + " \"" + this.SafeStringCreate(Module1.GetRootDir(server)) + "\" " + *(int*)((IntPtr)server + 28)
                    + " " + *(int*)((IntPtr)server + 36) + " " + *(int*)((IntPtr)server + 32) + " " + *(int*)((IntPtr)server + 40);
            }
            string loader = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZenviTiaLoader.exe");
            System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo(loader, arguments);
            start.UseShellExecute = false;
            System.Diagnostics.Process.Start(start);
        }

        /// <summary>
        /// Fetches the update file that the Update setting names, the message dialog showing
        /// the download and where the file went.
        /// </summary>
        public unsafe void CheckForUpdate()
        {
            sbyte* title = Module1.NativeText("Update");
            sbyte* url = Module1.GetProperty(this.properties, title);
            if (url == null || *url == 0)
            {
                Module1.free(title);
                return;
            }
            sbyte* message = Module1.NativeText("Fetching " + Module1.ManagedText(url));
            AudioPodMessageDialog dialog = MessageDialog(this, title, message, 3);
            dialog.properties = this.properties;
            dialog.globalServers = this.globalServers;
            apString* file = dialog.DownloadUpdateFile(url);
            dialog.AppendMessage(file != null ? "Saved as " + Module1.ManagedText(Module1.GetCString(file)) : "The update file could not be fetched");
            dialog.SetSelfDestructTimer(5);
            Module1.free(message);
            Module1.free(title);
        }

        /// <summary>Opens the bookmark dialog, made once with its own copy of the bookmarks.</summary>
        public unsafe void LaunchBookmarkDialog()
        {
            if (this.BookmarkDlg == null)
            {
                BookmarkDialog dialog = new BookmarkDialog();
                dialog.myParentForm = this;
                dialog.properties = this.properties;
                dialog.fileManager = this.fileManager;
                dialog.globalServers = this.globalServers;
                dialog.ActiveBookmarks = Module1.LoadBookmarks(this.fileManager);
                dialog.WatchWorkspace(this.InitFileWatcher.Path, this.BookmarkFileWatcher.Path);
                this.OwnDialog(dialog, this.Width, 0);
                this.BookmarkDlg = dialog;
            }
            this.BookmarkDlg.Show();
            this.BookmarkDlg.LoadBookmarkLayoutPanel();
        }

        /// <summary>
        /// Shows the library connection on the communications button: grey while paused, amber
        /// while a transfer runs, red after a transfer failed, green when ready.
        /// </summary>
        public unsafe void DisplayCommunicationsState()
        {
            apFtpManager* ftp = this.fileManager == null ? null : *(apFtpManager**)((IntPtr)this.fileManager + 32);
            apFtpManager* background = this.backgroundFileManager == null ? null : *(apFtpManager**)((IntPtr)this.backgroundFileManager + 32);
            System.Drawing.Color state;
            string text;
            if (this.PauseComms != 0)
            {
                state = System.Drawing.Color.Gray;
                text = "Library paused";
            }
            else if ((ftp != null && *(int*)((IntPtr)ftp + 20) != 0) || (background != null && *(int*)((IntPtr)background + 20) != 0))
            {
                state = System.Drawing.Color.Orange;
                text = "Library transfer";
            }
            else if ((ftp != null && *(int*)((IntPtr)ftp + 24) == 2) || (background != null && *(int*)((IntPtr)background + 24) == 2))
            {
                state = System.Drawing.Color.Red;
                text = "Library not reached";
            }
            else
            {
                state = System.Drawing.Color.LimeGreen;
                text = "Library ready";
            }
            if (this.CommunicationsButton.BackColor != state)
            {
                this.CommunicationsButton.BackColor = state;
                this.CommunicationsButton.AccessibleDescription = text;
            }
        }

        /// <summary>
        /// Loads the book numbered bookIdentifier from the workspace and sets it going from
        /// startPosition (seconds, kept inside the book): the title, the cover, the labels, the
        /// position slider and the first parts in the players. False, with the current book kept,
        /// where the workspace has no such book.
        /// </summary>
        public unsafe bool LoadBook(sbyte* bookIdentifier, double startPosition)
        {
            apProfile* book = Module1.LoadProfile(this.fileManager, bookIdentifier);
            if (book == null)
            {
                return false;
            }
            if (this.CurrentBook != null)
            {
                this.SetPlayerMode(2);
                this.StopVirtualMediaStream();
                this.StopBackgroundWorkers(true);
                Module1.DeleteProfile(this.CurrentBook, 1u);
            }
            this.CurrentPlayerMode = 2;
            this.CurrentBook = book;
            this.SetApplicationTitle(*(apString**)((IntPtr)book + 52));
            this.TitleAndChapterLabel.Text = this.SafeStringCreate(*(apString**)((IntPtr)book + 52));
            this.LoadCoverArt(book);
            this.PositionVirtualMediaStream(startPosition);
            if (!this.ImageWorker.IsBusy)
            {
                this.ImageWorker.RunWorkerAsync();
            }
            if (this.eBookReaderDlg != null)
            {
                this.LauncheBookReader();
            }
            return true;
        }

        /// <summary>The path of the part's file, "" where neither the workspace nor the server has it.</summary>
        private unsafe string PartFile(int part)
        {
            apString* file = Module1.GetPartFileName(this.fileManager, this.CurrentBook, part);
            if (file == null)
            {
                return "";
            }
            string name = this.SafeStringCreate(file);
            Module1.DestroyString(file);
            Module1.delete(file);
            return name;
        }

        /// <summary>
        /// Puts the part's file in its player, not playing, at the book's offset where it is the
        /// current part and else at its start; a part not in the workspace leaves the player empty.
        /// </summary>
        public unsafe void LoadAudioSegment(int part)
        {
            apProfile* book = this.CurrentBook;
            if (book == null || part < 0 || part >= *(int*)((IntPtr)book + 64))
            {
                return;
            }
            AxWMPLib.AxWindowsMediaPlayer player = this.SelectPlayer(part);
            string file = this.PartFile(part);
            if (player.URL != file)
            {
                player.settings.autoStart = false;
                player.URL = file;
            }
            if (player.playState != WMPLib.WMPPlayState.wmppsPlaying)
            {
                player.Ctlcontrols.currentPosition = part == *(int*)((IntPtr)book + 104) ? *(double*)((IntPtr)book + 112) : 0.0;
            }
        }

        /// <summary>Plays the part from start seconds into it; the book's part, offset and position follow.</summary>
        public unsafe void PlayAudioSegment(int part, double start)
        {
            apProfile* book = this.CurrentBook;
            if (book == null || part < 0 || part >= *(int*)((IntPtr)book + 64))
            {
                return;
            }
            *(int*)((IntPtr)book + 104) = part;
            *(double*)((IntPtr)book + 112) = start;
            *(double*)((IntPtr)book + 120) = *(double*)((IntPtr)Module1.GetAudioPart(book, part) + 32) + start;
            this.LoadAudioSegment(part);
            AxWMPLib.AxWindowsMediaPlayer player = this.SelectPlayer(part);
            player.Ctlcontrols.currentPosition = start;
            // The position counter counts from the start of the play.
            positionCounterElapsed = 0;
            positionCounterLastTick = (int)Module1.GetTickCount();
            player.Ctlcontrols.play();
            this.UpdatePartCounter(part);
            this.UpdateTimeCounter();
        }

        /// <summary>The end of the book: the players stop at its end and the cover shows the end picture.</summary>
        public unsafe void DoTheEnd()
        {
            this.SetPlayerMode(2);
            apProfile* book = this.CurrentBook;
            *(double*)((IntPtr)book + 120) = *(double*)((IntPtr)book + 56);
            this.BookCoverPictureBox.BackgroundImage = this.TheEndPictureBox.BackgroundImage;
            this.BookCoverPictureBox.Refresh();
            this.UpdateTimeCounter();
            this.UpdateVirtualPositionSlider();
        }

        /// <summary>The part counter: the part (from 1) and the book's part count.</summary>
        public unsafe void UpdatePartCounter(int part)
        {
            if (this.CurrentBook != null)
            {
                this.CurrentPageLabel.Text = (part + 1).ToString() + " / " + *(int*)((IntPtr)this.CurrentBook + 64);
            }
        }

        private static string Clock(double seconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(0.0, Math.Floor(seconds)));
            return ((int)time.TotalHours).ToString("00") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
        }

        /// <summary>The time counter: the position in the book and its duration.</summary>
        public unsafe void UpdateTimeCounter()
        {
            apProfile* book = this.CurrentBook;
            if (book != null)
            {
                this.BookDurationLabel.Text = Clock(*(double*)((IntPtr)book + 120)) + " / " + Clock(*(double*)((IntPtr)book + 56));
            }
        }

        /// <summary>Marks on the crawler which parts of the book are in the workspace.</summary>
        public unsafe void UpdateContentBitmap()
        {
            apProfile* book = this.CurrentBook;
            if (book == null)
            {
                return;
            }
            apFileListType* spooler = (apFileListType*)Module1.NewZeroed(8u);
            string folder = Path.Combine(Module1.WorkspaceFolder(this.fileManager), "Books", Module1.ParseNumber(book).ToString());
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    sbyte* name = Module1.NativeText(file);
                    Module1.AddFileFromPath(spooler, name);
                    Module1.free(name);
                }
            }
            this.UpdateContentBitmap(spooler);
            Module1.DeleteFileListType(spooler, 1u);
        }

        /// <summary>
        /// The content worker: refreshes the book's profile from the library server, then fetches,
        /// in turn from the current part, each part of the book that the workspace lacks, until
        /// it is cancelled or the network hold clears the book's download flag (+80).
        /// </summary>
        private unsafe void ContentWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            apProfile* book = this.CurrentBook;
            apFileManager* manager = this.backgroundFileManager;
            apFtpManager* ftp = manager == null ? null : *(apFtpManager**)((IntPtr)manager + 32);
            if (book == null || ftp == null || *(int*)((IntPtr)ftp + 12) == 0)
            {
                return;
            }
            sbyte* nolot = Module1.NativeText(Module1.ParseNumber(book).ToString());
            sbyte* profile = Module1.NativeText("Profile.xml");
            Module1.FtpRetrieveWithRetries(ftp, nolot, profile);
            Module1.free(profile);
            Module1.free(nolot);
            for (int part = Math.Max(0, *(int*)((IntPtr)book + 104)); part < *(int*)((IntPtr)book + 64) && !this.ContentWorker.CancellationPending && book == this.CurrentBook && *(int*)((IntPtr)book + 80) != 0; part++)
            {
                apString* local = Module1.GetPartFileName(manager, book, part);
                if (local != null)
                {
                    Module1.DestroyString(local);
                    Module1.delete(local);
                }
            }
        }

        /// <summary>The image worker: fetches the book's cover and illustrations that the workspace lacks.</summary>
        public unsafe void DownloadImageFiles()
        {
            apProfile* book = this.CurrentBook;
            apFileManager* manager = this.backgroundFileManager;
            if (book == null || manager == null)
            {
                return;
            }
            System.Collections.Generic.List<IntPtr> found = new System.Collections.Generic.List<IntPtr>();
            found.Add((IntPtr)Module1.GetCoverFileName(manager, book));
            apArrayList* illustrations = Module1.GetIllustrations(book);
            for (int index = 0; illustrations != null && index < *(int*)((IntPtr)illustrations + 12) && !this.ImageWorker.CancellationPending; index++)
            {
                found.Add((IntPtr)Module1.GetIllustrationFileName(manager, book, Module1.GetIllustration(book, index)));
            }
            foreach (IntPtr file in found)
            {
                if (file != IntPtr.Zero)
                {
                    Module1.DestroyString((apString*)file);
                    Module1.delete((void*)file);
                }
            }
        }

        private unsafe string LibraryCard
        {
            get
            {
                sbyte* name = Module1.NativeText("LibraryCard");
                string card = this.properties == null ? null : Module1.ManagedText(Module1.GetProperty(this.properties, name));
                Module1.free(name);
                return card;
            }
        }

        /// <summary>Sends the bookmarks, where there are any, to the library server as bookmarks/CARD.xml, in the bookmark file's form.</summary>
        public unsafe void SendBookmarksToServer(apBookmarkSet* bookmarks)
        {
            apFtpManager* ftp = *(apFtpManager**)((IntPtr)this.fileManager + 32);
            if (bookmarks == null || *(int*)((IntPtr)bookmarks + 12) == 0 || string.IsNullOrEmpty(this.LibraryCard) || *(int*)((IntPtr)ftp + 12) == 0)
            {
                return;
            }
            string file = Path.Combine(Path.GetTempPath(), "audiopod-bookmarks-" + this.LibraryCard + ".xml");
            Module1.SaveBookmarks(file, bookmarks);
            sbyte* folder = Module1.NativeText("bookmarks");
            sbyte* name = Module1.NativeText(this.LibraryCard + ".xml");
            Module1.FtpStore(ftp, folder, name, file);
            Module1.free(name);
            Module1.free(folder);
            File.Delete(file);
        }

        /// <summary>
        /// Takes in the bookmarks that the library server keeps for the card (bookmarks/CARD.xml):
        /// those of books that the local set lacks are added; with reload the set is saved.
        /// </summary>
        public unsafe void LoadGlobalBookmarks(bool reload)
        {
            apFtpManager* ftp = *(apFtpManager**)((IntPtr)this.fileManager + 32);
            if (string.IsNullOrEmpty(this.LibraryCard) || *(int*)((IntPtr)ftp + 12) == 0)
            {
                return;
            }
            sbyte* folder = Module1.NativeText("bookmarks");
            sbyte* name = Module1.NativeText(this.LibraryCard + ".xml");
            int result = Module1.FtpRetrieve(ftp, folder, name, 2);
            Module1.free(name);
            Module1.free(folder);
            string file = Path.Combine(Module1.ManagedText(*(sbyte**)((IntPtr)ftp + 16)), "bookmarks", this.LibraryCard + ".xml");
            if (result != 0 || !File.Exists(file))
            {
                return;
            }
            apBookmarkSet* global = Module1.LoadBookmarks(file);
            File.Delete(file);
            bool added = false;
            while (*(int*)((IntPtr)global + 12) > 0)
            {
                apBookmark* bookmark = (apBookmark*)Module1.GetArrayItem((apArrayList*)global, 0);
                Module1.RemoveAt((apArrayList*)global, 0);
                if (Module1.FindBookmarkByString(this.ActiveBookmarks, Module1.GetBookmarkNolot(bookmark)) == null)
                {
                    Module1.AddBookmark(this.ActiveBookmarks, bookmark);
                    added = true;
                }
                else
                {
                    Module1.ReleaseBookmark(bookmark, 1u);
                }
            }
            Module1.DeleteBookmarkSet(global, 1u);
            if (added && reload)
            {
                this.BookmarkFileWatcher.EnableRaisingEvents = false;
                Module1.SaveBookmarks(this.fileManager, this.ActiveBookmarks);
                this.BookmarkFileWatcher.EnableRaisingEvents = true;
            }
        }

        /// <summary>
        /// Sends a debug report to the library server (debug/CARD-TIME.txt): the book and its
        /// position, the bookmark count and, when full, the settings (no PIN is kept there).
        /// </summary>
        public unsafe bool SendDebugToServer(bool full)
        {
            apFtpManager* ftp = *(apFtpManager**)((IntPtr)this.fileManager + 32);
            if (*(int*)((IntPtr)ftp + 12) == 0)
            {
                return false;
            }
            System.Text.StringBuilder report = new System.Text.StringBuilder();
            report.Append("time=").Append(DateTime.Now.ToString("s")).Append('\n');
            if (this.CurrentBook != null)
            {
                report.Append("book=").Append(Module1.ParseNumber(this.CurrentBook)).Append('\n');
                report.Append("position=").Append((*(double*)((IntPtr)this.CurrentBook + 120)).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
            }
            report.Append("bookmarks=").Append(*(int*)((IntPtr)this.ActiveBookmarks + 12)).Append('\n');
            report.Append("mode=").Append(this.CurrentPlayerMode).Append('\n');
            if (full)
            {
                report.Append(File.ReadAllText(Path.Combine(this.SettingsFolder, "AudioPod.ini")));
            }
            string file = Path.Combine(Path.GetTempPath(), "audiopod-debug.txt");
            File.WriteAllText(file, report.ToString());
            sbyte* folder = Module1.NativeText("debug");
            sbyte* name = Module1.NativeText((string.IsNullOrEmpty(this.LibraryCard) ? "guest" : this.LibraryCard) + "-" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            bool sent = Module1.FtpStore(ftp, folder, name, file) == 0;
            Module1.free(name);
            Module1.free(folder);
            File.Delete(file);
            return sent;
        }

        /// <summary>Starts the content worker, unless it runs, with the book's download flag (+80) set.</summary>
        public unsafe void StartBackgroundWorker()
        {
            if (!this.ContentWorker.IsBusy)
            {
                *(int*)((IntPtr)this.CurrentBook + 80) = 1;
                this.ContentWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Keys, from the player or forwarded by its dialogs (null is the reader's audio toggle):
        /// Space toggles play and stop, Left rewinds, Right fast-forwards, Escape stops, Up and
        /// Down change the volume, Page Up and Page Down move a part, Ctrl+C copies the position, F12 sends a debug report.
        /// </summary>
        public void ProcessKeyboardHit(KeyEventArgs e)
        {
            Keys key = e == null ? Keys.Space : e.KeyCode;
            switch (key)
            {
                case Keys.C:
                    if (!e.Control)
                    {
                        return;
                    }
                    this.DoCopyToClipboard();
                    break;
                case Keys.F12:
                    this.SendDebugToServer();
                    break;
                case Keys.Space:
                    this.SetPlayerMode(this.CurrentPlayerMode == 3 ? 2 : 3);
                    break;
                case Keys.Left:
                    this.SetPlayerMode(1);
                    break;
                case Keys.Right:
                    this.SetPlayerMode(4);
                    break;
                case Keys.Escape:
                    this.SetPlayerMode(2);
                    break;
                case Keys.Up:
                    this.SetVolumeSlider(this.MediaPlayer1.settings.volume + 10);
                    break;
                case Keys.Down:
                    this.SetVolumeSlider(this.MediaPlayer1.settings.volume - 10);
                    break;
                case Keys.PageUp:
                    this.PageUp();
                    break;
                case Keys.PageDown:
                    this.PageDown();
                    break;
                default:
                    return;
            }
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>A drop of a file or of text is taken.</summary>
        public void apDragEnter(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// A dropped library card updates the card; otherwise a dropped book position (its drag
        /// tags, from a file or as text) or book number loads that book there.
        /// </summary>
        public unsafe void apDragDrop(DragEventArgs e)
        {
            if (this.LibraryCardUpdateFromDragEvent(e))
            {
                return;
            }
            sbyte* buffer = null;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                sbyte* path = StringToCharBuffer(((string[])e.Data.GetData(DataFormats.FileDrop))[0]);
                buffer = Module1.ImportFileAsBuffer(path);
                Module1.free(path);
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                buffer = StringToCharBuffer(e.Data.GetData(DataFormats.Text).ToString());
            }
            if (buffer == null)
            {
                return;
            }
            sbyte* nolot = Module1.TagValue(buffer, "NOLOT");
            sbyte* position = Module1.TagValue(buffer, "POSITION");
            bool wasPlaying = this.CurrentPlayerMode == 3;
            if (this.LoadBook(nolot != null ? nolot : buffer, position != null ? Module1.atof(position) : 0.0) && wasPlaying)
            {
                this.SetPlayerMode(3);
            }
            Module1.free(buffer);
            Module1.free(nolot);
            Module1.free(position);
        }

        /// <summary>Adds or moves the book's bookmark to position and saves the bookmarks.</summary>
        public unsafe void BookmarkBook(apString* book, double position, double delta)
        {
            if (book == null || this.ActiveBookmarks == null)
            {
                return;
            }
            apBookmark* bookmark = Module1.FindBookmarkByString(this.ActiveBookmarks, book);
            if (bookmark == null)
            {
                bookmark = (apBookmark*)Module1.NewZeroed(44u);
                Module1.SetBookmarkNolotFromText(bookmark, Module1.GetCString(book));
                if (this.CurrentBook != null && *(apString**)((IntPtr)this.CurrentBook + 52) != null)
                {
                    Module1.SetTitleText(bookmark, Module1.GetCString(*(apString**)((IntPtr)this.CurrentBook + 52)));
                }
            }
            Module1.SetBookmarkAudioTime(bookmark, Math.Max(0.0, position + delta));
            Module1.SetBookmarkEbookTime(bookmark, Math.Max(0.0, position + delta));
            // The latest bookmark goes first, as the one the next start loads.
            Module1.AddBookmark(this.ActiveBookmarks, bookmark);
            this.BookmarkFileWatcher.EnableRaisingEvents = false;
            Module1.SaveBookmarks(this.fileManager, this.ActiveBookmarks);
            this.BookmarkFileWatcher.EnableRaisingEvents = true;
        }

        /// <summary>Opens the table of contents, made once and owned by the player.</summary>
        public unsafe void LaunchTableOfContentDialog()
        {
            if (this.TableOfContentDlg == null)
            {
                this.TableOfContentDlg = new TableOfContentDialog();
                this.TableOfContentDlg.myParentForm = this;
                this.OwnDialog(this.TableOfContentDlg, 30, 20);
            }
            this.TableOfContentDlg.LoadParts();
            this.TableOfContentDlg.Show();
            if (this.CurrentBook != null)
            {
                this.TableOfContentDlg.SetSelectionByVirtualPosition(*(double*)((IntPtr)this.CurrentBook + 120));
            }
        }

        /// <summary>Opens the illustration dialog, made once and owned by the player.</summary>
        public unsafe void LaunchIllustrationDialog()
        {
            if (this.IllustrationDlg == null)
            {
                this.IllustrationDlg = new AudioPodIllustrationDialog();
                this.IllustrationDlg.myParentForm = this;
                this.IllustrationDlg.properties = this.properties;
                this.IllustrationDlg.fileManager = this.fileManager;
                this.IllustrationDlg.globalServers = this.globalServers;
                this.OwnDialog(this.IllustrationDlg, this.Width, 0);
            }
            this.IllustrationDlg.Show();
            this.IllustrationProcess();
        }

        /// <summary>True while the eBook reader is open: bookmarks then take their eBook time.</summary>
        public bool IsEbookReaderOpen()
        {
            return this.eBookReaderDlg != null;
        }
    }
}
