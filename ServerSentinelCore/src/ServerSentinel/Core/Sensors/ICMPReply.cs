namespace Cysaren.ServerSentinel.Core.Sensors
{
  enum ICMPReply : byte
    {
      DestinationHostUnreachable = 3, // Destination host unreachable
      SourceQuench = 4, // Source quench (congestion control)
      TimeExceeded = 11, // TTL expired or Fragment reassembly time exceeded
    }
}
