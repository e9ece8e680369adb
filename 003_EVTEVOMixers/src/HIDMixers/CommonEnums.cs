namespace EVTEVO.Mixers.HIDMixers
{
    /// <summary>
    /// Byte values for pickup patterns. Casting does not validate, so bytes above 29 produce
    /// unnamed values.
    /// </summary>
    public enum PickupPatterns : byte
    {
        P1From0Deg = 0,
        P1From60Deg = 1,
        P1From300Deg = 2,
        P1From270Deg = 3,
        P1From275Deg = 4,
        P1From90Deg = 5,
        P1From85Deg = 6,
        P1From95Deg = 7,
        P1From240Deg = 8,
        P1From245Deg = 9,
        MaxwellMix0 = 10,
        MaxwellMix1 = 11,
        RaTrack0 = 12,
        RaTrack1 = 13,
        ConferenceBoardDesk = 14,
        ConferenceBoardGuest = 15,
        ConferenceBoardCenter = 16,
        ConferenceBoardFed = 17,
        ConferenceBoardGov = 18,
        ConferenceBoardOmni = 19,
        HornAppAudiences4or5 = 20,
        SweetSpot = 21,
        UmbrellaCluster = 22,
        Cardioid = 23,
        MixedCardioidMaxwell_CM5 = 24,
        MixedCardioidMaxwell_X4 = 25,
        MixedCardioidMaxwell_CM2 = 26,
        OmniModeWithPresenterOverride_CM7 = 27,
        OmniMode = 28,
        Unknown = 29
    }
    /// <summary>
    /// Microphone actions. Disable and Enable sit at 0xFE and 0xFF, apart from the 0 to 5 range.
    /// </summary>
    public enum MicActions : byte
    {
        Mute = 0,
        UnMute = 1,
        Select = 2,
        UnSelect = 3,
        SelectWithMute = 4,
        SelectWithUnMute = 5,
        Disable = 0xfe,
        Enable = 0xff
    }
}
