using System;

namespace AudioPod03
{
    /// <summary>The illustration dialog's member that its file calls and no file held.</summary>
    public partial class AudioPodIllustrationDialog
    {
        public void ReleaseResources() { throw new NotImplementedException("illustrations come with their own issue"); }
    }
}
