/*
 * ICMP message type codes, byte-sized to fit the header's type field.
 */
namespace Cysaren.ServerSentinel.Core.Sensors {
	internal enum ICMP : byte {
		EchoReply = 0,
		Echo = 8,
		Timestamp = 13,
		TimestampReply = 14,
		AddressMaskRequest = 17,
		AddressMaskReply = 18
	}

}
