/*
 * Declares access to one named table. Reads take a SQL clause string and return rows, a count or
 * model objects. Writes insert a row, commit a table, delete by clause or batch-copy rows through
 * column maps.
 */
using System.Collections.Generic;
using System.Data;

namespace Game.Kernel
{
    /// <summary>
    /// 表数据访问接口
    /// </summary>
    public interface ITableProvider
    {
        string TableName { get; }
        void BatchCommitData(DataSet dataSet, string[][] columnMapArray);
        void BatchCommitData(DataTable table, string[][] columnMapArray);
        void CommitData(DataTable dt);
        void Delete(string where);
        DataSet Get(string where);
        DataTable GetEmptyTable();
        DataRow NewRow();
        T GetObject<T>(string where);
        IList<T> GetObjectList<T>(string where);
        DataRow GetOne(string where);
        int GetRecordsCount(string where);
        void Insert(DataRow row);
    }
}
