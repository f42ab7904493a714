/*
 * Shows a book illustration in a tool window next to a binding strip, with all controls built in
 * InitializeComponent. Dragging the strip moves the window, and double-clicking it passes the
 * shared properties pointer to Module1.LaunchSocialSpace. Clicking the illustration gives focus
 * back to myParentForm. KeyPreview routes every key press to ProcessKeyStroke: Alt+F4 closes the
 * window, and other keys go to the parent's ProcessKeyboardHit, so myParentForm must hold an
 * AudioPodPlayerForm before any input arrives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AudioPod03
{
    public partial class AudioPodIllustrationDialog : Form
    {
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel1;
        public PictureBox IllustrationPictureBox;
        private TableLayoutPanel tableLayoutPanel3;
        private PictureBox BookBindingPictureBox;
        private System.ComponentModel.Container components;

        public Form myParentForm;

        /// <summary>
        /// Grab point inside the strip, recorded on mouse down, so that MouseMove keeps that same
        /// point under the cursor.
        /// </summary>
        public Int32 MouseX;
        public Int32 MouseY;
        public Boolean MouseDrag;

        // Contains 'properties' from AudioPodPlayerForm
        unsafe public apProperties* properties;

        // Contains 'fileManager' from AudioPodPlayerForm
        unsafe public apFileManager* fileManager;

        // Contains 'globalServers' from AudioPodPlayerForm
        unsafe public apServerManager* globalServers;

        public AudioPodIllustrationDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AudioPodIllustrationDialog));
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.IllustrationPictureBox = new PictureBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.BookBindingPictureBox = new PictureBox();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.IllustrationPictureBox)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)(this.BookBindingPictureBox)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 62F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(361, 331);
            this.tableLayoutPanel2.TabIndex = 3;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.IllustrationPictureBox, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(65, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(293, 325);
            this.tableLayoutPanel1.TabIndex = 1;
            //
            // IllustrationPictureBox
            //
            this.IllustrationPictureBox.BackgroundImageLayout = ImageLayout.Stretch;
            this.IllustrationPictureBox.BorderStyle = BorderStyle.Fixed3D;
            this.IllustrationPictureBox.Dock = DockStyle.Fill;
            this.IllustrationPictureBox.Location = new Point(5, 5);
            this.IllustrationPictureBox.Name = "IllustrationPictureBox";
            this.IllustrationPictureBox.Size = new Size(283, 315);
            this.IllustrationPictureBox.TabIndex = 0;
            this.IllustrationPictureBox.TabStop = false;
            this.IllustrationPictureBox.MouseClick += new MouseEventHandler(this.IllustrationPictureBox_MouseClick);
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.CellBorderStyle = TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.BookBindingPictureBox, 0, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new Size(56, 325);
            this.tableLayoutPanel3.TabIndex = 2;
            //
            // BookBindingPictureBox
            //
            this.BookBindingPictureBox.BackgroundImage = ((Image)(resources.GetObject("BookBindingPictureBox.BackgroundImage")));
            this.BookBindingPictureBox.BackgroundImageLayout = ImageLayout.Stretch;
            this.BookBindingPictureBox.BorderStyle = BorderStyle.FixedSingle;
            this.BookBindingPictureBox.Cursor = Cursors.Hand;
            this.BookBindingPictureBox.Dock = DockStyle.Fill;
            this.BookBindingPictureBox.Location = new Point(5, 5);
            this.BookBindingPictureBox.Name = "BookBindingPictureBox";
            this.BookBindingPictureBox.Size = new Size(46, 315);
            this.BookBindingPictureBox.TabIndex = 49;
            this.BookBindingPictureBox.TabStop = false;
            this.BookBindingPictureBox.DoubleClick += new EventHandler(this.BookBindingPictureBox_DoubleClick);
            this.BookBindingPictureBox.MouseDown += new MouseEventHandler(this.BookBindingPictureBox_MouseDown);
            this.BookBindingPictureBox.MouseMove += new MouseEventHandler(this.BookBindingPictureBox_MouseMove);
            this.BookBindingPictureBox.MouseUp += new MouseEventHandler(this.BookBindingPictureBox_MouseUp);
            //
            // AudioPodIllustrationDialog
            //
            this.AccessibleName = "Illustrations";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(367, 337);
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "AudioPodIllustrationDialog";
            this.Padding = new Padding(3);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Audio Pod Audiobook Illustrations";
            this.KeyDown += new KeyEventHandler(this.AudioPodIllustrationDialog_KeyDown);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((ISupportInitialize)(this.IllustrationPictureBox)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((ISupportInitialize)(this.BookBindingPictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        private unsafe void BookBindingPictureBox_DoubleClick(object sender, EventArgs e)
        {
            Module1.LaunchSocialSpace(properties);
        }

        private void BookBindingPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            MouseX = e.X;
            MouseY = e.Y;
            MouseDrag = true;
        }

        private void BookBindingPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseDrag)
            {
                Point tempPoint = new Point();

                // With the window at (100,200), a grab at (10,50) and the mouse now at (15,52),
                // the new location is (105,202), so the window follows the cursor by (5,2).
                tempPoint.X = e.X + (Location.X - MouseX);
                tempPoint.Y = e.Y + (Location.Y - MouseY);

                Location = tempPoint;
            }
        }

        private void BookBindingPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDrag = false;
        }

        private void IllustrationPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            myParentForm.Focus();
        }

        unsafe private SByte* StringToCharBuffer(String str)
        {
            // A null string returns null without calling NativeText.
            SByte* convertedString = null;
            if (str != null)
            {
                convertedString = Module1.NativeText(str);
            }
            return convertedString;
        }

        private void ProcessKeyStroke(KeyEventArgs e)
        {
            // Dispatch based on which key was typed
            switch (e.KeyValue)
            {
                // "F4" closes the Popup Dialog
                case (Int32)Keys.F4:
                    // F4 pressed without Alt leaves the switch here and is not forwarded to the
                    // parent.
                    if (e.Alt == true)
                    {
                        Close();
                    }
                    break;

                // Remaining keys are sent to the Player Main Form
                default:
                    ((AudioPodPlayerForm)myParentForm).ProcessKeyboardHit(e);
                    break;
            }
        }

        private void AudioPodIllustrationDialog_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessKeyStroke(e);
        }

        protected unsafe override void Dispose(Boolean disposing)
        {
            try
            {
                // ReleaseResources runs only on explicit disposal, and base.Dispose still runs if
                // it throws.
                if (disposing)
                {
                    ReleaseResources();
                }
            }
            finally
            {
               base.Dispose(disposing);
            }
        }
    }
}
