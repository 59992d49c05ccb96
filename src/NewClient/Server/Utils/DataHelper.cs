/*
 * Maps DataRows onto new model objects by reflection: each public property of T takes the
 * converted value of the same-named column. A table becomes a list in row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Game.Utils
{
    /// <summary>
    /// 数据转换帮助类
    /// </summary>
    public static class DataHelper
    {
        /// <summary>
        /// 将数据行转换为模型对象,属性取同名列的值
        /// </summary>
        public static T ConvertRowToObject<T>(DataRow row)
        {
            // T needs a public parameterless constructor.
            T model = Activator.CreateInstance<T>();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                // Every public property of T needs a matching column, since the indexer throws for
                // an unknown name.
                object value = row[property.Name];
                if (value != DBNull.Value)
                {
                    // For double? the target is double, which ChangeType can handle; skipped
                    // DBNull values leave the property at its default of null.
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(model, Convert.ChangeType(value, type));
                }
            }
            return model;
        }

        /// <summary>
        /// 将数据表的每一行转换为模型对象
        /// </summary>
        public static IList<T> ConvertDataTableToObjects<T>(DataTable table)
        {
            IList<T> list = new List<T>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(ConvertRowToObject<T>(row));
            }
            return list;
        }
    }
}
