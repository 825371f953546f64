// Stand-in for OLE DB (System.Data.OleDb; Mono's throws NotImplementedException, also from the finalizer of a connection it
// made, which ends the process). OLE DB providers are a Windows part: none is on this machine. Only the members the code
// calls: a connection takes a connection string as OLE DB does (one without a provider is refused, so callers that fall
// back to ODBC on that do so) and reports on opening that its provider is not registered here.
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : DbConnection
    {
        private string m_ConnectionString = string.Empty;
        private string m_Provider;

        public override string ConnectionString
        {
            get { return m_ConnectionString; }
            set
            {
                var lBuilder = new DbConnectionStringBuilder { ConnectionString = value };
                object lProvider = null;
                if (lBuilder.Count > 0 && (!lBuilder.TryGetValue("Provider", out lProvider) || string.IsNullOrWhiteSpace(lProvider as string)))
                    throw new ArgumentException("An OLE DB provider was not specified in the connection string (for example 'Provider=SQLOLEDB;').");
                m_Provider = lProvider as string;
                m_ConnectionString = value ?? string.Empty;
            }
        }

        public override void Open()
        {
            throw NoProvider();
        }

        public override void Close()
        {
        }

        public override ConnectionState State
        {
            get { return ConnectionState.Closed; }
        }

        public override string ServerVersion
        {
            get { throw new InvalidOperationException("The connection is closed."); }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return string.Empty; }
        }

        public override void ChangeDatabase(string pDatabase)
        {
            throw new InvalidOperationException("The connection is closed.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel pIsolationLevel)
        {
            throw new InvalidOperationException("The connection is closed.");
        }

        protected override DbCommand CreateDbCommand()
        {
            throw NoProvider();
        }

        internal Exception NoProvider()
        {
            return new InvalidOperationException(string.Format(CultureInfo.CurrentCulture,
                "The '{0}' provider is not registered on the local machine: this machine has no OLE DB providers.", m_Provider));
        }
    }

    public class OleDbCommand : Component
    {
        private readonly OleDbConnection m_Connection;

        public OleDbCommand(string pCommandText, OleDbConnection pConnection)
        {
            m_Connection = pConnection;
        }

        public int ExecuteNonQuery()
        {
            throw m_Connection.NoProvider();
        }
    }

    public sealed class OleDbException : DbException
    {
    }
}
