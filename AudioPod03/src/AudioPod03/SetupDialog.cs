/*
 * Builds a two-column form of setting names and value boxes from the player's native property
 * list, and writes every box back into that list and out to the settings folder when Save is
 * pressed. The form reaches its data through its owner, which must be the player form. Before
 * writing, a changed Workspace value is checked: the user confirms it, the message dialog moves
 * the old folder's content, and a refusal or a failed move puts the old path back so that it is
 * the one saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AudioPod03
{
    /// <summary>
    /// Shows the player's settings and saves a change to AudioPod.ini, which the running player
    /// then reads; where the workspace changes, its content is moved there first.
    /// </summary>
    public partial class SetupDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds a label and a text box for each setting; the first column is a fixed 100 pixels
        /// and the second takes the rest of the width.
        /// </summary>
        private readonly TableLayoutPanel SettingsPanel = new TableLayoutPanel();
        private readonly Button SaveButton = new Button();
        private readonly Button CloseButton = new Button();

        public SetupDialog()
        {
            this.Text = "Setup";
            this.ClientSize = new Size(360, 280);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.SettingsPanel.Dock = DockStyle.Fill;
            this.SettingsPanel.ColumnCount = 2;
            this.SettingsPanel.AutoScroll = true;
            this.SettingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100f));
            this.SettingsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 32;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            // The strip flows right to left, so Close, added first, sits at the right edge with
            // Save to its left.
            buttons.Controls.Add(this.CloseButton);
            buttons.Controls.Add(this.SaveButton);
            // The filled panel is added before the bottom strip so the strip takes its 32 pixels
            // first and the panel fills only what is left.
            this.Controls.Add(this.SettingsPanel);
            this.Controls.Add(buttons);
            this.Load += new EventHandler(this.SetupDialog_Load);
        }

        private void SetupDialog_Load(object sender, EventArgs e)
        {
            this.LoadSettings();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            this.SaveSettings();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private AudioPodPlayerForm Player
        {
            // Casts Owner, so the dialog must be shown with the player form as its owner or every
            // read through Player fails.
            get { return (AudioPodPlayerForm)this.Owner; }
        }

        /// <summary>A line a setting: its name and a box with its value.</summary>
        public unsafe void LoadSettings()
        {
            // Clearing first lets a reload replace the rows instead of adding a second set.
            this.SettingsPanel.Controls.Clear();
            apProperties* properties = this.Player.properties;
            // Walks the property list from its last index down to 0, so rows appear in the reverse
            // of the list's index order.
            for (int index = *(int*)((IntPtr)properties + 12) - 1; index >= 0; index--)
            {
                apNameValuePair* pair = (apNameValuePair*)Module1.GetArrayItem((apArrayList*)properties, index);
                string name = Module1.ManagedText(Module1.GetCString(Module1.GetNameValueName(pair)));
                apString* value = Module1.GetNameValueValue(pair);
                Label label = new Label();
                label.Text = name;
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
                TextBox box = new TextBox();
                // SaveSettings uses the box name as the property key and finds the Workspace box
                // by it.
                box.Name = name;
                // A setting with no value shows as an empty box, and Save then writes it back as
                // an empty string.
                box.Text = value == null ? "" : Module1.ManagedText(Module1.GetCString(value));
                box.Dock = DockStyle.Fill;
                this.SettingsPanel.Controls.Add(label);
                this.SettingsPanel.Controls.Add(box);
            }
        }

        /// <summary>
        /// Saves the values shown to AudioPod.ini; a new workspace folder first gets the old one's
        /// content (where the user agrees) through the message dialog's relocation.
        /// </summary>
        public unsafe void SaveSettings()
        {
            AudioPodPlayerForm player = this.Player;
            apProperties* properties = player.properties;
            string oldWorkspace = Module1.WorkspaceFolder(properties);
            Control[] box = this.SettingsPanel.Controls.Find("Workspace", false);
            // With no Workspace box the new value equals the old one, so no move is offered.
            string newWorkspace = box.Length > 0 ? box[0].Text.Trim() : oldWorkspace;
            // A path that differs only in letter case or a trailing separator still counts as a
            // change here.
            if (!string.IsNullOrEmpty(oldWorkspace) && !string.IsNullOrEmpty(newWorkspace) && oldWorkspace != newWorkspace && Directory.Exists(oldWorkspace))
            {
                sbyte* title = Module1.NativeText("Workspace");
                sbyte* message = Module1.NativeText("Move the workspace to " + newWorkspace + "?");
                bool move = AudioPodPlayerForm.ConfirmDialog(this, title, message);
                if (move)
                {
                    AudioPodMessageDialog dialog = AudioPodPlayerForm.MessageDialog(this, title, message, 0);
                    move = dialog.ReLocateWorkspace(oldWorkspace, newWorkspace);
                    dialog.Close();
                }
                Module1.free(title);
                Module1.free(message);
                if (!move)
                {
                    // Restoring the old path makes the loop below save the workspace that still
                    // holds the content.
                    box[0].Text = oldWorkspace;
                }
                else
                {
                    // Where the workspace was the settings folder, the move took the watched folder away.
                    Directory.CreateDirectory(player.SettingsFolder);
                    // Turning events off and on again restarts the watcher on the recreated
                    // folder.
                    player.InitFileWatcher.EnableRaisingEvents = false;
                    player.InitFileWatcher.EnableRaisingEvents = true;
                }
            }
            // Every box is written, changed or not; labels are skipped, and each native name and
            // value is freed right after SetProperty.
            foreach (Control control in this.SettingsPanel.Controls)
            {
                if (control is TextBox)
                {
                    sbyte* name = Module1.NativeText(control.Name);
                    sbyte* value = Module1.NativeText(control.Text.Trim());
                    Module1.SetProperty(properties, name, value);
                    Module1.free(name);
                    Module1.free(value);
                }
            }
            Module1.SaveSettings(properties, player.SettingsFolder);
        }
    }
}
