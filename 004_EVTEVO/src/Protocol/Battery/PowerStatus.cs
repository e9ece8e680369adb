/*
 * Holds a snapshot of power state, made up of two status strings and three numeric battery values.
 * It serializes itself as a custom type through an IBasicTypeStream. Write and Read handle the
 * five fields in the same fixed order, which lets a value written on one side be read back on the
 * other.
 */
using System;

namespace EVTEVO.Protocol.Battery
{
    public class PowerStatus : ICustomType
    {
        #region Properties

        public String PowerLineStatus
        {
            get { return powerLineStatus; }

            set
            {
                // The comparison only skips an identical assignment. There is no change flag here,
                // so setting a property has no effect beyond storing the value.
                if (this.powerLineStatus != value)
                {
                    powerLineStatus = value;
                }
            }
        }

        public String BatteryChargeStatus
        {
            get { return batteryChargeStatus; }

            set
            {
                if (this.batteryChargeStatus != value) 
                {
                    batteryChargeStatus = value;
                }
            }
        }

        /// <summary>
        /// Both strings start empty rather than null, so an instance written without setting them
        /// sends empty strings.
        /// </summary>
        private String powerLineStatus = "";
        private String batteryChargeStatus = "";

        public Int32 BatteryLifeRemaining
        {
            get { return batteryLifeRemaining; }

            set
            {
                if (this.batteryLifeRemaining != value)
                {
                    batteryLifeRemaining = value;
                }
            }
        }

        public Int16 BatteryPercentage
        {
            get { return batteryPercentage; }

            set
            {
                if (this.batteryPercentage != value)
                {
                    batteryPercentage = value;
                }
            }
        }

        public Int32 BatteryLife
        {
            get { return batteryLife; }

            set
            {
                if (this.batteryLife != value)
                {
                    batteryLife = value;
                }
            }
        }

        private Int32 batteryLifeRemaining = 0;
        private Int16 batteryPercentage = 0;
        private Int32 batteryLife = 0;

        #endregion

        #region constructors
        public PowerStatus(){}

        #endregion

        #region ICustomType Members

        public void Write(IBasicTypeStream stream)
        {
            stream.Write(this.powerLineStatus);
            stream.Write(this.batteryChargeStatus);
            stream.Write(this.batteryLifeRemaining);
            stream.Write(this.batteryPercentage);
            stream.Write(this.batteryLife);
        }

        /// <summary>
        /// Reads straight into the backing fields, bypassing the setters. The order and types here
        /// must match Write exactly (string, string, Int32, Int16, Int32); otherwise every field
        /// after the first mismatch is read from the wrong bytes.
        /// </summary>
        public void Read(IBasicTypeStream stream)
        {
            stream.Read(out this.powerLineStatus);
            stream.Read(out this.batteryChargeStatus);
            stream.Read(out this.batteryLifeRemaining);
            stream.Read(out this.batteryPercentage);
            stream.Read(out this.batteryLife);
        }
        #endregion
    }
}
