/*
 * Message type codes 1 through 17 of the RecordLight service. A message class passes one of them,
 * together with Service.Number, to its base constructor.
 */
namespace EVTEVO.Protocol.RecordLight {
  public class MessageTypes {
    /// <summary>
    /// The values are distinct; changing one changes the code its message class hands to the base.
    /// </summary>
    public const byte EventManagerIP = 1;
    public const byte AllowAutoLogControl = 2;
    public const byte Status = 3;
    public const byte RecordLightIP = 4;
    public const byte ConfigurationRequest = 5;
    public const byte FullConfiguration = 6;
    public const byte RecordLightMAC = 7;
    public const byte Reboot = 8;
    public const byte FindAllRecordLights = 9;
    public const byte PingRecordLight = 10;
    public const byte ActivateBuzzer = 11;
    public const byte ActivateLight = 12;
    public const byte RecordLightDeviceID = 13;
    public const byte RecordLightProgramUpdate = 14;
    public const byte RecordLightStatusRequest = 15;
    public const byte RecordLightStatus = 16;
    public const byte IdentifyOutput = 17;
  }
}
