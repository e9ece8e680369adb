/*
 * Service number 14, which each message class here passes to its base constructor.
 */
namespace EVTEVO.Protocol.RecordLight {
  public class Service {
    public const byte Number = 14;
  }
}
