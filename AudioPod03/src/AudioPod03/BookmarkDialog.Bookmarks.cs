/*
 * Builds the bookmark dialog's cover panel from the active bookmark set, one thumbnail per
 * bookmark. Each thumbnail's Tag holds drag tags, and copying, deleting, tool tips and drags all
 * read them back through Module1.TagValue. The methods share ActiveBookmarks, CurrentObject (the
 * current panel), CurrentDragObject and the busy, reset and abort flags. Every save turns the
 * bookmark file watcher off around the write, so the dialog's own save raises no watcher events.
 * DisposeMemberVariables sets abort, stops the watchers and deletes the bookmark set, so it is
 * meant to be the last call.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>The bookmark dialog's covers, selection, copy, delete, drag and workspace watch.</summary>
    public unsafe partial class BookmarkDialog
    {
        /// <summary>
        /// The tool tip is created on the designer's components container, so it is disposed along
        /// with that container.
        /// </summary>
        public BookmarkDialog()
        {
            InitializeComponent();
            this.toolTips = new ToolTip(this.components);
        }

        /// <summary>Points the watchers at the settings folder and the workspace's bookmark file.</summary>
        public void WatchWorkspace(string settingsFolder, string workspace)
        {
            // Only the paths and filter are set here; whether the watchers raise events depends on
            // their own EnableRaisingEvents state.
            this.InitFileWatcher.Path = settingsFolder;
            this.BookmarkFileWatcher.Path = workspace;
            this.BookmarkFileWatcher.Filter = "Bookmarks.xml";
        }

        /// <summary>
        /// One cover thumbnail a bookmark (the default cover where the book has none), tagged with
        /// its drag tags; bookmarks of books whose profile can't be loaded are dropped first.
        /// </summary>
        public void LoadBookmarkLayoutPanel()
        {
            // Busy stays true for every rebuild pass and is cleared only after the loop; the break
            // on a null set also leads to that line.
            this.busy = true;
            do
            {
                // Reset is cleared at the start of each pass. If it is set again during a pass,
                // the panel is rebuilt from scratch, unless abort is set (DisposeMemberVariables
                // sets it).
                this.reset = false;
                this.BookmarkLayoutPanel.Controls.Clear();
                apBookmarkSet* bookmarks = this.ActiveBookmarks;
                if (bookmarks == null)
                {
                    break;
                }
                // Bookmarks whose profile pairing fails are removed inside this call. The pruned
                // set is saved only when something was wrong.
                if (Module1.ErrorInBookmarkProfilePairs(bookmarks, this.fileManager))
                {
                    this.BookmarkFileWatcher.EnableRaisingEvents = false;
                    Module1.SaveBookmarks(this.fileManager, bookmarks);
                    this.BookmarkFileWatcher.EnableRaisingEvents = true;
                }
                // This value is the loop bound and also the count shown in the status text.
                int count = *(int*)((IntPtr)bookmarks + 12);
                for (int index = 0; index < count; index++)
                {
                    apBookmark* bookmark = (apBookmark*)Module1.GetArrayItem((apArrayList*)bookmarks, index);
                    apString* nolot = Module1.GetBookmarkNolot(bookmark);
                    apProfile* book = Module1.LoadProfile(this.fileManager, nolot);
                    // A book that cannot be loaded gives a null cover, and the thumbnail is built
                    // with a null file name.
                    apString* cover = book == null ? null : Module1.GetCoverFileName(this.fileManager, book);
                    apString* tags = Module1.CreateDragTags(nolot, Module1.GetBookmarkAudioTime(bookmark));
                    // The cover, title and tag strings are turned into text here, before the
                    // native strings are deleted below.
                    this.BookmarkLayoutPanel.Controls.Add(this.CreateBookCoverThumbnail(cover == null ? null : Module1.TextOf(cover), Module1.TextOf(Module1.GetTitleText(bookmark)), Module1.TextOf(tags)));
                    if (cover != null)
                    {
                        Module1.DeleteString(cover, 1u);
                    }
                    Module1.DeleteString(tags, 1u);
                    if (book != null)
                    {
                        Module1.DeleteProfile(book, 1u);
                    }
                }
                // For example, a count of 1 gives "1 bookmark" and a count of 3 gives "3
                // bookmarks". A null set breaks out before this line, so the old message stays.
                this.StatusMessage.Text = count + (count == 1 ? " bookmark" : " bookmarks");
            }
            while (this.reset && !this.abort);
            this.busy = false;
        }

        /// <summary>The highlighted thumbnails, or the current one where none is.</summary>
        private System.Collections.Generic.List<PictureBox> SelectedCovers()
        {
            System.Collections.Generic.List<PictureBox> covers = new System.Collections.Generic.List<PictureBox>();
            foreach (Control panel in this.BookmarkLayoutPanel.Controls)
            {
                // A panel is taken if it is highlighted yellow or is the current object, even when
                // other panels are highlighted. A panel with no child is skipped.
                if ((panel.BackColor == System.Drawing.Color.Yellow || panel == this.CurrentObject) && panel.Controls.Count > 0)
                {
                    // The first child must be a PictureBox, otherwise the cast throws
                    // InvalidCastException.
                    covers.Add((PictureBox)panel.Controls[0]);
                }
            }
            return covers;
        }

        /// <summary>Puts the drag tags of the selected bookmarks on the clipboard.</summary>
        public void CopySelected()
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (PictureBox cover in this.SelectedCovers())
            {
                // Each tag ends with "\n", so three selected covers give three lines.
                text.Append(cover.Tag).Append("\n");
            }
            // With nothing selected, the clipboard is left as it was.
            if (text.Length > 0)
            {
                Clipboard.SetText(text.ToString());
            }
        }

        /// <summary>Removes the selected bookmarks and saves the rest.</summary>
        public void DeleteSelectedBookmarks()
        {
            bool removed = false;
            foreach (PictureBox cover in this.SelectedCovers())
            {
                // NOLOT is read from each cover's tag, and the bookmark is looked up by that text
                // in the active set.
                sbyte* tags = Module1.NativeText(cover.Tag.ToString());
                sbyte* nolot = Module1.TagValue(tags, "NOLOT");
                apBookmark* bookmark = nolot == null ? null : Module1.FindBookmarkByText(this.ActiveBookmarks, nolot);
                if (bookmark != null)
                {
                    Module1.RemoveArrayItem((apArrayList*)this.ActiveBookmarks, bookmark);
                    Module1.ReleaseBookmark(bookmark, 1u);
                    removed = true;
                }
                // Both native buffers are freed on every pass, whether or not a bookmark was
                // found.
                Module1.free(tags);
                Module1.free(nolot);
            }
            // The save and the reload run only when at least one bookmark was removed, and then
            // only once for all of them.
            if (removed)
            {
                this.BookmarkFileWatcher.EnableRaisingEvents = false;
                Module1.SaveBookmarks(this.fileManager, this.ActiveBookmarks);
                this.BookmarkFileWatcher.EnableRaisingEvents = true;
                // CurrentObject is cleared because the reload replaces every panel it could point
                // to.
                this.CurrentObject = null;
                this.LoadBookmarkLayoutPanel();
            }
        }

        /// <summary>Drags the pressed bookmark's position out.</summary>
        public void DragObjectExternally()
        {
            // The drag field is passed by reference, so DragOut can replace or clear it.
            AudioPodPlayerForm.DragOut(this.BookmarkLayoutPanel, this.properties, ref this.CurrentDragObject);
        }

        /// <summary>Lets go of the dialog's own bookmarks and drag object.</summary>
        public void DisposeMemberVariables()
        {
            this.abort = true;
            this.StopFileWatchers();
            if (this.ActiveBookmarks != null)
            {
                Module1.DeleteBookmarkSet(this.ActiveBookmarks, 1u);
                this.ActiveBookmarks = null;
            }
            AudioPodPlayerForm.ReleaseDrag(ref this.CurrentDragObject);
        }

        /// <summary>The tool tip of a thumbnail: its title and the time of its bookmark.</summary>
        public void UpdateBookmarkToolTip(Control control)
        {
            // The control may be the thumbnail itself or a panel whose first child is the
            // thumbnail.
            PictureBox cover = control as PictureBox;
            if (cover == null && control.Controls.Count > 0)
            {
                cover = control.Controls[0] as PictureBox;
            }
            if (cover == null || cover.Tag == null)
            {
                return;
            }
            sbyte* tags = Module1.NativeText(cover.Tag.ToString());
            sbyte* position = Module1.TagValue(tags, "POSITION");
            // A missing POSITION counts as 0 seconds. The value is floored to whole seconds, so
            // 125.7 shows as "00:02:05".
            double seconds = position == null ? 0.0 : Module1.atof(position);
            this.SetBookmarkToolTip(control, cover.AccessibleDescription + " at " + TimeSpan.FromSeconds(Math.Floor(seconds)));
            Module1.free(tags);
            Module1.free(position);
        }

        /// <summary>A press on a thumbnail may start a drag of its book position.</summary>
        private void BookCover_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox cover = (PictureBox)sender;
            // No new drag starts while a drag object is still held, or when the cover has no tags.
            if (this.CurrentDragObject != null || cover.Tag == null)
            {
                return;
            }
            sbyte* tags = Module1.NativeText(cover.Tag.ToString());
            sbyte* nolot = Module1.TagValue(tags, "NOLOT");
            sbyte* position = Module1.TagValue(tags, "POSITION");
            apProfile* book = nolot == null ? null : Module1.LoadProfile(this.fileManager, nolot);
            if (book != null)
            {
                // 40 bytes are allocated, and ConstructDragObject builds the drag object in that
                // memory from the book and the position in seconds.
                apDragObject* memory = (apDragObject*)Module1.@new(40u);
                this.CurrentDragObject = Module1.ConstructDragObject(memory, book, position == null ? 0.0 : Module1.atof(position));
                // The press point is stored as the drag origin, so later movement can be measured
                // from it.
                Module1.SetDragOrigin(this.CurrentDragObject, e.X, e.Y);
                // The profile is deleted right after the drag object has been built from it.
                Module1.DeleteProfile(book, 1u);
            }
            Module1.free(tags);
            Module1.free(nolot);
            Module1.free(position);
        }

        /// <summary>
        /// Releasing the button passes the drag object to ReleaseDrag by reference. MouseDown
        /// refuses to start a new drag while this field is not null.
        /// </summary>
        private void BookCover_MouseUp(object sender, MouseEventArgs e)
        {
            AudioPodPlayerForm.ReleaseDrag(ref this.CurrentDragObject);
        }

        /// <summary>Takes the player's settings again when AudioPod.ini changes.</summary>
        private void InitFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            // If the parent is not an AudioPodPlayerForm, the current properties are kept.
            AudioPodPlayerForm player = this.myParentForm as AudioPodPlayerForm;
            if (player != null)
            {
                this.properties = player.properties;
            }
        }
    }
}
