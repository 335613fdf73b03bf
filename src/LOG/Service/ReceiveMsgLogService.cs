/*
 * Provides a single shared service over LOGReceiveMsgLog data. It hands the CommonService base the
 * ReceiveMsgLogDao instance and creates itself lazily on first request.
 */
using tallaViaCommon.Common.Dao;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Common.Service;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;

namespace zalsaTor.LOG.Service
{
    public class ReceiveMsgLogService : CommonService<ReceiveMsgLogEntity, LOGReceiveMsgLog, DbModelLog>
    {
        private ReceiveMsgLogService()
            : base(LOG.Dao.ReceiveMsgLogDao.GetInstance())
        {
        }

        private static object Lock = new object();

        private static ReceiveMsgLogService Instance = null;

        /// <summary>
        /// Instance is tested outside and inside the lock, so concurrent first callers build only
        /// one object and later callers skip locking.
        /// </summary>
        public static ReceiveMsgLogService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null)
                    {
                        Instance = new ReceiveMsgLogService();
                    }
                }
            }
            return Instance;
        }

    }


}
