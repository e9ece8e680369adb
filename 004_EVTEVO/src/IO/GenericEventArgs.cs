/*
 * Event data carrying one typed value, such as a message or exception, in Args.
 */
using System;

namespace EVTEVO.IO
{
    public class GenericEventArgs<MessageType> : EventArgs
    {
        public MessageType Args {
                get; set; }
    }
}
