using System;
using System.Windows.Forms;

namespace AudioPod03
{
    public partial class FindDialog : System.Windows.Forms.Form
    {
        public FindDialog()
        {
            this.Text = "FindDialog";
        }
    }
}
