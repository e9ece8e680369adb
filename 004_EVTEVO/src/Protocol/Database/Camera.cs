/*
 * Holds one camera entry, a short number and a name, and moves it through a basic type stream:
 * Write emits the number then the name, and Read takes them back in that same order.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public class Camera : ICustomType
    {
        private short cameraNumber;

        public short CameraNumber
        {
            get
            {
                return cameraNumber;
            }
            set
            {
                if (cameraNumber != value)
                {
                    cameraNumber = value;
                    
                }
            }
        }



        /// <summary>
        /// Starts empty rather than null, so a freshly made camera already has a name value to
        /// write.
        /// </summary>
        private String cameraName = "";

        public String CameraName
        {
            get
            {
                return cameraName;
            }
            set
            {
                if (cameraName != value)
                {
                    cameraName = value;
                    
                }
            }
        }


        #region ICustomType Members

        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(cameraNumber);
            stream.Write(cameraName);
        }

        /// <summary>
        /// Fields are matched by position only, so any field added to Write must be read here at
        /// the same place.
        /// </summary>
        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Read(out cameraNumber);
            stream.Read(out cameraName);
        }

        #endregion

        
    }
}
