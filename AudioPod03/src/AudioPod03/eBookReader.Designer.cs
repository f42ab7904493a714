namespace AudioPod03
{
    partial class eBookReader
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseManagedResources();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AudioPod03.eBookReader));
            this.BackgroundDownloadWorker = new System.ComponentModel.BackgroundWorker();
            this.IdleCommunicationsTimer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.BookmarkLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.PageHolderLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.RenderedPagePictureBox = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.CloseDialogButton = new System.Windows.Forms.Button();
            this.NextChapterButton = new System.Windows.Forms.Button();
            this.NextPageButton = new System.Windows.Forms.Button();
            this.PrevPageButton = new System.Windows.Forms.Button();
            this.PrevChapterButton = new System.Windows.Forms.Button();
            this.SpeakerButton = new System.Windows.Forms.Button();
            this.BookHeaderLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.BookBindingPictureBox = new System.Windows.Forms.PictureBox();
            this.PageLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.PageHolderLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RenderedPagePictureBox)).BeginInit();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).BeginInit();
            this.SuspendLayout();
            //
            // BackgroundDownloadWorker
            //
            this.BackgroundDownloadWorker.WorkerSupportsCancellation = true;
            this.BackgroundDownloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundDownloadWorker_DoWork);
            //
            // IdleCommunicationsTimer
            //
            this.IdleCommunicationsTimer.Enabled = true;
            this.IdleCommunicationsTimer.Interval = 1000;
            this.IdleCommunicationsTimer.Tick += new System.EventHandler(this.IdleCommunicationsTimer_Tick);
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel2.TabIndex = 0;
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
            this.tableLayoutPanel1.Size = new System.Drawing.Size(132, 94);
            this.tableLayoutPanel1.TabIndex = 1;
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
            this.BookmarkLayoutPanel.Size = new System.Drawing.Size(128, 90);
            this.BookmarkLayoutPanel.TabIndex = 0;
            //
            // tableLayoutPanel4
            //
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.PageHolderLayoutPanel, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(4, 2);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(498, 580);
            this.tableLayoutPanel4.TabIndex = 8;
            //
            // PageHolderLayoutPanel
            //
            this.PageHolderLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.PageHolderLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.PageHolderLayoutPanel.ColumnCount = 1;
            this.PageHolderLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PageHolderLayoutPanel.Controls.Add(this.RenderedPagePictureBox, 0, 1);
            this.PageHolderLayoutPanel.Controls.Add(this.panel2, 0, 2);
            this.PageHolderLayoutPanel.Controls.Add(this.BookHeaderLabel, 0, 0);
            this.PageHolderLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PageHolderLayoutPanel.Location = new System.Drawing.Point(65, 3);
            this.PageHolderLayoutPanel.Name = "PageHolderLayoutPanel";
            this.PageHolderLayoutPanel.RowCount = 3;
            this.PageHolderLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.PageHolderLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PageHolderLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.PageHolderLayoutPanel.Size = new System.Drawing.Size(430, 574);
            this.PageHolderLayoutPanel.TabIndex = 3;
            //
            // RenderedPagePictureBox
            //
            this.RenderedPagePictureBox.BackColor = System.Drawing.Color.White;
            this.RenderedPagePictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.RenderedPagePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RenderedPagePictureBox.Location = new System.Drawing.Point(2, 44);
            this.RenderedPagePictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.RenderedPagePictureBox.Name = "RenderedPagePictureBox";
            this.RenderedPagePictureBox.Size = new System.Drawing.Size(426, 486);
            this.RenderedPagePictureBox.TabIndex = 0;
            this.RenderedPagePictureBox.TabStop = false;
            this.RenderedPagePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RenderedPagePictureBox_MouseDown);
            this.RenderedPagePictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RenderedPagePictureBox_MouseMove);
            this.RenderedPagePictureBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.RenderedPagePictureBox_MouseDoubleClick);
            this.RenderedPagePictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RenderedPagePictureBox_MouseClick);
            this.RenderedPagePictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RenderedPagePictureBox_MouseUp);
            //
            // panel2
            //
            this.panel2.Controls.Add(this.CloseDialogButton);
            this.panel2.Controls.Add(this.NextChapterButton);
            this.panel2.Controls.Add(this.NextPageButton);
            this.panel2.Controls.Add(this.PrevPageButton);
            this.panel2.Controls.Add(this.PrevChapterButton);
            this.panel2.Controls.Add(this.SpeakerButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(5, 535);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(420, 34);
            this.panel2.TabIndex = 0;
            //
            // CloseDialogButton
            //
            this.CloseDialogButton.AccessibleDescription = "Exit Button";
            this.CloseDialogButton.Image = ((System.Drawing.Image)(resources.GetObject("CloseDialogButton.Image")));
            this.CloseDialogButton.Location = new System.Drawing.Point(366, 4);
            this.CloseDialogButton.Name = "CloseDialogButton";
            this.CloseDialogButton.Size = new System.Drawing.Size(44, 27);
            this.CloseDialogButton.TabIndex = 5;
            this.CloseDialogButton.UseVisualStyleBackColor = true;
            this.CloseDialogButton.Click += new System.EventHandler(this.CloseDialoogButton_Click);
            //
            // NextChapterButton
            //
            this.NextChapterButton.AccessibleDescription = "Next Chapter";
            this.NextChapterButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.NextChapterButton.Image = ((System.Drawing.Image)(resources.GetObject("NextChapterButton.Image")));
            this.NextChapterButton.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.NextChapterButton.Location = new System.Drawing.Point(264, 4);
            this.NextChapterButton.Name = "NextChapterButton";
            this.NextChapterButton.Size = new System.Drawing.Size(48, 27);
            this.NextChapterButton.TabIndex = 4;
            this.NextChapterButton.Text = ">>";
            this.NextChapterButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.NextChapterButton.UseVisualStyleBackColor = true;
            this.NextChapterButton.Click += new System.EventHandler(this.NextChapterButton_Click);
            //
            // NextPageButton
            //
            this.NextPageButton.AccessibleDescription = "Next Page";
            this.NextPageButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.NextPageButton.Image = ((System.Drawing.Image)(resources.GetObject("NextPageButton.Image")));
            this.NextPageButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.NextPageButton.Location = new System.Drawing.Point(202, 4);
            this.NextPageButton.Name = "NextPageButton";
            this.NextPageButton.Size = new System.Drawing.Size(48, 27);
            this.NextPageButton.TabIndex = 3;
            this.NextPageButton.Text = ">";
            this.NextPageButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.NextPageButton.UseVisualStyleBackColor = true;
            this.NextPageButton.Click += new System.EventHandler(this.NextPageButton_Click);
            //
            // PrevPageButton
            //
            this.PrevPageButton.AccessibleDescription = "Previous Page";
            this.PrevPageButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.PrevPageButton.Image = ((System.Drawing.Image)(resources.GetObject("PrevPageButton.Image")));
            this.PrevPageButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.PrevPageButton.Location = new System.Drawing.Point(150, 4);
            this.PrevPageButton.Name = "PrevPageButton";
            this.PrevPageButton.Size = new System.Drawing.Size(48, 27);
            this.PrevPageButton.TabIndex = 2;
            this.PrevPageButton.Text = "<";
            this.PrevPageButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PrevPageButton.UseVisualStyleBackColor = true;
            this.PrevPageButton.Click += new System.EventHandler(this.PrevPageButton_Click);
            //
            // PrevChapterButton
            //
            this.PrevChapterButton.AccessibleDescription = "Previous Chapter";
            this.PrevChapterButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.PrevChapterButton.Image = ((System.Drawing.Image)(resources.GetObject("PrevChapterButton.Image")));
            this.PrevChapterButton.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.PrevChapterButton.Location = new System.Drawing.Point(86, 4);
            this.PrevChapterButton.Name = "PrevChapterButton";
            this.PrevChapterButton.Size = new System.Drawing.Size(48, 27);
            this.PrevChapterButton.TabIndex = 1;
            this.PrevChapterButton.Text = "<<";
            this.PrevChapterButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PrevChapterButton.UseVisualStyleBackColor = true;
            this.PrevChapterButton.Click += new System.EventHandler(this.PrevChapterButton_Click);
            //
            // SpeakerButton
            //
            this.SpeakerButton.AccessibleDescription = "Toggle Audio On or Off";
            this.SpeakerButton.BackColor = System.Drawing.SystemColors.Control;
            this.SpeakerButton.Image = ((System.Drawing.Image)(resources.GetObject("SpeakerButton.Image")));
            this.SpeakerButton.Location = new System.Drawing.Point(2, 4);
            this.SpeakerButton.Name = "SpeakerButton";
            this.SpeakerButton.Size = new System.Drawing.Size(44, 27);
            this.SpeakerButton.TabIndex = 0;
            this.SpeakerButton.UseVisualStyleBackColor = false;
            this.SpeakerButton.Click += new System.EventHandler(this.SpeakerButton_Click);
            //
            // BookHeaderLabel
            //
            this.BookHeaderLabel.AutoSize = true;
            this.BookHeaderLabel.BackColor = System.Drawing.Color.White;
            this.BookHeaderLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BookHeaderLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BookHeaderLabel.Location = new System.Drawing.Point(2, 2);
            this.BookHeaderLabel.Margin = new System.Windows.Forms.Padding(0);
            this.BookHeaderLabel.Name = "BookHeaderLabel";
            this.BookHeaderLabel.Size = new System.Drawing.Size(426, 40);
            this.BookHeaderLabel.TabIndex = 7;
            this.BookHeaderLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // tableLayoutPanel6
            //
            this.tableLayoutPanel6.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.BookBindingPictureBox, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(56, 574);
            this.tableLayoutPanel6.TabIndex = 2;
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
            this.BookBindingPictureBox.Size = new System.Drawing.Size(46, 564);
            this.BookBindingPictureBox.TabIndex = 49;
            this.BookBindingPictureBox.TabStop = false;
            this.BookBindingPictureBox.DoubleClick += new System.EventHandler(this.BookBindingPictureBox_DoubleClick);
            this.BookBindingPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseDown);
            this.BookBindingPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseMove);
            this.BookBindingPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BookBindingPictureBox_MouseUp);
            //
            // PageLayoutPanel
            //
            this.PageLayoutPanel.BackColor = System.Drawing.Color.White;
            this.PageLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.PageLayoutPanel.Location = new System.Drawing.Point(522, 46);
            this.PageLayoutPanel.Name = "PageLayoutPanel";
            this.PageLayoutPanel.Padding = new System.Windows.Forms.Padding(8, 2, 8, 2);
            this.PageLayoutPanel.Size = new System.Drawing.Size(413, 480);
            this.PageLayoutPanel.TabIndex = 10;
            this.PageLayoutPanel.Visible = false;
            //
            // eBookReader
            //
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(506, 585);
            this.ControlBox = false;
            this.Controls.Add(this.PageLayoutPanel);
            this.Controls.Add(this.tableLayoutPanel4);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "eBookReader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "eBookReader";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.eBookReader_DragDrop);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.eBookReader_MouseUp);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.eBookReader_DragEnter);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.eBookReader_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.eBookReader_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.eBookReader_MouseDown);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.PageHolderLayoutPanel.ResumeLayout(false);
            this.PageHolderLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.RenderedPagePictureBox)).EndInit();
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BookBindingPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
