/*
 * Runs SQL text against the database named by one connection string, and every call builds its own
 * new connection, so calls share no connection or transaction. ExecuteDataset fills a DataSet
 * through an adapter. GetEmptyTable reuses it with a filter that matches no row, so it gets only
 * the columns. UpdateDataSet pairs an adapter with a command builder to write one table's changed
 * rows back. SQL text and table names go into the command as given.
 */
using System.Data;
using System.Data.SqlClient;

namespace Game.Kernel
{
    /// <summary>
    /// 数据库访问帮助类
    /// </summary>
    public class DbHelper
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DbHelper(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        /// 连接串
        /// </summary>
        public string ConnectionString { get; }

        /// <summary>
        /// 执行查询,返回数据集
        /// </summary>
        public DataSet ExecuteDataset(string sql)
        {
            DataSet dataSet = new DataSet();
            // Fill opens the closed connection itself and closes it afterwards, so no Open call is
            // needed here.
            new SqlDataAdapter(sql, new SqlConnection(ConnectionString)).Fill(dataSet);
            return dataSet;
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        public void ExecuteNonQuery(string sql)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                new SqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询,返回首行首列的字符串
        /// </summary>
        public string ExecuteScalarToStr(CommandType commandType, string sql)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                SqlCommand command = new SqlCommand(sql, connection);
                // The command type lets the sql be either plain text or the name of a stored
                // procedure.
                command.CommandType = commandType;
                return command.ExecuteScalar().ToString();
            }
        }

        /// <summary>
        /// 获取只有表结构的空表
        /// </summary>
        public DataTable GetEmptyTable(string tableName)
        {
            // WHERE 1=0 matches no row, so Fill still adds the result's columns but no rows: for
            // Users this gives UserID, Name and Score with a row count of 0.
            return ExecuteDataset("SELECT * FROM [" + tableName + "] WHERE 1=0").Tables[0];
        }

        /// <summary>
        /// 写回数据集中该表的改动
        /// </summary>
        public void UpdateDataSet(DataSet dataSet, string tableName)
        {
            SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM [" + tableName + "]", new SqlConnection(ConnectionString));
            new SqlCommandBuilder(adapter);
            // Only rows marked Added, Modified or Deleted in the named table are sent, using the
            // builder's generated INSERT, UPDATE and DELETE commands.
            adapter.Update(dataSet, tableName);
        }
    }
}
