/*
 * Provides the single data-access object for the failed-message table. It supplies CommonDao with
 * the table name, the column mapping and the conversions between FailSentMessageEntity and
 * LOGERRORFailSentMessage, each passed straight to the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tallaViaCommon.Common.Dao;
using zalsaTor.ORM;
using zalsaTor.LOG.Entity;

namespace zalsaTor.LOG.Dao
{
    public class FailSentMessageDao : CommonDao<FailSentMessageEntity, LOGERRORFailSentMessage>
    {
        private static object Lock = new object();
        private static FailSentMessageDao Instance = null;
        /// <summary>
        /// Private constructor: callers must go through GetInstance.
        /// </summary>
        private FailSentMessageDao() { }
        public static FailSentMessageDao GetInstance()
        {
            // The lock is only reached while no instance exists; the second check inside it stops
            // a duplicate when two threads arrive together.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new FailSentMessageDao();
                }
            return Instance;
        }

        #region 必须实现的方法
        protected override string GetColumnName(string name)
        {
            return FailSentMessageEntity.GetColumnName(name);
        }

        protected override string GetTableName()
        {
            return FailSentMessageEntity.GetTableName();
        }

        protected override FailSentMessageEntity ToEntity(LOGERRORFailSentMessage failSentMessage)
        {
            return new FailSentMessageEntity(failSentMessage);
        }

        protected override LOGERRORFailSentMessage ToOrm(FailSentMessageEntity failSentMessage)
        {
            return failSentMessage.ToOrm();
        }

        /// <summary>
        /// Returns property names such as "RetryTimes", not column names like "retrytimes".
        /// </summary>
        protected override List<String> GetColumnNames()
        {
            return FailSentMessageEntity.GetColumnMap().Keys.ToList();
        }

        #endregion
    }
}
