/*
 * Maps FTP_TransferMode values to NHibernate string columns of length 8.
 */
using NHibernate.Type;

namespace Cysaren.DataModel.Utils.Enums
{
	public class FTPTransferModeType : EnumStringType
	{
		public FTPTransferModeType()
			: base(typeof (LumiSoft.Net.FTP.FTP_TransferMode), 8) {}
	}
}
