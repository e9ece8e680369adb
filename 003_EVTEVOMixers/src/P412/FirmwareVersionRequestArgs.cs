/*
 * Decodes firmware versions as four-byte records: a component type, then the major, minor and
 * revision numbers.
 */
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    public class FirmwareVersionRequestArgs : MessageArgs
    {
        public List<ComponentVersion> Versions { get; }


        public FirmwareVersionRequestArgs(P412Message msg) : base(msg)
        {
            try
            {
                this.Versions = new List<ComponentVersion>();
                // A length that is not a multiple of four leaves the list empty; for example, 8
                // bytes give two versions and 6 bytes give none.
                if (msg.Length%4 != 0)
                {
                    return;
                }
                for (int i = 0; i < msg.Length; i += 4)
                {
                    // Example: {1, 2, 0, 5} gives the Audio component at version 2.0.5.
                    this.Versions.Add(new ComponentVersion()
                    {
                        Component = (ComponentType) msg.Data[i],
                        VersionMajor = msg.Data[i+1],
                        VersionMinor = msg.Data[i+2],
                        VersionRevision = msg.Data[i+3]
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
