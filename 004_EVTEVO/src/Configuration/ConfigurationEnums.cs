using System;

namespace EVTEVO.Configuration
{
    /// <summary>
    /// The editor a settings screen shows for a setting, chosen from the setting's value type.
    /// </summary>
    public enum SettingEditorType
    {
        Text,
        Checkbox,
        Numeric,
        DateTime
    }

    /// <summary>
    /// The kind of a settings section.
    /// </summary>
    public enum SettingSectionType
    {
        Normal
    }

    /// <summary>
    /// How a settings section lays out its settings.
    /// </summary>
    public enum SettingDisplayMode
    {
        Horizontal
    }

    /// <summary>
    /// Recorder editions that a Windows Media profile is checked against.
    /// </summary>
    public enum RecorderType
    {
        Unknown,
        Recorder2,
        Recorder7_Standard,
        Recorder7_Deluxe,
        Recorder7_HD,
        Recorder7_Audio,
        Advanced_Review
    }

    /// <summary>
    /// Video quality of an HD recorder, as flags: both may be asked for at once.
    /// </summary>
    [Flags]
    public enum VideoQuality
    {
        StandardDef = 1,
        HiDef = 2
    }
}
