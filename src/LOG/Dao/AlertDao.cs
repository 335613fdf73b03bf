/*
 * Supplies the single data-access object for the DEVAlert table. It feeds CommonDao the table
 * name, the column mapping and the entity/row conversions from AlertEntity's static and instance
 * members, so AlertEntity's own column map decides which properties reach the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tallaViaCommon.Common.Dao;
using zalsaTor.ORM;
using zalsaTor.LOG.Entity;

namespace zalsaTor.LOG.Dao
{
    public class AlertDao : CommonDao<AlertEntity, DEVAlert>
    {
        private static object Lock = new object();
        private static AlertDao Instance = null;
        /// <summary>
        /// Private, so GetInstance is the only way to obtain an instance.
        /// </summary>
        private AlertDao() { }
        public static AlertDao GetInstance()
        {
            // Checked again inside the lock, so two threads that both found no instance create
            // only one.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new AlertDao();
                }
            return Instance;
        }

        #region 必须实现的方法
        /// <summary>
        /// For example, "CreateTime" gives "createtime" and "Code" passes through, as it is not in
        /// the map. Unlisted names pass through unchanged.
        /// </summary>
        protected override string GetColumnName(string name)
        {
            return AlertEntity.GetColumnName(name);
        }

        protected override string GetTableName()
        {
            return AlertEntity.GetTableName();
        }

        protected override AlertEntity ToEntity(DEVAlert alert)
        {
            return new AlertEntity(alert);
        }

        protected override DEVAlert ToOrm(AlertEntity alert)
        {
            return alert.ToOrm();
        }

        protected override List<String> GetColumnNames()
        {
            // Yields the map's property-name keys; GetColumnName converts each of them to its
            // column.
            return AlertEntity.GetColumnMap().Keys.ToList();
        }

        #endregion
    }
}
