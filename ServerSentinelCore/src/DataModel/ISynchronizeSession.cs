namespace Cysaren.DataModel
{
    /// <summary>
    /// Serializes the use of the database session where the database allows only one writer.
    /// <see cref="Lock"/> returns an object that holds the lock until it is disposed.
    /// </summary>
    public interface ISynchronizeSession : System.IDisposable
    {
        ISynchronizeSession Lock { get; }

        SafeEnteringCriticalSectionObject TryEnter(int pMillisecondsTimeout);

        void Exit();
    }
}
