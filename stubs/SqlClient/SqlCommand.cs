// Stand-in for SQL Server's client: an SQLite command, without the hint WITH(NOLOCK) that SQLite lacks.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlCommand : SqliteCommand
    {
        public SqlCommand(string sql, SqlConnection connection)
            : base(sql.Replace("WITH(NOLOCK)", ""), connection)
        {
        }
    }
}
