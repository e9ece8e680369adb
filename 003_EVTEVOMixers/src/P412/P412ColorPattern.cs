/*
 * Holds one indicator color pattern as its stored struct, plus a list of step-pattern wrappers
 * built one per entry of the struct's step array. GetStruct writes the first three wrappers back
 * into that array before returning the struct, so edits made to a wrapper reach the struct only
 * then.
 */
using System;
using System.Collections.Generic;

namespace EVTEVO.Mixers.P412
{
    [Serializable]
    public class P412ColorPattern
    {
        P412ColorPatternStruct mStruct;
        
        /// <summary>
        /// (1..3)
        /// </summary>
        public int StepsAmount
        {
            get { return mStruct.StepsAmount; }
            set
            {
                if (1 <= value && value <= 3)
                {
                    mStruct.StepsAmount = (byte)value;
                }
            }
        }

        List<P412ColorStepPattern> mStepPattern;
        public List<P412ColorStepPattern> StepPattern
        {
            get { return mStepPattern; }
            set { mStepPattern = value; }
        }

        public bool DefaultColorEnable
        {
            get { return mStruct.DefaultColorEnable == 1; }
            set { mStruct.DefaultColorEnable = value ? (byte)1 : (byte)0; }
        }

        internal P412ColorPattern(P412ColorPatternStruct theStruct)
        {
            mStruct = theStruct;
            mStepPattern = new List<P412ColorStepPattern>();
            foreach (P412ColorStepPatternStruct mColorStepPattern in mStruct.StepPattern)
            {
                mStepPattern.Add(new P412ColorStepPattern(mColorStepPattern));
            }
        }

        private P412ColorPattern()
        {
            mStruct.StepPattern = new P412ColorStepPatternStruct[3];
        }

        /// <summary>
        /// Copies exactly three steps back whatever StepsAmount holds, so the list must have at
        /// least three entries. The struct holds the array by reference, so this also rewrites the
        /// array of the struct passed to the constructor.
        /// </summary>
        internal P412ColorPatternStruct GetStruct()
        {
            for (int i = 0; i < 3; i++)
            {
                mStruct.StepPattern[i] = mStepPattern[i].GetStruct();
            }
            return mStruct;
        }
    }
}
