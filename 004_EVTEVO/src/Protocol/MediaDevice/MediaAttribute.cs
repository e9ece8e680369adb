/*
 * Holds a name/value pair of strings that starts as two empty strings and serializes itself
 * through an IBasicTypeStream, writing the name first and then the value, so Read must consume
 * them in that same order.
 */
namespace EVTEVO.Protocol.MediaDevice
{
    public class MediaAttribute : ICustomType
    {
        private string name = "";
        private string value = "";

        public string Name
        {
            get { return name; }
            set 
            { 
                if(name!=value)
                {
                    name = value;
                }
            }
        }

        public string Value
        {
            get { return value; }
            set 
            {
                // Inside a setter the bare value is the incoming argument, so the field has to be
                // reached as this.value.
                if (this.value != value)
                {
                    this.value = value;
                }
            }
        }

        public MediaAttribute()
        {
        }

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(name);
            stream.Write(value);
        }

        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out name);
            stream.Read(out value);
        }
    }
}
