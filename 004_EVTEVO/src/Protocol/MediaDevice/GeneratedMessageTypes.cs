
/*
 * Defines the byte codes that identify each media device message type, plus the service number
 * they all share. Message classes pass Service.Number and one of these codes to the base
 * constructor.
 */
namespace EVTEVO.Protocol.MediaDevice
{
  public class MessageTypes
  {
    public const byte LoadMedia = 0x01;
    public const byte PlayMedia = 0x02;
    public const byte PauseMedia = 0x03;
    public const byte Seek = 0x04;
    public const byte SeekToTimeStamp = 0x05;
    public const byte Rewind = 0x06;
    public const byte FastForward = 0x07;
    public const byte CloseMedia = 0x08;
    public const byte MediaEnded = 0x09;
    public const byte Volume = 0x0A;
    public const byte MediaRewound = 0x0B;
    public const byte ShowMessage = 0x0C;
    public const byte CreateNewFile = 0x0D;
    public const byte StepBack = 0x0E;
    public const byte StepForward = 0x0F;
    /// <summary>
    /// CurrentStateMessage is built with this code, 0x10, together with Service.Number.
    /// </summary>
    public const byte CurrentState = 0x10;
      
    public MessageTypes()
    {
    }
  }

  public class Service
  {
    public const byte Number = 0x0D;
    
    public Service()
    {
    }
  }
}
