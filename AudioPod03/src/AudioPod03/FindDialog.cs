/*
 * A find dialog that builds its controls in code, searches the current book's index and
 * repositions the book. FindEntries loads the index through Module1, keeps the entries whose name
 * contains the typed text, ignoring case, and parses each entry's key as seconds. The positions
 * list stays parallel to the list box rows. Placeholder and unparsable rows get -1, which
 * MoveToSelection refuses to act on. Both methods cast myParentForm to AudioPodPlayerForm, so it
 * must be set to one before either runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>
    /// Finds the entries of the current book's index (Books/NOLOT/index.xml) whose name holds
    /// the text typed, lists them, and moves the book to a chosen one where the index gives its
    /// position.
    /// </summary>
    public partial class FindDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// This field must hold the AudioPodPlayerForm before a search or a move, otherwise the
        /// casts throw.
        /// </summary>
        public Form myParentForm;
        public readonly TextBox FindTextBox = new TextBox();
        public readonly ListBox ResultListBox = new ListBox();
        private readonly Button FindButton = new Button();
        /// <summary>
        /// The list holds one value per list box row, in the same order. A value of -1 marks a row
        /// with no usable position.
        /// </summary>
        private readonly System.Collections.Generic.List<double> positions = new System.Collections.Generic.List<double>();

        public FindDialog()
        {
            this.Text = "Find";
            this.ClientSize = new Size(280, 260);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;
            // With Manual, the dialog appears wherever the caller sets its Location.
            this.StartPosition = FormStartPosition.Manual;
            this.FindButton.Text = "Find";
            this.FindButton.Dock = DockStyle.Right;
            this.FindButton.Click += new EventHandler(this.FindButton_Click);
            this.FindTextBox.Dock = DockStyle.Fill;
            this.FindTextBox.KeyDown += new KeyEventHandler(this.FindTextBox_KeyDown);
            Panel top = new Panel();
            top.Dock = DockStyle.Top;
            top.Height = 26;
            top.Controls.Add(this.FindTextBox);
            // The text box (Fill) is added before the button (Right), so the button takes the
            // right edge and the text box fills the rest.
            top.Controls.Add(this.FindButton);
            this.ResultListBox.Dock = DockStyle.Fill;
            this.ResultListBox.IntegralHeight = false;
            this.ResultListBox.DoubleClick += new EventHandler(this.ResultListBox_DoubleClick);
            this.ResultListBox.KeyDown += new KeyEventHandler(this.ResultListBox_KeyDown);
            // The Fill list box is added before the Top panel, so the panel claims the top strip
            // and the list fills what is left.
            this.Controls.Add(this.ResultListBox);
            this.Controls.Add(top);
            // AcceptButton makes Enter act as a click on Find anywhere in the form.
            this.AcceptButton = this.FindButton;
            this.ActiveControl = this.FindTextBox;
        }

        private void FindButton_Click(object sender, EventArgs e)
        {
            this.FindEntries();
        }

        private void FindTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.FindEntries();
                e.Handled = true;
            }
        }

        private void ResultListBox_DoubleClick(object sender, EventArgs e)
        {
            this.MoveToSelection();
        }

        private void ResultListBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.MoveToSelection();
            }
        }

        /// <summary>Lists the index entries of the current book whose name holds the typed text.</summary>
        public unsafe void FindEntries()
        {
            AudioPodPlayerForm player = (AudioPodPlayerForm)this.myParentForm;
            this.ResultListBox.Items.Clear();
            this.positions.Clear();
            // With no current book, the list is left empty and nothing is loaded.
            if (player.CurrentBook == null)
            {
                return;
            }
            apIndex* index = Module1.LoadIndex(player.fileManager, *(apString**)((IntPtr)player.CurrentBook + 12));
            if (index == null)
            {
                this.ResultListBox.Items.Add("This book has no index");
                // Placeholder rows get -1 in positions so the two lists stay aligned and choosing
                // the row does nothing.
                this.positions.Add(-1.0);
                return;
            }
            // After trimming, an empty search matches every entry, because IndexOf with an empty
            // string returns 0.
            string wanted = this.FindTextBox.Text.Trim();
            for (int entry = 0; entry < *(int*)((IntPtr)index + 12); entry++)
            {
                apIndexEntry* item = (apIndexEntry*)Module1.GetArrayItem((apArrayList*)index, entry);
                string name = Module1.ManagedText(Module1.GetCString(*(apString**)((IntPtr)item + 16)));
                if (name.IndexOf(wanted, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                double position;
                string key = Module1.ManagedText(Module1.GetCString(*(apString**)((IntPtr)item + 20)));
                // The key is parsed with the invariant culture. A key that does not parse gets -1,
                // so the row shows no time and cannot be chosen.
                if (!double.TryParse(key, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out position))
                {
                    position = -1.0;
                }
                // The row is indented by two spaces per unit of the int stored at that offset. A
                // name "Chapter 2" with key "125.7" shows as "Chapter 2   00:02:05".
                this.ResultListBox.Items.Add(new string(' ', 2 * *(int*)((IntPtr)item + 12)) + name + (position >= 0.0 ? "   " + TimeSpan.FromSeconds(Math.Floor(position)) : ""));
                this.positions.Add(position);
            }
            if (this.ResultListBox.Items.Count == 0)
            {
                this.ResultListBox.Items.Add("Not found");
                this.positions.Add(-1.0);
            }
            // The index is destroyed after every search. The early returns above happen only when
            // no index was loaded.
            Module1.DestroyIndex(index);
        }

        /// <summary>Moves the book to the chosen entry, where the index gives its position.</summary>
        public void MoveToSelection()
        {
            int chosen = this.ResultListBox.SelectedIndex;
            // SelectedIndex is -1 when no row is selected. Together with the range check and the
            // -1 placeholders, this means only real positions move the book.
            if (chosen >= 0 && chosen < this.positions.Count && this.positions[chosen] >= 0.0)
            {
                ((AudioPodPlayerForm)this.myParentForm).RepositionBook(this.positions[chosen]);
            }
        }
    }
}
