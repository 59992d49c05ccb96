namespace Game.Kernel
{
    /// <summary>
    /// 数据访问基类
    /// </summary>
    public abstract class BaseDataProvider
    {
        /// <summary>
        /// 由连接串构造数据库访问对象
        /// </summary>
        protected BaseDataProvider(string connString)
        {
            // Each provider holds one DbHelper, and every DbHelper call opens its own connection.
            Database = new DbHelper(connString);
        }

        /// <summary>
        /// 数据库访问对象
        /// </summary>
        protected DbHelper Database { get; }
    }
}
