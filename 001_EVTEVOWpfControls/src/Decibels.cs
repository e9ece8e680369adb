using System;

namespace EVTEVO.Wpf.Controls
{
    public static class Decibels
    {
        /// <summary>
        /// The linear amplitude of a level in decibels: 10^(dB/20), so -18 dB gives about 0.126.
        /// </summary>
        public static double DecibelsToLinear(double decibels)
        {
            return Math.Pow(10, decibels / 20);
        }
    }
}
