/*
 * Provides the single data-access object for the received-message log. It gives CommonDao the
 * table name, the column mapping and the conversions between ReceiveMsgLogEntity and
 * LOGReceiveMsgLog, and each override only forwards to the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tallaViaCommon.Common.Dao;
using zalsaTor.ORM;
using zalsaTor.LOG.Entity;

namespace zalsaTor.LOG.Dao
{
    public class ReceiveMsgLogDao : CommonDao<ReceiveMsgLogEntity, LOGReceiveMsgLog>
    {
        private static object Lock = new object();
        private static ReceiveMsgLogDao Instance = null;
        /// <summary>
        /// Private; obtain the instance through GetInstance.
        /// </summary>
        private ReceiveMsgLogDao() { }
        public static ReceiveMsgLogDao GetInstance()
        {
            // The outer check skips the lock after creation; the inner check prevents two
            // instances when threads race on first use.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new ReceiveMsgLogDao();
                }
            return Instance;
        }

        #region 必须实现的方法
        protected override string GetColumnName(string name)
        {
            return ReceiveMsgLogEntity.GetColumnName(name);
        }

        protected override string GetTableName()
        {
            return ReceiveMsgLogEntity.GetTableName();
        }

        protected override ReceiveMsgLogEntity ToEntity(LOGReceiveMsgLog receive)
        {
            return new ReceiveMsgLogEntity(receive);
        }

        protected override LOGReceiveMsgLog ToOrm(ReceiveMsgLogEntity receive)
        {
            return receive.ToOrm();
        }

        /// <summary>
        /// Lists the map's property-name keys, which GetColumnName converts to columns.
        /// </summary>
        protected override List<String> GetColumnNames()
        {
            return ReceiveMsgLogEntity.GetColumnMap().Keys.ToList();
        }
        #endregion
    }
}
