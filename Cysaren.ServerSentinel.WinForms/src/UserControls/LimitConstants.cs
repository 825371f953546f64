/*
 * Declares numeric limit choices, each valued at its own count, and storage size units ordered
 * Byte to TB.
 */
namespace Cysaren.ServerSentinel.GUI.UserControls
{
	public enum LimitConstants
	{
		Ten = 10,
		Fifty = 50,
		OneHundred = 100,
		TwoHundredFifty = 250,
		FiveHundred = 500,
		Thousand = 1000,
		TwoThousand = 2000,
		FiveThousand = 5000
	}

	public enum SizeUnit
	{
		Byte = 0,
		KB = 1,
		MB = 2,
		GB = 3,
		TB = 4
	}
}
