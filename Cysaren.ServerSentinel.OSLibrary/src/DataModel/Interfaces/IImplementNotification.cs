namespace Cysaren.DataModel.Interfaces
{
	/// <summary>
	/// Marks an action that notifies through its notification item (sound, speech).
	/// </summary>
	public interface IImplementNotification
	{
	}
}
