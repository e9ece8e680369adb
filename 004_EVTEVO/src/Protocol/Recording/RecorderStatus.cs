/*
 * Holds the state reported for one recorder (flags, IDs, frame size, bit rates, drive info and a
 * list of attributes) and serializes it through the ICustomType Write and Read pair. Write emits
 * the scalar fields in a fixed order, then the DriveInfo, then a short count followed by each
 * attribute. Read consumes them in exactly that order. Any field added to one method has to go in
 * at the same position in the other, or every later value is read from the wrong bytes.
 */
using System;
using System.Collections.Generic;
using EVTEVO.Protocol;
using System.ComponentModel;


namespace EVTEVO.Protocol.Recording
{
#region RecorderStatus

    public class RecorderStatus : ICustomType
    {
        private bool recording = false;
        public bool Recording
        {
            get { return recording; }
            set
            {
                if (recording != value)
                {
                    recording = value;
                }
            }
        }

        private Guid recordingID;
        public Guid RecordingID
        {
            get { return recordingID; }
            set
            {
                if (recordingID != value)
                {
                    recordingID = value;
                }
            }
        }

        private string filePath = "";
        public string FilePath
        {
            get { return filePath; }
            set
            {
                if (filePath != value)
                {
                    filePath = value;
                }
            }
        }


        private Guid deviceDBID;
        public Guid DeviceDBID
        {
            get { return deviceDBID; }
            set
            {
                if (deviceDBID != value)
                {
                    deviceDBID = value;
                }
            }
        }

        private int height;
        public int Height
        {
            get { return height; }
            set
            {
                if (height != value)
                {
                    height = value;
                }
            }
        }

        private int width;
        public int Width
        {
            get { return width; }
            set
            {
                if (width != value)
                {
                    width = value;
                }
            }
        }

        private int audioBitRate;
        public int AudioBitRate
        {
            get { return audioBitRate; }
            set
            {
                if (audioBitRate != value)
                {
                    audioBitRate = value;
                }
            }
        }



        private int videoBitRate;
        public int VideoBitRate
        {
            get { return videoBitRate; }
            set
            {
                if (videoBitRate != value)
                {
                    videoBitRate = value;
                }
            }
        }

        private DriveInfo driveInfo;
        public DriveInfo DriveInfo
        {
            get { return driveInfo; }
            set
            {
                if (driveInfo != value)
                {
                    driveInfo = value;
                }
            }
        }

        /// <summary>
        /// Exposed only as IList with no setter, so callers change attributes by editing this one
        /// list. Read clears and refills the same list instead of replacing it, so a reference
        /// taken earlier still sees the parsed entries.
        /// </summary>
        private BindingList<RecordingAttribute> recordingAttributes;
        public IList<RecordingAttribute> RecordingAttributes
        {
            get { return recordingAttributes; }
        }

        /// <summary>
        /// DriveInfo and the attribute list are created up front because Write and Read use both
        /// fields directly without checking for null.
        /// </summary>
        public RecorderStatus()
        {
            this.driveInfo = new DriveInfo();
            this.recordingAttributes = new BindingList<RecordingAttribute>();
            
        }




        #region ICustomType Members

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(recording);
            stream.Write(recordingID);
            stream.Write(filePath);
            stream.Write(deviceDBID);
            stream.Write(height);
            stream.Write(width);
            stream.Write(audioBitRate);
            stream.Write(videoBitRate);
            stream.Write(driveInfo);

            // The attribute list is prefixed with its count as a 16-bit short. For example, three
            // attributes write 3 and then attributes 0, 1 and 2 in list order.
            short attributeCount = (short)recordingAttributes.Count;
            stream.Write(attributeCount);
            for (int i = 0; i < attributeCount; i++)
            {
                stream.Write(RecordingAttributes[i]);
            }
        }

        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out recording);
            stream.Read(out recordingID);
            stream.Read(out filePath);
            stream.Read(out deviceDBID);
            stream.Read(out height);
            stream.Read(out width);
            stream.Read(out audioBitRate);
            stream.Read(out videoBitRate);
            // There is no out here, so the call cannot reassign the field. It fills the DriveInfo
            // object already held in driveInfo, and that existing instance receives the stored
            // values.
            stream.Read(driveInfo);

            short attributeCount = 0;
            stream.Read(out attributeCount);
            // Clearing first makes Read replace the attributes rather than append to them, so
            // reading twice into one RecorderStatus doesn't accumulate entries.
            RecordingAttributes.Clear();
            for (int i = 0; i < attributeCount; i++)
            {
                // A fresh attribute is created for each entry and filled by the stream before it
                // is added, so entries never share one object.
                RecordingAttribute recAttribute = new RecordingAttribute();
                stream.Read(recAttribute);
                RecordingAttributes.Add(recAttribute);
            }
        }

        #endregion
    }
#endregion
}
