/*
 * Decodes input status changes as pairs of a number and a raw status byte; the raw byte is kept
 * whole so that InStatusChange can split it into a status and a mute bit.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class InStatusChangeReportArgs : MessageArgs
    {
        public List<InStatusChange> InStatuses { get; }


        public InStatusChangeReportArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.InStatuses = new List<InStatusChange>();
                // Odd lengths leave the list empty; exceptions mark the args invalid.
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    this.InStatuses.Add(new InStatusChange()
                    {
                        Number = msg.Data[i],
                        Raw = msg.Data[i + 1]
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
