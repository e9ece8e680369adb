/*
 * Names twenty-two byte codes, 0 through 21, with no gaps. Three members named Reserved hold 17 to
 * 19, so Errors is 20 and Test is 21.
 */
namespace EVTEVO.Mixers.P412
{
    public enum ServiceType : byte
    {
        System = 0,
        Licensing = 1,
        ReportsEventsEnables = 2,
        ReportsEvents = 3,
        Mixer = 4,
        AudioInputs = 5,
        AdvancedAudio = 6,
        Microphones = 7,
        AudioOutputs = 8,
        Conference = 9,
        Record = 10,
        Backup = 11,
        ExternalControl = 12,
        Video = 13,
        ExternalVideo = 14,
        AdvancedVideo = 15,
        Indicators = 16,
        Reserved1 = 17,
        Reserved2 = 18,
        Reserved3 = 19,
        Errors = 20,
        Test = 21
    }
}
