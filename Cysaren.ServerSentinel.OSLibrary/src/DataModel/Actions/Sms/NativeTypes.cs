/*
 * Windows access, share and creation values, cast to uint for CreateFile when probing COM ports;
 * combine the flag enums with bitwise OR.
 */
using System;
namespace Cysaren.DataModel.Actions.Sms
{
	[Flags]
	public enum GenericFileAccess : uint
	{
		Read = 0x80000000,
		Write = 0x40000000,
		Execute = 0x20000000,
		ReadWrite = Read | Write,
		All = 0x10000000
	}
	
	[Flags]
	public enum GenericFileShare : uint
	{
		None = 0,
		Read = 0x00000001,
		Write = 0x00000002,
		ReadWrite = Read | Write,
		Delete = 0x00000004
	}
	
	public enum CreationDisposition : uint
	{
		New = 1,
		CreateAlways = 2,
		OpenExisting = 3,
		OpenAlways = 4,
		TruncateExisting = 5
	}
}
