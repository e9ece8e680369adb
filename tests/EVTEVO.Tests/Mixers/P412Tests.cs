/*
 * Tests the P412 mixer types by round-tripping them through their byte and XML forms and by
 * decoding protocol frames. The profile tests check that a default profile survives byte
 * serialization and that corrupted or short input is refused. The XML tests check that the
 * byte-array enable lists survive serialization. The message tests build frames both as raw bytes
 * and from properties, then read them back through the argument types that decode each kind of
 * response.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using EVTEVO.Mixers.P412;
using Xunit;

namespace EVTEVO.Tests.Mixers
{
    public class P412Tests
    {
        [Fact]
        public void ProfileTurnsIntoBytesAndBackAndARefusesACorruptedByte()
        {
            P412Profile profile = P412Profile.GetDefault();
            profile.VideoDevelopmentEnable = true;
            byte[] bytes = profile.GetBytes();
            // The serialized profile has a fixed length of 5388 bytes, whatever the field values.
            Assert.Equal(5388, bytes.Length);
            P412Profile back = P412Profile.FromBytes(bytes);
            Assert.True(back.VideoDevelopmentEnable);
            // Serializing the parsed profile again must give exactly the same bytes, so no field
            // is lost or changed along the way.
            Assert.Equal(bytes, back.GetBytes());

            // Flipping one bit inside the block is enough for parsing to fail; the message has to
            // name the CRC32 check.
            bytes[100] ^= 0x01;
            Exception refused = Assert.ThrowsAny<Exception>(() => P412Profile.FromBytes(bytes));
            Assert.Contains("CRC32", refused.Message);
            // A buffer that is too short is rejected with ArgumentException in particular, not
            // just any exception.
            Assert.Throws<ArgumentException>(() => P412Profile.FromBytes(new byte[100]));
        }

        [Fact]
        public void EnableListsComeBackFromXml()
        {
            P412VideoOutputs output = new P412VideoOutputs(0);
            // Twelve entries, with 1 at indexes 3 and 11, so a round trip that drops or shifts
            // entries changes the result.
            output.SwitcherVInputsEnableBytes = new byte[] { 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1 };
            P412ConferenceConfiguration conference = new P412ConferenceConfiguration();
            // The array is sized from the default value so it has the length the type expects;
            // only index 2 is set.
            byte[] enables = new byte[conference.InputEnablesBytes.Length];
            enables[2] = 1;
            conference.InputEnablesBytes = enables;

            string xml;
            Assert.Equal(output.SwitcherVInputsEnableBytes, XmlRoundTrip(output, out xml).SwitcherVInputsEnableBytes);
            Assert.Equal(enables, XmlRoundTrip(conference, out xml).InputEnablesBytes);
            // By this point xml holds the conference text, because the second round trip overwrote
            // it; the enables are expected as separate unsignedByte elements.
            Assert.Contains("<unsignedByte>1</unsignedByte>", xml);
        }

        static T XmlRoundTrip<T>(T value, out string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, value);
            xml = writer.ToString();
            return (T)serializer.Deserialize(new StringReader(xml));
        }

        [Fact]
        public void MessageParsesAFrameAndTheArgsDecodeIt()
        {
            // After the header, the frame carries number/filter pairs (1, 63 Hz) and (2, 315 Hz),
            // so Filters[1] must be the second pair.
            byte[] frame = { 0xFF, (byte)ServiceType.Conference, 7, (byte)MessageClass.Response, 4, 1, (byte)HPF.HighPass_63hz, 2, (byte)HPF.HighPass_315hz };
            P412Message message = new P412Message(frame);
            Assert.Equal(ServiceType.Conference, message.ServiceType);
            // Bytes must reproduce the parsed frame exactly.
            Assert.Equal(frame, message.Bytes);
            HpfResponseArgs filters = new HpfResponseArgs(message);
            Assert.True(filters.Valid);
            Assert.Equal(HPF.HighPass_315hz, filters.Filters[1].Hpf);
            Assert.Equal(2, filters.Filters[1].Number);

            // The message is built from properties and then parsed again from its Bytes, which
            // covers both directions of the framing.
            P412Message versions = new P412Message { ServiceType = ServiceType.Common, MessageClass = MessageClass.Response, Data = new byte[] { (byte)ComponentType.Audio, 1, 2, 3 } };
            ComponentVersion dsp = new FirmwareVersionRequestArgs(new P412Message(versions.Bytes)).Versions[0];
            // Wrapping the fields in object arrays checks all four in one assertion, with the
            // version parts typed as bytes.
            Assert.Equal(new object[] { ComponentType.Audio, (byte)1, (byte)2, (byte)3 }, new object[] { dsp.Component, dsp.VersionMajor, dsp.VersionMinor, dsp.VersionRevision });

            ErrorResponseArgs error = new ErrorResponseArgs(new P412Message { ServiceType = ServiceType.Common, MessageClass = MessageClass.Event, MessageType = 3, Data = new byte[] { (byte)ErrorCode.ProfileSegmentFail } });
            // The error code is read from the single data byte.
            Assert.Equal(ErrorCode.ProfileSegmentFail, error.Error);
            // A frame that does not start with 0xFF is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => new P412Message(new byte[] { 0x00, 1, 2, 3, 0 }));
        }
    }
}
