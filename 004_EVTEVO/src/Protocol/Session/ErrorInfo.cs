/*
 * Error details of a short code, a text and a device Guid, serialized as an ICustomType. Write and
 * Read handle the three fields in the same fixed order: code, text, device. The setters store
 * values without validation, and reading assigns straight into the fields.
 */
using System;

namespace EVTEVO.Protocol.Session
{
    public class ErrorInfo : ICustomType
    {
        private short errorCode;
        public short ErrorCode
        {
            get { return errorCode; }
            set { if (errorCode != value) { errorCode = value; } }
        }

        private string errorText = "";
        public string ErrorText
        {
            get { return errorText; }
            set { if (errorText != value) { errorText = value; } }
        }

        private Guid deviceID;
        public Guid DeviceID
        {
            get { return deviceID; }
            set { if (deviceID != value) { deviceID = value; } }
        }

        public ErrorInfo()
        {
        }

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(errorCode);
            stream.Write(errorText);
            stream.Write(deviceID);
        }
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out errorCode);
            stream.Read(out errorText);
            stream.Read(out deviceID);
        }
    }
}
