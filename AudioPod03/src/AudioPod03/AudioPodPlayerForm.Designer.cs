namespace AudioPod03
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    public partial class AudioPodPlayerForm : Form
    {
        private static int positionCounterCycle = 1;

        private static int positionCounterElapsed = 0;

        private static int positionCounterLastTick = 0;

        private static int positionCounterBookId = -1;

        private static int positionCounterStartPosition = 0;

        private static double positionCounterReaderPosition = 0.0;

        private static int spoolerLastUpdateTick = 0;

        public unsafe void* AudioPodInstanceHandle;

        public int MouseX;

        public int MouseY;

        public bool MouseDrag;

        public uint MouseTick;

        public int PauseComms;

        public int CurrentPlayerMode;

        public bool VirtualPositionControlActive;

        public bool VolumeControlActive;

        public bool AdvertActive;

        public unsafe apProperties* properties;

        public unsafe apServerManager* globalServers;

        public unsafe apFileManager* fileManager;

        public unsafe apFileManager* backgroundFileManager;

        public unsafe apString* FreeBooksList;

        public unsafe apProfile* CurrentBook;

        public unsafe apBookmarkSet* ActiveBookmarks;

        public unsafe apAdSet* CurrentAdSet;

        public unsafe apAdvert* CurrentAdvertisment;

        public BookmarkDialog BookmarkDlg;

        public TableOfContentDialog TableOfContentDlg;

        public SetupDialog SetupDlg;

        public AudioPodIllustrationDialog IllustrationDlg;

        public FindDialog FindDlg;

        public eBookReader eBookReaderDlg;

        public Control CurrentControl;

        public unsafe apDragObject* CurrentDragObject;

        private System.Windows.Forms.Label MessageLabel;

        private System.Windows.Forms.Panel MessagePanel;

        private System.Windows.Forms.PictureBox TheEndPictureBox;

        private System.Windows.Forms.Panel panel2;

        private System.IO.FileSystemWatcher BookmarkFileWatcher;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        private System.Windows.Forms.Panel panel4;

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;

        private System.Windows.Forms.Button BookmarkButton;

        private System.Windows.Forms.Button SetupButton;

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;

        private System.Windows.Forms.Button TableOfContentButton;

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;

        private System.Windows.Forms.Button CommunicationsButton;

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        private System.Windows.Forms.Button HelpButton;

        private System.Windows.Forms.Button LaunchSocialSpaceButton;

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;

        private System.Windows.Forms.Button LaunchPodLoaderButton;

        private System.Windows.Forms.Panel panel3;

        private System.Windows.Forms.PictureBox AdvertPictureBox;

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.PictureBox CrawlerPictureBox;

        private System.Windows.Forms.Button FastForwardButton;

        private System.Windows.Forms.Button PlayButton;

        private System.Windows.Forms.Button RewindButton;

        private System.Windows.Forms.Button StopButton;

        private System.Windows.Forms.PictureBox BookCoverPictureBox;

        private System.Windows.Forms.PictureBox SplashScreen;

        private System.Windows.Forms.ImageList PlayerButtonImageList;

        private System.Windows.Forms.PictureBox VolumeSliderPath;

        private System.Windows.Forms.PictureBox VolumeSlider;

        private System.Windows.Forms.PictureBox VirtualPositionSlider;

        private System.Windows.Forms.Label BookDurationLabel;

        private AxWMPLib.AxWindowsMediaPlayer MediaPlayer2;

        private AxWMPLib.AxWindowsMediaPlayer MediaPlayer1;

        private System.Windows.Forms.Timer PositionTimer;

        private System.Windows.Forms.Label CurrentPageLabel;

        private System.Windows.Forms.Label label5;

        private System.Windows.Forms.Label label4;

        private System.Windows.Forms.Label TitleAndChapterLabel;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

        private System.Windows.Forms.PictureBox BookBindingPictureBox;

        private System.IO.FileSystemWatcher SpoolerFileWatcher;

        private System.ComponentModel.BackgroundWorker ContentWorker;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

        private System.Windows.Forms.PictureBox pictureBox1;

        private System.Windows.Forms.Timer ClickTagsWatchTimer;

        private System.Windows.Forms.Timer CommStateTimer;

        internal System.IO.FileSystemWatcher InitFileWatcher;

        private System.Windows.Forms.Button ExitButton;

        private System.Windows.Forms.Button FindButton;

        private System.ComponentModel.BackgroundWorker ImageWorker;

        private System.Windows.Forms.Button eBookReaderButton;

        private global::System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            global::System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioPod03.AudioPodPlayerForm));
            this.MessageLabel = new System.Windows.Forms.Label();
            this.MessagePanel = new System.Windows.Forms.Panel();
            this.TheEndPictureBox = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BookDurationLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.CurrentPageLabel = new System.Windows.Forms.Label();
            this.TitleAndChapterLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.BookmarkFileWatcher = new System.IO.FileSystemWatcher();
            this.panel3 = new System.Windows.Forms.Panel();
            this.AdvertPictureBox = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.VirtualPositionSlider = new System.Windows.Forms.PictureBox();
            this.VolumeSlider = new System.Windows.Forms.PictureBox();
            this.VolumeSliderPath = new System.Windows.Forms.PictureBox();
            this.CrawlerPictureBox = new System.Windows.Forms.PictureBox();
            this.FastForwardButton = new System.Windows.Forms.Button();
            this.PlayButton = new System.Windows.Forms.Button();
            this.RewindButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.BookCoverPictureBox = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.eBookReaderButton = new System.Windows.Forms.Button();
            this.LaunchPodLoaderButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.TableOfContentButton = new System.Windows.Forms.Button();
            this.BookmarkButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.ExitButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.SetupButton = new System.Windows.Forms.Button();
            this.HelpButton = new System.Windows.Forms.Button();
            this.CommunicationsButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.FindButton = new System.Windows.Forms.Button();
            this.LaunchSocialSpaceButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.SplashScreen = new System.Windows.Forms.PictureBox();
            this.PlayerButtonImageList = new System.Windows.Forms.ImageList(this.components);
            this.MediaPlayer2 = new AxWMPLib.AxWindowsMediaPlayer();
            this.MediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.PositionTimer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.BookBindingPictureBox = new System.Windows.Forms.PictureBox();
            this.SpoolerFileWatcher = new System.IO.FileSystemWatcher();
            this.ContentWorker = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ClickTagsWatchTimer = new System.Windows.Forms.Timer(this.components);
            this.CommStateTimer = new System.Windows.Forms.Timer(this.components);
            this.InitFileWatcher = new System.IO.FileSystemWatcher();
            this.ImageWorker = new System.ComponentModel.BackgroundWorker();
            this.MessagePanel.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.TheEndPictureBox)).BeginInit();
            this.panel2.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.BookmarkFileWatcher)).BeginInit();
            this.panel3.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.AdvertPictureBox)).BeginInit();
            this.panel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.VirtualPositionSlider)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.VolumeSlider)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.VolumeSliderPath)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.CrawlerPictureBox)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.BookCoverPictureBox)).BeginInit();
            this.panel4.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.SplashScreen)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.MediaPlayer2)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.MediaPlayer1)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.SpoolerFileWatcher)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.InitFileWatcher)).BeginInit();
            this.SuspendLayout();
            this.MessageLabel.BackColor = global::System.Drawing.Color.White;
            this.MessageLabel.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.MessageLabel.Location = new global::System.Drawing.Point(8, 5);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new global::System.Drawing.Size(200, 20);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.MessagePanel.BackColor = global::System.Drawing.Color.Silver;
            this.MessagePanel.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.MessagePanel.Controls.Add(this.MessageLabel);
            this.MessagePanel.Location = new global::System.Drawing.Point(664, 14);
            this.MessagePanel.Name = "MessagePanel";
            this.MessagePanel.Size = new global::System.Drawing.Size(220, 36);
            this.MessagePanel.TabIndex = 38;
            this.MessagePanel.Visible = false;
            this.TheEndPictureBox.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("TheEndPictureBox.BackgroundImage");
            this.TheEndPictureBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.TheEndPictureBox.Location = new global::System.Drawing.Point(416, 106);
            this.TheEndPictureBox.Name = "TheEndPictureBox";
            this.TheEndPictureBox.Size = new global::System.Drawing.Size(98, 82);
            this.TheEndPictureBox.TabIndex = 37;
            this.TheEndPictureBox.TabStop = false;
            this.TheEndPictureBox.Visible = false;
            this.panel2.AccessibleName = "Book Details";
            this.panel2.BackColor = global::System.Drawing.Color.Black;
            this.panel2.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.BookDurationLabel);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.CurrentPageLabel);
            this.panel2.Controls.Add(this.TitleAndChapterLabel);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Location = new global::System.Drawing.Point(2, 302);
            this.panel2.Name = "panel2";
            this.panel2.Size = new global::System.Drawing.Size(250, 45);
            this.panel2.TabIndex = 46;
            this.BookDurationLabel.AccessibleName = "Book Time";
            this.BookDurationLabel.BackColor = global::System.Drawing.Color.Black;
            this.BookDurationLabel.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 7f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            this.BookDurationLabel.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            this.BookDurationLabel.ImageAlign = global::System.Drawing.ContentAlignment.TopCenter;
            this.BookDurationLabel.Location = new global::System.Drawing.Point(135, 25);
            this.BookDurationLabel.Margin = new global::System.Windows.Forms.Padding(0);
            this.BookDurationLabel.Name = "BookDurationLabel";
            this.BookDurationLabel.Size = new global::System.Drawing.Size(111, 16);
            this.BookDurationLabel.TabIndex = 54;
            this.BookDurationLabel.Text = "00:00:00";
            this.BookDurationLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.label4.BackColor = global::System.Drawing.Color.Black;
            this.label4.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            this.label4.Image = (global::System.Drawing.Image)resources.GetObject("label4.Image");
            this.label4.Location = new global::System.Drawing.Point(228, 8);
            this.label4.Name = "label4";
            this.label4.Size = new global::System.Drawing.Size(20, 18);
            this.label4.TabIndex = 60;
            this.label4.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.CurrentPageLabel.AccessibleName = "Page Count";
            this.CurrentPageLabel.BackColor = global::System.Drawing.Color.Black;
            this.CurrentPageLabel.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 7f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            this.CurrentPageLabel.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            this.CurrentPageLabel.ImageAlign = global::System.Drawing.ContentAlignment.TopLeft;
            this.CurrentPageLabel.Location = new global::System.Drawing.Point(1, 25);
            this.CurrentPageLabel.Name = "CurrentPageLabel";
            this.CurrentPageLabel.Size = new global::System.Drawing.Size(83, 15);
            this.CurrentPageLabel.TabIndex = 58;
            this.CurrentPageLabel.Text = "0";
            this.CurrentPageLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.TitleAndChapterLabel.AccessibleName = "Book Loaded";
            this.TitleAndChapterLabel.BackColor = global::System.Drawing.Color.Black;
            this.TitleAndChapterLabel.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 7f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            this.TitleAndChapterLabel.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            this.TitleAndChapterLabel.Location = new global::System.Drawing.Point(18, 0);
            this.TitleAndChapterLabel.Name = "TitleAndChapterLabel";
            this.TitleAndChapterLabel.Size = new global::System.Drawing.Size(212, 26);
            this.TitleAndChapterLabel.TabIndex = 62;
            this.TitleAndChapterLabel.Text = "Audio Pod - Audiobooks Made Easy";
            this.TitleAndChapterLabel.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            this.label5.BackColor = global::System.Drawing.Color.Black;
            this.label5.ForeColor = global::System.Drawing.Color.FromArgb(255, 255, 192);
            this.label5.Image = (global::System.Drawing.Image)resources.GetObject("label5.Image");
            this.label5.Location = new global::System.Drawing.Point(0, 10);
            this.label5.Name = "label5";
            this.label5.Size = new global::System.Drawing.Size(18, 17);
            this.label5.TabIndex = 61;
            this.label5.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
            this.BookmarkFileWatcher.EnableRaisingEvents = true;
            this.BookmarkFileWatcher.NotifyFilter = global::System.IO.NotifyFilters.LastWrite;
            this.BookmarkFileWatcher.SynchronizingObject = this;
            this.BookmarkFileWatcher.Changed += new global::System.IO.FileSystemEventHandler(this.BookmarkFileWatcher_Changed);
            this.panel3.BackColor = global::System.Drawing.Color.Silver;
            this.panel3.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel3.Controls.Add(this.AdvertPictureBox);
            this.panel3.Controls.Add(this.panel2);
            this.panel3.Controls.Add(this.panel1);
            this.panel3.Controls.Add(this.BookCoverPictureBox);
            this.panel3.Location = new global::System.Drawing.Point(5, 5);
            this.panel3.Name = "panel3";
            this.panel3.Size = new global::System.Drawing.Size(258, 410);
            this.panel3.TabIndex = 50;
            this.AdvertPictureBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.AdvertPictureBox.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.AdvertPictureBox.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.AdvertPictureBox.Location = new global::System.Drawing.Point(2, 2);
            this.AdvertPictureBox.Name = "AdvertPictureBox";
            this.AdvertPictureBox.Size = new global::System.Drawing.Size(250, 300);
            this.AdvertPictureBox.TabIndex = 7;
            this.AdvertPictureBox.TabStop = false;
            this.AdvertPictureBox.Visible = false;
            this.AdvertPictureBox.Click += new global::System.EventHandler(this.AdvertPictureBox_Click);
            this.panel1.BackColor = global::System.Drawing.Color.Gray;
            this.panel1.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.VirtualPositionSlider);
            this.panel1.Controls.Add(this.VolumeSlider);
            this.panel1.Controls.Add(this.VolumeSliderPath);
            this.panel1.Controls.Add(this.CrawlerPictureBox);
            this.panel1.Controls.Add(this.FastForwardButton);
            this.panel1.Controls.Add(this.PlayButton);
            this.panel1.Controls.Add(this.RewindButton);
            this.panel1.Controls.Add(this.StopButton);
            this.panel1.Location = new global::System.Drawing.Point(2, 346);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing.Size(250, 58);
            this.panel1.TabIndex = 6;
            this.VirtualPositionSlider.BackColor = global::System.Drawing.Color.FromArgb(224, 224, 224);
            this.VirtualPositionSlider.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("VirtualPositionSlider.BackgroundImage");
            this.VirtualPositionSlider.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.VirtualPositionSlider.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.VirtualPositionSlider.Location = new global::System.Drawing.Point(8, 2);
            this.VirtualPositionSlider.Name = "VirtualPositionSlider";
            this.VirtualPositionSlider.Size = new global::System.Drawing.Size(6, 12);
            this.VirtualPositionSlider.TabIndex = 10;
            this.VirtualPositionSlider.TabStop = false;
            this.VirtualPositionSlider.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.VirtualPositionSlider_MouseDown);
            this.VirtualPositionSlider.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.VirtualPositionSlider_MouseMove);
            this.VirtualPositionSlider.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.VirtualPositionSlider_MouseUp);
            this.VolumeSlider.BackColor = global::System.Drawing.Color.FromArgb(224, 224, 224);
            this.VolumeSlider.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("VolumeSlider.BackgroundImage");
            this.VolumeSlider.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.VolumeSlider.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.VolumeSlider.Location = new global::System.Drawing.Point(226, 36);
            this.VolumeSlider.Name = "VolumeSlider";
            this.VolumeSlider.Size = new global::System.Drawing.Size(18, 8);
            this.VolumeSlider.TabIndex = 9;
            this.VolumeSlider.TabStop = false;
            this.VolumeSlider.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.VolumeSlider_MouseDown);
            this.VolumeSlider.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.VolumeSlider_MouseMove);
            this.VolumeSlider.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.VolumeSlider_MouseUp);
            this.VolumeSliderPath.BackColor = global::System.Drawing.Color.Black;
            this.VolumeSliderPath.Location = new global::System.Drawing.Point(234, 14);
            this.VolumeSliderPath.Name = "VolumeSliderPath";
            this.VolumeSliderPath.Size = new global::System.Drawing.Size(3, 33);
            this.VolumeSliderPath.TabIndex = 8;
            this.VolumeSliderPath.TabStop = false;
            this.CrawlerPictureBox.BackColor = global::System.Drawing.Color.Black;
            this.CrawlerPictureBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.CrawlerPictureBox.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.CrawlerPictureBox.Location = new global::System.Drawing.Point(2, 6);
            this.CrawlerPictureBox.Name = "CrawlerPictureBox";
            this.CrawlerPictureBox.Size = new global::System.Drawing.Size(240, 4);
            this.CrawlerPictureBox.TabIndex = 7;
            this.CrawlerPictureBox.TabStop = false;
            this.FastForwardButton.AccessibleName = "Fast Forward";
            this.FastForwardButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.FastForwardButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("FastForwardButton.BackgroundImage");
            this.FastForwardButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.FastForwardButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.FastForwardButton.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.FastForwardButton.Location = new global::System.Drawing.Point(172, 16);
            this.FastForwardButton.Name = "FastForwardButton";
            this.FastForwardButton.Size = new global::System.Drawing.Size(50, 34);
            this.FastForwardButton.TabIndex = 103;
            this.FastForwardButton.UseVisualStyleBackColor = false;
            this.FastForwardButton.Click += new global::System.EventHandler(this.FastForwardButton_Click);
            this.PlayButton.AccessibleName = "Play";
            this.PlayButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.PlayButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("PlayButton.BackgroundImage");
            this.PlayButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.PlayButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.PlayButton.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.PlayButton.Location = new global::System.Drawing.Point(120, 16);
            this.PlayButton.Name = "PlayButton";
            this.PlayButton.Size = new global::System.Drawing.Size(50, 34);
            this.PlayButton.TabIndex = 102;
            this.PlayButton.UseVisualStyleBackColor = false;
            this.PlayButton.Click += new global::System.EventHandler(this.PlayButton_Click);
            this.RewindButton.AccessibleName = "Rewind";
            this.RewindButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.RewindButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("RewindButton.BackgroundImage");
            this.RewindButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.RewindButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.RewindButton.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.RewindButton.Location = new global::System.Drawing.Point(16, 16);
            this.RewindButton.Name = "RewindButton";
            this.RewindButton.Size = new global::System.Drawing.Size(50, 34);
            this.RewindButton.TabIndex = 100;
            this.RewindButton.UseVisualStyleBackColor = false;
            this.RewindButton.Click += new global::System.EventHandler(this.RewindButton_Click);
            this.StopButton.AccessibleDescription = "";
            this.StopButton.AccessibleName = "Stop";
            this.StopButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.StopButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("StopButton.BackgroundImage");
            this.StopButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.StopButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.StopButton.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.StopButton.Location = new global::System.Drawing.Point(68, 16);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new global::System.Drawing.Size(50, 34);
            this.StopButton.TabIndex = 101;
            this.StopButton.UseVisualStyleBackColor = false;
            this.StopButton.Click += new global::System.EventHandler(this.StopButton_Click);
            this.BookCoverPictureBox.BackColor = global::System.Drawing.Color.FromArgb(64, 64, 64);
            this.BookCoverPictureBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.BookCoverPictureBox.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.BookCoverPictureBox.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.BookCoverPictureBox.Location = new global::System.Drawing.Point(2, 2);
            this.BookCoverPictureBox.Name = "BookCoverPictureBox";
            this.BookCoverPictureBox.Size = new global::System.Drawing.Size(250, 300);
            this.BookCoverPictureBox.TabIndex = 0;
            this.BookCoverPictureBox.TabStop = false;
            this.BookCoverPictureBox.Click += new global::System.EventHandler(this.BookCoverPictureBox_Click);
            this.BookCoverPictureBox.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.BookCover_MouseDown);
            this.BookCoverPictureBox.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.BookCover_MouseMove);
            this.BookCoverPictureBox.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.BookCover_MouseUp);
            this.panel4.BackColor = global::System.Drawing.Color.Silver;
            this.panel4.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel4.Controls.Add(this.flowLayoutPanel4);
            this.panel4.Controls.Add(this.flowLayoutPanel3);
            this.panel4.Controls.Add(this.flowLayoutPanel6);
            this.panel4.Controls.Add(this.flowLayoutPanel5);
            this.panel4.Controls.Add(this.flowLayoutPanel1);
            this.panel4.Location = new global::System.Drawing.Point(271, 5);
            this.panel4.Name = "panel4";
            this.panel4.Size = new global::System.Drawing.Size(49, 411);
            this.panel4.TabIndex = 51;
            this.flowLayoutPanel4.AutoSize = true;
            this.flowLayoutPanel4.BackColor = global::System.Drawing.Color.Gray;
            this.flowLayoutPanel4.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel4.Controls.Add(this.eBookReaderButton);
            this.flowLayoutPanel4.Controls.Add(this.LaunchPodLoaderButton);
            this.flowLayoutPanel4.FlowDirection = global::System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel4.Location = new global::System.Drawing.Point(2, 164);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new global::System.Drawing.Size(42, 80);
            this.flowLayoutPanel4.TabIndex = 42;
            this.eBookReaderButton.AccessibleName = "Start eBook Reader";
            this.eBookReaderButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.eBookReaderButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("eBookReaderButton.BackgroundImage");
            this.eBookReaderButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.eBookReaderButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.eBookReaderButton.Location = new global::System.Drawing.Point(1, 1);
            this.eBookReaderButton.Margin = new global::System.Windows.Forms.Padding(1);
            this.eBookReaderButton.Name = "eBookReaderButton";
            this.eBookReaderButton.Size = new global::System.Drawing.Size(36, 36);
            this.eBookReaderButton.TabIndex = 108;
            this.eBookReaderButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.eBookReaderButton.UseVisualStyleBackColor = false;
            this.eBookReaderButton.Click += new global::System.EventHandler(this.eBookReaderButton_Click);
            this.LaunchPodLoaderButton.AccessibleName = "Start Pod Loader";
            this.LaunchPodLoaderButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.LaunchPodLoaderButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("LaunchPodLoaderButton.BackgroundImage");
            this.LaunchPodLoaderButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.LaunchPodLoaderButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.LaunchPodLoaderButton.Location = new global::System.Drawing.Point(1, 39);
            this.LaunchPodLoaderButton.Margin = new global::System.Windows.Forms.Padding(1);
            this.LaunchPodLoaderButton.Name = "LaunchPodLoaderButton";
            this.LaunchPodLoaderButton.Size = new global::System.Drawing.Size(36, 36);
            this.LaunchPodLoaderButton.TabIndex = 109;
            this.LaunchPodLoaderButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.LaunchPodLoaderButton.UseVisualStyleBackColor = false;
            this.LaunchPodLoaderButton.Click += new global::System.EventHandler(this.LaunchPodLoaderButton_Click);
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.BackColor = global::System.Drawing.Color.Gray;
            this.flowLayoutPanel3.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel3.Controls.Add(this.TableOfContentButton);
            this.flowLayoutPanel3.Controls.Add(this.BookmarkButton);
            this.flowLayoutPanel3.FlowDirection = global::System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel3.Location = new global::System.Drawing.Point(2, 2);
            this.flowLayoutPanel3.Margin = new global::System.Windows.Forms.Padding(1);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new global::System.Drawing.Size(42, 79);
            this.flowLayoutPanel3.TabIndex = 40;
            this.TableOfContentButton.AccessibleName = "Table of Content";
            this.TableOfContentButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.TableOfContentButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("TableOfContentButton.BackgroundImage");
            this.TableOfContentButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.TableOfContentButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.TableOfContentButton.Location = new global::System.Drawing.Point(1, 1);
            this.TableOfContentButton.Margin = new global::System.Windows.Forms.Padding(1);
            this.TableOfContentButton.Name = "TableOfContentButton";
            this.TableOfContentButton.Size = new global::System.Drawing.Size(36, 36);
            this.TableOfContentButton.TabIndex = 104;
            this.TableOfContentButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.TableOfContentButton.UseVisualStyleBackColor = false;
            this.TableOfContentButton.Click += new global::System.EventHandler(this.TableOfContentButton_Click);
            this.BookmarkButton.AccessibleName = "Bookmarks";
            this.BookmarkButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.BookmarkButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("BookmarkButton.BackgroundImage");
            this.BookmarkButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.BookmarkButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.BookmarkButton.Location = new global::System.Drawing.Point(1, 38);
            this.BookmarkButton.Margin = new global::System.Windows.Forms.Padding(1, 0, 1, 1);
            this.BookmarkButton.Name = "BookmarkButton";
            this.BookmarkButton.Size = new global::System.Drawing.Size(36, 36);
            this.BookmarkButton.TabIndex = 105;
            this.BookmarkButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.BookmarkButton.UseVisualStyleBackColor = false;
            this.BookmarkButton.Click += new global::System.EventHandler(this.BookmarkButton_Click);
            this.flowLayoutPanel6.AutoSize = true;
            this.flowLayoutPanel6.BackColor = global::System.Drawing.Color.FromArgb(192, 0, 0);
            this.flowLayoutPanel6.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel6.Controls.Add(this.ExitButton);
            this.flowLayoutPanel6.FlowDirection = global::System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel6.ForeColor = global::System.Drawing.SystemColors.ButtonFace;
            this.flowLayoutPanel6.Location = new global::System.Drawing.Point(2, 362);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new global::System.Drawing.Size(42, 44);
            this.flowLayoutPanel6.TabIndex = 44;
            this.ExitButton.AccessibleName = "Exit";
            this.ExitButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.ExitButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("ExitButton.BackgroundImage");
            this.ExitButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.ExitButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.ExitButton.Location = new global::System.Drawing.Point(1, 2);
            this.ExitButton.Margin = new global::System.Windows.Forms.Padding(1, 2, 1, 2);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new global::System.Drawing.Size(36, 36);
            this.ExitButton.TabIndex = 113;
            this.ExitButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.ExitButton.UseVisualStyleBackColor = false;
            this.ExitButton.Click += new global::System.EventHandler(this.ExitButton_Click);
            this.flowLayoutPanel5.AutoSize = true;
            this.flowLayoutPanel5.BackColor = global::System.Drawing.Color.Gray;
            this.flowLayoutPanel5.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel5.Controls.Add(this.SetupButton);
            this.flowLayoutPanel5.Controls.Add(this.HelpButton);
            this.flowLayoutPanel5.Controls.Add(this.CommunicationsButton);
            this.flowLayoutPanel5.FlowDirection = global::System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel5.Location = new global::System.Drawing.Point(2, 246);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new global::System.Drawing.Size(42, 116);
            this.flowLayoutPanel5.TabIndex = 43;
            this.SetupButton.AccessibleName = "Setup";
            this.SetupButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.SetupButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("SetupButton.BackgroundImage");
            this.SetupButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.SetupButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.SetupButton.Location = new global::System.Drawing.Point(1, 1);
            this.SetupButton.Margin = new global::System.Windows.Forms.Padding(1);
            this.SetupButton.Name = "SetupButton";
            this.SetupButton.Size = new global::System.Drawing.Size(36, 36);
            this.SetupButton.TabIndex = 110;
            this.SetupButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.SetupButton.UseVisualStyleBackColor = false;
            this.SetupButton.Click += new global::System.EventHandler(this.SetupButton_Click);
            this.HelpButton.AccessibleName = "Documentation";
            this.HelpButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.HelpButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("HelpButton.BackgroundImage");
            this.HelpButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.HelpButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.HelpButton.Location = new global::System.Drawing.Point(1, 38);
            this.HelpButton.Margin = new global::System.Windows.Forms.Padding(1, 0, 1, 1);
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Size = new global::System.Drawing.Size(36, 36);
            this.HelpButton.TabIndex = 111;
            this.HelpButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.HelpButton.UseVisualStyleBackColor = false;
            this.HelpButton.Click += new global::System.EventHandler(this.HelpButton_Click);
            this.CommunicationsButton.AccessibleName = "Network Hold Toggle";
            this.CommunicationsButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.CommunicationsButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("CommunicationsButton.BackgroundImage");
            this.CommunicationsButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.CommunicationsButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.CommunicationsButton.Location = new global::System.Drawing.Point(1, 75);
            this.CommunicationsButton.Margin = new global::System.Windows.Forms.Padding(1, 0, 1, 1);
            this.CommunicationsButton.Name = "CommunicationsButton";
            this.CommunicationsButton.Size = new global::System.Drawing.Size(36, 36);
            this.CommunicationsButton.TabIndex = 112;
            this.CommunicationsButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.CommunicationsButton.UseVisualStyleBackColor = false;
            this.CommunicationsButton.Click += new global::System.EventHandler(this.CommunicationsButton_Click);
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.BackColor = global::System.Drawing.Color.Gray;
            this.flowLayoutPanel1.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
            this.flowLayoutPanel1.Controls.Add(this.FindButton);
            this.flowLayoutPanel1.Controls.Add(this.LaunchSocialSpaceButton);
            this.flowLayoutPanel1.FlowDirection = global::System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new global::System.Drawing.Point(2, 82);
            this.flowLayoutPanel1.Margin = new global::System.Windows.Forms.Padding(1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new global::System.Drawing.Size(42, 80);
            this.flowLayoutPanel1.TabIndex = 41;
            this.FindButton.AccessibleName = "Find";
            this.FindButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.FindButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("FindButton.BackgroundImage");
            this.FindButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.FindButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.FindButton.Location = new global::System.Drawing.Point(1, 1);
            this.FindButton.Margin = new global::System.Windows.Forms.Padding(1);
            this.FindButton.Name = "FindButton";
            this.FindButton.Size = new global::System.Drawing.Size(36, 36);
            this.FindButton.TabIndex = 106;
            this.FindButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.FindButton.UseVisualStyleBackColor = false;
            this.FindButton.Click += new global::System.EventHandler(this.FindButton_Click);
            this.LaunchSocialSpaceButton.AccessibleName = "Library Login";
            this.LaunchSocialSpaceButton.BackColor = global::System.Drawing.SystemColors.ButtonFace;
            this.LaunchSocialSpaceButton.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("LaunchSocialSpaceButton.BackgroundImage");
            this.LaunchSocialSpaceButton.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Center;
            this.LaunchSocialSpaceButton.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.LaunchSocialSpaceButton.Location = new global::System.Drawing.Point(1, 39);
            this.LaunchSocialSpaceButton.Margin = new global::System.Windows.Forms.Padding(1);
            this.LaunchSocialSpaceButton.Name = "LaunchSocialSpaceButton";
            this.LaunchSocialSpaceButton.Size = new global::System.Drawing.Size(36, 36);
            this.LaunchSocialSpaceButton.TabIndex = 107;
            this.LaunchSocialSpaceButton.TextAlign = global::System.Drawing.ContentAlignment.BottomCenter;
            this.LaunchSocialSpaceButton.UseVisualStyleBackColor = false;
            this.LaunchSocialSpaceButton.Click += new global::System.EventHandler(this.LaunchSocialSpaceButton_Click);
            this.tableLayoutPanel1.CellBorderStyle = global::System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 264f));
            this.tableLayoutPanel1.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 634f));
            this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new global::System.Drawing.Point(65, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100f));
            this.tableLayoutPanel1.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 426f));
            this.tableLayoutPanel1.Size = new global::System.Drawing.Size(324, 421);
            this.tableLayoutPanel1.TabIndex = 52;
            this.SplashScreen.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("SplashScreen.BackgroundImage");
            this.SplashScreen.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.SplashScreen.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.SplashScreen.Location = new global::System.Drawing.Point(418, 6);
            this.SplashScreen.Name = "SplashScreen";
            this.SplashScreen.Size = new global::System.Drawing.Size(96, 94);
            this.SplashScreen.TabIndex = 36;
            this.SplashScreen.TabStop = false;
            this.SplashScreen.Visible = false;
            this.PlayerButtonImageList.ImageStream = (global::System.Windows.Forms.ImageListStreamer)resources.GetObject("PlayerButtonImageList.ImageStream");
            this.PlayerButtonImageList.TransparentColor = global::System.Drawing.Color.Transparent;
            this.PlayerButtonImageList.Images.SetKeyName(0, "RWOFF.bmp");
            this.PlayerButtonImageList.Images.SetKeyName(1, "RWON.bmp");
            this.PlayerButtonImageList.Images.SetKeyName(2, "StopOff.bmp");
            this.PlayerButtonImageList.Images.SetKeyName(3, "StopOn.bmp");
            this.PlayerButtonImageList.Images.SetKeyName(4, "PlayOff.bmp");
            this.PlayerButtonImageList.Images.SetKeyName(5, "PlayOn.bmp");
            this.PlayerButtonImageList.Images.SetKeyName(6, "FFOff.bmp");
            this.PlayerButtonImageList.Images.SetKeyName(7, "FFOn.bmp");
            this.MediaPlayer2.Enabled = true;
            this.MediaPlayer2.Location = new global::System.Drawing.Point(522, 70);
            this.MediaPlayer2.Name = "MediaPlayer2";
            this.MediaPlayer2.OcxState = (global::System.Windows.Forms.AxHost.State)resources.GetObject("MediaPlayer2.OcxState");
            this.MediaPlayer2.Size = new global::System.Drawing.Size(92, 62);
            this.MediaPlayer2.TabIndex = 57;
            this.MediaPlayer2.TabStop = false;
            this.MediaPlayer2.Visible = false;
            this.MediaPlayer2.PlayStateChange += new global::AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.MediaPlayer_PlayStateChange);
            this.MediaPlayer1.AccessibleRole = global::System.Windows.Forms.AccessibleRole.None;
            this.MediaPlayer1.Enabled = true;
            this.MediaPlayer1.Location = new global::System.Drawing.Point(524, 6);
            this.MediaPlayer1.Name = "MediaPlayer1";
            this.MediaPlayer1.OcxState = (global::System.Windows.Forms.AxHost.State)resources.GetObject("MediaPlayer1.OcxState");
            this.MediaPlayer1.Size = new global::System.Drawing.Size(90, 70);
            this.MediaPlayer1.TabIndex = 56;
            this.MediaPlayer1.TabStop = false;
            this.MediaPlayer1.Visible = false;
            this.MediaPlayer1.PlayStateChange += new global::AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.MediaPlayer_PlayStateChange);
            this.PositionTimer.Enabled = true;
            this.PositionTimer.Interval = 50;
            this.PositionTimer.Tick += new global::System.EventHandler(this.PositionTimer_Tick);
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 62f));
            this.tableLayoutPanel2.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100f));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel2.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new global::System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Margin = new global::System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100f));
            this.tableLayoutPanel2.Size = new global::System.Drawing.Size(392, 427);
            this.tableLayoutPanel2.TabIndex = 58;
            this.tableLayoutPanel4.CellBorderStyle = global::System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel4.Controls.Add(this.BookBindingPictureBox, 0, 0);
            this.tableLayoutPanel4.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new global::System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel4.Size = new global::System.Drawing.Size(56, 421);
            this.tableLayoutPanel4.TabIndex = 53;
            this.BookBindingPictureBox.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("BookBindingPictureBox.BackgroundImage");
            this.BookBindingPictureBox.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.BookBindingPictureBox.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.BookBindingPictureBox.Cursor = global::System.Windows.Forms.Cursors.Hand;
            this.BookBindingPictureBox.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.BookBindingPictureBox.Location = new global::System.Drawing.Point(5, 5);
            this.BookBindingPictureBox.Name = "BookBindingPictureBox";
            this.BookBindingPictureBox.Size = new global::System.Drawing.Size(46, 411);
            this.BookBindingPictureBox.TabIndex = 48;
            this.BookBindingPictureBox.TabStop = false;
            this.BookBindingPictureBox.DoubleClick += new global::System.EventHandler(this.BookBindingPictureBox_DoubleClick);
            this.BookBindingPictureBox.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseDown);
            this.BookBindingPictureBox.MouseMove += new global::System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseMove);
            this.BookBindingPictureBox.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseUp);
            this.SpoolerFileWatcher.EnableRaisingEvents = true;
            this.SpoolerFileWatcher.SynchronizingObject = this;
            this.SpoolerFileWatcher.Created += new global::System.IO.FileSystemEventHandler(this.SpoolerFileWatcher_Changed);
            this.SpoolerFileWatcher.Deleted += new global::System.IO.FileSystemEventHandler(this.SpoolerFileWatcher_Changed);
            this.ContentWorker.WorkerSupportsCancellation = true;
            this.tableLayoutPanel3.CellBorderStyle = global::System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50f));
            this.tableLayoutPanel3.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new global::System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 20f));
            this.tableLayoutPanel3.Size = new global::System.Drawing.Size(200, 100);
            this.tableLayoutPanel3.TabIndex = 0;
            this.pictureBox1.BackgroundImage = (global::System.Drawing.Image)resources.GetObject("pictureBox1.BackgroundImage");
            this.pictureBox1.BackgroundImageLayout = global::System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.BorderStyle = global::System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new global::System.Drawing.Point(5, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new global::System.Drawing.Size(190, 359);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.ClickTagsWatchTimer.Enabled = true;
            this.ClickTagsWatchTimer.Tick += new global::System.EventHandler(this.ClickTagsWatchTimer_Tick);
            this.CommStateTimer.Enabled = true;
            this.CommStateTimer.Interval = 333;
            this.CommStateTimer.Tick += new global::System.EventHandler(this.CommStateTimer_Tick);
            this.InitFileWatcher.EnableRaisingEvents = true;
            this.InitFileWatcher.Filter = "AudioPod.ini";
            this.InitFileWatcher.NotifyFilter = global::System.IO.NotifyFilters.LastWrite;
            this.InitFileWatcher.SynchronizingObject = this;
            this.InitFileWatcher.Changed += new global::System.IO.FileSystemEventHandler(this.InitFileWatcher_Changed);
            this.ImageWorker.WorkerSupportsCancellation = true;
            this.ImageWorker.DoWork += new global::System.ComponentModel.DoWorkEventHandler(this.ImageWorker_DoWork);
            this.AllowDrop = true;
            base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = global::System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = global::System.Drawing.SystemColors.Control;
            base.ClientSize = new global::System.Drawing.Size(398, 433);
            base.Controls.Add(this.tableLayoutPanel2);
            base.Controls.Add(this.MediaPlayer2);
            base.Controls.Add(this.MediaPlayer1);
            base.Controls.Add(this.MessagePanel);
            base.Controls.Add(this.TheEndPictureBox);
            base.Controls.Add(this.SplashScreen);
            base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
            base.Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.Name = "AudioPodPlayerForm";
            base.Padding = new global::System.Windows.Forms.Padding(3);
            base.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Audio Pod - AudioBook Player";
            base.DragDrop += new global::System.Windows.Forms.DragEventHandler(this.AudioPodPlayerForm_DragDrop);
            base.DragEnter += new global::System.Windows.Forms.DragEventHandler(this.AudioPodPlayerForm_DragEnter);
            base.KeyDown += new global::System.Windows.Forms.KeyEventHandler(this.AudioPodPlayerForm_KeyDown);
            this.MessagePanel.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.TheEndPictureBox)).EndInit();
            this.panel2.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.BookmarkFileWatcher)).EndInit();
            this.panel3.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.AdvertPictureBox)).EndInit();
            this.panel1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.VirtualPositionSlider)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.VolumeSlider)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.VolumeSliderPath)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.CrawlerPictureBox)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.BookCoverPictureBox)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel6.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.SplashScreen)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.MediaPlayer2)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.MediaPlayer1)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.SpoolerFileWatcher)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)(this.InitFileWatcher)).EndInit();
            this.ResumeLayout(false);
        }

        public void StopFileWatchers()
        {
            this.BookmarkFileWatcher.EnableRaisingEvents = false;
            this.SpoolerFileWatcher.EnableRaisingEvents = false;
            this.InitFileWatcher.EnableRaisingEvents = false;
        }

        public unsafe bool LoadBookFromBookmark(int BookmarkNumber)
        {
            apBookmark* bookmark;
            uint remaining;
            _arraypart* node;
            double startPosition;
            apArrayList* list;
            apBookmarkSet* activeBookmarks = this.ActiveBookmarks;
            if (*(int*)((IntPtr)activeBookmarks + 12) > BookmarkNumber)
            {
                list = (apArrayList*)activeBookmarks;
                if (BookmarkNumber >= 0 && BookmarkNumber < *(int*)((IntPtr)list + 12))
                {
                    node = *(_arraypart**)((IntPtr)list + 24);
                    if (0 < BookmarkNumber)
                    {
                        remaining = (uint)BookmarkNumber;
                        do
                        {
                            node = *(_arraypart**)((IntPtr)node + 4);
                            remaining = remaining - 1u;
                        }
                        while (remaining > 0u);
                    }
                    bookmark = *(apBookmark**)node;
                    if (bookmark != null)
                    {
                        if (IsEbookReaderOpen())
                        {
                            startPosition = *(double*)((IntPtr)bookmark + 24);
                        }
                        else
                        {
                            startPosition = *(double*)((IntPtr)bookmark + 16);
                        }
                        LoadBook(*(apString**)((IntPtr)bookmark + 32), startPosition);
                    }
                }
            }
            return true;
        }

        public unsafe bool LoadBook(apString* bookIdentifier, double startPosition)
        {
            NativeStringData* item;
            sbyte* bookIdentifierText;
            bool result = false;
            if (bookIdentifier != null)
            {
                item = (NativeStringData*)((IntPtr)bookIdentifier + 12);
                if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                {
                    bookIdentifierText = *(sbyte**)((IntPtr)item + 4);
                }
                else
                {
                    bookIdentifierText = (sbyte*)((IntPtr)item + 4);
                }
                result = LoadBook(bookIdentifierText, startPosition);
            }
            return result;
        }

        public unsafe void LoadCoverArt(apProfile* book)
        {
            this.BookCoverPictureBox.BackgroundImage = this.SplashScreen.BackgroundImage;
            this.BookCoverPictureBox.Refresh();
            Bitmap bitmap;
            apString* fileName = Module1.GetCoverFileName(this.fileManager, book);
            if (fileName != null)
            {
                try
                {
                    bitmap = new System.Drawing.Bitmap(new string(Module1.GetCString(fileName)));
                    this.BookCoverPictureBox.BackgroundImage = (System.Drawing.Image)new System.Drawing.Bitmap((System.Drawing.Image)bitmap);
                    this.BookCoverPictureBox.Refresh();
                    if (bitmap != null)
                    {
                        ((IDisposable)bitmap).Dispose();
                    }
                }
                catch (Exception)
                {
                }
                if (fileName != null)
                {
                    Module1.DestroyString(fileName);
                    Module1.delete(fileName);
                }
            }
        }

        public unsafe static void DoCopyToClipboard(apProperties* prop, apDragObject* dragObj)
        {
            if (dragObj != null && prop != null)
            {
                apString* dragBuffer = Module1.CreateExternalDragBuffer(dragObj);
                apString* pathname = Module1.CreateDragFileName(prop, dragObj);
                NativeStringData* item;
                if (dragBuffer != null)
                {
                    NativeStringData* bufferText = (NativeStringData*)((IntPtr)dragBuffer + 12);
                    IntPtr chars;
                    if (16u <= (uint)(*(int*)((IntPtr)bufferText + 24)))
                    {
                        chars = *(IntPtr*)((IntPtr)bufferText + 4);
                    }
                    else
                    {
                        chars = (IntPtr)bufferText + 4;
                    }
                    Clipboard.SetText(new string((sbyte*)chars));
                }
                if (Module1.WriteBufferToFile(pathname, dragBuffer))
                {
                    sbyte* pathText;
                    string[] paths;
                    StringCollection stringCollection = new StringCollection();
                    paths = new string[1];
                    item = (NativeStringData*)((IntPtr)pathname + 12);
                    if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                    {
                        pathText = *(sbyte**)((IntPtr)item + 4);
                    }
                    else
                    {
                        pathText = (sbyte*)((IntPtr)item + 4);
                    }
                    paths[0] = new string(pathText);
                    stringCollection.AddRange(paths);
                    Clipboard.SetFileDropList(stringCollection);
                }
                if (dragBuffer != null)
                {
                    Module1.free(dragBuffer);
                }
                if (pathname != null)
                {
                    Module1.free(pathname);
                }
            }
        }

        public unsafe void DoCopyToClipboard()
        {
            if (this.CurrentBook != null && this.properties != null)
            {
                apDragObject* dragObject = null;
                apDragObject* memory = (apDragObject*)Module1.@new(40u);
                try
                {
                    if (memory != null)
                    {
                        apProfile* currentBook = this.CurrentBook;
                        double position = *(double*)((IntPtr)currentBook + 120);
                        dragObject = Module1.ConstructDragObject(memory, currentBook, position);
                    }
                }
                catch
                {
                    Module1.delete(memory);
                    throw;
                }
                if (dragObject != null)
                {
                    AudioPodPlayerForm.DoCopyToClipboard(this.properties, dragObject);
                    Module1.DeleteDragObject(dragObject, 1u);
                }
            }
        }

        public static void CenterMousePointerOnControl(Form baseForm, Control control)
        {
            Control parent = control;
            if (baseForm != null && control != null && Form.ActiveForm != null)
            {
                int borderWidth = (baseForm.Width - baseForm.ClientSize.Width) / 2;
                int titleHeight = baseForm.Height - (borderWidth << 1) - baseForm.ClientSize.Height;
                int x = control.Location.X + control.Width / 2;
                int y = control.Location.Y + control.Height / 2;
                if (control.GetType() != baseForm.GetType())
                {
                    do
                    {
                        parent = parent.Parent;
                        if (parent != null)
                        {
                            x = parent.Location.X + x;
                            y = parent.Location.Y + y;
                        }
                    }
                    while (parent.GetType() != baseForm.GetType());
                }
                Point p = new Point(x + borderWidth, y + titleHeight + borderWidth);
                Cursor.Position = p;
            }
        }

        public static bool MouseOverControl(Form baseForm, Control control)
        {
            Control parent;
            int left;
            int top;
            int borderWidth;
            int titleHeight;
            bool result = false;
            int x = Cursor.Position.X;
            int y = Cursor.Position.Y;
            if (baseForm != null && control != null)
            {
                parent = control;
                borderWidth = (baseForm.Width - baseForm.ClientSize.Width) / 2;
                titleHeight = baseForm.Height - (borderWidth << 1) - baseForm.ClientSize.Height;
                left = control.Location.X + borderWidth;
                top = control.Location.Y + titleHeight + borderWidth;
                int width = control.Width;
                int height = control.Height;
                if (control.GetType() != baseForm.GetType())
                {
                    do
                    {
                        parent = parent.Parent;
                        if (parent != null)
                        {
                            left = parent.Location.X + left;
                            top = parent.Location.Y + top;
                        }
                    }
                    while (parent.GetType() != baseForm.GetType());
                }
                if (left <= x && x <= width + left && top <= y && y <= height + top)
                {
                    result = true;
                }
            }
            return result;
        }

        public unsafe static sbyte* StringToCharBuffer(string str)
        {
            sbyte* buffer = null;
            if (str != null)
            {
                buffer = Module1.NativeText(str);
            }
            return buffer;
        }

        public unsafe int SetPlayerMode(int mode)
        {
            int previousPlayerMode = this.CurrentPlayerMode;
            if (this.CurrentBook == null)
            {
                this.SyncBookmarksWithLibrary(false);
                apBookmarkSet* activeBookmarks = this.ActiveBookmarks;
                if (activeBookmarks != null && *(int*)((IntPtr)activeBookmarks + 12) > 0)
                {
                    this.LoadBookFromBookmark(0);
                }
            }
            int currentPlayerMode = this.CurrentPlayerMode;
            if (mode != currentPlayerMode && this.CurrentBook != null)
            {
                switch (currentPlayerMode)
                {
                    case 1:
                        this.RewindButton.BackgroundImage = this.PlayerButtonImageList.Images[0];
                        break;
                    case 2:
                        this.StopButton.BackgroundImage = this.PlayerButtonImageList.Images[2];
                        break;
                    case 3:
                        this.PlayButton.BackgroundImage = this.PlayerButtonImageList.Images[4];
                        break;
                    case 4:
                        this.FastForwardButton.BackgroundImage = this.PlayerButtonImageList.Images[6];
                        break;
                }
                currentPlayerMode = this.CurrentPlayerMode;
                if (currentPlayerMode == 1 || currentPlayerMode == 4)
                {
                    this.PositionVirtualMediaStream(*(double*)((IntPtr)this.CurrentBook + 120));
                    this.StartContentDownload();
                }
                this.CurrentPlayerMode = mode;
                switch (mode)
                {
                    case 1:
                        this.RewindButton.BackgroundImage = this.PlayerButtonImageList.Images[1];
                        break;
                    case 2:
                        this.StopButton.BackgroundImage = this.PlayerButtonImageList.Images[3];
                        break;
                    case 3:
                        this.PlayButton.BackgroundImage = this.PlayerButtonImageList.Images[5];
                        break;
                    case 4:
                        this.FastForwardButton.BackgroundImage = this.PlayerButtonImageList.Images[7];
                        break;
                }
                switch (mode)
                {
                    case 1:
                        this.StopVirtualMediaStream();
                        break;
                    case 2:
                        this.StopVirtualMediaStream();
                        break;
                    case 3:
                        {
                            this.PositionVirtualMediaStream(*(double*)((IntPtr)this.CurrentBook + 120));
                            apProfile* currentBook = this.CurrentBook;
                            this.PlayAudioSegment(*(int*)((IntPtr)currentBook + 104), *(double*)((IntPtr)currentBook + 112));
                            this.StartContentDownload();
                            break;
                        }
                    case 4:
                        this.StopVirtualMediaStream();
                        break;
                }
                apProfile* book = this.CurrentBook;
                if (*(double*)((IntPtr)book + 120) < *(double*)((IntPtr)book + 56) && this.BookCoverPictureBox.BackgroundImage == this.TheEndPictureBox.BackgroundImage)
                {
                    this.LoadCoverArt(this.CurrentBook);
                }
                if (mode == 3 && *(int*)((IntPtr)this.CurrentBook + 96) != 0)
                {
                    this.LaunchIllustrationDialog();
                }
            }
            return previousPlayerMode;
        }

        public unsafe void StopVirtualMediaStream()
        {
            if (this.CurrentBook != null)
            {
                this.DisplayAdvertisment(false);
                this.UpdateVirtualMediaPosition();
            }
            this.MediaPlayer1.Ctlcontrols.stop();
            this.MediaPlayer2.Ctlcontrols.stop();
        }

        public unsafe void PlayNextSegment()
        {
            int nextSegment;
            apProfile* currentBook = this.CurrentBook;
            nextSegment = *(int*)((IntPtr)currentBook + 104) + 1;
            if (nextSegment < *(int*)((IntPtr)currentBook + 64))
            {
                this.PlayAudioSegment(nextSegment, 0.0);
                this.LoadAudioSegment(nextSegment + 1);
            }
            else
            {
                this.DoTheEnd();
            }
        }

        public AxWMPLib.AxWindowsMediaPlayer SelectPlayer(int segment)
        {
            AxWMPLib.AxWindowsMediaPlayer result;
            if (segment % 2 != 0)
            {
                result = this.MediaPlayer1;
            }
            else
            {
                result = this.MediaPlayer2;
            }
            return result;
        }

        public unsafe void BookmarkCurrentBook(double delta)
        {
            double position;
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                position = *(double*)((IntPtr)currentBook + 120);
                if (position < 0.0)
                {
                    position = 0.0;
                }
                if (position >= *(double*)((IntPtr)currentBook + 56))
                {
                    position = 0.0;
                }
                this.BookmarkBook(*(apString**)((IntPtr)currentBook + 12), position, delta);
            }
        }

        public unsafe void DeleteActiveBookmark(apString* bookIdentifier)
        {
            if (bookIdentifier != null)
            {
                apBookmarkSet* activeBookmarks = this.ActiveBookmarks;
                if (activeBookmarks != null)
                {
                    NativeStringData* item = (NativeStringData*)((IntPtr)bookIdentifier + 12);
                    sbyte* key;
                    if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                    {
                        key = *(sbyte**)((IntPtr)item + 4);
                    }
                    else
                    {
                        key = (sbyte*)((IntPtr)item + 4);
                    }
                    apBookmark* bookmark = Module1.FindBookmarkByText(activeBookmarks, key);
                    if (bookmark != null)
                    {
                        Module1.RemoveArrayItem((apArrayList*)activeBookmarks, bookmark);
                        this.BookmarkFileWatcher.EnableRaisingEvents = false;
                        Module1.SaveBookmarks(this.fileManager, this.ActiveBookmarks);
                        this.BookmarkFileWatcher.EnableRaisingEvents = true;
                    }
                }
            }
        }

        public unsafe void UpdateVirtualMediaPosition()
        {
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                double currentPosition = this.SelectPlayer(*(int*)((IntPtr)currentBook + 104)).Ctlcontrols.currentPosition;
                currentBook = this.CurrentBook;
                int partIndex = *(int*)((IntPtr)currentBook + 104);
                apAudioPart* part = null;
                if (partIndex >= 0)
                {
                    apArrayList* parts = *(apArrayList**)((IntPtr)currentBook + 88);
                    if (parts != null)
                    {
                        part = (apAudioPart*)Module1.GetArrayItem(parts, partIndex);
                    }
                }
                currentPosition = *(double*)((IntPtr)part + 32) + currentPosition;
                *(double*)((IntPtr)currentBook + 120) = currentPosition;
                TableOfContentDialog tableOfContentDlg = this.TableOfContentDlg;
                if (tableOfContentDlg != null)
                {
                    tableOfContentDlg.SetSelectionByVirtualPosition(currentPosition);
                }
            }
        }

        public unsafe void UpdatePositionCounter()
        {
            bool advanced = false;
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                NativeStringData* identifier = (NativeStringData*)((IntPtr)(*(apString**)((IntPtr)currentBook + 12)) + 12);
                IntPtr identifierText;
                if (16u <= (uint)(*(int*)((IntPtr)identifier + 24)))
                {
                    identifierText = *(IntPtr*)((IntPtr)identifier + 4);
                }
                else
                {
                    identifierText = (IntPtr)identifier + 4;
                }
                int bookId = Module1.atoi((sbyte*)identifierText);
                if (positionCounterBookId != bookId)
                {
                    positionCounterBookId = bookId;
                    positionCounterElapsed = 0;
                    positionCounterLastTick = (int)Module1.GetTickCount();
                    positionCounterStartPosition = (int)(*(double*)((IntPtr)this.CurrentBook + 120));
                }
                int tickCount = (int)Module1.GetTickCount();
                positionCounterElapsed = (int)(this.ReadSpeed() * (double)(tickCount - positionCounterLastTick)) + positionCounterElapsed;
                positionCounterLastTick = tickCount;
                positionCounterCycle = (positionCounterCycle + 1) % 20;
                currentBook = this.CurrentBook;
                int position = (int)(*(double*)((IntPtr)currentBook + 120));
                bool updateDisplay = true;
                switch (this.CurrentPlayerMode)
                {
                    case 1:
                        {
                            position--;
                            if (position < 0)
                            {
                                position = 0;
                                this.SetPlayerMode(2);
                            }
                            double newPosition = (double)position;
                            *(double*)((IntPtr)this.CurrentBook + 120) = newPosition;
                            TableOfContentDialog tableOfContentDlg = this.TableOfContentDlg;
                            if (tableOfContentDlg != null)
                            {
                                tableOfContentDlg.SetSelectionByVirtualPosition(newPosition);
                            }
                            break;
                        }
                    case 3:
                        {
                            if (positionCounterElapsed <= 1000)
                            {
                                updateDisplay = false;
                                break;
                            }
                            advanced = true;
                            uint seconds = (uint)(positionCounterElapsed - 1001) / 1000u + 1u;
                            position = (int)seconds + position;
                            positionCounterElapsed = (int)seconds * -1000 + positionCounterElapsed;
                            if (this.SelectPlayer(*(int*)((IntPtr)currentBook + 104)).playState == WMPLib.WMPPlayState.wmppsPlaying)
                            {
                                *(double*)((IntPtr)this.CurrentBook + 120) = (double)position;
                            }
                            break;
                        }
                    case 4:
                        {
                            position++;
                            int duration = (int)(*(double*)((IntPtr)currentBook + 56));
                            if (position > duration)
                            {
                                position = duration;
                                this.SetPlayerMode(2);
                            }
                            double newPosition = (double)position;
                            *(double*)((IntPtr)this.CurrentBook + 120) = newPosition;
                            TableOfContentDialog tableOfContentDlg = this.TableOfContentDlg;
                            if (tableOfContentDlg != null)
                            {
                                tableOfContentDlg.SetSelectionByVirtualPosition(newPosition);
                            }
                            break;
                        }
                    default:
                        updateDisplay = false;
                        break;
                }
                if (updateDisplay)
                {
                    this.UpdateTimeCounter();
                    this.UpdatePartCounter(Module1.FindPartIndexAt(this.CurrentBook, (double)position));
                    this.UpdateVirtualPositionSlider();
                    this.IllustrationProcess();
                    if (advanced)
                    {
                        this.AdvertisingProcess();
                    }
                }
                eBookReader eBookReaderDlg = this.eBookReaderDlg;
                if (eBookReaderDlg != null)
                {
                    switch (this.CurrentPlayerMode)
                    {
                        case 1:
                        case 2:
                        case 4:
                            {
                                double bookPosition = *(double*)((IntPtr)this.CurrentBook + 120);
                                if (positionCounterReaderPosition != bookPosition)
                                {
                                    positionCounterReaderPosition = bookPosition;
                                    eBookReaderDlg.PositionToPageContainingOffset(positionCounterReaderPosition);
                                }
                                break;
                            }
                        case 3:
                            {
                                double readerPosition = *(double*)((IntPtr)this.CurrentBook + 120) + (double)positionCounterElapsed / 1000.0;
                                double change = readerPosition - positionCounterReaderPosition;
                                if (Math.Abs(change) > 2.0 || change > 0.1)
                                {
                                    positionCounterReaderPosition = readerPosition;
                                    eBookReaderDlg.PositionToPageContainingOffset(readerPosition);
                                    this.eBookReaderDlg.HighLiteLine(positionCounterReaderPosition);
                                }
                                break;
                            }
                    }
                }
            }
        }

        public bool SetWaitPointer(bool state)
        {
            bool result = this.Cursor == Cursors.WaitCursor;
            if (state)
            {
                this.Cursor = Cursors.WaitCursor;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
            return result;
        }

        public unsafe sbyte* GetCommandLineArgument(int num)
        {
            string[] arguments = Environment.GetCommandLineArgs();
            return (num >= 0 && num < arguments.Length) ? StringToCharBuffer(arguments[num]) : null;
        }

        public unsafe void* MutexCreate(sbyte* mutexName)
        {
            void* handle = null;
            if (mutexName != null)
            {
                handle = Module1.CreateMutexA(null, 1, mutexName);
                if (183u == Module1.GetLastError())
                {
                    if (handle != null)
                    {
                        Module1.CloseHandle(handle);
                    }
                    handle = null;
                }
            }
            return handle;
        }

        public unsafe bool MutexExists(sbyte* mutexName)
        {
            void* handle;
            bool result = false;
            if (mutexName != null)
            {
                handle = this.MutexCreate(mutexName);
                if (handle == null)
                {
                    result = true;
                }
                else
                {
                    this.MutexDelete(handle);
                }
            }
            return result;
        }

        public unsafe bool MutexWait(sbyte* mutexName, int timeoutMilliSeconds)
        {
            int waited = 0;
            bool result = false;
            if (0 < timeoutMilliSeconds)
            {
                do
                {
                    if (!this.MutexExists(mutexName))
                    {
                        result = true;
                        break;
                    }
                    Thread.Sleep(50);
                    waited += 50;
                }
                while (waited < timeoutMilliSeconds);
            }
            return result;
        }

        public unsafe void MutexDelete(void* MutexHandle)
        {
            if (MutexHandle != null)
            {
                Module1.ReleaseMutex(MutexHandle);
                Module1.CloseHandle(MutexHandle);
            }
        }

        public void AdjustVolume(MouseEventArgs e)
        {
            Point location = this.VolumeSliderPath.Location;
            int top = location.Y;
            int offset = top - this.VolumeSlider.Height;
            int bottom = this.VolumeSliderPath.Height + offset;
            int movement = e.Location.Y - this.VolumeSlider.Height / 2;
            int newY = this.VolumeSlider.Location.Y + movement;
            if (newY < top)
            {
                newY = top;
            }
            if (newY > bottom)
            {
                newY = bottom;
            }
            if (newY != this.VolumeSlider.Location.Y)
            {
                Point point = this.VolumeSlider.Location;
                Point newLocation = new Point(point.X, newY);
                this.VolumeSlider.Location = newLocation;
                this.VolumeSliderPath.Refresh();
                this.SetVolume(100 - (int)((double)(float)(newY - top) / (double)(float)(bottom - top) * 100.0));
            }
        }

        public void SetVolumeSlider(int percentVolume)
        {
            Point location = this.VolumeSliderPath.Location;
            int top = location.Y;
            int offset = top - this.VolumeSlider.Height;
            int bottom = this.VolumeSliderPath.Height + offset;
            int newY = bottom - (int)((float)this.SetVolume(percentVolume) / 100.0 * (float)(bottom - top));
            Point point = this.VolumeSlider.Location;
            Point newLocation = new Point(point.X, newY);
            this.VolumeSlider.Location = newLocation;
            this.VolumeSliderPath.Refresh();
        }

        public int SetVolume(int percentVolume)
        {
            int volume = percentVolume;
            if (percentVolume < 0)
            {
                volume = 0;
            }
            else if (percentVolume > 100)
            {
                volume = 100;
            }
            this.MediaPlayer1.settings.volume = volume;
            this.MediaPlayer2.settings.volume = volume;
            return volume;
        }

        public unsafe void UpdateVirtualPositionSlider()
        {
            if (!this.VirtualPositionControlActive)
            {
                Point location = this.CrawlerPictureBox.Location;
                int left = location.X;
                Point location2 = this.CrawlerPictureBox.Location;
                int offset = location2.X - this.VirtualPositionSlider.Width;
                int right = this.CrawlerPictureBox.Width + offset;
                apProfile* currentBook = this.CurrentBook;
                if (currentBook != null && *(double*)((IntPtr)currentBook + 56) > 0.0)
                {
                    int newX = (int)((double)(float)(right - left) * (double)(float)(*(double*)((IntPtr)currentBook + 120)) / (float)(*(double*)((IntPtr)currentBook + 56))) + left;
                    if (newX < left)
                    {
                        newX = left;
                    }
                    if (newX > right)
                    {
                        newX = right;
                    }
                    Point point = this.VirtualPositionSlider.Location;
                    Point newLocation = new Point(newX, point.Y);
                    this.VirtualPositionSlider.Location = newLocation;
                }
            }
        }

        public void AdjustVirtualPositionSlider(MouseEventArgs e)
        {
            int half = this.VirtualPositionSlider.Width / 2;
            Point location = this.CrawlerPictureBox.Location;
            int left = location.X;
            Point location2 = this.CrawlerPictureBox.Location;
            int offset = location2.X - this.VirtualPositionSlider.Width;
            int right = this.CrawlerPictureBox.Width + offset;
            int movement = half - e.Location.X;
            Point location3 = this.VirtualPositionSlider.Location;
            int newX = location3.X - movement;
            if (newX < left)
            {
                newX = left;
            }
            if (newX > right)
            {
                newX = right;
            }
            Point point = this.VirtualPositionSlider.Location;
            Point newLocation = new Point(newX, point.Y);
            this.VirtualPositionSlider.Location = newLocation;
            this.CrawlerPictureBox.Refresh();
        }

        public unsafe void ApplyVirtualPositionSlider()
        {
            bool wasPlaying = false;
            if (this.CurrentBook != null)
            {
                Point location = this.CrawlerPictureBox.Location;
                int left = location.X;
                Point location2 = this.CrawlerPictureBox.Location;
                int offset = location2.X - this.VirtualPositionSlider.Width;
                int right = this.CrawlerPictureBox.Width + offset;
                Point location3 = this.VirtualPositionSlider.Location;
                float fraction = (float)((double)(float)(location3.X - left) / (double)(float)(right - left));
                int newPosition = (int)((double)(float)(*(double*)((IntPtr)this.CurrentBook + 56)) * (double)fraction);
                if (this.CurrentPlayerMode == 3)
                {
                    wasPlaying = true;
                    this.SetPlayerMode(2);
                }
                this.PositionVirtualMediaStream((double)newPosition);
                this.StartContentDownload();
                *(int*)((IntPtr)this.CurrentBook + 80) = -1;
                if (wasPlaying)
                {
                    this.SetPlayerMode(3);
                }
                if (this.eBookReaderDlg != null)
                {
                    this.LauncheBookReader();
                }
            }
        }

        public unsafe bool PositionVirtualMediaStream(double newVirtualPosition)
        {
            double position;
            int partIndex;
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                double duration = *(double*)((IntPtr)currentBook + 56);
                position = newVirtualPosition;
                if (newVirtualPosition > duration)
                {
                    position = duration - 100.0;
                }
                if (position < 0.0)
                {
                    position = 0.0;
                }
                *(double*)((IntPtr)currentBook + 120) = position;
                TableOfContentDialog tableOfContentDlg = this.TableOfContentDlg;
                if (tableOfContentDlg != null)
                {
                    tableOfContentDlg.SetSelectionByVirtualPosition(position);
                }
                if (position == 0.0)
                {
                    partIndex = 0;
                    position = 0.0;
                }
                else
                {
                    currentBook = this.CurrentBook;
                    partIndex = Module1.FindPartIndexAt(currentBook, position);
                    apAudioPart* part = null;
                    if (partIndex >= 0)
                    {
                        apArrayList* parts = *(apArrayList**)((IntPtr)currentBook + 88);
                        if (parts != null)
                        {
                            part = (apAudioPart*)Module1.GetArrayItem(parts, partIndex);
                        }
                    }
                    position -= *(double*)((IntPtr)part + 32);
                    if (position < 0.0)
                    {
                        position = 0.0;
                    }
                }
                *(int*)((IntPtr)this.CurrentBook + 104) = partIndex;
                *(double*)((IntPtr)this.CurrentBook + 112) = position;
                this.LoadAudioSegment(partIndex);
                partIndex++;
                if (partIndex < *(int*)((IntPtr)this.CurrentBook + 64))
                {
                    this.LoadAudioSegment(partIndex);
                }
                this.UpdatePartCounter(*(int*)((IntPtr)this.CurrentBook + 104));
                this.UpdateTimeCounter();
                this.UpdateContentBitmap();
                this.UpdateVirtualPositionSlider();
                this.IllustrationProcess();
            }
            return false;
        }

        public unsafe void UpdateContentBitmap(apFileListType* spooler)
        {
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                int partCount = *(int*)((IntPtr)currentBook + 64);
                if (partCount > 0)
                {
                    Bitmap bitmap = new Bitmap(partCount, 1);
                    if (bitmap != null && spooler != null)
                    {
                        int part = 0;
                        currentBook = this.CurrentBook;
                        if (0 < *(int*)((IntPtr)currentBook + 64))
                        {
                            do
                            {
                                if (Module1.IsPartSpooled(spooler, currentBook, part))
                                {
                                    Color color = Color.Yellow;
                                    bitmap.SetPixel(part, 0, color);
                                }
                                else
                                {
                                    Color color2 = Color.Black;
                                    bitmap.SetPixel(part, 0, color2);
                                }
                                part++;
                                currentBook = this.CurrentBook;
                            }
                            while (part < *(int*)((IntPtr)currentBook + 64));
                        }
                    }
                    this.CrawlerPictureBox.BackgroundImage = (Image)bitmap;
                }
            }
        }

        public unsafe string SafeStringCreate(sbyte* cp)
        {
            string result;
            if (cp != null)
            {
                result = new string(cp);
            }
            else
            {
                result = "";
            }
            return result;
        }

        public unsafe string SafeStringCreate(apString* cp)
        {
            NativeStringData* item;
            string result;
            if (cp != null)
            {
                item = (NativeStringData*)((IntPtr)cp + 12);
                sbyte* chars;
                if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                {
                    chars = *(sbyte**)((IntPtr)item + 4);
                }
                else
                {
                    chars = (sbyte*)((IntPtr)item + 4);
                }
                result = this.SafeStringCreate(chars);
            }
            else
            {
                result = "";
            }
            return result;
        }

        public unsafe bool LibraryCardUpdateFromDragEvent(DragEventArgs e)
        {
            sbyte* buffer = null;
            sbyte* path;
            bool result = false;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                path = StringToCharBuffer(((string[])e.Data.GetData(DataFormats.FileDrop))[0]);
                if (path != null)
                {
                    buffer = Module1.ImportFileAsBuffer(path);
                    Module1.free(path);
                }
            }
            if (buffer == null && e.Data.GetDataPresent(DataFormats.Text))
            {
                buffer = StringToCharBuffer(e.Data.GetData(DataFormats.Text).ToString());
            }
            if (buffer != null)
            {
                result = this.LibraryCardUpdateFromBuffer(buffer);
            }
            return result;
        }

        public unsafe sbyte* GetStreamContent(DragEventArgs e, string type, bool autoconvert)
        {
            sbyte* result = null;
            if (type != null)
            {
                try
                {
                    if (e.Data.GetDataPresent(type))
                    {
                        Stream stream = (Stream)e.Data.GetData(type);
                        if (stream != null)
                        {
                            int length = (int)stream.Length;
                            if (length > 0)
                            {
                                byte[] array = new byte[length];
                                stream.Position = 0L;
                                stream.Read(array, 0, length);
                                int index = 0;
                                StringBuilder stringBuilder = new StringBuilder("");
                                while (index < length)
                                {
                                    stringBuilder.Append(System.Convert.ToChar(array[index]));
                                    index++;
                                }
                                stream.Close();
                                result = StringToCharBuffer(stringBuilder.ToString());
                                Module1.SqueezeInvisibleCharsFromBuffer(result);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    if (result != null)
                    {
                        Module1.free(result);
                    }
                    result = null;
                }
            }
            return result;
        }

        public unsafe static sbyte* GetMemoryStreamContent(DragEventArgs e, string type, bool autoconvert)
        {
            sbyte* result = null;
            if (type != null)
            {
                try
                {
                    if (e.Data.GetDataPresent(type, autoconvert))
                    {
                        MemoryStream memoryStream = (MemoryStream)e.Data.GetData(type, autoconvert);
                        if (memoryStream != null)
                        {
                            byte[] array = new byte[(int)memoryStream.Length];
                            memoryStream.Position = 0L;
                            memoryStream.Read(array, 0, (int)memoryStream.Length);
                            StringBuilder stringBuilder = new StringBuilder("");
                            int index = 0;
                            while (index < memoryStream.Length)
                            {
                                stringBuilder.Append(System.Convert.ToChar(array[index]));
                                index++;
                            }
                            memoryStream.Close();
                            result = AudioPodPlayerForm.StringToCharBuffer(stringBuilder.ToString());
                            Module1.SqueezeInvisibleCharsFromBuffer(result);
                        }
                    }
                }
                catch (Exception)
                {
                    if (result != null)
                    {
                        Module1.free(result);
                    }
                    result = null;
                }
            }
            return result;
        }

        public bool SendDebugToServer()
        {
            return this.SendDebugToServer(false);
        }

        public unsafe void RepositionBookToPart(int part)
        {
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                int partIndex;
                if (part < 0)
                {
                    partIndex = 0;
                }
                else
                {
                    partIndex = part;
                }
                if (partIndex < *(int*)((IntPtr)currentBook + 64))
                {
                    bool playing = this.CurrentPlayerMode == 3;
                    this.LoadAudioSegment(partIndex);
                    if (playing)
                    {
                        this.PlayAudioSegment(partIndex, 0.0);
                    }
                    else
                    {
                        currentBook = this.CurrentBook;
                        double partStart = *(double*)((IntPtr)Module1.GetAudioPart(currentBook, partIndex) + 32);
                        *(int*)((IntPtr)currentBook + 104) = partIndex;
                        *(double*)((IntPtr)this.CurrentBook + 120) = partStart;
                        this.UpdatePartCounter(partIndex);
                        this.UpdateTimeCounter();
                        this.UpdatePositionCounter();
                        this.UpdateVirtualPositionSlider();
                        TableOfContentDialog tableOfContentDlg = this.TableOfContentDlg;
                        if (tableOfContentDlg != null)
                        {
                            tableOfContentDlg.SetSelectionByVirtualPosition(partStart);
                        }
                        this.IllustrationProcess();
                    }
                    this.LoadAudioSegment(partIndex + 1);
                }
            }
        }

        public unsafe void SyncBookmarksWithLibrary(bool forceIt)
        {
            bool empty = true;
            apBookmarkSet* activeBookmarks = this.ActiveBookmarks;
            if (activeBookmarks != null && *(int*)((IntPtr)activeBookmarks + 12) > 0)
            {
                empty = false;
            }
            if (!Module1.GuestID(this.properties) && (empty || forceIt))
            {
                if (activeBookmarks != null)
                {
                    apFileManager* manager = this.fileManager;
                    if (manager != null)
                    {
                        Module1.SaveBookmarks(manager, activeBookmarks);
                        this.SendBookmarksToServer(this.ActiveBookmarks);
                    }
                }
                this.LoadGlobalBookmarks(true);
            }
        }

        public unsafe void PageUp()
        {
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                this.RepositionBookToPart(*(int*)((IntPtr)currentBook + 104) + 1);
            }
        }

        public unsafe void PageDown()
        {
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                this.RepositionBookToPart(*(int*)((IntPtr)currentBook + 104) - 1);
            }
        }

        public void ReadSlower()
        {
            double speed = this.ReadSpeed();
            if (speed > 0.7)
            {
                this.ReadSetRate(speed - 0.1);
            }
        }

        public void ReadNormal()
        {
            this.ReadSetRate(1.0);
        }

        public void ReadPreference()
        {
            double rate = this.ReadSpeed();
            this.MediaPlayer1.settings.rate = rate;
            this.MediaPlayer2.settings.rate = rate;
        }

        public void LaunchSetupDialog()
        {
            Point location = base.Location;
            int x = location.X;
            Point location2 = base.Location;
            int y = location2.Y;
            if (this.SetupDlg == null)
            {
                this.SetupDlg = new SetupDialog();
                this.SetupDlg.HandleDestroyed += new EventHandler(this.SetupDlg_Destroyed);
                base.AddOwnedForm(this.SetupDlg);
                Point location3 = new Point(x + 30, y + 20);
                this.SetupDlg.Location = location3;
            }
            SetupDialog setupDlg = this.SetupDlg;
            if (setupDlg != null)
            {
                setupDlg.Show();
                this.SetupDlg.Refresh();
            }
        }

        public unsafe void SetApplicationTitle(apString* tmp)
        {
            string text = "Audio Pod Audiobook Player";
            if (tmp != null)
            {
                NativeStringData* item = (NativeStringData*)((IntPtr)tmp + 12);
                IntPtr chars;
                if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                {
                    chars = *(IntPtr*)((IntPtr)item + 4);
                }
                else
                {
                    chars = (IntPtr)item + 4;
                }
                if (chars != IntPtr.Zero)
                {
                    sbyte* title;
                    if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                    {
                        title = *(sbyte**)((IntPtr)item + 4);
                    }
                    else
                    {
                        title = (sbyte*)((IntPtr)item + 4);
                    }
                    text = text + ", " + new string(title);
                }
            }
            this.Text = text;
            this.AccessibleName = text;
        }

        public void LauncheBookReader()
        {
            this.LauncheBookReader(this.Visible);
        }

        private void BookmarkButton_Click(object sender, EventArgs e)
        {
            this.LaunchBookmarkDialog();
        }

        private unsafe void BookmarkFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            apBookmarkSet* bookmarks = this.ActiveBookmarks;
            if (bookmarks != null)
            {
                Module1.DestroyBookmarkSet(bookmarks);
                Module1.delete(bookmarks);
            }
            this.ActiveBookmarks = null;
            this.ActiveBookmarks = Module1.LoadBookmarks(this.fileManager);
        }

        private void TableOfContentButton_Click(object sender, EventArgs e)
        {
            this.LaunchTableOfContentDialog();
        }

        public unsafe void IllustrationProcess()
        {
            if (this.IllustrationDlg != null && this.eBookReaderDlg == null)
            {
                apProfile* currentBook = this.CurrentBook;
                apFileManager* manager = this.fileManager;
                apIllustration* illustration = Module1.FindIllustrationAt(currentBook, *(double*)((IntPtr)currentBook + 120));
                apString* fileName = Module1.GetIllustrationFileName(manager, currentBook, illustration);
                if (fileName != null)
                {
                    NativeStringData* item = (NativeStringData*)((IntPtr)fileName + 12);
                    IntPtr chars;
                    if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                    {
                        chars = *(IntPtr*)((IntPtr)item + 4);
                    }
                    else
                    {
                        chars = (IntPtr)item + 4;
                    }
                    string text = new string((sbyte*)chars);
                    if (this.IllustrationDlg.IllustrationPictureBox.Tag == null || this.IllustrationDlg.IllustrationPictureBox.Tag.ToString().CompareTo(text) != 0)
                    {
                        Bitmap bitmap = new System.Drawing.Bitmap(text);
                        this.IllustrationDlg.IllustrationPictureBox.BackgroundImage = (System.Drawing.Image)new System.Drawing.Bitmap((System.Drawing.Image)bitmap);
                        bitmap.Dispose();
                        this.IllustrationDlg.IllustrationPictureBox.Refresh();
                        this.IllustrationDlg.IllustrationPictureBox.Tag = text;
                    }
                    Module1.DestroyString(fileName);
                    Module1.delete(fileName);
                }
                else
                {
                    this.IllustrationDlg.IllustrationPictureBox.BackgroundImage = (System.Drawing.Image)new System.Drawing.Bitmap(this.BookCoverPictureBox.BackgroundImage);
                    this.IllustrationDlg.IllustrationPictureBox.Refresh();
                    this.IllustrationDlg.IllustrationPictureBox.Tag = null;
                }
            }
        }

        private unsafe void LaunchSocialSpaceButton_Click(object sender, EventArgs e)
        {
            Module1.LaunchSocialSpace(this.properties);
        }

        private unsafe void RewindButton_Click(object sender, EventArgs e)
        {
            this.SetPlayerMode(1);
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                *(int*)((IntPtr)currentBook + 80) = 0;
            }
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            this.SetPlayerMode(2);
        }

        private void PlayButton_Click(object sender, EventArgs e)
        {
            this.SetPlayerMode(3);
        }

        private unsafe void FastForwardButton_Click(object sender, EventArgs e)
        {
            this.SetPlayerMode(4);
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                *(int*)((IntPtr)currentBook + 80) = 0;
            }
        }

        private void MediaPlayer_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {
            int newState = e.newState;
            if (newState == (int)WMPLib.WMPPlayState.wmppsPlaying)
            {
                this.BookmarkCurrentBook(0.0);
                this.StartContentDownload();
            }
            else if (newState == (int)WMPLib.WMPPlayState.wmppsMediaEnded)
            {
                this.PlayNextSegment();
            }
        }

        private void PositionTimer_Tick(object sender, EventArgs e)
        {
            this.UpdatePositionCounter();
        }

        private unsafe void AudioPodPlayerForm_DragEnter(object sender, DragEventArgs e)
        {
            if (this.CurrentDragObject == null)
            {
                this.apDragEnter(e);
            }
        }

        private unsafe void AudioPodPlayerForm_DragDrop(object sender, DragEventArgs e)
        {
            if (this.CurrentDragObject == null)
            {
                this.apDragDrop(e);
            }
        }

        private void VolumeSlider_MouseDown(object sender, MouseEventArgs e)
        {
            this.VolumeControlActive = true;
        }

        private void VolumeSlider_MouseUp(object sender, MouseEventArgs e)
        {
            this.VolumeControlActive = false;
        }

        private void VolumeSlider_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.VolumeControlActive)
            {
                this.AdjustVolume(e);
            }
        }

        private void VirtualPositionSlider_MouseDown(object sender, MouseEventArgs e)
        {
            this.VirtualPositionControlActive = true;
        }

        private void VirtualPositionSlider_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.VirtualPositionControlActive)
            {
                this.AdjustVirtualPositionSlider(e);
            }
        }

        private void VirtualPositionSlider_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.VirtualPositionControlActive)
            {
                this.ApplyVirtualPositionSlider();
                this.VirtualPositionControlActive = false;
            }
        }

        private unsafe void BookCover_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.CurrentDragObject != null && Module1.HasDraggedBeyondThreshold(this.CurrentDragObject, e.X, e.Y))
            {
                this.DragObjectExternally();
            }
        }

        private void BookCoverPictureBox_Click(object sender, EventArgs e)
        {
            if (this.CurrentPlayerMode != 3)
            {
                this.SetPlayerMode(3);
            }
            else
            {
                this.SetPlayerMode(2);
            }
        }

        private void SpoolerFileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if ((uint)((int)Module1.GetTickCount() - spoolerLastUpdateTick) > 500u)
            {
                spoolerLastUpdateTick = (int)Module1.GetTickCount();
                this.UpdateContentBitmap();
            }
        }

        private void InitializeBackgroundWorker()
        {
            this.ContentWorker.DoWork += new DoWorkEventHandler(this.ContentWorker_DoWork);
            this.ContentWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ContentWorker_WorkCompletedEventHandler);
        }

        private void ContentWorker_WorkCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        private unsafe void StopBackgroundWorkers(bool wait)
        {
            if (this.ContentWorker.IsBusy)
            {
                apProfile* currentBook = this.CurrentBook;
                if (currentBook != null)
                {
                    *(int*)((IntPtr)currentBook + 80) = 0;
                }
                this.ContentWorker.CancelAsync();
            }
            if (wait)
            {
                while (this.ContentWorker.IsBusy || this.ImageWorker.IsBusy)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }
        }

        private void StopBackgroundWorkers()
        {
            this.StopBackgroundWorkers(false);
        }

        private unsafe bool ValidateCurrentBook(int nolot)
        {
            bool result = false;
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                apString* identifier = *(apString**)((IntPtr)currentBook + 12);
                if (identifier != null)
                {
                    NativeStringData* item = (NativeStringData*)((IntPtr)identifier + 12);
                    IntPtr chars;
                    if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                    {
                        chars = *(IntPtr*)((IntPtr)item + 4);
                    }
                    else
                    {
                        chars = (IntPtr)item + 4;
                    }
                    if (chars != IntPtr.Zero)
                    {
                        sbyte* digits;
                        if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                        {
                            digits = *(sbyte**)((IntPtr)item + 4);
                        }
                        else
                        {
                            digits = (sbyte*)((IntPtr)item + 4);
                        }
                        if (nolot == Module1.atoi(digits))
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        private unsafe void StartContentDownload()
        {
            if (this.CurrentBook != null && this.PauseComms == 0)
            {
                this.StartBackgroundWorker();
            }
        }

        private void LaunchPodLoaderButton_Click(object sender, EventArgs e)
        {
            this.LaunchPodLoader();
        }

        private void SetupButton_Click(object sender, EventArgs e)
        {
            this.LaunchSetupDialog();
        }

        private void SetupDlg_Destroyed(object sender, EventArgs e)
        {
            this.RemoveOwnedForm(this.SetupDlg);
            base.Refresh();
            this.SetupDlg = null;
        }

        public unsafe static AudioPodMessageDialog MessageDialog(object sender, sbyte* title, sbyte* message, int buttons)
        {
            return AudioPodPlayerForm.MessageDialog(sender, -1, title, message, buttons);
        }

        public unsafe static AudioPodMessageDialog MessageDialog(object sender, int seconds, sbyte* title, sbyte* message, int buttons)
        {
            AudioPodMessageDialog audioPodMessageDialog = new AudioPodMessageDialog();
            if (sender != null)
            {
                audioPodMessageDialog.CenterOnParent(sender);
                ((Form)sender).AddOwnedForm(audioPodMessageDialog);
            }
            audioPodMessageDialog.SetTitle(title);
            audioPodMessageDialog.SetMessage(message);
            audioPodMessageDialog.SetButtons(buttons);
            if (seconds > 0)
            {
                audioPodMessageDialog.SetSelfDestructTimer(seconds);
            }
            audioPodMessageDialog.Show();
            Application.DoEvents();
            return audioPodMessageDialog;
        }

        public unsafe static bool ConfirmDialog(object sender, sbyte* title, sbyte* message)
        {
            AudioPodMessageDialog audioPodMessageDialog;
            bool result = false;
            audioPodMessageDialog = new AudioPodMessageDialog();
            if (sender != null)
            {
                audioPodMessageDialog.CenterOnParent(sender);
                ((Form)sender).AddOwnedForm(audioPodMessageDialog);
            }
            audioPodMessageDialog.SetTitle(title);
            audioPodMessageDialog.SetMessage(message);
            audioPodMessageDialog.SetButtons(1);
            audioPodMessageDialog.AppendMessage("Are you sure you want to do this?");
            if (audioPodMessageDialog.ShowDialog() == DialogResult.OK)
            {
                result = true;
            }
            if (audioPodMessageDialog != null)
            {
                ((IDisposable)audioPodMessageDialog).Dispose();
            }
            return result;
        }

        public unsafe static bool ConfirmDialog(object sender, sbyte* title, apString* message)
        {
            NativeStringData* item;
            sbyte* messageText;
            bool result = false;
            if (message != null)
            {
                item = (NativeStringData*)((IntPtr)message + 12);
                if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                {
                    messageText = *(sbyte**)((IntPtr)item + 4);
                }
                else
                {
                    messageText = (sbyte*)((IntPtr)item + 4);
                }
                result = AudioPodPlayerForm.ConfirmDialog(sender, title, messageText);
            }
            return result;
        }

        private void ClickTagsWatchTimer_Tick(object sender, EventArgs e)
        {
            this.CheckClickTags();
        }

        private unsafe bool LoadTextAdvertisment(sbyte* filename, sbyte* url)
        {
            sbyte* text = Module1.ImportFileAsBuffer(filename);
            if (text == null)
            {
                return false;
            }
            Bitmap picture = new Bitmap(Math.Max(1, this.AdvertPictureBox.Width), Math.Max(1, this.AdvertPictureBox.Height));
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(Module1.ManagedText(text), this.Font, Brushes.Black, new RectangleF(2f, 2f, picture.Width - 4, picture.Height - 4));
            }
            Module1.free(text);
            this.AdvertPictureBox.BackgroundImage = picture;
            return true;
        }

        private unsafe void AdvertisingProcess()
        {
            bool show = false;
            bool unload = true;
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                apAdSet* adSet = this.CurrentAdSet;
                if (adSet != null && this.AdvertActive)
                {
                    int advertCount = *(int*)((IntPtr)adSet + 12);
                    if (advertCount > 0 && this.CurrentPlayerMode == 3)
                    {
                        int position = (int)(*(double*)((IntPtr)currentBook + 120));
                        int minute = position / 60;
                        int second = position - minute * 60;
                        int slots;
                        if (advertCount < 10)
                        {
                            slots = 10;
                        }
                        else
                        {
                            slots = advertCount;
                        }
                        apAdvert* advert = (apAdvert*)Module1.GetArrayItem((apArrayList*)adSet, minute % slots);
                        if (advert != null)
                        {
                            int showFrom = 60 - *(int*)((IntPtr)advert + 20);
                            if (advert != this.CurrentAdvertisment && second > showFrom)
                            {
                                this.DisplayAdvertisment(false);
                                this.UnloadAdvertisment();
                                this.LoadGraphicAdvertisment(advert);
                            }
                            if (advert == this.CurrentAdvertisment)
                            {
                                unload = false;
                                if (second > showFrom)
                                {
                                    show = true;
                                }
                            }
                        }
                    }
                    this.DisplayAdvertisment(show);
                    if (!unload)
                    {
                        return;
                    }
                }
            }
            this.UnloadAdvertisment();
        }

        private void DisplayAdvertisment(bool state)
        {
            if (this.AdvertPictureBox.BackgroundImage != null)
            {
                if (this.AdvertPictureBox.Visible != state)
                {
                    this.AdvertPictureBox.Visible = state;
                }
                this.AdvertPictureBox.Refresh();
            }
            else
            {
                this.AdvertPictureBox.Visible = false;
            }
        }

        private unsafe void UnloadAdvertisment()
        {
            this.DisplayAdvertisment(false);
            this.CurrentAdvertisment = null;
            this.AdvertPictureBox.Visible = false;
            Image backgroundImage = this.AdvertPictureBox.BackgroundImage;
            this.AdvertPictureBox.BackgroundImage = null;
            if (backgroundImage != null)
            {
                ((IDisposable)backgroundImage).Dispose();
            }
        }

        private unsafe void AdvertPictureBox_Click(object sender, EventArgs e)
        {
            apAdvert* currentAdvertisment = this.CurrentAdvertisment;
            if (currentAdvertisment != null)
            {
                apString* url = *(apString**)((IntPtr)currentAdvertisment + 28);
                if (url != null)
                {
                    NativeStringData* item = (NativeStringData*)((IntPtr)url + 12);
                    IntPtr chars;
                    if (16u <= (uint)(*(int*)((IntPtr)item + 24)))
                    {
                        chars = *(IntPtr*)((IntPtr)item + 4);
                    }
                    else
                    {
                        chars = (IntPtr)item + 4;
                    }
                    Module1.LaunchBrowser((sbyte*)chars);
                }
                this.ReportAdvertisingClickThrough(this.CurrentAdvertisment);
            }
        }

        private unsafe void BookBindingPictureBox_DoubleClick(object sender, EventArgs e)
        {
            Module1.LaunchSocialSpace(this.properties);
        }

        private void BookBindingPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.MouseTick = Module1.GetTickCount();
            this.MouseX = e.X;
            this.MouseY = e.Y;
            this.MouseDrag = true;
        }

        private void BookBindingPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.MouseDrag)
            {
                Point location = base.Location;
                int x = location.X - this.MouseX + e.X;
                Point location2 = base.Location;
                int y = location2.Y - this.MouseY + e.Y;
                Point location3 = new Point(x, y);
                base.Location = location3;
            }
        }

        private void BookBindingPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (Module1.GetTickCount() - this.MouseTick - 51u <= 348u)
            {
                if (this.CurrentPlayerMode != 3)
                {
                    this.SetPlayerMode(3);
                }
                else
                {
                    this.SetPlayerMode(2);
                }
            }
            this.MouseDrag = false;
        }

        private unsafe void CommunicationsButton_Click(object sender, EventArgs e)
        {
            int paused = (this.PauseComms == 0) ? 1 : 0;
            this.PauseComms = paused;
            apProfile* currentBook = this.CurrentBook;
            if (currentBook != null)
            {
                if (paused == 0)
                {
                    this.StartContentDownload();
                }
                else if (*(int*)((IntPtr)currentBook + 80) != 0)
                {
                    *(int*)((IntPtr)currentBook + 80) = 0;
                }
            }
        }

        private void CommStateTimer_Tick(object sender, EventArgs e)
        {
            this.DisplayCommunicationsState();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            this.DoHelp();
        }

        private void AudioPodPlayerForm_KeyDown(object sender, KeyEventArgs e)
        {
            this.ProcessKeyboardHit(e);
        }

        private void GeneralButton_Enter(object sender, EventArgs e)
        {
            if (this.ActiveControl != null && !AudioPodPlayerForm.MouseOverControl(this, (Control)sender))
            {
                AudioPodPlayerForm.CenterMousePointerOnControl(this, (Control)sender);
            }
        }

        private void FindButton_Click(object sender, EventArgs e)
        {
            this.LaunchFindDialog();
        }

        private void ImageWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.DownloadImageFiles();
        }

        private void eBookReaderButton_Click(object sender, EventArgs e)
        {
            this.LauncheBookReader(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DestroyUnmanagedMembers();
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
    }
}
