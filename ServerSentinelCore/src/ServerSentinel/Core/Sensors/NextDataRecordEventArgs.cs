using System;
using System.Data.Common;

namespace Cysaren.ServerSentinel.Core.Sensors {

    /// <summary>
    ///   Provides information about data from row
    ///   of recordset received via ExecuteReader method.
    /// </summary>
    public class NextDataRecordEventArgs : EventArgs {

        /// <summary>
        ///   Initializes a new instance of the 
        ///   <see cref="NextDataRecordEventArgs"/> class.
        /// </summary>
        /// <param name="pDbDataReader">Database data reader.</param>
        public NextDataRecordEventArgs(DbDataReader pDbDataReader) {
            m_DbDataReader = pDbDataReader;
        }

        private readonly DbDataReader m_DbDataReader;

        /// <summary>
        ///   <see cref="DbDataReader"/> from which the enumerator gets its data.
        /// </summary>
        public DbDataReader DbDataReader {
            get { return m_DbDataReader; }
        }

        /// <summary>
        ///   Set to <c>true</c> to stop reading the recordset.
        /// </summary>
        public bool StopReading { get; set; }
    }
}
