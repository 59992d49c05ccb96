// Stand-in for SQL Server's client: builds an adapter's INSERT, UPDATE and DELETE for SQLite.
using System.Data.Common;

namespace System.Data.SqlClient
{
    public class SqlCommandBuilder : DbCommandBuilder
    {
        public SqlCommandBuilder(SqlDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        // The base sets Size to 0, which SQLite takes as "cut every text to nothing".
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            parameter.Size = -1;
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "@p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return GetParameterName(parameterOrdinal);
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            ((SqlDataAdapter)adapter).RowUpdating += (sender, e) => RowUpdatingHandler(e);
        }
    }
}
