/*
 * Reads profile definitions from XML and turns each named profile element into a PRXInfo holding
 * its audio and video bitrates, VBR flags and levels, and output size. The stream and file readers
 * both pass an XmlTextReader to ReadPRX, which walks the nodes and gives each streamconfig child
 * of a profile to ProcessStreamInfo to fill in the fields. When video is VBR, its bitrate is not
 * the stored one but a value taken from a table keyed by quality level and output width. That
 * adjusted value drives the per-recorder filter in IsForRecorder. It also drives the hour
 * estimates, which divide a drive's capacity by the combined audio and video bitrate.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace EVTEVO.Configuration
{
    /// <summary>
    /// Every field starts at zero or empty, so a profile with no audio stream keeps bitrate 0 and
    /// one with no video stream keeps size 0x0.
    /// </summary>
    public class PRXInfo
    {
        public PRXInfo()
        {
        }

        /// <summary>
        /// Only the name and size are set here; bitrates stay 0 and both VBR flags stay false, so
        /// VideoBitRate reads 0.
        /// </summary>
        public PRXInfo(string name, Size size)
        {
            _name = name;
            _size = size;
        }
 
        /// <summary>
        /// Empty for profiles read from a stream; ReadPRXFile stores the path it was given.
        /// </summary>
        private string _filename = "";
        private string _name = "";
        private long _audioBitRate = 0;
        /// <summary>
        /// The raw bitrate attribute of the video stream; while _isVBRVideo is true,
        /// GetVideoBitRate ignores it.
        /// </summary>
        private long _videoBitRate = 0;
        /// <summary>
        /// Filled from the right and bottom attributes of the video stream's rctarget; stays 0x0
        /// when there is no video stream.
        /// </summary>
        private Size _size = new Size(0,0);
        private bool _isVBRAudio = false;
        private bool _isVBRVideo = false;
        /// <summary>
        /// Parsed from the vbrquality attribute and only consulted when the matching VBR flag is
        /// true.
        /// </summary>
        private int _audioVBRLevel = 0;
        private int _videoVBRLevel = 0;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public Size OutputSize
        {
            get { return _size; }
            set { _size = value; }
        }

        public long AudioBitRate
        {
            get { return _audioBitRate; }
            set { _audioBitRate = value; }
        }

        public long VideoBitRate
        {
            // this returns the "adjusted" value while _videoBitrate returns the actual value
            get { return GetVideoBitRate(); }
            // The setter stores the raw value, so a value written here is read back unchanged only
            // when IsVBRVideo is false.
            set { _videoBitRate = value; }
        }

        public bool IsVBRAudio
        {
            get { return _isVBRAudio; }
            set { _isVBRAudio = value; }
        }

        public bool IsVBRVideo
        {
            get { return _isVBRVideo; }
            set { _isVBRVideo = value; }
        }

        public int AudioVBRLevel
        {
            get { return _audioVBRLevel; }
            set { _audioVBRLevel = value; }
        }

        public int VideoVBRLevel
        {
            get { return _videoVBRLevel; }
            set { _videoVBRLevel = value; }
        }

        public string FileName
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Profiles read this way all get an empty FileName.
        /// </summary>
        public static List<PRXInfo> ReadPRXStream(Stream stream)
        {
            XmlTextReader textReader = new XmlTextReader(stream);
            return ReadPRX(textReader, string.Empty);
        }

        /// <summary>
        /// Each profile read this way records fileName, so callers can tell which file it came
        /// from.
        /// </summary>
        public static List<PRXInfo> ReadPRXFile(string fileName)
        {
            XmlTextReader textReader = new XmlTextReader(fileName);
            return ReadPRX(textReader, fileName);
        }

        /// <summary>
        /// Walks every node of the document and returns the named profiles in document order, or an
        /// empty list when none is found. Any exception from parsing (malformed XML, a non-numeric
        /// attribute) is not caught here and ends the whole read.
        /// </summary>
        private static List<PRXInfo> ReadPRX(XmlTextReader textReader, string fileName)
        {
            List < PRXInfo > Profileinfos = new List<PRXInfo>();

            while (textReader.Read())
            {

                // A fresh object is made for every node, but only one built from a named profile
                // start tag is added to the list.
                PRXInfo info = new PRXInfo();
                info.FileName = fileName;

                // If the reader stands on an attribute, this moves it back to the owning element;
                // on other node types it does nothing.
                textReader.MoveToElement();

                // If this is the start of a new profile... start reading!
                if (textReader.Name.ToUpper() == "PROFILE" && textReader.NodeType != XmlNodeType.EndElement)
                {
                    // GetAttribute returns null when the attribute is absent, and null passes this
                    // test; only a profile with name="" is skipped.
                    if (textReader.GetAttribute("name") != "")
                    {
                        info.Name = textReader.GetAttribute("name");
                        // Moves to the first streamconfig inside the profile; the do loop handles
                        // it and then each following sibling streamconfig.
                        textReader.ReadToDescendant("streamconfig");

                        do
                        {
                            // All streams of the profile write into the same object, so a second
                            // audio or video stream overwrites the values of the first.
                            ProcessStreamInfo(textReader, info);
                        } while (textReader.ReadToNextSibling("streamconfig"));

                        Profileinfos.Add(info);
                    }
                    // Printed for every profile start tag, including ones skipped for an empty
                    // name.
                    Console.WriteLine("Name: " + info.Name + " |Dimensions: " + info.OutputSize.Width + "x" + info.OutputSize.Height);
                }

            }

            return Profileinfos;
        }

        /// <summary>
        /// Picks the stream kind by streamname, compared without regard to case; a stream with any
        /// other name leaves the profile unchanged. A missing or non-numeric bitrate or vbrquality
        /// makes Parse throw.
        /// </summary>
        private static void ProcessStreamInfo(XmlTextReader textReader, PRXInfo tmpInfo)
        {
            if (textReader.GetAttribute("streamname").ToUpper() == "AUDIO STREAM")
            {
                // The presence of vbrquality is what marks the stream as VBR; for example
                // vbrquality="75" sets IsVBRAudio and AudioVBRLevel 75.
                string VBR = textReader.GetAttribute("vbrquality");
                if (VBR != null)
                {
                    tmpInfo.IsVBRAudio = true;
                    tmpInfo.AudioVBRLevel = int.Parse(VBR);
                    tmpInfo.AudioBitRate = long.Parse(textReader.GetAttribute("bitrate"));
                }
                else
                {
                    tmpInfo.IsVBRAudio = false;
                    tmpInfo.AudioBitRate = long.Parse(textReader.GetAttribute("bitrate"));
                }
            }
            else if (textReader.GetAttribute("streamname").ToUpper() == "VIDEO STREAM")
            {
                string VBR = textReader.GetAttribute("vbrquality");
                if (VBR != null)
                {
                    tmpInfo.IsVBRVideo = true;
                    tmpInfo.VideoVBRLevel = int.Parse(VBR);
                    // The bitrate attribute is still stored for VBR video, though VideoBitRate
                    // will return the table value instead.
                    tmpInfo.VideoBitRate = long.Parse(textReader.GetAttribute("bitrate"));
                }
                else
                {
                    tmpInfo.IsVBRVideo = false;
                    tmpInfo.VideoBitRate = long.Parse(textReader.GetAttribute("bitrate"));
                }
                // The output size comes from the right and bottom of the rctarget rectangle, so a
                // rectangle that does not start at 0,0 is still read as width right and height
                // bottom. It is looked for in a reader of this stream alone, whose closing leaves
                // the reader at the stream's end, so the next streamconfig is still found.
                using (XmlReader streamReader = textReader.ReadSubtree())
                {
                    // Positions the subtree reader on the first rctarget inside this stream.
                    streamReader.ReadToDescendant("rctarget");
                    // For example right="640" bottom="480" gives OutputSize 640x480.
                    tmpInfo.OutputSize = new Size(int.Parse(streamReader.GetAttribute("right")), int.Parse(streamReader.GetAttribute("bottom")));
                }
            }
        }

        /// <summary>
        /// For constant-rate video, returns the stored bitrate. For VBR video, it first picks a
        /// band of five quality levels and then a width bucket: up to 320, 321–360, 361–400,
        /// 401–480, 481–512, or above 512. Every int width falls in one bucket, so a VBR profile
        /// never yields 0. Example: level 72 and width 640 fall in the 70–74 band and the widest
        /// bucket, giving 697000.
        /// </summary>
        public long GetVideoBitRate()
        {
            long video = 0;
            if (this._isVBRVideo)
            {
                // Levels below 55, including negative ones, land here.
                if (this._videoVBRLevel < 55)
                {
                    if (this._size.Width < 321)
                    {
                        video = 140000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 165000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 185000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 245000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 280000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 400000;
                    }
                }

                else if (this._videoVBRLevel > 54 && this._videoVBRLevel < 60)
                {
                    if (this._size.Width < 321)
                    {
                        video = 140000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 165000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 185000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 245000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 280000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 400000;
                    }
                }

                else if (this._videoVBRLevel > 59 && this._videoVBRLevel < 65)
                {
                    if (this._size.Width < 321)
                    {
                        video = 150000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 185000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 215000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 280000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 305000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 450000;
                    }
                }

                else if (this._videoVBRLevel > 64 && this._videoVBRLevel < 70)
                { 
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 560000;
                    }
                }

                else if (this._videoVBRLevel > 69 && this._videoVBRLevel < 75)
                {  
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 697000;
                    }
                }
 
                else if (this._videoVBRLevel > 74 && this._videoVBRLevel < 80)
                {  
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 867000;
                    }
                }

                else if (this._videoVBRLevel > 79 && this._videoVBRLevel < 85)
                {   
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }
                    
                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 1079000;
                    }
                }

                else if (this._videoVBRLevel > 84 && this._videoVBRLevel < 90)
                {   
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }
                    
                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 1343000;
                    }
                }

                else if (this._videoVBRLevel > 89 && this._videoVBRLevel < 95)
                {  
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }
                    
                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 1671000;
                    }
                }
 
                else if (this._videoVBRLevel > 94 && this._videoVBRLevel < 100)
                {
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 2080000;
                    }
                }
 
                else
                {
                    if (this._size.Width < 321)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 320 && this._size.Width < 361)
                    {
                        video = 250000;
                    }

                    else if (this._size.Width > 360 && this._size.Width < 401)
                    {
                        video = 265000;
                    }

                    else if (this._size.Width > 400 && this._size.Width < 481)
                    {
                        video = 350000;
                    }

                    else if (this._size.Width > 480 && this._size.Width < 513)
                    {
                        video = 375000;
                    }

                    else if (this._size.Width > 512)
                    {
                        video = 560000;
                    }
                }
            }
            else
            {
                // Constant-rate video returns the parsed bitrate unchanged, which is 0 when the
                // profile had no video stream.
                video = _videoBitRate;
            }
            return video;
        }

        /// <summary>
        /// Decides whether this profile can be offered for the given recorder. Size and bitrate
        /// tests use the adjusted VideoBitRate. A 0x0 size, as for a profile without a video
        /// stream, is accepted for every recorder before any other check. A recorder type not
        /// listed in the switch gets false.
        /// </summary>
        public bool IsForRecorder(RecorderType recorder, VideoQuality videoQuality)
        {
            bool found = false;
            if (this._size.Width == 0 && this._size.Height == 0)
                return true;

            switch (recorder)
            {
                case RecorderType.Recorder2:
                    // Needs both dimensions within 320x240 and an aspect not wider than 1.7:1; for
                    // example 320x240 (ratio 1.33) passes when its bitrate is at most 768000.
                    found = (IsSmallerSize(new Size(320, 240), _size) && !IsAspect16X9(this._size));
                    if (found && VideoBitRate > 768000)
                        found = false;
                    break;
                case RecorderType.Recorder7_Standard:
                    // Uses the same size and aspect test as Recorder2.
                    found = IsSmallerSize(new Size(320, 240), _size) && !IsAspect16X9(this._size);
                    if (found)
                    {
                        if (this._size.Width == 480 && !_isVBRVideo)
                        {
                            if (this.VideoBitRate > 384000)
                                found = false;
                        }
                        else if (this.VideoBitRate > 768000)
                            found = false;
                    }
                    break;
                case RecorderType.Recorder7_Deluxe:
                    // Allows sizes up to 640x480 in both dimensions, not wider than 1.7:1, with a
                    // bitrate of at most 768000.
                    found = IsSmallerSize(new Size(640, 480), _size) && !IsAspect16X9(this._size);
                    if (found && VideoBitRate > 768000)
                        found = false;
                    break;
                case RecorderType.Recorder7_HD:
                    // Allows up to 1920x1080 in both dimensions. A wide profile (ratio above 1.7,
                    // such as 1280x720 at 1.78) also needs the HiDef flag in videoQuality, and any
                    // other profile needs the StandardDef flag. The flags are tested bit by bit,
                    // so passing both admits both kinds.
                    found = IsSmallerSize(new Size(1920, 1080), _size);
                    bool athd = IsAspect16X9(this._size);

                    if (athd)
                    {
                        if ((videoQuality & VideoQuality.HiDef) != VideoQuality.HiDef)
                            found = false;
                    }
                    else
                    {
                        if ((videoQuality & VideoQuality.StandardDef) != VideoQuality.StandardDef)
                            found = false;
                    }
                    if (found && VideoBitRate > 10000000)
                        found = false;

                    break;
                case RecorderType.Unknown:
                    // Unknown and Advanced_Review accept any size as long as it is not wider than
                    // 1.7:1.
                    found = !IsAspect16X9(this._size);
                    break;
                case RecorderType.Advanced_Review:
                    found = !IsAspect16X9(this._size);
                    break;
                case RecorderType.Recorder7_Audio:
                    // Only a profile whose video bitrate reads 0 qualifies; VBR video never
                    // returns 0, so this means constant-rate profiles without a video bitrate.
                    if (this.VideoBitRate == 0)
                        found = true;
                    break;
            }
            return found;
        }


        /// <summary>
        /// Treats any width-to-height ratio above 1.7 as widescreen: 854x480 (1.78) is wide and
        /// 720x480 (1.5) is not. A zero width counts as not wide, while a zero height with a
        /// nonzero width divides to infinity and counts as wide.
        /// </summary>
        private bool IsAspect16X9(Size SizeToCheck)
        {
            if (SizeToCheck.Width == 0)
                return false;
            else if (((float)SizeToCheck.Width / (float)SizeToCheck.Height) > 1.7)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True when SizeToCheck fits within Limit in both dimensions; equal sizes pass.
        /// </summary>
        private bool IsSmallerSize(Size Limit, Size SizeToCheck)
        {
            bool passed = false;
            if (Limit.Height >= SizeToCheck.Height && Limit.Width >= SizeToCheck.Width)
                passed = true;
            return passed;
        }

        /// <summary>
        /// Estimates whole hours of recording that fit in Capacity at TotalBitRate bits per second.
        /// The bitrate is cut to kbit by integer division, so anything below 1000 becomes 0 and the
        /// double division yields infinity rather than an exception. Example: Capacity 1024000000
        /// gives 1000; bitrate 1000000 gives 1000 kbit and 1000*3600/1024/8 ≈ 439.45 per hour;
        /// 1000/439.45 ≈ 2.28, returned as "2". Any exception gives an empty string.
        /// </summary>
        public string GetHourString(double Capacity, long TotalBitRate)
        {
            string returnstring = "";
            try
            {
                double capacityMb = Capacity / 1024000d;

                // convert bitrate from bits to KBit
                long bitrate = TotalBitRate;
                bitrate /= 1000;

                // 3600 turns the per-second rate into a per-hour volume in the same units as
                // capacityMb.
                double maxVolume = (bitrate * 3600d / 1024d) / 8d;

                double result = capacityMb / maxVolume;

                // Midpoints round away from zero, so 2.5 hours becomes "3".
                result = System.Math.Round(result, 0, System.MidpointRounding.AwayFromZero);
                returnstring = result.ToString();
            }
            catch { }
            return returnstring;
        }

        /// <summary>
        /// Hours that fit on the whole drive at this profile's raw audio bitrate plus its adjusted
        /// video bitrate. An invalid or unready drive makes DriveInfo throw, and the method then
        /// returns an empty string.
        /// </summary>
        public string GetTotalHourString(string DriveLetter)
        {
            string returnstring = "";
            try
            {
                // Makes the drive name end in ":\": "D" becomes "D:\" and "D:" becomes "D:\".
                if (!DriveLetter.EndsWith(":\\"))
                {
                    if (!DriveLetter.Contains(":"))
                        DriveLetter += ":\\";
                    else
                        DriveLetter += "\\";
                }
                DriveInfo driveInfo = new DriveInfo(DriveLetter);
                returnstring = GetHourString(driveInfo.TotalSize, this._audioBitRate + this.GetVideoBitRate());
            }
            catch { }
            return returnstring;
        }

        /// <summary>
        /// Same as GetTotalHourString but sized by AvailableFreeSpace, the free space available to
        /// the current user.
        /// </summary>
        public string GetFreeHourString(string DriveLetter)
        {
            string returnstring = "";
            try
            {
                // Same drive-name normalising as in GetTotalHourString.
                if (!DriveLetter.EndsWith(":\\"))
                {
                    if (!DriveLetter.Contains(":"))
                        DriveLetter += ":\\";
                    else
                        DriveLetter += "\\";
                }
                DriveInfo driveInfo = new DriveInfo(DriveLetter);
                returnstring = GetHourString(driveInfo.AvailableFreeSpace, this._audioBitRate + this.GetVideoBitRate());
            }
            catch { }
            return returnstring;
        }

        /// <summary>
        /// Sizes the estimate by the space already used, taken as TotalSize minus TotalFreeSpace
        /// rather than AvailableFreeSpace.
        /// </summary>
        public string GetUsedHourString(string DriveLetter)
        {
            string returnstring = "";
            try
            {
                if (!DriveLetter.EndsWith(":\\"))
                {
                    if (!DriveLetter.Contains(":"))
                        DriveLetter += ":\\";
                    else
                        DriveLetter += "\\";
                }
                DriveInfo driveInfo = new DriveInfo(DriveLetter);
                returnstring = GetHourString((driveInfo.TotalSize - driveInfo.TotalFreeSpace), this._audioBitRate + this.GetVideoBitRate());
            }
            catch { }
            return returnstring;
        }

        /// <summary>
        /// Always measures drive D:; when that estimate is empty, for example because the drive is
        /// unavailable, only the name is returned. Otherwise it gives e.g. "Profile (approx. 2
        /// hours)".
        /// </summary>
        public string GetFullNameString()
        {
            string name = "";
            string hours = GetTotalHourString("D:\\");
            if (hours != "")
                name = this._name + " (approx. " + hours + " hours)";
            else
                name = this._name;
            return name;
        }

    }
}
