using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.DatabaseMigration.Forms;

namespace Cysaren.ServerSentinel.DatabaseMigration
{
	/// <summary>
	/// Start of the migration tool: <c>/migratedb</c> (as the core asks for a database older than 3.0) migrates
	/// a joined-subclass database to the union schema; <c>/DatabaseMigration</c> copies a database into a new one;
	/// without an argument the tool detects which is needed.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] pArgs)
		{
			MigrationTypes lType = MigrationTypes.Automatic;
			foreach (string lArg in pArgs)
			{
				MigrationTypes lParsed;
				if (string.Equals(lArg, "/migratedb", StringComparison.OrdinalIgnoreCase))
					lType = MigrationTypes.JoinedToUnionMigration;
				else if (Enum.TryParse(lArg.TrimStart('/', '-'), true, out lParsed))
					lType = lParsed;
			}

			log4net.Config.XmlConfigurator.Configure();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			using (MigrationForm lForm = new MigrationForm(lType))
			{
				if (!lForm.IsDisposed)
					Application.Run(lForm);
			}
		}
	}
}
