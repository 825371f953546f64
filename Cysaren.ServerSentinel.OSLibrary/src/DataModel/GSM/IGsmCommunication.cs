/*
 * Connects to a GsmDevice, disconnects, and reports credit as decimal or as raw text.
 */
namespace Cysaren.DataModel.GSM
{
	public interface IGsmCommunication
	{
		bool IsConnected { get; }
		
		bool Connect(GsmDevice pGsmDevice);
		void Disconnect();
		
		decimal GetCredit();
		
		string GetCreditResponse();
	}
}
