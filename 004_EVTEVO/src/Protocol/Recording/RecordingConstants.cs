/*
 * Holds the byte codes that identify the recording service and each of its ten message types.
 * Messages pass Service.Number and one MessageTypes code to their base constructor, and the case
 * labels in MessageSwitch repeat the same values.
 */
namespace EVTEVO.Protocol.Recording
{
    public class MessageTypes
    {
        public const byte RecordStatusRequest = 0x01;
        public const byte RecordStatus = 0x02;
        public const byte StartRecord = 0x03;
        public const byte StartRecordWithAttributes = 0x04;
        public const byte StopRecord = 0x05;
        public const byte NewFile = 0x06;
        public const byte Error = 0x07;
        public const byte FileStarted = 0x08;
        public const byte FileCompleted = 0x09;
        public const byte Warning = 0x0A;
    }

    public class Service
    {
        public const byte Number = 0x07;
    }
}
