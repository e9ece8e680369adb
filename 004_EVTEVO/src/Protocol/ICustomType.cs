using System;

namespace EVTEVO.Protocol {
    /// <summary>
    /// A record that writes and reads its own fields through a protocol stream.
    /// </summary>
    public interface ICustomType {
        void Write(IBasicTypeStream stream);
        void Read(IBasicTypeStream stream);
    }
}
