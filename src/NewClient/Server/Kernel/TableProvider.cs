/*
 * Wraps one named database table and gives callers reads, counts, deletes and writes through the
 * Database object from BaseDataProvider. Reads build SELECT text from the table name plus a
 * caller-supplied clause. GetOne takes the first row of Get, and GetObject and GetObjectList turn
 * rows into model objects through DataHelper. Writes either bulk-copy a DataTable using column
 * mappings, or wrap the table in a DataSet and pass it to Database.UpdateDataSet. Insert builds
 * its row on a schema-only table from GetEmptyTable, and every method uses the table name fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Game.Utils;

namespace Game.Kernel
{
    /// <summary>
    /// 基础数据库访问封装类
    /// <remarks>
    /// 基础数据库访问表Tablename封装了字段操作的基础方法。
    /// </remarks>
    /// </summary>
    public class TableProvider : BaseDataProvider, ITableProvider
    {
        #region 成员字段

        /// <summary>
        /// Set once by the constructor and used as the target of every SQL string and of the bulk
        /// copy.
        /// </summary>
        private string _tableName;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connString">数据库连接串</param>
        /// <param name="tableName">表名</param>
        public TableProvider(string connString, string tableName)
            : base(connString)
        {
            _tableName = tableName;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 表名
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 批量提交数据列集合
        /// </summary>
        /// <param name="dataSet">提交数据源</param>
        /// <param name="columnMapArray">提交列集合,一个提交列包括一个映射关系数组</param>
        public void BatchCommitData(DataSet dataSet, string[][] columnMapArray)
        {
            // Only the first table of the set is committed; any other tables in it are not read.
            BatchCommitData(dataSet.Tables[0], columnMapArray);
        }

        /// <summary>
        /// 批量提交数据列集合
        /// </summary>
        /// <param name="table">提交数据源</param>
        /// <param name="columnMapArray">提交列集合,一个提交列包括一个映射关系数组</param>
        public void BatchCommitData(DataTable table, string[][] columnMapArray)
        {
            using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(Database.ConnectionString))
            {
                sqlBulkCopy.DestinationTableName = this.TableName;
                // Each entry is a pair: element 0 names the source column in the DataTable and
                // element 1 the destination column in the table; elements past those two are not
                // read.
                foreach (string[] mapItem in columnMapArray)
                {
                    sqlBulkCopy.ColumnMappings.Add(mapItem[0], mapItem[1]);
                }
                sqlBulkCopy.WriteToServer(table);
                sqlBulkCopy.Close();
            }
        }
        /// <summary>
        /// 常规方式提交数据
        /// </summary>
        /// <param name="dt">数据表</param>
        public void CommitData(DataTable dt)
        {
            DataSet ds = GetDataSetFromDataTable(dt);
            Database.UpdateDataSet(ds, TableName);
        }

        /// <summary>
        /// 由DataTable变量得到DataSet 
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private DataSet GetDataSetFromDataTable(DataTable dt)
        {
            // A DataTable can belong to only one DataSet, so a new set is made only when dt has
            // none; adding dt sets dt.DataSet, which is then returned. If dt already belongs to a
            // set, that whole set is returned, including any other tables in it.
            if (dt.DataSet == null)
            {
                new DataSet().Tables.Add(dt);
            }
            return dt.DataSet;
        }

        /// <summary>
        /// 删除表记录
        /// </summary>
        /// <param name="where">删除的条件</param>
        public void Delete(string where)
        {
            string sql = "DELETE FROM [{0}] WHERE {1}";
            // The condition is placed after WHERE as given, so it must be a complete condition
            // such as "Id = 5".
            sql = string.Format(sql, TableName, where);
            Database.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 查询表记录集
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns>表记录的数据集</returns>
        public DataSet Get(string where)
        {
            // Here the caller's text follows the table name directly, so it must carry its own
            // WHERE keyword, e.g. "WHERE Id = 5"; an empty string selects every row.
            string sql = "SELECT * FROM [{0}] WITH(NOLOCK) {1}";
            sql = string.Format(sql, TableName, where);
            return Database.ExecuteDataset(sql);
        }

        /// <summary>
        /// 获取表结构
        /// </summary>
        /// <returns>表数据行</returns>
        public DataTable GetEmptyTable()
        {
            DataTable table = Database.GetEmptyTable(TableName);
            table.TableName = this.TableName;
            return table;
        }

        /// <summary>
        /// 获取一个构造的新行
        /// </summary>
        /// <returns>返回一个空行</returns>
        public DataRow NewRow()
        {
            DataTable table = GetEmptyTable();
            DataRow row = table.NewRow();
            for (int i = 0; i < table.Columns.Count; i++)
            {
                // Every column starts as DBNull, overriding any default values on the DataColumns,
                // so unset columns are sent as NULL.
                row[i] = DBNull.Value;
            }
            return row;
        }

        /// <summary>
        /// 查询表记录集并拼装为指定类型T返回
        /// </summary>
        /// <typeparam name="T">模型类型</typeparam>
        /// <param name="where">查询条件</param>
        /// <returns>返回集合模型对象</returns>
        public T GetObject<T>(string where)
        {
            DataRow row = GetOne(where);
            if(row == null)
            {
                // No matching row yields null for reference types or the zero value for value
                // types.
                return default(T);
            } 
            return DataHelper.ConvertRowToObject<T>(row);
        }

        /// <summary>
        /// 查询表记录集并拼装为指定类型T返回
        /// </summary>
        /// <typeparam name="T">集合中的模型类型</typeparam>
        /// <param name="where">查询条件</param>
        /// <returns>返回集合模型对象</returns>
        public IList<T> GetObjectList<T>(string where)
        {
            DataSet set = this.Get(where);
            if (Validate.CheckedDataSet(set))
            {
                // Only when the set passes Validate.CheckedDataSet is its first table converted;
                // otherwise null is returned, not an empty list.
                return DataHelper.ConvertDataTableToObjects<T>(set.Tables[0]);
            }
            return null;
        }

        /// <summary>
        /// 查询表记录集的首行
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns>返回第一行数据</returns>
        public DataRow GetOne(string where)
        {
            DataSet ds = Get(where);
            // 是否有行
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Which row comes first depends on the caller's clause, e.g. "WHERE Score > 0
                // ORDER BY Score DESC".
                return ds.Tables[0].Rows[0];
            }
            return null;
        }

        /// <summary>
        /// 获得表的总记录数
        /// </summary>
        /// <param name="where">条件</param>
        /// <returns>表的总记录数</returns>
        public int GetRecordsCount(string where)
        {
            // Null becomes an empty clause, so all rows are counted.
            if (where == null) where = "";

            string sql = "SELECT COUNT(*) FROM [{0}] WITH(NOLOCK) {1}";
            sql = string.Format(sql, TableName, where);
            return int.Parse(Database.ExecuteScalarToStr(CommandType.Text, sql));
        }

        /// <summary>
        /// 插入数据到指定表
        /// </summary>
        /// <param name="row">待插入数据行</param>
        public void Insert(DataRow row)
        {
            DataTable table = GetEmptyTable(); // 获取空表
            // 插入一行
            try
            {
                DataRow newRow = table.NewRow();
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Columns are copied by position, so row must have at least as many columns as
                    // the table, in the same order.
                    newRow[i] = row[i];
                }
                table.Rows.Add(newRow);
                // The new row is in the Added state, so UpdateDataSet sends it as an insert.
                this.CommitData(table);
            }
            finally
            {
                // Runs on success or failure, removing the row and accepting changes so the table
                // holds nothing pending.
                table.Rows.Clear();
                table.AcceptChanges();
            }
        }

        #endregion
    }
}
