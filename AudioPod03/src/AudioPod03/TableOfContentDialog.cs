using System;
using System.Drawing;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>
    /// The book's table of contents: one line a part with its start time, the part under the
    /// position selected as it moves; choosing a line moves the book to that part.
    /// </summary>
    public partial class TableOfContentDialog : System.Windows.Forms.Form
    {
        public Form myParentForm;
        private readonly ListBox PartListBox = new ListBox();
        private bool selecting;

        public TableOfContentDialog()
        {
            this.Text = "Table of Contents";
            this.ClientSize = new Size(260, 300);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.KeyPreview = true;
            this.PartListBox.Dock = DockStyle.Fill;
            this.PartListBox.IntegralHeight = false;
            this.PartListBox.SelectedIndexChanged += new EventHandler(this.PartListBox_SelectedIndexChanged);
            this.Controls.Add(this.PartListBox);
            this.KeyDown += new KeyEventHandler(this.TableOfContentDialog_KeyDown);
        }

        /// <summary>Up and Down move in the list; the other keys go to the player.</summary>
        private void TableOfContentDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Up && e.KeyCode != Keys.Down)
            {
                ((AudioPodPlayerForm)this.myParentForm).ProcessKeyboardHit(e);
            }
        }

        /// <summary>Lists the parts of the player's current book.</summary>
        public unsafe void LoadParts()
        {
            this.selecting = true;
            this.PartListBox.Items.Clear();
            apProfile* book = ((AudioPodPlayerForm)this.myParentForm).CurrentBook;
            if (book != null)
            {
                int count = *(int*)((IntPtr)book + 64);
                for (int part = 0; part < count; part++)
                {
                    double start = *(double*)((IntPtr)Module1.GetAudioPart(book, part) + 32);
                    this.PartListBox.Items.Add("Part " + (part + 1) + "   " + TimeSpan.FromSeconds(Math.Floor(start)).ToString());
                }
            }
            this.selecting = false;
        }

        /// <summary>Selects the part that holds the book position.</summary>
        public unsafe void SetSelectionByVirtualPosition(double position)
        {
            apProfile* book = ((AudioPodPlayerForm)this.myParentForm).CurrentBook;
            if (book == null || this.PartListBox.Items.Count != *(int*)((IntPtr)book + 64))
            {
                this.LoadParts();
            }
            if (book == null || this.PartListBox.Items.Count == 0)
            {
                return;
            }
            int part = Module1.FindPartIndexAt(book, position);
            if (this.PartListBox.SelectedIndex != part)
            {
                this.selecting = true;
                this.PartListBox.SelectedIndex = part;
                this.selecting = false;
            }
        }

        private void PartListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.selecting && this.PartListBox.SelectedIndex >= 0)
            {
                ((AudioPodPlayerForm)this.myParentForm).RepositionBookToPart(this.PartListBox.SelectedIndex);
            }
        }
    }
}
