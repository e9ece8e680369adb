/*
 * Extension method that returns the text of an enum value's DescriptionAttribute, or the value's
 * name when it has none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace EVTEVO.P306Tool.SupportFiles
{
    public static class EnumHelper
    {
        public static string GetDescription(this Enum en)
        {
            Type type = en.GetType();
            MemberInfo[] memInfo = type.GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }
            // Also reached when no member matches, as for a combined or unnamed numeric value,
            // where ToString gives the numbers themselves.
            return en.ToString();
        }
    }
}
