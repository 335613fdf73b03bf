/*
 * Provides a single shared service over DEVAlert data. It hands the CommonService base the DAO
 * instance from AlertDao.GetInstance and exposes itself through a lazily created instance.
 */
using tallaViaCommon.Common.Dao;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Common.Service;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;

namespace zalsaTor.LOG.Service
{
    public class AlertService : CommonService<AlertEntity, DEVAlert, DbModelLog>
    {
        private AlertService()
            : base(LOG.Dao.AlertDao.GetInstance())
        {
        }

        private static object Lock = new object();

        private static AlertService Instance = null;

        /// <summary>
        /// Instance is checked once outside the lock and again inside it. Once the instance exists,
        /// callers skip the lock, and two threads arriving together build it only once.
        /// </summary>
        public static AlertService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null)
                    {
                        Instance = new AlertService();
                    }
                }
            }
            return Instance;
        }
    }
}
