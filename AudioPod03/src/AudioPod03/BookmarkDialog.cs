/*
 * Runs a small tool window that shows bookmarks as a column of book-cover thumbnails and lets the
 * user pick, copy or delete them with the mouse or keyboard. ForceUpdate frees the native bookmark
 * set, reloads it through Module1 from fileManager and rebuilds the thumbnail panel, and
 * file-watcher events trigger it. Selection is kept only as panel colour: a thumbnail wrapper
 * painted yellow is selected and dark grey (64,64,64) is not. The keyboard, tab and highlight
 * methods all find the current choice by that colour. A chosen bookmark is reported by writing its
 * Tag string into ClickTags, and keys the dialog does not handle go to the parent player form.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AudioPod03
{
    public partial class BookmarkDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.FlowLayoutPanel BookmarkLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.IO.FileSystemWatcher BookmarkFileWatcher;
        private System.Windows.Forms.PictureBox BookBindingPictureBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        /// <summary>
        /// Delays single-click highlighting so that a double-click can cancel it; see
        /// BookCover_Click.
        /// </summary>
        public System.Windows.Forms.Timer PictureBoxClickWorkaroundTimer;
        private System.IO.FileSystemWatcher InitFileWatcher;
        private System.Windows.Forms.PictureBox defaultCover;
        private System.Windows.Forms.Label StatusMessage;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Must be an AudioPodPlayerForm, because ProcessKeyStroke casts it to that type to forward
        /// unhandled keys.
        /// </summary>
        public Form myParentForm;
        /// <summary>
        /// Cursor position within the book-binding picture at mouse-down; the binding drag
        /// subtracts it from later positions to move the whole form.
        /// </summary>
        public int MouseX, MouseY;
        public bool MouseDrag;
        public ToolTip toolTips;
        /// <summary>
        /// Set by TabThroughBookmarks to the thumbnail wrapper it has just selected.
        /// </summary>
        public Control CurrentObject;
        /// <summary>
        /// Native structures reached through raw pointers and passed to Module1 calls; the class
        /// must be compiled with unsafe code enabled.
        /// </summary>
        public unsafe apProperties* properties;
        public unsafe apFileManager* fileManager;
        public unsafe apDragObject* CurrentDragObject;
        /// <summary>
        /// Native bookmark set owned by this form: ForceUpdate destroys and deletes it before it
        /// loads a replacement.
        /// </summary>
        public unsafe apBookmarkSet* ActiveBookmarks;
        public unsafe apServerManager* globalServers;
        /// <summary>
        /// When busy or abort is set, ForceUpdate sets this flag instead of rebuilding the
        /// thumbnail panel.
        /// </summary>
        public bool reset;
        public bool busy;
        public bool abort;
        /// <summary>
        /// True after a key press and false after mouse activity on the covers or binding.
        /// </summary>
        public bool usingKeyboard;
        /// <summary>
        /// Receives the Tag string of a bookmark chosen by double-click or by Enter/Space.
        /// </summary>
        public string ClickTags;
        public ValueType TargetHandler;
        public EventHandler tmpEventHandler;
        public PictureBox SelectedPicture;

        /// <summary>
        /// Builds the layout: a fixed 62-pixel column holds the draggable book binding and a
        /// filling column holds the scrolling bookmark panel. SynchronizingObject = this makes both
        /// watchers raise Changed on the UI thread. KeyPreview lets the form's KeyDown see keys
        /// before the focused thumbnail does. defaultCover stays hidden and only supplies the
        /// fallback cover image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookmarkDialog));
            this.BookmarkLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BookmarkFileWatcher = new System.IO.FileSystemWatcher();
            this.BookBindingPictureBox = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.PictureBoxClickWorkaroundTimer = new System.Windows.Forms.Timer(this.components);
            this.InitFileWatcher = new System.IO.FileSystemWatcher();
            this.defaultCover = new System.Windows.Forms.PictureBox();
            this.StatusMessage = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BookmarkFileWatcher)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InitFileWatcher)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCover)).BeginInit();
            this.SuspendLayout();
            // 
            // BookmarkLayoutPanel
            // 
            this.BookmarkLayoutPanel.AccessibleName = "Bookmarks";
            this.BookmarkLayoutPanel.AutoScroll = true;
            this.BookmarkLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BookmarkLayoutPanel.BackColor = System.Drawing.Color.Gray;
            this.BookmarkLayoutPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.BookmarkLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BookmarkLayoutPanel.Location = new System.Drawing.Point(2, 2);
            this.BookmarkLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.BookmarkLayoutPanel.Name = "BookmarkLayoutPanel";
            this.BookmarkLayoutPanel.Size = new System.Drawing.Size(27, 398);
            this.BookmarkLayoutPanel.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.BookmarkLayoutPanel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(65, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(31, 402);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // BookmarkFileWatcher
            // 
            this.BookmarkFileWatcher.EnableRaisingEvents = true;
            this.BookmarkFileWatcher.SynchronizingObject = this;
            this.BookmarkFileWatcher.Changed += new System.IO.FileSystemEventHandler(this.BookmarkFileWatcher_Changed);
            // 
            // BookBindingPictureBox
            // 
            this.BookBindingPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BookBindingPictureBox.BackgroundImage")));
            this.BookBindingPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BookBindingPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BookBindingPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BookBindingPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BookBindingPictureBox.Location = new System.Drawing.Point(5, 5);
            this.BookBindingPictureBox.Name = "BookBindingPictureBox";
            this.BookBindingPictureBox.Size = new System.Drawing.Size(46, 392);
            this.BookBindingPictureBox.TabIndex = 49;
            this.BookBindingPictureBox.TabStop = false;
            this.BookBindingPictureBox.DoubleClick += new System.EventHandler(this.BookBindingPictureBox_DoubleClick);
            this.BookBindingPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseDown);
            this.BookBindingPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseMove);
            this.BookBindingPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseUp);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(99, 408);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.BookBindingPictureBox, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(56, 402);
            this.tableLayoutPanel3.TabIndex = 2;
            // 
            // PictureBoxClickWorkaroundTimer
            // 
            this.PictureBoxClickWorkaroundTimer.Tick += new System.EventHandler(this.PictureBoxClickWorkaroundTimer_Tick);
            // 
            // InitFileWatcher
            // 
            this.InitFileWatcher.EnableRaisingEvents = true;
            this.InitFileWatcher.Filter = "AudioPod.ini";
            this.InitFileWatcher.NotifyFilter = ((System.IO.NotifyFilters)(System.IO.NotifyFilters.LastWrite));
            this.InitFileWatcher.SynchronizingObject = this;
            this.InitFileWatcher.Changed += new System.IO.FileSystemEventHandler(this.InitFileWatcher_Changed);
            // 
            // defaultCover
            // 
            this.defaultCover.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("defaultCover.BackgroundImage")));
            this.defaultCover.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.defaultCover.Location = new System.Drawing.Point(136, 10);
            this.defaultCover.Name = "defaultCover";
            this.defaultCover.Size = new System.Drawing.Size(100, 120);
            this.defaultCover.TabIndex = 3;
            this.defaultCover.TabStop = false;
            this.defaultCover.Visible = false;
            // 
            // StatusMessage
            // 
            this.StatusMessage.AutoSize = true;
            this.StatusMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.StatusMessage.Location = new System.Drawing.Point(4, 0);
            this.StatusMessage.Name = "StatusMessage";
            this.StatusMessage.Size = new System.Drawing.Size(0, 13);
            this.StatusMessage.TabIndex = 4;
            // 
            // BookmarkDialog
            // 
            this.AccessibleName = "MP3 Bookmarks";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(105, 414);
            this.Controls.Add(this.defaultCover);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.StatusMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "BookmarkDialog";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MP3 Bookmarks";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BookmarkDialog_KeyDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BookmarkFileWatcher)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InitFileWatcher)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultCover)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns a null pointer for a null string; otherwise returns whatever Module1.NativeText
        /// gives for it.
        /// </summary>
        public unsafe SByte* StringToCharBuffer(string str)
        {
            SByte* returnString = null;

            if (str != null)
            {
                returnString = Module1.NativeText(str);
            }
            return returnString;
        }

        public unsafe void ForceUpdate()
        {
            // delay to avoid a shadow operation in progress from trying to
            // load to the same bit of memory just as we want to kill it
            System.Windows.Forms.Application.DoEvents();
            // Both message pumps run before the old set is freed; the comment above gives the
            // reason for the delay.
            System.Windows.Forms.Application.DoEvents();

            if (ActiveBookmarks != null)
            {
                apBookmarkSet* oldBookmarks = ActiveBookmarks;

                // clear out the old, and replace with the latest...
                Module1.DestroyBookmarkSet(oldBookmarks);
                Module1.delete(oldBookmarks);
            }
            ActiveBookmarks = null;

            if (fileManager != null)
            {
                // Without a fileManager the form is left with no bookmark set at all.
                ActiveBookmarks = Module1.LoadBookmarks(fileManager);
            }
            else
            {
                ActiveBookmarks = null;
            }

            // The panel is rebuilt only when neither busy nor abort is set.
            if (busy == false && abort == false)
            {
                LoadBookmarkLayoutPanel();
            }
            else
            {
                reset = true;
            }
        }

        /// <summary>
        /// Turns off both watchers so that no further Changed event can call ForceUpdate.
        /// </summary>
        public void StopFileWatchers()
        {
            BookmarkFileWatcher.EnableRaisingEvents = false;
            InitFileWatcher.EnableRaisingEvents = false;
        }

        /// <summary>
        /// Every case except C and X without Ctrl marks the key handled, so navigation keys, paging
        /// keys and F4 never reach the parent form, even when F4 is pressed without Alt. Unhandled
        /// keys are passed to the parent's ProcessKeyboardHit.
        /// </summary>
        public void ProcessKeyStroke(KeyEventArgs e)
        {
            e.Handled = false;

            switch (e.KeyCode)
            {
                case Keys.Tab:
                    // Shift+Tab moves backward and plain Tab moves forward.
                    TabThroughBookmarks(!(e.Shift));
                    e.Handled = true;
                    break;

                case Keys.Enter:
                case Keys.Space:
                    {
                        // find the selected cover and play any bookmarks associated with it...
                        Control selected = null;

                        foreach (Control tmpPics in BookmarkLayoutPanel.Controls)
                        {
                            // When several thumbnails are yellow, the first one in panel order
                            // wins.
                            if (tmpPics.BackColor == Color.Yellow && selected == null)
                            {
                                selected = tmpPics;
                            }
                        }

                        if (selected != null && selected.Tag != null)
                        {
                            ClickTags = selected.Tag.ToString();
                        }
                        e.Handled = true;
                        break;
                    }

                case Keys.Escape:
                    Close();
                    e.Handled = true;
                    break;

                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                    e.Handled = true;
                    break;

                case Keys.Left:
                case Keys.Up:
                    TabThroughBookmarks(false);
                    e.Handled = true;
                    break;

                case Keys.Right:
                case Keys.Down:
                    TabThroughBookmarks(true);
                    e.Handled = true;
                    break;

                case Keys.Delete:
                    // Shift+Delete copies the selection instead of deleting it.
                    if (e.Shift)
                    {
                        CopySelected();
                    }
                    else
                    {
                        DeleteSelectedBookmarks();
                    }
                    e.Handled = true;
                    break;

                case Keys.C:
                    if (e.Control)
                    {
                        CopySelected();
                        e.Handled = true;
                    }
                    break;

                case Keys.X:
                    if (e.Control)
                    {
                        CopySelected();
                        e.Handled = true;
                    }
                    break;

                case Keys.F4:
                    if (e.Alt)
                    {
                        Close();
                    }
                    e.Handled = true;
                    break;
            }

            if (!(e.Handled))
            {
                ((AudioPodPlayerForm)myParentForm).ProcessKeyboardHit(e);
            }

        } // ProcessKeyStroke

        /// <summary>
        /// Returns a wrapper panel holding one 100×120 picture, and both carry dragTags as their
        /// Tag. The wrapper's BackColor is the selection marker that the other methods test. Enter
        /// and MouseEnter both refresh the tooltip.
        /// </summary>
        public FlowLayoutPanel CreateBookCoverThumbnail(string fullpathname, string title, string dragTags)
        {
            PictureBox aPicture;
            FlowLayoutPanel aLabel = new FlowLayoutPanel();
            aLabel.AutoSize = true;
            aLabel.BackColor = Color.FromArgb(64, 64, 64);
            aLabel.Padding = new Padding(3);
            aLabel.Margin = new Padding(1, 1, 0, 0);
            aLabel.AccessibleName = title + "; To Select, Use Space Bar ";
            aLabel.AccessibleRole = AccessibleRole.PushButton;
            aLabel.Tag = dragTags;

            aPicture = new PictureBox();
            aPicture.BackgroundImageLayout = ImageLayout.Stretch;
            aPicture.BorderStyle = BorderStyle.FixedSingle;
            aPicture.Padding = new Padding(0);
            aPicture.Margin = new Padding(0);
            aPicture.Size = new Size(100, 120);
            aPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            aPicture.TabStop = false;
            aPicture.Cursor = Cursors.Hand;
            aPicture.DoubleClick += new EventHandler(this.BookmarkBookCover_DoubleClick);
            aPicture.Enter += new EventHandler(this.GeneralBookmark_Enter);
            aPicture.MouseUp += new MouseEventHandler(this.BookCover_MouseUp);
            aPicture.MouseMove += new MouseEventHandler(this.BookCover_MouseMove);
            aPicture.MouseDown += new MouseEventHandler(this.BookCover_MouseDown);
            aPicture.MouseEnter += new EventHandler(this.GeneralBookmark_Enter);
            aPicture.Click += new EventHandler(this.BookCover_Click);
            aPicture.Tag = dragTags;
            toolTips.SetToolTip(aPicture, title);
            aPicture.TabStop = true;
            aPicture.AccessibleName = title;
            aPicture.AccessibleDescription = title;
            aPicture.AccessibleRole = AccessibleRole.WhiteSpace;

            // Starts from a copy of the hidden default cover, so a missing or unreadable image
            // still leaves a cover showing.
            aPicture.BackgroundImage = new System.Drawing.Bitmap(defaultCover.BackgroundImage);

            if (fullpathname != null)
            {
                try
                {
                    using (Bitmap bm = new System.Drawing.Bitmap(fullpathname))
                    {
                        // The image is copied into a new Bitmap, and the file-backed one is
                        // disposed by the using block. GDI+ keeps a file locked while a Bitmap
                        // loaded from it is alive.
                        Bitmap replicated = new System.Drawing.Bitmap(bm);
                        // The default copy is disposed only once the file has loaded; if loading
                        // throws, the catch leaves the default in place.
                        aPicture.BackgroundImage.Dispose();
                        aPicture.BackgroundImage = replicated;
                    }
                }
                catch (Exception) // one more try to stop the darn thing from crashing....
                {
                }
            }
            aLabel.Controls.Add(aPicture);

            return aLabel;
        }

        /// <summary>
        /// The parameter hides the SelectedPicture field.
        /// </summary>
        public void HiliteImage(FlowLayoutPanel SelectedPicture)
        {
            // if shift key is pressed, highlight the selected one as well,
            // otherwise highlight only the selected one...
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Shift)
            {
                Color hiliteColor = Color.Yellow;

                SelectedPicture.BackColor = hiliteColor;
            }
            else
            {
                foreach (Control tmpPics in BookmarkLayoutPanel.Controls)
                {
                    tmpPics.BackColor = Color.FromArgb(64, 64, 64);
                    if (tmpPics == SelectedPicture)
                    {
                        tmpPics.BackColor = Color.Yellow;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every highlight and moves a single highlight one step forward or back, wrapping
        /// at the ends.
        /// </summary>
        public void TabThroughBookmarks(bool forward)
        {
            Control selected = null;
            Control prev = null;
            Control after = null;
            Control first = null;
            Control last = null;

            // find where we are and highlight accordingly...
            foreach (Control tmpPics in BookmarkLayoutPanel.Controls)
            {
                // Checked before the yellow test so that the selected control itself is never
                // taken as its own successor. For covers A, B, C with B yellow, prev ends as A and
                // after as C.
                if (selected != null && after == null)
                {
                    after = tmpPics;
                }
                if (tmpPics.BackColor == Color.Yellow)
                {
                    selected = tmpPics;
                }
                // If nothing is yellow, prev ends as the last control and after stays null.
                // Forward then lands on the first control and backward on the last, and the same
                // wrap applies when C is selected and the user moves forward.
                if (selected == null)
                {
                    prev = tmpPics;
                }
                if (first == null)
                {
                    first = tmpPics;
                }
                last = tmpPics;
                if (tmpPics.BackColor != Color.FromArgb(64, 64, 64))
                {
                    tmpPics.BackColor = Color.FromArgb(64, 64, 64);
                }
            }

            // and mark the next one...
            if (forward)
            {
                selected = (after != null ? after : first);
            }
            else
            {
                selected = (prev != null ? prev : last);
            }

            if (selected != null)
            {
                selected.BackColor = Color.Yellow;
                BookmarkLayoutPanel.ScrollControlIntoView(selected);
                CurrentObject = selected;
                selected.Focus();
            }

        } // TabThroughBookmarks

        public void SetBookmarkToolTip(Control tmp, string tip)
        {
            if (tmp != null && tip != null)
            {
                toolTips.SetToolTip(tmp, tip);
                tmp.AccessibleName = tip + ", ,";

                // With a null argument this returns the first child of tmp in tab order, which for
                // a thumbnail wrapper is its picture.
                Control label = tmp.GetNextControl(null, true);

                if (label != null)
                {
                    toolTips.SetToolTip(label, tip);
                    label.AccessibleName = tip + ", ,";
                }
            }
        } // SetBookmarkToolTip

        private unsafe void BookCover_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A drag leaves the dialog only after Module1 reports that the cursor has moved past
            // the threshold stored in CurrentDragObject.
            if (CurrentDragObject != null && Module1.HasDraggedBeyondThreshold(CurrentDragObject, e.X, e.Y))
            {
                DragObjectExternally();
            }
        } // BookCover_MouseMove

        /// <summary>
        /// Fires only when no double-click arrived within the system double-click time, and then
        /// turns itself off.
        /// </summary>
        private void PictureBoxClickWorkaroundTimer_Tick(object sender, System.EventArgs e)
        {
            usingKeyboard = false;

            PictureBoxClickWorkaroundTimer.Enabled = false;

            // SelectedPicture must sit inside a FlowLayoutPanel, as CreateBookCoverThumbnail
            // builds it, or this cast throws. If the picture has an Image set, that image is
            // cleared and no highlight change is made.
            if (SelectedPicture.Image == null)
            {
                // SelectedPicture.Parent is a flow layout panel
                HiliteImage((FlowLayoutPanel)(SelectedPicture.Parent));
            }
            else
            {
                SelectedPicture.Image = null;
            }

        } // PictureBoxClickWorkaroundTimer_Tick

        private void BookCover_Click(object sender, System.EventArgs e)
        {
            usingKeyboard = false;

            SelectedPicture = (System.Windows.Forms.PictureBox)sender;

            // need to give it a chance to show mousedown image and let
            // that event pass...
            PictureBoxClickWorkaroundTimer.Interval = SystemInformation.DoubleClickTime;
            // A double-click inside this interval disables the timer, so the single-click
            // highlight never happens.
            PictureBoxClickWorkaroundTimer.Enabled = true;

        } // BookCover_Click

        private void BookmarkBookCover_DoubleClick(object sender, System.EventArgs e)
        {
            usingKeyboard = false;

            PictureBoxClickWorkaroundTimer.Enabled = false;

            PictureBox tmppic = (PictureBox)sender;

            ClickTags = tmppic.Tag.ToString();
        } // BookmarkBookCover_DoubleClick

        private void BookmarkDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            usingKeyboard = true;

            ProcessKeyStroke(e);
        } // BookmarkDialog_KeyDown

        /// <summary>
        /// Shared by all instances, so events from any dialog share one 200 ms window.
        /// </summary>
        private static uint lastChangeTick = 0;

        [DllImport("kernel32.dll")]
        private static extern uint GetTickCount();

        private void BookmarkFileWatcher_Changed(object sender, System.IO.FileSystemEventArgs e)
        {
            // OneShot timing for single activation...

            uint tc = GetTickCount();

            // The unsigned subtraction stays correct across the tick counter's wrap. For last =
            // 4294967200 and tc = 100 the difference is 196, so that event is ignored.
            if (tc - lastChangeTick > (uint)200) // 200ms -> 0.200 sec
            {
                lastChangeTick = tc;
                ForceUpdate();
            }

        } // BookmarkFileWatcher_Changed

        private unsafe void BookBindingPictureBox_DoubleClick(object sender, System.EventArgs e)
        {
            Module1.LaunchSocialSpace(properties);
        } // BookBindingPictureBox_DoubleClick

        private void BookBindingPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            usingKeyboard = false;

            MouseX = e.X;
            MouseY = e.Y;
            MouseDrag = true;
        } // BookBindingPictureBox_MouseDown

        private void BookBindingPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (MouseDrag)
            {
                // Adds the cursor's offset from the grab point to the form position. For a grab at
                // (10,50) and a move to (15,48), the form shifts by +5, −2.
                Point newLocation = new Point(Location.X + e.X - MouseX, Location.Y + e.Y - MouseY);

                Location = newLocation;
            }
        } // BookBindingPictureBox_MouseMove

        private void BookBindingPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MouseDrag = false;
        } // BookBindingPictureBox_MouseUp

        private void GeneralBookmark_Enter(object sender, System.EventArgs e)
        {
            // Calls UpdateBookmarkToolTip with the control that was entered.
            this.UpdateBookmarkToolTip((Control)sender);
        } // GeneralBookmark_Enter

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Placed in try so that base.Dispose still runs if DisposeMemberVariables
                    // throws.
                    DisposeMemberVariables();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
                base.Dispose(disposing);
        }
    }
}
