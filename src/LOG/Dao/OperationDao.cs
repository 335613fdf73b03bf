/*
 * Provides the single data-access object for the operation log table. It hands CommonDao the table
 * name, the column mapping and the conversions between OperationEntity and LOGOperation, all taken
 * from the entity.
 */
using tallaViaCommon.Common.Dao;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace zalsaTor.LOG.Dao
{
    public class OperationDao : CommonDao<OperationEntity, LOGOperation>
    {
        private static object Lock = new object();
        private static OperationDao Instance = null;
        private OperationDao() { }
        public static OperationDao GetInstance()
        {
            // The second null check under the lock keeps concurrent first calls from creating two
            // instances.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new OperationDao();
                }
            return Instance;
        }

        #region 必须实现的方法
        protected override string GetColumnName(string name)
        {
            // Because of the entity's map, "Id" resolves to "wbdatalogid", not "id".
            return OperationEntity.GetColumnName(name);
        }

        protected override string GetTableName()
        {
            return OperationEntity.GetTableName();
        }

        protected override OperationEntity ToEntity(LOGOperation operation)
        {
            return new OperationEntity(operation);
        }

        protected override LOGOperation ToOrm(OperationEntity operation)
        {
            return operation.ToOrm();
        }

        /// <summary>
        /// These are property names, so "Id" appears here rather than its column.
        /// </summary>
        protected override List<String> GetColumnNames()
        {
            return OperationEntity.GetColumnMap().Keys.ToList();
        }

        #endregion
    }
}
