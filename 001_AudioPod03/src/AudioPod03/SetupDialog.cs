using System;
using System.Windows.Forms;

namespace AudioPod03
{
    public partial class SetupDialog : System.Windows.Forms.Form
    {
        public SetupDialog()
        {
            this.Text = "SetupDialog";
        }
    }
}
