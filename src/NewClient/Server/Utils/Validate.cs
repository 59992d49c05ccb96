/*
 * Tells whether a DataSet has at least one row in its first table, ignoring any later tables.
 */
using System.Data;

namespace Game.Utils
{
    /// <summary>
    /// 数据验证类
    /// </summary>
    public static class Validate
    {
        /// <summary>
        /// 数据集有首表且首表有行时返回true
        /// </summary>
        public static bool CheckedDataSet(DataSet dataSet)
        {
            return dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0;
        }
    }
}
