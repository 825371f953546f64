using System;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// The schema operations performed when the database is opened (see <c>WatchConfig.CreateInstance</c>).
    /// </summary>
    [Flags]
    public enum SchemaOperation
    {
        None = 0,
        Create = 1,
        HasDropOrRecreate = 2,
        Recreate = HasDropOrRecreate | Create,
        SilentSchemaChecking = 4,
        IgnoreErrors = 8,
    }
}
