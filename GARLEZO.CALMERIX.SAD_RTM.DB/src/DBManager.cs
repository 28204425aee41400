using GARLEZO.CALMERIX.SAD_RTM.DB.SQLite;

namespace GARLEZO.CALMERIX.SAD_RTM.DB
{
    /// <summary>
    /// 数据库调用服务
    /// </summary>
    public class DBManager
    {
        private DBManager() { }
        private static DBManager _instance = null;
        public static DBManager Instance
        {
            get
            {
                // Double-checked locking. The outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed it from building two
                // managers.
                if (_instance == null)
                {
                    lock (_syncObj)
                    {
                        if (_instance == null)
                        {
                            DBManager manager = new DBManager();
                            // Runs when the first manager is created and before it is published, so
                            // no caller sees an unchecked database and a failed check runs again on
                            // the next access.
                            manager.DetModelDB_BLL.CheckDBExist();//检查数据库是否存在
                            _instance = manager;
                        }
                    }
                }

                return _instance;
            }
        }
        private static readonly object _syncObj = new object();

        //------------------------------------------------------------------
        /// <summary>
        /// 测量结果参数服务
        /// </summary>
        public SpDetModelDB_BLL DetModelDB_BLL { get; private set; } = new SpDetModelDB_BLL();
    }
}
