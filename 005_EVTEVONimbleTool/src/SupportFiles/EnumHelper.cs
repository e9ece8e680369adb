/*
 * Adds an extension method on any enum value that returns the text of the member's
 * DescriptionAttribute, or the member name when there is none.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace EVTEVO.NimbleTool.SupportFiles
{
    public static class EnumHelper
    {
        // Here for 4.5 to give that description as we want it.
        public static String GetDescription(this Enum en)
        {
            Type type = en.GetType();

            // If the value matches no single member, such as a combined flags value "A, B" or an
            // undefined number, nothing is found and the ToString text is returned.
            MemberInfo[] memInfo = type.GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }

            return en.ToString();
        }
    }
}
