/*
 * Implements a fixed-size dialog that shows a title, a message that can be replaced or extended
 * line by line, an optional progress bar, and OK/Cancel buttons placed by a layout code. A caller
 * can arm a one-second countdown that closes the dialog with Cancel when it reaches zero. Two
 * blocking jobs hand work to a BackgroundWorker while the calling thread sleeps and pumps
 * messages. DownloadUpdateFile creates a native file manager and URL string, lets the worker fetch
 * into UpdateFile, then frees both. ReLocateWorkspace counts files, lets the worker copy the tree
 * while the shared FileCount drives the progress bar, then deletes either the source or the copy.
 * The picture strip on the left drags the dialog and, on double-click, passes the native
 * properties to Module1.
 */
using System;

namespace AudioPod03
{
    public partial class AudioPodMessageDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// The sender must be a Form, or the cast throws. The dialog is centred over it in screen
        /// coordinates, which StartPosition Manual leaves in effect: a parent at (100,50) sized
        /// 800x600 and a dialog sized 400x200 give x=(800-400)/2+100=300 and y=(600-200)/2+50=250.
        /// </summary>
        public void CenterOnParent(Object sender)
        {
            System.Windows.Forms.Form Parent = (System.Windows.Forms.Form)sender;
            int x = (Parent.Width - this.Width) / 2 + Parent.Location.X;
            int y = (Parent.Height - this.Height) / 2 + Parent.Location.Y;
            this.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// A value of zero or less arms nothing, so the dialog stays until closed some other way.
        /// Otherwise the full count is shown at once, and each later tick calls DecrementTimer.
        /// </summary>
        public void SetSelfDestructTimer(int seconds)
        {
            if (seconds > 0)
            {
                this.TimeRemaining = seconds;
                this.DisplayTimeRemaining();
                // The interval is forced to one second here so that each tick removes exactly one
                // second, whatever the timer was set to before.
                this.SelfDestructTimer.Interval = 1000;
                this.SelfDestructTimer.Enabled = true;
            }
        }

        /// <summary>
        /// With a countdown of 3, the ticks show 2, then 1, and the third tick reaches 0 and
        /// closes, so the dialog lasts about three seconds. DialogResult is set before Close so
        /// that a ShowDialog caller sees Cancel, the same result as pressing Cancel.
        /// </summary>
        public void DecrementTimer()
        {
            this.TimeRemaining = this.TimeRemaining - 1;
            if (this.TimeRemaining > 0)
            {
                this.DisplayTimeRemaining();
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// A null pointer falls back to the default title. The text is read up to the first zero
        /// byte, and the same string goes to the label, the caption and the accessible name so all
        /// three agree. Refresh repaints at once, because callers may hold the UI thread in a
        /// polling loop.
        /// </summary>
        public unsafe void SetTitle(sbyte* title)
        {
            string titleStr;
            if (title != (sbyte*)0)
            {
                titleStr = new string(title);
            }
            else
            {
                titleStr = "Audio Pod";
            }
            this.TitleLabel.Text = titleStr;
            this.TitleLabel.Refresh();
            this.AccessibleName = titleStr;
            this.Text = titleStr;
        }

        /// <summary>
        /// A null pointer is ignored and the previous text stays in place.
        /// </summary>
        public unsafe void SetMessage(sbyte* message)
        {
            if (message != (sbyte*)0)
            {
                this.SetMessage(new string(message));
            }
        }

        /// <summary>
        /// The text is read out of the native string object. A structure at a fixed offset holds
        /// the characters either inline or behind a stored pointer, and the value compared with 16
        /// at a further offset picks which. AppendMessage and GetUpdateFileFromServer repeat this
        /// same layout read, so a change here must be mirrored in both.
        /// </summary>
        public unsafe void SetMessage(apString* message)
        {
            if (message != (apString*)0)
            {
                NativeStringData* msgData = (NativeStringData*)((byte*)message + 12);

                sbyte* msgPtr;
                if (16u <= *(uint*)((byte*)msgData + 24))
                {
                    msgPtr = *(sbyte**)((byte*)msgData + 4);
                }
                else
                {
                    msgPtr = (sbyte*)((byte*)msgData + 4);
                }

                this.SetMessage(msgPtr);
            }
        }

        /// <summary>
        /// Both the form and the label are refreshed so the new text paints even while the UI
        /// thread is busy in one of the wait loops below.
        /// </summary>
        public void SetMessage(string message)
        {
            this.MessageLabel.Text = message;
            this.Refresh();
            this.MessageLabel.Refresh();
        }

        public unsafe void AppendMessage(sbyte* message)
        {
            if (message != (sbyte*)0)
            {
                this.AppendMessage(new string(message));
            }
        }

        public unsafe void AppendMessage(apString* message)
        {
            if (message != (apString*)0)
            {
                NativeStringData* msgData = (NativeStringData*)((byte*)message + 12);

                sbyte* msgPtr;
                if (16u <= *(uint*)((byte*)msgData + 24))
                {
                    msgPtr = *(sbyte**)((byte*)msgData + 4);
                }
                else
                {
                    msgPtr = (sbyte*)((byte*)msgData + 4);
                }

                this.AppendMessage(msgPtr);
            }
        }

        /// <summary>
        /// Each call adds one line after a CRLF. For example, "Review Workspace Content" followed
        /// by "Attempt Workspace Move" leaves two lines under the existing text. A null message is
        /// ignored.
        /// </summary>
        public void AppendMessage(string message)
        {
            if (message != null)
            {
                this.MessageLabel.Text = this.MessageLabel.Text.ToString() + "\r\n" + message;
                this.Refresh();
                this.MessageLabel.Refresh();
            }
        }

        /// <summary>
        /// This only reveals and enables the bar; its Value and Maximum are left as they were.
        /// </summary>
        public void EnableProgressBar()
        {
            this.MessageProgressBar.Visible = true;
            this.MessageProgressBar.Enabled = true;
        }

        /// <summary>
        /// Code 0 hides both buttons, 1 and 2 show both side by side, 3 shows only Cancel centred,
        /// and 4 shows only OK centred. Any other value leaves visibility unchanged and uses the
        /// side-by-side positions.
        /// </summary>
        public void SetButtons(int buttons)
        {
            bool isCentered = false;

            switch (buttons)
            {
                case 0: //None
                    this.OKButton.Visible = false;
                    this.CancelButton.Visible = false;
                    break;
                case 1: //Ok, Cancel
                    this.OKButton.Visible = true;
                    this.CancelButton.Visible = true;
                    break;
                case 2:
                    this.OKButton.Visible = true;
                    this.CancelButton.Visible = true;
                    break;
                case 3: //Cancel
                    this.OKButton.Visible = false;
                    this.CancelButton.Visible = true;
                    isCentered = true;
                    break;
                case 4:
                    this.CancelButton.Visible = false;
                    this.OKButton.Visible = true;
                    isCentered = true;
                    break;
            }

            // The centre line is the progress bar's horizontal midpoint, and Y is kept from OK's
            // current position. With the bar at X 6 and width 292, center is 152. Side by side,
            // 72-pixel buttons put Cancel at 152-72-2=78 and OK at 154, a 4-pixel gap. Centred,
            // both buttons go to 152-36=116, and the hidden one overlaps the visible one unseen.
            int center = this.MessageProgressBar.Location.X + (this.MessageProgressBar.Width / 2);
            System.Drawing.Point pt = this.OKButton.Location;
            if (isCentered == true)
            {
                pt.X = center - this.OKButton.Width / 2;
                this.OKButton.Location = pt;
                this.CancelButton.Location = pt;
            }
            else
            {
                pt.X = center - this.CancelButton.Width - 2;
                this.CancelButton.Location = pt;
                pt.X = center + 2;
                this.OKButton.Location = pt;
            }
        }

        /// <summary>
        /// A null string gives a null pointer; otherwise the pointer comes from Module1.NativeText,
        /// and this method keeps no reference to it.
        /// </summary>
        public unsafe sbyte* StringToCharBuffer(string str)
        {
            sbyte* pStr = null;
            if (str != null)
            {
                pStr = Module1.NativeText(str);
            }
            return pStr;
        }

        private void SelfDestructTimer_Tick(object sender, EventArgs e)
        {
            this.DecrementTimer();
        }

        /// <summary>
        /// The OK result comes from the button's DialogResult property set in InitializeComponent,
        /// not from this handler.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Before closing, this reaches into the native file manager, which is non-null only while
        /// DownloadUpdateFile runs, for a linked object stored at a fixed offset. If that object
        /// exists, a nonzero field in it leads to an immediate Module1.AbortFtpTransfer call;
        /// otherwise a different field is set to 1 instead. With no file manager, the dialog simply
        /// closes with Cancel.
        /// </summary>
        private unsafe void CancelButton_Click(object sender, EventArgs e)
        {
            apFileManager* pFileManager = this.fileManager;
            if (pFileManager != (apFileManager*)0)
            {
                unchecked
                {
                    apFtpManager* pFtpManager = (apFtpManager*)(void*)(*((uint*)((byte*)pFileManager + 32)));
                    if (pFtpManager != (apFtpManager*)0)
                    {
                        if (*((int*)((byte*)pFtpManager + 20)) != 0)
                        {
                            Module1.AbortFtpTransfer(pFtpManager, 1);
                        }
                        else
                        {
                            *((int*)((byte*)pFtpManager + 24)) = 1;
                        }
                    }
                }
            }
            this.Close();
        }

        private unsafe void BookBindingPictureBox_DoubleClick(object sender, EventArgs e)
        {
            // The properties pointer is passed as it stands, null included.
            Module1.LaunchSocialSpace(this.properties);
        }

        private void BookBindingPictureBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The grab point is recorded in picture-box coordinates.
            this.MouseX = e.X;
            this.MouseY = e.Y;
            this.MouseDrag = true;
        }

        private void BookBindingPictureBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.MouseDrag == true)
            {
                // The form moves by the mouse's offset from the grab point. A grab at (10,20) and
                // an event at (15,18) move the form by +5 and -2. Because the form follows the
                // mouse, the next event is measured from the same grab point again.
                int x = this.Location.X - this.MouseX + e.X;
                int y = this.Location.Y - this.MouseY + e.Y;
                this.Location = new System.Drawing.Point(x, y);
            }
        }

        private void BookBindingPictureBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Once the drag ends, later MouseMove events leave the form where it is.
            this.MouseDrag = false;
        }

        private unsafe void DownloadWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // This runs on the worker thread. URL must be set before RunWorkerAsync, and the
            // result is read from UpdateFile only after DownloadUpdateFile's wait loop ends.
            this.UpdateFile = this.GetUpdateFileFromServer(this.URL);
        }

        /// <summary>
        /// The result is null when there is no file manager, no url, or no text pointer; otherwise
        /// it is Module1.GetUpdateFile's result. It only gets a manager while DownloadUpdateFile
        /// holds one in fileManager.
        /// </summary>
        public unsafe apString* GetUpdateFileFromServer(apString* url)
        {
            sbyte* pUrlPtr = (sbyte*)0;
            apString* pUpdateFile = (apString*)0;
            apFileManager* pFileManager = this.fileManager;

            if (pFileManager != (apFileManager*)0 && url != (apString*)0)
            {
                NativeStringData* urlData = (NativeStringData*)((byte*)url + 12);
                if (16u <= *(uint*)((byte*)urlData + 24))
                {
                    pUrlPtr = *(sbyte**)((byte*)urlData + 4);
                }
                else
                {
                    pUrlPtr = (sbyte*)((byte*)urlData + 4);
                }

                if (pUrlPtr != (sbyte*)0)
                {
                    pUpdateFile = Module1.GetUpdateFile(pFileManager, pUrlPtr);
                }
            }
            return pUpdateFile;
        }

        public unsafe apString* DownloadUpdateFile(sbyte* url)
        {
            apProperties* pProperties = this.properties;
            if (pProperties != (apProperties*)0)
            {
                // The manager is stored in the field so the worker and the Cancel handler can
                // reach it during the wait loop. It is replaced by DeleteLibraryAccessManager's
                // return value at the end, even when url is null.
                apFileManager* pFileManager = Module1.CreateLibraryAccessManager(pProperties, this.globalServers);
                this.fileManager = pFileManager;
                if (pFileManager != (apFileManager*)0 && url != (sbyte*)0)
                {
                    apString* pUrl;

                    // Raw memory is allocated first and the string is then constructed in place.
                    // If ConstructString throws, objectMemory stays false and the finally block
                    // frees the raw block. After that point the object belongs to URL until it is
                    // destroyed below. If the allocation returns null, pUrl is null and the
                    // worker's lookup returns null.
                    apString* pNewUrl = (apString*)Module1.@new(0x28);
                    bool objectMemory = false;
                    try
                    {
                        if (pNewUrl != (apString*)0)
                        {
                            pUrl = Module1.ConstructString(pNewUrl, url);
                        }
                        else
                        {
                            pUrl = (apString*)0;
                        }
                        objectMemory = true;
                    }
                    finally
                    {
                        if (!objectMemory)
                        {
                            Module1.delete((void*)pNewUrl);
                        }
                    }

                    this.URL = pUrl;
                    this.MessageProgressBar.Value = 0;
                    this.MessageProgressBar.Maximum = 100;
                    this.MessageProgressBar.Visible = true;
                    this.ReportTimer.Enabled = true;
                    this.DownloadWorker.RunWorkerAsync();
                    // The caller is blocked until the worker finishes, sleeping 50 ms at a time
                    // and pumping messages so Cancel, dragging and ReportTimer ticks still run.
                    if (this.DownloadWorker.IsBusy == true)
                    {
                        while (this.DownloadWorker.IsBusy == true)
                        {
                            System.Threading.Thread.Sleep(50);
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    this.ReportTimer.Enabled = false;
                    this.MessageProgressBar.Visible = false;
                    // The string is destroyed and then its memory is freed, matching the
                    // allocate-then-construct step above. The field is cleared so no freed pointer
                    // stays in it.
                    apString* pStr = this.URL;
                    if (pStr != (apString*)0)
                    {
                        NativeStringData* pString = (NativeStringData*)pStr;
                        Module1.DestroyString(pStr);
                        Module1.delete((void*)pString);
                    }
                    this.URL = (apString*)0;
                }
                this.fileManager = Module1.DeleteLibraryAccessManager(this.fileManager);
            }
            // UpdateFile is not reset here. When properties is null or no download ran, the value
            // from an earlier call is returned, which is null the first time.
            return this.UpdateFile;
        }

        public bool ReLocateWorkspace(String src, String dst)
        {
            this.SourceDir = src;
            this.DestDir = dst;
            this.FileCount = 0;

            this.AppendMessage("Review Workspace Content");
            this.MessageProgressBar.Value = 0;
            // The count is taken before copying and becomes the target. An empty source gives 0,
            // and a 0 copied count then counts as success.
            this.MessageProgressBar.Maximum = GetFileCount(new System.IO.DirectoryInfo(src));
            this.MessageProgressBar.Visible = true;

            this.AppendMessage("Attempt Workspace Move");
            this.RelocationWorker.RunWorkerAsync();
            if (this.RelocationWorker.IsBusy == true)
            {
                while (this.RelocationWorker.IsBusy == true)
                {
                    System.Threading.Thread.Sleep(50);
                    // FileCount is written by the worker; this loop copies it into the bar about
                    // every 50 ms.
                    this.MessageProgressBar.Value = this.FileCount;
                    this.MessageProgressBar.Refresh();
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            this.MessageProgressBar.Visible = false;
            bool status;
            // Success needs the copied count to equal the pre-count exactly. If 120 files are
            // counted but a read error stops CopyDirectory after 118, the move fails, the partial
            // copy at dst is deleted and the source stays in place. The source is deleted only
            // after a full copy.
            if (this.FileCount == this.MessageProgressBar.Maximum)
            {
                this.AppendMessage("Workspace Move Complete");
                this.AppendMessage("Cleanup in Progress");
                status = true;
                this.DeleteDirectory(new System.IO.DirectoryInfo(src));
            }
            else
            {
                this.AppendMessage("Workspace Move Failed");
                this.AppendMessage("Cleanup in Progress");
                status = false;
                this.DeleteDirectory(new System.IO.DirectoryInfo(dst));
            }
            return status;
        }

        /// <summary>
        /// The count is taken recursively: 3 files plus a subfolder with 2 files gives 5. Files
        /// counted before an exception are kept in the total.
        /// </summary>
        public int GetFileCount(System.IO.DirectoryInfo srcPath)
        {
            int numFiles = 0;
            try
            {
                System.IO.FileInfo[] allFiles = srcPath.GetFiles();
                for (int i = 0; i < allFiles.Length; i++)
                {
                    numFiles = numFiles + 1;
                }
                System.IO.DirectoryInfo[] subDirs = srcPath.GetDirectories();
                for (int i = 0; i < subDirs.Length; i++)
                {
                    System.IO.DirectoryInfo subDirectoryInfo = subDirs[i];
                    numFiles = this.GetFileCount(subDirectoryInfo) + numFiles;
                }
            }
            catch (System.Exception)
            {
                // a folder that can't be read counts as a file that can't be copied, so the move fails
                numFiles = numFiles + 1;
            }
            return numFiles;
        }

        /// <summary>
        /// Files are copied with overwrite, then each subfolder is copied recursively. Every copied
        /// file adds one to FileCount. An exception stops the rest of that folder without a report,
        /// so the count falls short and ReLocateWorkspace reports failure. An exception from
        /// Create, which sits outside the try, reaches the worker instead.
        /// </summary>
        public void CopyDirectory(System.IO.DirectoryInfo srcPath, System.IO.DirectoryInfo destPath)
        {
            if (destPath.Exists == false)
            {
                destPath.Create();
            }

            try
            {
                System.IO.FileInfo[] fi = srcPath.GetFiles();
                for (int i = 0; i < fi.Length; i++)
                {
                    System.IO.FileInfo f = fi[i];
                    f.CopyTo(System.IO.Path.Combine(destPath.FullName, f.Name), true);
                    int fc = this.FileCount + 1;
                    this.FileCount = fc;
                    if ((fc % 10) != 0)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                System.IO.DirectoryInfo[] diSourceSubDir = srcPath.GetDirectories();
                for (int i = 0; i < diSourceSubDir.Length; i++)
                {
                    System.IO.DirectoryInfo subDir = diSourceSubDir[i];
                    this.CopyDirectory(subDir, new System.IO.DirectoryInfo(System.IO.Path.Combine(destPath.FullName, subDir.Name)));
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The whole tree is deleted recursively. The return value is always 0, and any exception
        /// reaches the caller.
        /// </summary>
        public int DeleteDirectory(System.IO.DirectoryInfo srcPath)
        {
            srcPath.Delete(true);
            return 0;
        }

        private void RelocationWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // This runs on the worker thread, using the SourceDir and DestDir that
            // ReLocateWorkspace sets before RunWorkerAsync.
            CopyDirectory(new System.IO.DirectoryInfo(this.SourceDir), new System.IO.DirectoryInfo(this.DestDir));
        }

        /// <summary>
        /// When disposing is true, base.Dispose(true) still runs if IDisposableEventsDispose
        /// throws. On the finalizer path, only the base class is disposed.
        /// </summary>
        protected override unsafe void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                try
                {
                    this.IDisposableEventsDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioPodMessageDialog));
            this.TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.TableLayoutPanel();
            this.BookBindingPictureBox = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TimeLabel = new System.Windows.Forms.Label();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.MessageProgressBar = new System.Windows.Forms.ProgressBar();
            this.CancelButton = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.SelfDestructTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadWorker = new System.ComponentModel.BackgroundWorker();
            this.ReportTimer = new System.Windows.Forms.Timer(this.components);
            this.RelocationWorker = new System.ComponentModel.BackgroundWorker();
            this.TableLayoutPanel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableLayoutPanel
            // 
            this.TableLayoutPanel.ColumnCount = 2;
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.Controls.Add(this.groupBox2, 0, 0);
            this.TableLayoutPanel.Controls.Add(this.groupBox1, 1, 0);
            this.TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.TableLayoutPanel.Name = "tableLayoutPanel1";
            this.TableLayoutPanel.RowCount = 1;
            this.TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableLayoutPanel.Size = new System.Drawing.Size(361, 195);
            this.TableLayoutPanel.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.groupBox2.ColumnCount = 1;
            this.groupBox2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.groupBox2.Controls.Add(this.BookBindingPictureBox, 0, 0);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "tableLayoutPanel2";
            this.groupBox2.RowCount = 1;
            this.groupBox2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.groupBox2.Size = new System.Drawing.Size(36, 189);
            this.groupBox2.TabIndex = 1;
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
            this.BookBindingPictureBox.Size = new System.Drawing.Size(26, 179);
            this.BookBindingPictureBox.TabIndex = 50;
            this.BookBindingPictureBox.TabStop = false;
            this.BookBindingPictureBox.DoubleClick += new System.EventHandler(this.BookBindingPictureBox_DoubleClick);
            this.BookBindingPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseDown);
            this.BookBindingPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseMove);
            this.BookBindingPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseUp);
            // 
            // groupBox1
            // 
            this.groupBox1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.groupBox1.ColumnCount = 1;
            this.groupBox1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.groupBox1.Controls.Add(this.panel1, 0, 0);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(45, 3);
            this.groupBox1.Name = "tableLayoutPanel3";
            this.groupBox1.RowCount = 1;
            this.groupBox1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.groupBox1.Size = new System.Drawing.Size(313, 189);
            this.groupBox1.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TimeLabel);
            this.panel1.Controls.Add(this.TitleLabel);
            this.panel1.Controls.Add(this.MessageProgressBar);
            this.panel1.Controls.Add(this.CancelButton);
            this.panel1.Controls.Add(this.OKButton);
            this.panel1.Controls.Add(this.MessageLabel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(303, 179);
            this.panel1.TabIndex = 0;
            // 
            // TimeLabel
            // 
            this.TimeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TimeLabel.Location = new System.Drawing.Point(6, 152);
            this.TimeLabel.Name = "TimeLabel";
            this.TimeLabel.Size = new System.Drawing.Size(47, 22);
            this.TimeLabel.TabIndex = 5;
            this.TimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TitleLabel
            // 
            this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleLabel.ForeColor = System.Drawing.Color.Maroon;
            this.TitleLabel.Location = new System.Drawing.Point(6, 4);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(292, 24);
            this.TitleLabel.TabIndex = 4;
            this.TitleLabel.Text = "Title";
            this.TitleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MessageProgressBar
            // 
            this.MessageProgressBar.BackColor = System.Drawing.Color.Gray;
            this.MessageProgressBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.MessageProgressBar.Location = new System.Drawing.Point(6, 134);
            this.MessageProgressBar.Name = "MessageProgressBar";
            this.MessageProgressBar.Size = new System.Drawing.Size(292, 14);
            this.MessageProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.MessageProgressBar.TabIndex = 3;
            this.MessageProgressBar.Visible = false;
            // 
            // CancelButton
            // 
            this.CancelButton.AccessibleName = "Cancel";
            this.CancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CancelButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(78, 152);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(72, 24);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.UseVisualStyleBackColor = false;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OKButton
            // 
            this.OKButton.AccessibleName = "OK";
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OKButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(156, 152);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(72, 24);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // MessageLabel
            // 
            this.MessageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageLabel.Location = new System.Drawing.Point(6, 32);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(292, 98);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.Text = "Message";
            this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SelfDestructTimer
            // 
            this.SelfDestructTimer.Interval = 1000;
            this.SelfDestructTimer.Tick += new System.EventHandler(this.SelfDestructTimer_Tick);
            // 
            // DownloadWorker
            // 
            this.DownloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DownloadWorker_DoWork);
            // 
            // ReportTimer
            // 
            this.ReportTimer.Tick += new System.EventHandler(this.ReportTimer_Tick);
            // 
            // RelocationWorker
            // 
            this.RelocationWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RelocationWorker_DoWork);
            // 
            // AudioPodMessageDialog
            // 
            this.AccessibleName = "Audio Pod Message";
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Dialog;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 195);
            this.Controls.Add(this.TableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AudioPodMessageDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Audio Pod";
            this.TableLayoutPanel.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region System.Windows.Forms.Form Members

        private System.Windows.Forms.TableLayoutPanel TableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel groupBox2;
        private System.Windows.Forms.TableLayoutPanel groupBox1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox BookBindingPictureBox;
        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.ProgressBar MessageProgressBar;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Timer SelfDestructTimer;
        private System.Windows.Forms.Label TimeLabel;
        private System.Windows.Forms.Label TitleLabel;


        #endregion

        #region System.ComponentModel.Component Members

        private System.ComponentModel.BackgroundWorker DownloadWorker;
        private System.Windows.Forms.Timer ReportTimer;
        private System.ComponentModel.BackgroundWorker RelocationWorker;
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// These hold the grab point in picture-box coordinates, set on MouseDown and used by
        /// MouseMove while MouseDrag is true.
        /// </summary>
        public int MouseX;
        public int MouseY;
        public bool MouseDrag;

        public System.Windows.Forms.ToolTip toolTips;
        /// <summary>
        /// This counts the files copied so far. The worker writes it, and the UI loop in
        /// ReLocateWorkspace reads it.
        /// </summary>
        public int FileCount = 0;
        public String SourceDir = null;
        public String DestDir = null;

        public unsafe apProperties* properties;
        /// <summary>
        /// This is non-null only between creation and deletion inside DownloadUpdateFile.
        /// </summary>
        public unsafe apFileManager* fileManager;
        public unsafe apServerManager* globalServers;
        /// <summary>
        /// This native string is owned by this dialog from its construction until
        /// DownloadUpdateFile destroys it and sets the field back to null.
        /// </summary>
        public unsafe apString* URL;
        public unsafe apString* UpdateFile;
        /// <summary>
        /// This holds the seconds left on the countdown, lowered once per tick by DecrementTimer.
        /// </summary>
        public int TimeRemaining;
    }
}
