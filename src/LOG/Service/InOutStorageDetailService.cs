/*
 * Provides a single shared service over InOutStorageDetail data. It hands the CommonService base
 * the DAO instance from InOutStorageDetailDao.GetInstance and exposes itself through a lazily
 * created instance.
 */
using tallaViaCommon.Common.Dao;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Common.Service;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;

namespace zalsaTor.LOG.Service
{
    /// <summary>
    /// 出入库明细
    /// </summary>
    public class InOutStorageDetailService : CommonService<InOutStorageDetailEntity, InOutStorageDetail, DbModelLog>
    {
        /// <summary>
        /// The constructor is private, so the only way to get this service is through GetInstance.
        /// </summary>
        private InOutStorageDetailService()
            : base(LOG.Dao.InOutStorageDetailDao.GetInstance())
        {
        }

        private static object Lock = new object();

        private static InOutStorageDetailService Instance = null;

        /// <summary>
        /// Instance is checked before and inside the lock, so it is created once and later calls
        /// return without locking.
        /// </summary>
        public static InOutStorageDetailService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null)
                    {
                        Instance = new InOutStorageDetailService();
                    }
                }
            }
            return Instance;
        }

    }


}
