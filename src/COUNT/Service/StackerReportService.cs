/*
 * Provides the single StackerReportService, built on CommonService and bound through its
 * constructor to the single StackerReportDao, so every caller shares one service and one DAO.
 */
using tallaViaCommon.Common.Dao;
using tallaViaCommon.Common.Service;
using zalsaTor.COUNT.Dao;
using zalsaTor.COUNT.Entity;
using zalsaTor.ORM;

namespace zalsaTor.COUNT.Service
{
    public class StackerReportService : CommonService<StackerReportEntity, COUNTStackerReport, DbModelLog>
    {
        private static object Lock = new object();
        private static StackerReportService Instance = null;
        private StackerReportService() : base(StackerReportDao.GetInstance()) { }

        public static StackerReportService GetInstance()
        {
            // Double-checked, so only the first callers contend for the lock.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new StackerReportService();
                }
            return Instance;
        }
    }
}
