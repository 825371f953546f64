namespace Cysaren.DataModel.Configuration
{
	/// <summary>
	/// An object that reloads its persisted state from the database.
	/// </summary>
	public interface IPerformDatabaseRefresh
	{
		void RefreshObject();
	}
}
