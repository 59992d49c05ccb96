// Stand-in for SQL Server's client: a connection to the SQLite file of "Data Source=FILE".
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        public SqlConnection(string connectionString)
            : base(connectionString)
        {
        }
    }
}
