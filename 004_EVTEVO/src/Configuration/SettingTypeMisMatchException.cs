/*
 * Reports a setting whose stored text could not convert to the requested type, carrying the
 * expected type, the caller's default and the raw value.
 */
using System;

namespace EVTEVO.Configuration
{
    public class SettingTypeMisMatchException:Exception
    {
        public Type ExpectedType;        
        public object DefaultValue;
        public string ActualValue;

        public SettingTypeMisMatchException(Type type, object defaultValue, string actualValue)
            : base()
        {
            ExpectedType = type;
            DefaultValue = defaultValue;
            ActualValue = actualValue;
        }
    }
}
