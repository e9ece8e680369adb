/*
 * Holds one microphone entry, a short number and a name, and passes it through a basic type
 * stream, number first and name second in both Write and Read.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public class Microphone : ICustomType
    {
        private short microphoneNumber;

        public short MicrophoneNumber
        {
            get
            {
                return microphoneNumber;
            }
            set
            {
                if (microphoneNumber != value)
                {
                    microphoneNumber = value;
                    
                }
            }
        }

        /// <summary>
        /// Empty by default, so a new microphone writes an empty name rather than null.
        /// </summary>
        private String microphoneName = "";

        public String MicrophoneName
        {
            get
            {
                return microphoneName;
            }
            set
            {
                if (microphoneName != value)
                {
                    microphoneName = value;
                    
                }
            }
        }

        #region ICustomType Members

        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(microphoneNumber);
            stream.Write(microphoneName);
        }

        /// <summary>
        /// Reads by position only, so the order here has to mirror Write exactly.
        /// </summary>
        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Read(out microphoneNumber);
            stream.Read(out microphoneName);
        }

        #endregion
    }
}
