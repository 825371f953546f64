using System;

using _ADOX;
using ADODB;

namespace Cysaren.Data {
	/// <summary>
	/// Generic Static Helper Class For Handling OLE Database Interactions
	/// </summary>
	public static class OleDatabase {
		/// <summary>
		/// Prompts the user with a dialog box to pick a Database Connection
		/// </summary>
		/// <returns>The selected connection string</returns>
		public static String PromptDataSource(String pConnectionString) {
			DataLinks vDataLinks = null;
			vDataLinks = new DataLinksClass();
			Connection vConnection = new ConnectionClass();
			vConnection.ConnectionString = pConnectionString;
			Object vConnectionRef = vConnection;
			vDataLinks.PromptEdit(ref vConnectionRef);
			return vConnection.ConnectionString;
		}
	}
}
