/*
 * Lays out a fixed-size, centered window with no control box or taskbar entry, holding one bitmap
 * stretched inside a single-cell gray table panel. Callers create the form, then call SetImage to
 * swap the background image and repaint it immediately.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenviTiaLoader
{
	public class IntroDialog : Form
	{
		public IntroDialog()
		{
			bool initialized = false;
			try
			{
				this.InitializeComponent();
				initialized = true;
			}
			finally
			{
				// If InitializeComponent threw, the partly built form is disposed before the
				// exception propagates.
				if (!initialized)
				{
					base.Dispose(true);
				}
			}
		}

		private void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			((ISupportInitialize)this.pictureBox1).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			base.SuspendLayout();
			this.pictureBox1.BackgroundImageLayout = ImageLayout.Stretch;
			this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox1.Dock = DockStyle.Fill;
			this.pictureBox1.Location = new Point(3, 3);
			this.pictureBox1.Margin = new Padding(1);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(231, 281);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.tableLayoutPanel1.BackColor = Color.Gray;
			this.tableLayoutPanel1.CellBorderStyle = TableLayoutPanelCellBorderStyle.Outset;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new Point(5, 5);
			this.tableLayoutPanel1.Margin = new Padding(1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
			this.tableLayoutPanel1.Size = new Size(237, 287);
			this.tableLayoutPanel1.TabIndex = 1;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImageLayout = ImageLayout.Stretch;
			base.ClientSize = new Size(247, 297);
			base.ControlBox = false;
			base.Controls.Add(this.tableLayoutPanel1);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Name = "IntroDialog";
			base.Padding = new Padding(5);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			((ISupportInitialize)this.pictureBox1).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		public void SetImage(Bitmap img)
		{
			this.pictureBox1.BackgroundImage = img;
			this.pictureBox1.Refresh();
			this.Refresh();
		}

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					IContainer container = this.components;
					if (container != null)
					{
						container.Dispose();
					}
				}
				finally
				{
					// Runs even when disposing the container throws, so the base form's resources
					// are still released.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private PictureBox pictureBox1;

		private TableLayoutPanel tableLayoutPanel1;

		private IContainer components;
	}
}
