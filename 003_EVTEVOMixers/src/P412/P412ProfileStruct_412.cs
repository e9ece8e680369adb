/*
 * Defines the fixed, byte-packed layout of a P412 profile and its nested settings blocks, builds a
 * default profile, and converts between the struct and raw bytes sealed with a CRC-32. Every
 * struct uses sequential layout with Pack = 1 and fixed-size by-value arrays, so field order and
 * array lengths set the byte offset of everything after them. The profile's GetDefault composes
 * the nested GetDefault factories and fills each per-channel array slot by its index. GetBytes
 * serializes through ObjectMangle, and then AddCRC32 writes a checksum into the last four bytes.
 * GetStruct reverses this: it rejects short input and throws when the stored checksum differs from
 * one recomputed over the same byte range. The three private CRC helpers serve both directions, so
 * writer and reader agree on table, range and byte order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using EVTEVO.BitMangling;

namespace EVTEVO.Mixers.P412
{
    #region Structs

    /// <summary>
    /// Top-level profile image. The layout is sequential with no padding, so reordering, adding or
    /// resizing any field shifts every later offset and changes Marshal.SizeOf. GetStruct relies on
    /// that size for its length check, and AddCRC32 relies on the buffer end to find the checksum
    /// slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412ProfileStruct_412
    {
        /// <summary>
        /// The first four bytes are these three header fields plus Validation55. Both AddCRC32 and
        /// GetStruct skip four bytes from the start, so changing any of these four does not change
        /// the stored checksum.
        /// </summary>
        public byte HeaderProfileCommandID;
        public byte HeaderProfileSizeUpper;
        public byte HeaderProfileSizeLower;


        /// <summary>
        /// GetDefault sets this to 0x55. It lies outside the CRC range, so GetStruct's checksum
        /// comparison never covers it.
        /// </summary>
        public byte Validation55;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] ProfileVersion;

        public byte LicenseID;

        /// <summary>
        /// GetDefault fills index i of this array and of AudioIn and AudioOut in the same loop
        /// iteration, setting every entry here to 1.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] AudioInputsEnable;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] AudioOutputsEnable;

        /// <summary>
        /// GetDefault sets this to 1, even though every VideoInputsEnable and VideoOutputsEnable
        /// entry defaults to 0.
        /// </summary>
        public byte VideoDevelopmentEnable;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] VideoInputsEnable;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] VideoOutputsEnable;

        public P412SystemSettingsStruct System;

        public P412PCReportsStruct PCExt_Reports;

        /// <summary>
        /// Arrays of structs marshal inline as SizeConst consecutive copies. The 12 AudioIn entries
        /// therefore take 12 × 63 = 756 bytes, using the 63-byte P412AudioInputsStruct layout
        /// below.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.Struct)]
        public P412AudioInputsStruct[] AudioIn;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.Struct)]
        public P412MicrophoneSettingsStruct[] Mics;

        /// <summary>
        /// Embedded inline at its full 247-byte size: nine 26-byte patterns, nine priority bytes
        /// and four single bytes.
        /// </summary>
        public P412MicrophoneColorsStruct Colors;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.Struct)]
        public P412AudioOutputsStruct[] AudioOut;

        /// <summary>
        /// Nested struct fields are laid out inline, so the offset of every field from Conference
        /// onward depends on the marshaled sizes of these types.
        /// </summary>
        public P412ConferenceConfigurationStruct Conference;
        public P412RecordConfigurationStruct Record;
        public P412BackupConfigurationStruct Backup;
        public P412ExternalControlStruct External;
        public P412ExternalVideoStruct ExtVideo;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.Struct)]
        public P412VideoInputsStruct[] VideoIn;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.Struct)]
        public P412VideoOutputsStruct[] VideoOut;

        public P412AdvancedAudioConfigurationStruct AdvancedAudio;
        public P412AdvancedVideoConfigurationStruct AdvancedVideo;

        public P412FrontPanelLEDStruct FrontLEDS;

        /// <summary>
        /// These five reserved bytes sit between FrontLEDS and CRC32, inside the checksum range, so
        /// their values do affect the CRC.
        /// </summary>
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;
        public byte Reserved5;

        /// <summary>
        /// Last four bytes of the image. AddCRC32 overwrites them with the checksum, most
        /// significant byte first on a little-endian host. GetDefault leaves them zero.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] CRC32;

        /// <summary>
        /// Builds a complete profile with every array allocated at its marshaled length, so the
        /// result can be passed straight to GetBytes. The header size fields and CRC32 stay zero
        /// here; GetBytes fills in the CRC.
        /// </summary>
        public static P412ProfileStruct_412 GetDefault()
        {
            P412ProfileStruct_412 retVal = new P412ProfileStruct_412
            {
                HeaderProfileCommandID = 0x00,
                HeaderProfileSizeUpper = 0x00,
                HeaderProfileSizeLower = 0x00,

                Validation55 = 0x55,
                ProfileVersion = new byte[] { 0x04, 0x0E, 0x00 },

                LicenseID = 0x00,

                AudioInputsEnable = new byte[12],

                AudioOutputsEnable = new byte[12],

                VideoDevelopmentEnable = 0x01,

                VideoInputsEnable = new byte[12],

                VideoOutputsEnable = new byte[12],

                System = P412SystemSettingsStruct.GetDefault(),

                PCExt_Reports = P412PCReportsStruct.GetDefault(),

                AudioIn = new P412AudioInputsStruct[12],

                Mics = new P412MicrophoneSettingsStruct[12],

                Colors = P412MicrophoneColorsStruct.GetDefault(),

                AudioOut = new P412AudioOutputsStruct[12],

                Conference = P412ConferenceConfigurationStruct.GetDefault(),
                Record = P412RecordConfigurationStruct.GetDefault(),
                Backup = P412BackupConfigurationStruct.GetDefault(),
                External = P412ExternalControlStruct.GetDefault(),
                ExtVideo = P412ExternalVideoStruct.GetDefault(),
                VideoIn = new P412VideoInputsStruct[12],
                VideoOut = new P412VideoOutputsStruct[12],
                AdvancedAudio = P412AdvancedAudioConfigurationStruct.GetDefault(),
                AdvancedVideo = P412AdvancedVideoConfigurationStruct.GetDefault(),
                FrontLEDS = P412FrontPanelLEDStruct.GetDefault(),

                Reserved1 = 0x00,
                Reserved2 = 0x00,
                Reserved3 = 0x00,
                Reserved4 = 0x00,
                Reserved5 = 0x00,

                CRC32 = new byte[4]
            };

            // First pass: enable all 12 audio channels and give each its own per-index defaults.
            // Passing i makes names and DefaultColor differ by channel; for example, i = 0 yields
            // the name built from "Audio Input 1" and DefaultColor 0.
            for (int i = 0; i < 12; i++)
            {
                retVal.AudioInputsEnable[i] = 0x01;
                retVal.AudioOutputsEnable[i] = 0x01;

                retVal.AudioIn[i] = P412AudioInputsStruct.GetDefault(i);
                // P412MicrophoneSettingsStruct.GetDefault allocates a fresh IndicatorEnable array
                // on every call, so the twelve Mics entries share no array reference.
                retVal.Mics[i] = P412MicrophoneSettingsStruct.GetDefault();
                retVal.AudioOut[i] = P412AudioOutputsStruct.GetDefault(i);
            }

            // Second pass: video channels start disabled, but each slot still gets its per-index
            // defaults, so all 12 VideoIn and VideoOut entries are populated before marshaling.
            for (int i = 0; i < 12; i++)
            {
                retVal.VideoInputsEnable[i] = 0x00;
                retVal.VideoOutputsEnable[i] = 0x00;

                retVal.VideoIn[i] = P412VideoInputsStruct.GetDefault(i);
                retVal.VideoOut[i] = P412VideoOutputsStruct.GetDefault(i);
            }

            return retVal;
        }


        /// <summary>
        /// Serializes, then seals. AddCRC32 writes into the array ObjectMangle returned, so the
        /// caller gets bytes whose last four already equal what GetStruct will recompute.
        /// </summary>
        public static byte[] GetBytes(P412ProfileStruct_412 theStruct)
        {
            byte[] retVal = ObjectMangle.ObjectToRawData(theStruct, typeof(P412ProfileStruct_412));

            return AddCRC32(retVal);
        }

        public static P412ProfileStruct_412 GetStruct(byte[] theData)
        {
            // The expected length is the marshaler's size for this layout, the same length from
            // which the CRC range is derived.
            int szStruct = Marshal.SizeOf(typeof(P412ProfileStruct_412));

            // Any input shorter than the marshaled size throws ArgumentException naming theData,
            // before any parsing.
            if (theData.Length < szStruct)
            {
                throw new ArgumentException("P412ProfileStruct_412 GetStruct : Invalid array length", "theData");
            }

            // Reuse the array when its length is exact; otherwise copy only the first szStruct
            // bytes. A buffer 10 bytes too long loses those 10 bytes before both the parse and the
            // CRC check.
            var profileBytes = theData.Length == szStruct
                            ? theData
                            : theData.Take(szStruct).ToArray();

            // The struct is unmarshaled before the checksum is checked; on a mismatch the parsed
            // value is dropped by the throw below.
            P412ProfileStruct_412 retVal = (P412ProfileStruct_412)ObjectMangle.RawDataToObject(ref profileBytes, typeof(P412ProfileStruct_412));

            // The checksum range is everything after the four header bytes and before the four CRC
            // bytes. For an image of N bytes this is bytes 4 through N − 5, which is N − 8 bytes,
            // the same range AddCRC32 uses.
            var crcInput = profileBytes.Skip(4).Take(profileBytes.Length - 8); 
            byte[] crc32Value = ComputeCRC32Bytes(ComputeCRC32(GetCRC32Table(), crcInput));
            // Reverse, take four, then reverse again yields the last four bytes in their original
            // order, which is the stored CRC32 field.
            List<byte> rdbl = profileBytes.Reverse().Take(4).Reverse().ToList();
            // Compares byte by byte in the order ComputeCRC32Bytes emits. The first differing byte
            // throws a plain Exception.
            for (int i = 0; i < crc32Value.Length && i < rdbl.Count; ++i)
            {
                if (crc32Value[i] != rdbl[i])
                {
                    throw new Exception("CRC32 Validation Failed");
                }
            }

            return retVal;
        }

        /// <summary>
        /// Writes the checksum into theData itself and returns that same array, so the caller's
        /// buffer is modified. The input is taken as a full image with the CRC slot last. With
        /// fewer than 8 bytes the copy length is negative and the allocation throws.
        /// </summary>
        public static byte[] AddCRC32(byte[] theData)
        {
            byte[] retVal = theData;

            // Holds the protected range, excluding the first four and last four bytes. For a
            // 20-byte buffer this is bytes 4 to 15, 12 bytes in all.
            byte[] dataForCRC = new byte[retVal.Length - 8];
            Array.Copy(retVal, 4, dataForCRC, 0, dataForCRC.Length);

            // Same table, range and byte order as GetStruct, so a buffer sealed here passes that
            // validation unchanged on the same host.
            byte[] crc32Value = ComputeCRC32Bytes(ComputeCRC32(GetCRC32Table(), dataForCRC));

            // Places the four CRC bytes at the very end, replacing whatever the CRC32 field held.
            // The old value is not part of the checksum input, so resealing an already sealed
            // buffer gives the same bytes.
            Array.Copy(crc32Value, 0, retVal, retVal.Length - crc32Value.Length, crc32Value.Length);

            return retVal;
        }

        /// <summary>
        /// Rebuilds the standard 256-entry CRC-32 lookup table on every call, using the reflected
        /// form of the polynomial. Entry 0 stays 0, and entry 1 comes out as 0x77073096, the usual
        /// second value of this table.
        /// </summary>
        private static IReadOnlyList<uint> GetCRC32Table()
        {
            uint[] retVal = new uint[256];
            // This is the official polynomial used by
            // CRC-32 in PKZip, WinZip and Ethernet.
            for (uint i = 0; i < retVal.Length; ++i)
            {
                // Each entry starts as the byte value itself; the eight rounds below shift all of
                // its bits out low bit first.
                uint entry = i;
                // When the low bit is set, shift right and fold in the polynomial; otherwise just
                // shift. After eight rounds the entry is the remainder for that one byte.
                for (int j = 8; j > 0; --j)
                    if ((entry & 1) == 1)
                        entry = (entry >> 1) ^ 0xEDB88320u;
                    else
                        entry >>= 1;
                retVal[i] = entry;
            }
            return retVal;
        }

        /// <summary>
        /// Table-driven CRC-32: start from all ones, then for each byte use the low byte of the
        /// running value XOR the input byte as the table index, and XOR that entry into the value
        /// shifted right by eight. Empty input returns ~0xFFFFFFFF = 0. The ASCII bytes "123456789"
        /// give the standard check value 0xCBF43926.
        /// </summary>
        private static uint ComputeCRC32(IReadOnlyList<uint> table, IEnumerable<byte> bytes)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte value in bytes)
            {
                // Casting to byte keeps the index within 0 to 255, matching the table length.
                byte index = (byte)((crc & 0xFFu) ^ value);
                crc = (crc >> 8) ^ table[index];
            }

            // The final inversion is part of the standard CRC-32 definition; without it, results
            // would not match other CRC-32 implementations.
            return ~crc;
        }

        /// <summary>
        /// BitConverter yields host byte order, and reversing it gives most significant byte first
        /// on a little-endian host: 0x12345678 becomes 78 56 34 12, then 12 34 56 78. Writer and
        /// reader both pass through here, so they agree when run on hosts of the same byte order.
        /// </summary>
        private static byte[] ComputeCRC32Bytes(uint crcValue)
        {
            byte[] retVal = BitConverter.GetBytes(crcValue);

            byte[] temp = new byte[retVal.Length];

            for (int i = 0; i < retVal.Length; ++i)
            {
                temp[i] = retVal[retVal.Length - 1 - i];
            }

            return temp;
        }

    }

    /// <summary>
    /// Eight bytes in all: three single-byte settings followed by five reserved bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412SystemSettingsStruct
    {
        public byte GlobalMuteEnable;
        public byte VideoLockEnable;
        public byte KeepAlivePeriod;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;
        public byte Reserved5;

        public static P412SystemSettingsStruct GetDefault()
        {
            return new P412SystemSettingsStruct
            {
                GlobalMuteEnable = 0x01,
                VideoLockEnable = 0x01,
                KeepAlivePeriod = 0x02,
                Reserved1 = 0x00,
                Reserved2 = 0x00,
                Reserved3 = 0x00,
                Reserved4 = 0x00,
                Reserved5 = 0x00
            };
        }
    }

    /// <summary>
    /// A two-byte pair. GetDefault stores its arguments in order, with local at index 0 and ext at
    /// index 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412IndicatorEnable
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] Enable;

        public static P412IndicatorEnable GetDefault(byte local = 0, byte ext = 0)
        {
            return new P412IndicatorEnable
            {
                Enable = new byte[] { local, ext }
            };
        }
    }

    /// <summary>
    /// 41 two-byte enable pairs plus three reserved bytes, 85 bytes in all. Field order here fixes
    /// each pair's offset within the profile.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412PCReportsStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioInLevelsReportEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioOutLevelsReportEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioTalliesEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoTalliesEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioInEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioInGainEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioOutEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioOutAttenuationEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] NoiseAttenuationEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] InStatusChangeEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ButtonActionEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioInputMuteEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] TalkEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioOutputMuteEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] SkypeEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] SkypeInputMuteEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] SkypeOutputMuteEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] RecordChannelGainEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] PrivateStatusEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] GlobalMuteEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] RecordStartStopEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] RecordStatusEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] DemoEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] NotifyEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] MicPickupPatternEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] NoiseOnMuteReportEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] MicIndicatorEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoLockEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] GlobalMuteEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] DisconnectedEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioInputNameEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] AudioOutputNameEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoInputNameEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoOutputNameEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ConferenceNameEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ExtSwitcherFailureEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ConferenceOnOffEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoInEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoOutEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoInLockEnableEventEnable;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] VideoOutControlEventEnable;

        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        public static P412PCReportsStruct GetDefault(byte local = 0, byte ext = 0)
        {
            // Each pair gets its own new two-byte array, so changing one field of a returned
            // struct never affects another field or a later default.
            return new P412PCReportsStruct
            {
                AudioInLevelsReportEnable = new byte[] { 1, 1 },
                AudioOutLevelsReportEnable = new byte[] { 0, 0 },
                AudioTalliesEventEnable = new byte[] { 0, 0 },
                VideoTalliesEventEnable = new byte[] { 0, 0 },
                AudioInEnableEventEnable = new byte[] { 0, 1 },
                AudioInGainEventEnable = new byte[] { 1, 1 },
                AudioOutEnableEventEnable = new byte[] { 1, 1 },
                AudioOutAttenuationEventEnable = new byte[] { 1, 1 },
                NoiseAttenuationEventEnable = new byte[] { 1, 1 },
                InStatusChangeEventEnable = new byte[] { 1, 1 },
                ButtonActionEventEnable = new byte[] { 1, 0 },
                AudioInputMuteEventEnable = new byte[] { 1, 1 },
                TalkEventEnable = new byte[] { 0, 1 },
                AudioOutputMuteEventEnable = new byte[] { 1, 1 },
                SkypeEnableEventEnable = new byte[] { 1, 1 },
                SkypeInputMuteEventEnable = new byte[] { 1, 1 },
                SkypeOutputMuteEventEnable = new byte[] { 1, 1 },
                RecordChannelGainEventEnable = new byte[] { 1, 1 },
                PrivateStatusEventEnable = new byte[] { 1, 1 },
                GlobalMuteEventEnable = new byte[] { 1, 1 },
                RecordStartStopEventEnable = new byte[] { 1, 0 },
                RecordStatusEventEnable = new byte[] { 1, 1 },
                DemoEventEnable = new byte[] { 1, 1 },
                NotifyEventEnable = new byte[] { 1, 1 },
                MicPickupPatternEventEnable = new byte[] { 1, 1 },
                NoiseOnMuteReportEnable = new byte[] { 1, 1 },
                MicIndicatorEventEnable = new byte[] { 1, 1 },
                VideoLockEnableEventEnable = new byte[] { 1, 1 },
                GlobalMuteEnableEventEnable = new byte[] { 1, 1 },
                DisconnectedEventEnable = new byte[] { 0, 1 },
                AudioInputNameEventEnable = new byte[] { 0, 1 },
                AudioOutputNameEventEnable = new byte[] { 0, 1 },
                VideoInputNameEventEnable = new byte[] { 0, 1 },
                VideoOutputNameEventEnable = new byte[] { 0, 1 },
                ConferenceNameEventEnable = new byte[] { 0, 1 },
                ExtSwitcherFailureEventEnable = new byte[] { 0, 1 },
                ConferenceOnOffEventEnable = new byte[] { 1, 1 },
                VideoInEnableEventEnable = new byte[] { 0, 1 },
                VideoOutEnableEventEnable = new byte[] { 0, 1 },
                VideoInLockEnableEventEnable = new byte[] { 0, 1 },
                VideoOutControlEventEnable = new byte[] { 1, 1 },

                Reserved1 = 0x00,
                Reserved2 = 0x00,
                Reserved3 = 0x00
            };
        }

        /// <summary>
        /// Returns nine P412IndicatorEnable pairs, each {local, ext}, defaulting to {1, 0}. Nine is
        /// also the length of IndicatorEnable in P412MicrophoneSettingsStruct and of
        /// IndicatorPattern in P412MicrophoneColorsStruct.
        /// </summary>
        public static P412IndicatorEnable[] GetDefaultMicIndicatorEnableReportsStruct(byte local = 1, byte ext = 0)
        {
            var retVal = new P412IndicatorEnable[9];

            for (int i = 0; i < 9; i++)
            {
                retVal[i] = P412IndicatorEnable.GetDefault(local, ext);
            }

            return retVal;
        }
    }

    /// <summary>
    /// 63 bytes per input: a 52-byte Name field followed by eleven single-byte settings. Twelve of
    /// these make up AudioIn in the profile.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412AudioInputsStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 52)]
        public byte[] Name;

        public byte Gain;
        public byte AudioInputType;
        public byte VideoInputAssignment;
        public byte DefaultColor;
        public byte CommonModeGroup;
        public byte HPF;
        public byte LPF;
        public byte AdaptiveNoiseInterval;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        /// <summary>
        /// iIndex is zero-based. It becomes DefaultColor directly and appears one-based in the
        /// name, so iIndex 11 gives DefaultColor 11 and "Audio Input 12".
        /// </summary>
        public static P412AudioInputsStruct GetDefault(int iIndex)
        {
            return new P412AudioInputsStruct
            {
                Name = P412Profile.GetNameBytes("Audio Input " + (iIndex + 1)),
                Gain = 0x28,
                AudioInputType = 0x00,
                VideoInputAssignment = 0x00,
                DefaultColor = (byte)iIndex,
                CommonModeGroup = 0x00,
                HPF = 0x02,
                LPF = 0x03,
                AdaptiveNoiseInterval = 0x05,
                Reserved1 = 0x00,
                Reserved2 = 0x00,
                Reserved3 = 0x00
            };
        }
    }

    /// <summary>
    /// Seven bytes per step. GetDefault takes its values in field order (colorType, h, s, b, time),
    /// so the positional calls in GetDefaultColorPattern read left to right as those fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412ColorStepPatternStruct
    {
        public byte ColorType;

        public byte H;
        public byte S;
        public byte B;
        public byte Time;
        public byte Reserved1;
        public byte Reserved2;

        public static P412ColorStepPatternStruct GetDefault(byte colorType = 0, byte h = 0, byte s = 0, byte b = 0, byte time = 0)
        {
            return new P412ColorStepPatternStruct
            {
                ColorType = colorType,
                H = h,
                S = s,
                B = b,
                Time = time,
                Reserved1 = 0x00,
                Reserved2 = 0x00
            };
        }
    }

    /// <summary>
    /// 26 bytes: StepsAmount, three 7-byte steps and four trailing bytes. The step array is always
    /// three long so the size stays fixed. In every default pattern, StepsAmount equals the number
    /// of leading non-zero steps, and the rest are all zeros.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412ColorPatternStruct
    {
        public byte StepsAmount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public P412ColorStepPatternStruct[] StepPattern;
        public byte DefaultColorEnable;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        /// <summary>
        /// Maps an indicator to its built-in pattern. Each call builds new arrays, so returned
        /// patterns never share a StepPattern instance.
        /// </summary>
        public static P412ColorPatternStruct GetDefaultColorPattern(PUV.Indicators pattern)
        {
            switch (pattern)
            {
                case PUV.Indicators.Record:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 1,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(0, 0, 0xFF, 0xFF, 0x0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                case PUV.Indicators.Mute:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 1,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(1, 30, 0xFF, 0xC0, 0x6), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                case PUV.Indicators.Talk:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 1,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(0, 60, 0xFF, 0xC0, 0x0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                case PUV.Indicators.DisconnectedError:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 2,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(0, 0, 0xFF, 0xFF, 0x2), P412ColorStepPatternStruct.GetDefault(0, 30, 0xFF, 0xC0, 0x2), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                case PUV.Indicators.Private:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 1,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(3, 0, 0xFF, 0xFF, 0xC), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                case PUV.Indicators.Demo:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 2,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(5, 60, 0xFF, 0xFF, 0xC), P412ColorStepPatternStruct.GetDefault(6, 59, 0xFF, 0xFF, 0xC), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                case PUV.Indicators.NotifyIdentify:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 1,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(1, 150, 0xFF, 0xFF, 0x6), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                case PUV.Indicators.Disabled:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 1,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(0, 30, 0xFF, 0xC0, 0x0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
                // GlobalMute shares the default branch, so any value without its own case gets the
                // GlobalMute pattern.
                case PUV.Indicators.GlobalMute:
                default:
                    return new P412ColorPatternStruct
                    {
                        StepsAmount = 1,
                        StepPattern = new[] { P412ColorStepPatternStruct.GetDefault(1, 120, 0xFF, 0xFF, 0x8), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0), P412ColorStepPatternStruct.GetDefault(0, 0, 0, 0, 0) },
                        DefaultColorEnable = 0x00,
                        Reserved1 = 0x00,
                        Reserved2 = 0x00,
                        Reserved3 = 0x00
                    };
            }
        }
    }

    /// <summary>
    /// 17 bytes: three single-byte settings, nine IndicatorEnable bytes and five reserved bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412MicrophoneSettingsStruct
    {
        public byte PickupPattern;
        public byte Action;
        public byte StopHoldTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public byte[] IndicatorEnable;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;
        public byte Reserved4;
        public byte Reserved5;

        public static P412MicrophoneSettingsStruct GetDefault()
        {
            // IndicatorEnable gets a new nine-byte array on every call, with a fixed on/off
            // pattern. The profile's GetDefault calls this once per mic.
            return new P412MicrophoneSettingsStruct
            {
                PickupPattern = 0x5,
                Action = 0x0,
                StopHoldTime = 0x2,
                IndicatorEnable = new byte[] { 0, 1, 1, 1, 0, 1, 1, 0, 1 },
                Reserved1 = 0x00,
                Reserved2 = 0x00,
                Reserved3 = 0x00,
                Reserved4 = 0x00,
                Reserved5 = 0x00
            };
        }
    }

    /// <summary>
    /// 247 bytes: nine 26-byte patterns, nine priority bytes, RecordColor and three reserved bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct P412MicrophoneColorsStruct
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public P412ColorPatternStruct[] IndicatorPattern;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public byte[] ColorPatternPriority;

        public byte RecordColor;
        public byte Reserved1;
        public byte Reserved2;
        public byte Reserved3;

        /// <summary>
        /// IndicatorPattern is filled in a fixed order, Record at index 0 through GlobalMute at
        /// index 8, so reordering the list changes which pattern sits at which offset.
        /// ColorPatternPriority holds each value from 0 to 8 exactly once.
        /// </summary>
        public static P412MicrophoneColorsStruct GetDefault()
        {
            return new P412MicrophoneColorsStruct
            {
                IndicatorPattern = new[] { P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.Record), 
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.Mute), 
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.Talk), 
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.DisconnectedError), 
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.Private), 
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.Demo),
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.NotifyIdentify),
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.Disabled),
                                                       P412ColorPatternStruct.GetDefaultColorPattern(PUV.Indicators.GlobalMute)},

                ColorPatternPriority = new byte[] { 3, 7, 1, 2, 6, 4, 0, 5, 8 },
                RecordColor = 0x00,
                Reserved1 = 0x00,
                Reserved2 = 0x00,
                Reserved3 = 0x00
            };
        }
    }

    #endregion Structs
}
