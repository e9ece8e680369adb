/*
 * Decodes a common mode group response into number and group pairs, casting each group byte to
 * CommonModeGroup; odd lengths leave the list empty and exceptions mark the args invalid.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class CommonModeGroupResponseArgs : MessageArgs
    {
        public List<InputCommonModeGroup> CommonModeGroups { get; }


        public CommonModeGroupResponseArgs(P412Message msg) : base(msg)
        {
            try
            {
                CommonModeGroups = new List<InputCommonModeGroup>();
                if (msg.Length%2 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 2)
                {
                    // Example: data {3, 1, 4, 1} puts numbers 3 and 4 both in group value 1.
                    this.CommonModeGroups.Add(new InputCommonModeGroup()
                    {
                        Number = msg.Data[i],
                        CommonModeGroup = (CommonModeGroup) msg.Data[i + 1]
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
