using System;

namespace EVTEVO.Protocol {
    /// <summary>
    /// Message class, carried in the header byte at HeaderIndex.MsgClass.
    /// </summary>
    public enum Classes : byte {
        Event = 1,
        Command = 2,
        Request = 3,
        Response = 4,
        Notification = 5,
        StandardRequest = 6
    }
}
