using System;

namespace Cysaren.DataModel.DbSettings
{
    /// <summary>
    /// Thrown by a data operation when the database connection is lost; <see cref="ConnectionLost"/> tells whether it is still lost.
    /// </summary>
    [Serializable]
    public class DatabaseLostException : Exception
    {
        public DatabaseLostException()
            : base("The connection to the database was lost.")
        {
        }

        public bool ConnectionLost { get; set; }
    }
}
