/*
 * Settable domain, host, management path and credential strings, holding both Password and
 * PasswordPlain, plus the ServiceName to work with.
 */
using System.Management;
namespace Cysaren.DataModel.sensorcontrols
{
	public interface IListService
	{
		string Domain
		{
			get;
			set;
		}
		
		string UncHost
		{
			get;
			set;
		}
		
		string ManagementPath
		{
			get;
			set;
		}
		
		string Username
		{
			get;
			set;
		}
		
		string Password
		{
			get;
			set;
		}
		
		string PasswordPlain
		{
			get;
			set;
		}
		
		string ServiceName
		{
			get;
			set;
		}
	}
}
