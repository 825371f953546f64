using System;


namespace Cysaren.ServerSentinel.Core.Sensors {
	internal struct IcmpPacket {
		public byte          Type;               // type of message
		public byte          SubCode;            // type of sub code
		public UInt16        CheckSum;           // ones complement checksum of struct
		public UInt16        Identifier;         // identifier
		public UInt16        SequenceNumber;     // sequence number
		public byte[]        Data;               // byte array of data contained in cmp message
	}
}
