/*
 * Provides the single data-access object for the storage in/out detail table. CommonDao gets its
 * table name, column mapping and the conversions between InOutStorageDetailEntity and
 * InOutStorageDetail from the entity class.
 */
using tallaViaCommon.Common.Dao;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace zalsaTor.LOG.Dao
{
    public class InOutStorageDetailDao : CommonDao<InOutStorageDetailEntity, InOutStorageDetail>
    {
        private static object Lock = new object();
        private static InOutStorageDetailDao Instance = null;
        private InOutStorageDetailDao() { }
        public static InOutStorageDetailDao GetInstance()
        {
            // Double-checked: once the instance is created, callers skip the lock; inside the lock
            // the null test is repeated, so concurrent first callers build just one instance.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new InOutStorageDetailDao();
                }
            return Instance;
        }

        #region 必须实现的方法
        protected override string GetColumnName(string name)
        {
            return InOutStorageDetailEntity.GetColumnName(name);
        }

        protected override string GetTableName()
        {
            return InOutStorageDetailEntity.GetTableName();
        }

        protected override InOutStorageDetailEntity ToEntity(InOutStorageDetail inOutStorageDetail)
        {
            return new InOutStorageDetailEntity(inOutStorageDetail);
        }

        protected override InOutStorageDetail ToOrm(InOutStorageDetailEntity inOutStorageDetail)
        {
            return inOutStorageDetail.ToOrm();
        }

        protected override List<String> GetColumnNames()
        {
            // Returns the twelve property names, for example "FormPlaceId", which GetColumnName
            // maps to "formplaceid".
            return InOutStorageDetailEntity.GetColumnMap().Keys.ToList();
        }

        #endregion
    }
}
