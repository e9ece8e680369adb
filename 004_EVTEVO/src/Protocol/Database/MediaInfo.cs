/*
 * Holds the height, width, audio and video bit rates and an incomplete flag recorded for a device
 * id and session id pair. Write sends the seven fields through a basic type stream in declaration
 * order and Read restores them in the same order, matching by position only.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public class MediaInfo : ICustomType
    {

        public Guid DeviceId
        {
            get
            {
                return deviceId;
            }
            set
            {
                if (deviceId != value)
                {
                    deviceId = value;
                    
                }
            }
        }
        /// <summary>
        /// Guid.Empty on a new instance; Write sends it as is, without checking that an id was
        /// assigned.
        /// </summary>
        private Guid deviceId;
        public Guid SessionId
        {
            get
            {
                return sessionId;
            }
            set
            {
                if (sessionId != value)
                {
                    sessionId = value;
                    
                }
            }
        }
        private Guid sessionId;
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                if (height != value)
                {
                    height = value;
                    
                }
            }
        }
        private int height;
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                if (width != value)
                {
                    width = value;
                    
                }
            }
        }
        private int width;
        public int AudioBitRate
        {
            get
            {
                return audioBitRate;
            }
            set
            {
                if (audioBitRate != value)
                {
                    audioBitRate = value;
                    
                }
            }
        }
        private int audioBitRate;
        public int VideoBitRate
        {
            get
            {
                return videoBitRate;
            }
            set
            {
                if (videoBitRate != value)
                {
                    videoBitRate = value;
                    
                }
            }
        }
        private int videoBitRate;
        public bool Incomplete
        {
            get
            {
                return incomplete;
            }
            set
            {
                if (incomplete != value)
                {
                    incomplete = value;
                    
                }
            }
        }
        /// <summary>
        /// False on a new instance until set or read from the stream.
        /// </summary>
        private bool incomplete;

        #region ICustomType Members

        /// <summary>
        /// Order: device id, session id, height, width, audio bit rate, video bit rate, incomplete
        /// flag.
        /// </summary>
        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(deviceId);
            stream.Write(sessionId);
            stream.Write(height);
            stream.Write(width);
            stream.Write(audioBitRate);
            stream.Write(videoBitRate);
            stream.Write(incomplete);
        }

        /// <summary>
        /// Must read in exactly Write's order; swapping height and width here would compile, since
        /// both are ints, yet silently exchange them.
        /// </summary>
        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Read(out deviceId);
            stream.Read(out sessionId);
            stream.Read(out height);
            stream.Read(out width);
            // Audio comes before video in both methods; the two ints are told apart only by
            // position.
            stream.Read(out audioBitRate);
            stream.Read(out videoBitRate);
            stream.Read(out incomplete);
        }

        #endregion
    }
}
