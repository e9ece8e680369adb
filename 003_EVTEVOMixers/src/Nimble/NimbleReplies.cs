using System;
using EVTEVO.Mixers.HIDMixers;

namespace EVTEVO.Mixers.Nimble
{
    /// <summary>
    /// An input enable reply: the input in Parameters[0], the enable flag in Data[0].
    /// </summary>
    public class NimbleInputEnableResponseReceivedArgs : MessageReceivedArgs
    {
        public NimbleInputEnableResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public Int32 Input
        {
            get { return Message.Parameters[0]; }
        }

        public Boolean Enabled
        {
            get { return Message.Data[0] != 0; }
        }
    }

    /// <summary>
    /// An input type reply. An enable reply carries enable, type, preamp and gain; a type reply
    /// starts at the type.
    /// </summary>
    public class NimbleInputTypeResponseReceivedArgs : MessageReceivedArgs
    {
        public NimbleInputTypeResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        private Int32 Offset
        {
            get { return (Message.Command == HIDCommandIDs.GetInputEnable || Message.Command == HIDCommandIDs.SetInputEnable) ? 1 : 0; }
        }

        public Int32 Input
        {
            get { return Message.Parameters[0]; }
        }

        public AudioInputTypes Type
        {
            get { return (AudioInputTypes)Message.Data[Offset]; }
        }

        public NimblePreampGains PreAmpGain
        {
            get { return (NimblePreampGains)Message.Data[Offset + 1]; }
        }

        public Int32 Gain
        {
            get { return Message.Data[Offset + 2]; }
        }
    }

    /// <summary>
    /// A button action reply: the input in Parameters[0], the action in Data[0].
    /// </summary>
    public class NimbleButtonActionResponseReceivedArgs : MessageReceivedArgs
    {
        public NimbleButtonActionResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public Int32 Input
        {
            get { return Message.Parameters[0]; }
        }

        public NimbleMicActions Action
        {
            get { return (NimbleMicActions)Message.Data[0]; }
        }
    }

    /// <summary>
    /// An LED pattern reply: the pattern in Parameters[0] and its five NimbleLEDPattern bytes.
    /// </summary>
    public class MicLEDPatternResponseReceivedArgs : MessageReceivedArgs
    {
        public MicLEDPatternResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public MicLEDPatternIDs PatternID
        {
            get { return (MicLEDPatternIDs)Message.Parameters[0]; }
        }

        public LEDPattern Pattern
        {
            get { return new LEDPattern { CyclesAmount = Message.Data[0], OnTime = Message.Data[1], OffTime = Message.Data[2] }; }
        }
    }

    /// <summary>
    /// A buzzer pattern reply: the pattern in Parameters[0] and its six NimbleBuzzerPattern bytes.
    /// </summary>
    public class BuzzerPatternResponseReceivedArgs : MessageReceivedArgs
    {
        public BuzzerPatternResponseReceivedArgs(HIDCommandMessage message)
        {
            this.Message = message;
        }

        public BuzzerPatternIDs PatternID
        {
            get { return (BuzzerPatternIDs)Message.Parameters[0]; }
        }

        public BuzzerPattern Pattern
        {
            get { return new BuzzerPattern { CyclesAmount = Message.Data[0], OnTime = Message.Data[1], OffTime = Message.Data[2], PauseTime = Message.Data[3] }; }
        }
    }
}
