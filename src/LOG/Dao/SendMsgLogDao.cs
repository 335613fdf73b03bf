/*
 * Provides the single data-access object for the sent-message log. It supplies CommonDao with the
 * table name, the column mapping and the conversions between SendMsgLogEntity and LOGSendMsgLog,
 * all forwarded to the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tallaViaCommon.Common.Dao;
using zalsaTor.ORM;
using zalsaTor.LOG.Entity;

namespace zalsaTor.LOG.Dao
{
    public class SendMsgLogDao : CommonDao<SendMsgLogEntity, LOGSendMsgLog>
    {
        private static object Lock = new object();
        private static SendMsgLogDao Instance = null;
        private SendMsgLogDao() { }
        public static SendMsgLogDao GetInstance()
        {
            // Double-checked locking: the second null test, made under the lock, is what keeps
            // racing first callers to one instance.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new SendMsgLogDao();
                }
            return Instance;
        }

        #region 必须实现的方法
        protected override string GetColumnName(string name)
        {
            return SendMsgLogEntity.GetColumnName(name);
        }

        protected override string GetTableName()
        {
            return SendMsgLogEntity.GetTableName();
        }

        protected override SendMsgLogEntity ToEntity(LOGSendMsgLog send)
        {
            return new SendMsgLogEntity(send);
        }

        /// <summary>
        /// The conversion runs on the entity itself; the DAO adds nothing to it.
        /// </summary>
        protected override LOGSendMsgLog ToOrm(SendMsgLogEntity send)
        {
            return send.ToOrm();
        }

        protected override List<String> GetColumnNames()
        {
            return SendMsgLogEntity.GetColumnMap().Keys.ToList();
        }

        #endregion
    }
}
