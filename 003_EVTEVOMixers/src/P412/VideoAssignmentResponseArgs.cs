/*
 * Decodes video assignment responses into pairs that link an audio input to a video input, two
 * bytes each; odd lengths leave the list empty and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class VideoAssignmentResponseArgs : MessageArgs
    {
        public List<VideoAssignment> VideoAssignments { get; }

        public VideoAssignmentResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.VideoAssignments = new List<VideoAssignment>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Example: data {1, 4} assigns video input 4 to audio input 1.
                    this.VideoAssignments.Add(new VideoAssignment()
                    {
                        AudioInput = msg.Data[i],
                        VideoInput = msg.Data[i + 1]
                    });
                }
            }
            catch
            {
                this.Valid = false;
            }
        }
    }
}
