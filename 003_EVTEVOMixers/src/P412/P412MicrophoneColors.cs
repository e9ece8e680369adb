/*
 * Holds microphone indicator color settings: one color-pattern wrapper per entry of the struct's
 * pattern array, plus a priority table and a record color. The wrappers are kept in a list whose
 * index is the pattern slot, and the pattern properties read and write slots 0 through 8.
 * GetStruct writes every list entry back into the struct in list order. Changes made inside a
 * wrapper therefore reach the returned struct only when GetStruct runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public class P412MicrophoneColors
    {
        P412MicrophoneColorsStruct _struct;

        /// <summary>
        /// Readonly fixes only the list reference. The properties below replace entries by index
        /// and expect the list to hold at least nine.
        /// </summary>
        private readonly List<P412ColorPattern> _colorPatterns;

        /// <summary>
        /// 0
        /// </summary>
        public P412ColorPattern RecordPattern
        {
            get { return _colorPatterns[0]; }
            set { _colorPatterns[0] = value; }
        }

        /// <summary>
        /// 1
        /// </summary>
        public P412ColorPattern MutePattern
        {
            get { return _colorPatterns[1]; }
            set { _colorPatterns[1] = value; }
        }

        /// <summary>
        /// 2
        /// </summary>
        public P412ColorPattern TalkPattern
        {
            get { return _colorPatterns[2]; }
            set { _colorPatterns[2] = value; }
        }

        /// <summary>
        /// 3
        /// </summary>
        public P412ColorPattern DisconnectedPattern
        {
            get { return _colorPatterns[3]; }
            set { _colorPatterns[3] = value; }
        }

        /// <summary>
        /// 5
        /// </summary>
        public P412ColorPattern DemoPattern
        {
            // Demo uses slot 5 and Private uses slot 4, the reverse of the order in which the two
            // properties are declared.
            get { return _colorPatterns[5]; }
            set { _colorPatterns[5] = value; }
        }

        /// <summary>
        /// 4
        /// </summary>
        public P412ColorPattern PrivatePattern
        {
            get { return _colorPatterns[4]; }
            set { _colorPatterns[4] = value; }
        }

        /// <summary>
        /// 6
        /// </summary>
        public P412ColorPattern NotifyPattern
        {
            get { return _colorPatterns[6]; }
            set { _colorPatterns[6] = value; }
        }

        /// <summary>
        /// 7
        /// </summary>
        public P412ColorPattern DisabledPattern
        {
            get { return _colorPatterns[7]; }
            set { _colorPatterns[7] = value; }
        }

        /// <summary>
        /// 8
        /// </summary>
        public P412ColorPattern GlobalMutePattern
        {
            get { return _colorPatterns[8]; }
            set { _colorPatterns[8] = value; }
        }

        //(0..8)
        public byte[] ColorPatternPriorityBytes
        {
            // Creates a nine-byte table on first read when the struct holds null or an empty
            // array. It then returns that same array, so changing its bytes changes the stored
            // priorities directly.
            get
            {
                if (_struct.ColorPatternPriority == null || _struct.ColorPatternPriority.Length == 0)
                {
                    _struct.ColorPatternPriority = new byte[9];
                }
                return _struct.ColorPatternPriority;
            }
            set
            {
                if (_struct.ColorPatternPriority == null || _struct.ColorPatternPriority.Length == 0)
                {
                    _struct.ColorPatternPriority = new byte[9];
                }
                // An array of any other length is ignored. A matching one is copied byte by byte
                // into the existing table rather than replacing it.
                if (value.Length == _struct.ColorPatternPriority.Length)
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        _struct.ColorPatternPriority[i] = value[i];
                    }
                }
            }
        }

        /// <summary>
        /// Left out of XML, so only ColorPatternPriorityBytes is serialized. The getter returns a
        /// new list, so editing that list changes nothing until it is assigned back.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<byte> ColorPatternPriority
        {
            get { return ColorPatternPriorityBytes.ToList();}
            set
            {
                // Loops over the table's length, which is nine when the table was created above.
                // The assigned list must hold at least that many entries, and any extra entries
                // are dropped.
                for (int i = 0; i < ColorPatternPriorityBytes.Length; i++)
                {
                    _struct.ColorPatternPriority[i] = value[i];
                }
            }
        }

        //0~11
        public RecordColors RecordColor
        {
            get { return (RecordColors)_struct.RecordColor; }
            set { _struct.RecordColor = (byte)value; }
        }

        internal P412MicrophoneColors(P412MicrophoneColorsStruct theStruct)
        {
            _struct = theStruct;
            _colorPatterns = new List<P412ColorPattern>();
            foreach (P412ColorPatternStruct mPattern in _struct.IndicatorPattern)
            {
                _colorPatterns.Add(new P412ColorPattern(mPattern));
            }
        }

        public P412MicrophoneColors()
            : this(P412MicrophoneColorsStruct.GetDefault())
        {
            
        }

        internal P412MicrophoneColorsStruct GetStruct()
        {
            int i = 0;
            foreach (P412ColorPattern mPattern in _colorPatterns)
            {
               _struct.IndicatorPattern[i++] = mPattern.GetStruct();
            }
            return _struct;
        }
    }
}
