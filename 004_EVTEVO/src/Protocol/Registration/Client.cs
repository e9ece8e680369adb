/*
 * Holds one client's system, device and component bytes, a text label and the list of service
 * bytes it offers, and moves them to and from an IBasicTypeStream. Write and Read go through the
 * fields in the same order (system, device, component, label, service count, then each service
 * byte), so data written by one side can be read back by the other.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace EVTEVO.Protocol.Registration
{
    public class Client : ICustomType
    {
        /// <summary>
        /// Created once in the constructor and never replaced; ServicesProvided hands out this same
        /// list, so callers add and remove services on it directly.
        /// </summary>
        private BindingList<byte> servicesProvided;
        private string label = "";
        public byte System
        {
            get { return system; }
            set
            {
                if (system != value)
                {
                    system = value;
                }
            }
        }
        private byte system = 0;
        public byte Device
        {
            get { return device; }
            set
            {
                if (device != value)
                {
                    device = value;
                }
            }
        }
        private byte device = 0;
        public byte Component
        {
            get { return component; }
            set
            {
                if (component != value)
                {
                    component = value;

                }
            }
        }
        private byte component = 0;

        public string Label
        {
            get { return label; }
            set
            {
                if (label != value)
                {
                    label = value;

                }
            }
        }

        public IList<byte> ServicesProvided
        {
            get { return servicesProvided; }
        }
        public Client()
        {
            servicesProvided = new BindingList<byte>();
        }

        #region ICustomType Members

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(this.system);
            stream.Write(this.device);
            stream.Write(this.component);
            stream.Write(this.label);
            // The count goes out as a 16-bit value ahead of the bytes so Read knows how many
            // follow; for three services this writes 3 and then three single bytes.
            short num = (short)this.servicesProvided.Count;
            stream.Write(num);
            for (int index = 0; index < num; ++index)
                stream.Write(this.servicesProvided[index]);
        }

        public void Read(IBasicTypeStream stream)
        {
            // Reads go straight into the backing fields, so the property setters are not run while
            // loading.
            stream.Read(out this.system);
            stream.Read(out this.device);
            stream.Read(out this.component);
            stream.Read(out this.label);
            short num1 = 0;
            stream.Read(out num1);
            // The list is cleared first so a Read replaces the earlier services instead of
            // appending to them; a count of zero or below leaves it empty.
            this.ServicesProvided.Clear();
            for (int index = 0; index < (int)num1; ++index)
            {
                byte num2;
                stream.Read(out num2);
                this.ServicesProvided.Add(num2);
            }
        }

        #endregion
    }
}
