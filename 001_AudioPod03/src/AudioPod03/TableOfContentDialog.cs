using System;
using System.Windows.Forms;

namespace AudioPod03
{
    public partial class TableOfContentDialog : System.Windows.Forms.Form
    {
        public TableOfContentDialog()
        {
            this.Text = "TableOfContentDialog";
        }

        public void SetSelectionByVirtualPosition(double position)
        {
            throw new NotImplementedException("the table of contents comes with its own issue");
        }
    }
}
