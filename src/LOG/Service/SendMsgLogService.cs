/*
 * Provides a single shared service over LOGSendMsgLog data. It hands the CommonService base the
 * SendMsgLogDao instance and is created lazily on first request.
 */
using tallaViaCommon.Common.Dao;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Common.Service;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;

namespace zalsaTor.LOG.Service
{
    public class SendMsgLogService : CommonService<SendMsgLogEntity, LOGSendMsgLog, DbModelLog>
    {
        private SendMsgLogService()
            : base(LOG.Dao.SendMsgLogDao.GetInstance())
        {
        }

        private static object Lock = new object();

        private static SendMsgLogService Instance = null;

        /// <summary>
        /// The check runs again inside the lock, so two threads that both saw null still create
        /// only one instance.
        /// </summary>
        public static SendMsgLogService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null)
                    {
                        Instance = new SendMsgLogService();
                    }
                }
            }
            return Instance;
        }

    }


}
