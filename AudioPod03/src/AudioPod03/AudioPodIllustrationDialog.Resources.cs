using System;

namespace AudioPod03
{
    /// <summary>The illustration dialog's release of its picture.</summary>
    public partial class AudioPodIllustrationDialog
    {
        /// <summary>Lets the shown picture go.</summary>
        public void ReleaseResources()
        {
            System.Drawing.Image picture = this.IllustrationPictureBox.BackgroundImage;
            this.IllustrationPictureBox.BackgroundImage = null;
            this.IllustrationPictureBox.Tag = null;
            if (picture != null)
            {
                picture.Dispose();
            }
        }
    }
}
