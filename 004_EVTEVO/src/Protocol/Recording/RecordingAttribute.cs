/*
 * Holds a name and value string pair and serializes it through an IBasicTypeStream, name first.
 * Both strings default to empty, and unlike the message types its setters mark nothing dirty.
 */
namespace EVTEVO.Protocol.Recording
{
    public class RecordingAttribute : ICustomType
    {
        #region Members
        private string name = "";
        private string value = "";

        public string Name
        {
            get { return name; }
            set { 
                if (name != value)
                {
                    name = value;
                }
            }
        }
        
        public string Value
        {
            get { return value; }
            set { 
                // The this qualifier is required because the field shares its name with the
                // setter's implicit value parameter.
                if (this.value != value)
                {
                    this.value = value;
                }
            }
        }
        #endregion

        #region Constructors
        public RecordingAttribute()
        {
        }
        #endregion
        #region Data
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
        #endregion
    }
}
