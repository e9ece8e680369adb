/*
 * Declares paired Write and Read calls for each basic protocol type, plus ICustomType records that
 * write and read themselves through the same stream. Data must be read back in the same order and
 * with the same types as it was written.
 */
global using EVTEVO.IO;
using System;

namespace EVTEVO.IO
{
    /// <summary>
    /// Reads and writes the protocol's basic types in order; ProtocolStream is the implementation.
    /// </summary>
    public interface IBasicTypeStream
    {
        void Write(Byte b);
        void Write(Int16 integer);
        void Write(Int32 integer);
        void Write(Int64 integer);
        void Write(String aString);
        void Write(String aString, Int32 padLength, Char padChar);
        void Write(Boolean value);
        void Write(Guid guid);
        void Write(DateTime dt);
        void Write(EVTEVO.Protocol.ICustomType type);
        void Read(out Byte b);
        void Read(out Int16 s);
        void Read(out Int32 i);
        void Read(out Int64 i);
        void Read(out String s);
        void Read(out Boolean b);
        void Read(out Guid guid);
        void Read(out DateTime dt);
        /// <summary>
        /// Unlike the other Reads, a custom type is filled in place: the caller passes an existing
        /// instance and that instance reads its own fields.
        /// </summary>
        void Read(EVTEVO.Protocol.ICustomType type);
    }
}
