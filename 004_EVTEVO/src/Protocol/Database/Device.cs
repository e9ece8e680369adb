/*
 * Describes one device record and moves it through a basic type stream: its id, type id, name,
 * network address, host name, port, login name, password and a number specific to its device type.
 * Write and Read handle the fields in one fixed order with no names or markers between them, so a
 * reader and a writer stay compatible only while both lists match. Each setter stores the value
 * only when it differs and does nothing else.
 */
using System;

namespace EVTEVO.Protocol.Database
{
    public class Device : ICustomType
    {
        /// <summary>
        /// Leaves the Guids at Guid.Empty, the numbers at zero and the strings empty until
        /// properties are set or Read fills them.
        /// </summary>
        public Device()
        {
        }

        #region Public properties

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

        private Guid deviceId;

        public Guid DeviceTypeId
        {
            get
            {
                return deviceTypeId;
            }
            set
            {
                if (deviceTypeId != value)
                {
                    deviceTypeId = value;
                    
                }
            }
        }

        private Guid deviceTypeId;

        public String Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    
                }
            }
        }

        /// <summary>
        /// Strings start empty, not null, so Write has a value for each text field even on a new
        /// device.
        /// </summary>
        private String name = "";

        public String IP
        {
            get { return this.iP; }
            set
            {
                if (this.iP != value)
                {
                    this.iP = value;
                    
                }
            }
        }

        private String iP = "";

        public String HostName
        {
            get { return this.hostName; }
            set
            {
                if (this.hostName != value)
                {
                    this.hostName = value;
                    
                }
            }
        }

        private String hostName = "";

        public Int16 IPPort
        {
            get { return this.iPPort; }
            set
            {
                if (this.iPPort != value)
                {
                    this.iPPort = value;
                    
                }
            }
        }

        private Int16 iPPort;

        public String UserName
        {
            get { return this.userName; }
            set
            {
                if (this.userName != value)
                {
                    this.userName = value;
                    
                }
            }
        }

        private String userName = "";

        public String Password
        {
            get { return this.password; }
            set
            {
                if (this.password != value)
                {
                    this.password = value;
                    
                }
            }
        }

        private String password = "";

        public short DeviceTypeSpecificNumber
        {
            get
            {
                return deviceTypeSpecificNumber;
            }
            set
            {
                if (deviceTypeSpecificNumber != value)
                {
                    deviceTypeSpecificNumber = value;
                    
                }
            }
        }

        private short deviceTypeSpecificNumber;

        #endregion

        #region ICustomType Members

        /// <summary>
        /// Order on the wire: device id, device type id, name, address, host name, port, user name,
        /// password, type specific number.
        /// </summary>
        public void Write(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Write(deviceId);
            stream.Write(deviceTypeId);
            stream.Write(name);
            stream.Write(iP);
            stream.Write(hostName);
            stream.Write(iPPort);
            stream.Write(userName);
            stream.Write(password);

            // Last value in the record; Read takes it after the password, in the same position.
            stream.Write(deviceTypeSpecificNumber);
            

        }

        /// <summary>
        /// Each field is assigned as soon as it is read, so if a read throws partway the earlier
        /// fields already hold the new values and the later ones keep the old.
        /// </summary>
        public void Read(EVTEVO.IO.IBasicTypeStream stream)
        {
            stream.Read(out deviceId);
            stream.Read(out deviceTypeId);
            stream.Read(out name);
            stream.Read(out iP);
            stream.Read(out hostName);
            stream.Read(out iPPort);
            stream.Read(out userName);
            stream.Read(out password);

            stream.Read(out deviceTypeSpecificNumber);

        }
        #endregion
    }
}
