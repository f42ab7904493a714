/*
 * Shows a fixed, centered dialog with no control box or taskbar entry, holding one stretched image
 * in a gray single-cell table. SetIntroArt installs a private copy of a caller's image and
 * releases the one it replaces, and Dispose frees the last copy.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AudioPod03
{
	public class IntroDialog : Form
	{
		private PictureBox IntroArtPictureBox = null;
		private TableLayoutPanel tableLayoutPanel1;

		private System.ComponentModel.Container components = null;

		public IntroDialog()
		{
			InitializeComponent();
		}

		protected unsafe override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (IntroArtPictureBox.BackgroundImage != null)
				{
					IntroArtPictureBox.BackgroundImage.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private unsafe void InitializeComponent()
		{
			this.IntroArtPictureBox = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			((System.ComponentModel.ISupportInitialize)(this.IntroArtPictureBox)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// IntroArtPictureBox
			// 
			this.IntroArtPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.IntroArtPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.IntroArtPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.IntroArtPictureBox.Location = new System.Drawing.Point(3, 3);
			this.IntroArtPictureBox.Margin = new System.Windows.Forms.Padding(0);
			this.IntroArtPictureBox.Name = "IntroArtPictureBox";
			this.IntroArtPictureBox.Size = new System.Drawing.Size(244, 294);
			this.IntroArtPictureBox.TabIndex = 0;
			this.IntroArtPictureBox.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Gray;
			this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.OutsetDouble;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Controls.Add(this.IntroArtPictureBox, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 6);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(250, 300);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// IntroDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(262, 312);
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "IntroDialog";
			this.Padding = new System.Windows.Forms.Padding(6);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.IntroArtPictureBox)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public unsafe void SetIntroArt( Image bmp )
		{
			// Copying lets the caller dispose its own image afterward without affecting what is
			// shown.
			Bitmap b = new Bitmap( bmp );
			Image old = IntroArtPictureBox.BackgroundImage;
			IntroArtPictureBox.BackgroundImage = b;
			// The old image is disposed only after the new one is installed, so the picture box
			// never points at a disposed image.
			if (old != null)
			{
				old.Dispose();
			}

			IntroArtPictureBox.Refresh();
		}

	}
}
