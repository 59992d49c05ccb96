// Stand-in for SQL Server's bulk copy: the mapped columns of every row, in one SQLite transaction.
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlBulkCopy : IDisposable
    {
        private SqlConnection _connection;

        public SqlBulkCopy(string connectionString)
        {
            _connection = new SqlConnection(connectionString);
        }

        public string DestinationTableName { get; set; }

        public Dictionary<string, string> ColumnMappings { get; } = new Dictionary<string, string>();

        public void WriteToServer(DataTable table)
        {
            // With no column mappings this stub builds an insert with no columns, unlike
            // SqlBulkCopy, which then copies every column by position.
            string sql = string.Format("INSERT INTO [{0}] ([{1}]) VALUES (@{2})", DestinationTableName,
                string.Join("], [", ColumnMappings.Values), string.Join(", @", ColumnMappings.Keys));
            _connection.Open();
            using (SqliteTransaction transaction = _connection.BeginTransaction())
            {
                foreach (DataRow row in table.Rows)
                {
                    SqlCommand command = new SqlCommand(sql, _connection) { Transaction = transaction };
                    foreach (string source in ColumnMappings.Keys)
                    {
                        command.Parameters.AddWithValue("@" + source, row[source]);
                    }
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        public void Close()
        {
            _connection.Close();
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
