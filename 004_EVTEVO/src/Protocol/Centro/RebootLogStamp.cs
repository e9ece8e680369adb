/*
 * Serializes a seven-byte record through IBasicTypeStream: a reboot ID followed by year, month,
 * day, hour, minute and second, each a single byte. Write and Read handle the fields in the same
 * order, and that order is the entire wire format. No length or tag is written, so reordering
 * either method breaks agreement with the other side.
 */
namespace EVTEVO.Protocol.Centro
{
    #region Nested type: RebootLogStamp

    public class RebootLogStamp : ICustomType
    {
        #region Fields

        private byte rebootID;
        private byte year;
        private byte month;
        private byte day;
        private byte hour;
        private byte minute;
        private byte second;

        #endregion 

        #region Properties

        /// <summary>
        /// Each guarded setter just stores the value with no other effect, so it behaves like a
        /// plain assignment. No range check is made, so any byte from 0 to 255 is accepted for all
        /// seven fields.
        /// </summary>
        public byte RebootID
        {
            get { return rebootID; }
            set
            {
                if (rebootID != value)
                {
                    rebootID = value;
                }
            }
        }

        public byte Year
        {
            get { return year; }
            set
            {
                if (year != value)
                {
                    year = value;
                }
            }
        }

        public byte Month
        {
            get { return month; }
            set
            {
                if (month != value)
                {
                    month = value;
                }
            }
        }

        public byte Day
        {
            get { return day; }
            set
            {
                if (day != value)
                {
                    day = value;
                }
            }
        }

        public byte Hour
        {
            get { return hour; }
            set
            {
                if (hour != value)
                {
                    hour = value;
                }
            }
        }

        public byte Minute
        {
            get { return minute; }
            set
            {
                if (minute != value)
                {
                    minute = value;
                }
            }
        }

        public byte Second
        {
            get { return second; }
            set
            {
                if (second != value)
                {
                    second = value;
                }
            }
        }
        
        #endregion 

        #region Methods

        #region ICustomType Members

        /// <summary>
        /// Example: reboot ID 4 at hour 13 writes 4 as the first byte and 13 as the fifth, after
        /// year, month and day.
        /// </summary>
        public void Write(IBasicTypeStream stream)
        {
            stream.Write(rebootID);
            stream.Write(year);
            stream.Write(month);
            stream.Write(day);
            stream.Write(hour);
            stream.Write(minute);
            stream.Write(second);
        }

        /// <summary>
        /// Each of the seven fields is overwritten directly through an out parameter, with one
        /// byte-typed read per field in the same order Write used.
        /// </summary>
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out rebootID);
            stream.Read(out year);
            stream.Read(out month);
            stream.Read(out day);
            stream.Read(out hour);
            stream.Read(out minute);
            stream.Read(out second);
        }

        #endregion 

        #endregion 
    }

    #endregion
}
