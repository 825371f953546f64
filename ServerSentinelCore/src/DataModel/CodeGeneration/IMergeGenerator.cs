using NHibernate;

namespace Cysaren.DataModel.CodeGeneration
{
    /// <summary>
    /// Sensor data that keeps further entries of its own in the database; they are deleted with it.
    /// </summary>
    public interface IMergeGenerator
    {
        void DeleteEntries(ISession pSession);

        void DeleteEntries(IStatelessSession pSession);
    }
}
