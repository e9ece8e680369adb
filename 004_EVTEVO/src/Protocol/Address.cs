/*
 * Gives a message endpoint value semantics: Equals, the packed hash and the operators agree, so
 * addresses compare by content and can serve as dictionary keys.
 */
using System;

namespace EVTEVO.Protocol {
    /// <summary>
    /// System, device and component bytes of a message's source or destination. Two addresses are
    /// equal when all three bytes are.
    /// </summary>
    public class Address : ICloneable {
        public Byte System { get; set; }
        public Byte Device { get; set; }
        public Byte Component { get; set; }

        public Object Clone() {
            // The three properties are bytes, so the shallow copy shares nothing with the
            // original.
            return MemberwiseClone();
        }

        public override Boolean Equals(Object obj) {
            Address other = obj as Address;
            return other != null && other.System == System && other.Device == Device && other.Component == Component;
        }

        public override Int32 GetHashCode() {
            // Each byte gets its own 8 bits, so different addresses never collide; for example,
            // 1.2.3 gives 0x010203 (66051).
            return (System << 16) | (Device << 8) | Component;
        }

        public static Boolean operator ==(Address a, Address b) {
            // A null left side equals only null; otherwise Equals turns a null right side into
            // false.
            return Object.ReferenceEquals(a, null) ? Object.ReferenceEquals(b, null) : a.Equals(b);
        }

        public static Boolean operator !=(Address a, Address b) {
            return !(a == b);
        }

        public override String ToString() {
            return String.Format("{0}.{1}.{2}", System, Device, Component);
        }
    }
}
