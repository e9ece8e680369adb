/*
 * Wraps a raw video settings record and exposes its byte fields as int properties that scale and
 * range-check values; out-of-range writes are dropped silently, and GetStruct hands the record
 * back.
 */
using System;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public class P412AdvancedVideoConfiguration
    {
        private P412AdvancedVideoConfigurationStruct mStruct;

        public int VideoReleaseTime
        {
            get
            {
                // Stored in units of 10 ms, so a raw 12 reads as 120.
                return mStruct.VideoReleaseTime * 10;
            }
            set
            {
                // Accepts 20 to 2000; integer division truncates, so writing 125 stores 12 and
                // reads back as 120.
                if ((2 * 10 <= value) && (value <= 2000))
                    mStruct.VideoReleaseTime = (byte)(value / 10);
            }
        }
        public int VideoDelay
        {
            get
            {
                return mStruct.VideoDelay * 10;
            }
            set
            {
                // The range here is 20 to 400, which stores as 2 to 40.
                if ((2 * 10 <= value) && (value <= 400))
                    mStruct.VideoDelay = (byte)(value / 10);
            }
        }
        public int DefaultVideoFallbackTime
        {
            get
            {
                return mStruct.DefaultVideoFallbackTime;

            }
            set
            {
                if ((1 <= value) && (value <= 10))
                    mStruct.DefaultVideoFallbackTime = (byte)value;
            }
        }

        internal P412AdvancedVideoConfiguration(P412AdvancedVideoConfigurationStruct theStruct)
        {
            mStruct = theStruct;
        }
        public P412AdvancedVideoConfiguration()
            : this(P412AdvancedVideoConfigurationStruct.GetDefault())
        {
        }

        internal P412AdvancedVideoConfigurationStruct GetStruct()
        {
            return mStruct;
        }
    }
}
