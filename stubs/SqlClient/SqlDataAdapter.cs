// Stand-in for SQL Server's client: a data adapter over SQLite.
using System.Data.Common;

namespace System.Data.SqlClient
{
    public class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter(string sql, SqlConnection connection)
        {
            SelectCommand = new SqlCommand(sql, connection);
        }

        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }
    }
}
