/*
 * Provides one shared data-access object for the stacker report table. It hands the generic
 * CommonDao the table name, the property-to-column mapping and the conversions between
 * StackerReportEntity and the COUNTStackerReport row, and each of these is delegated to the
 * entity's static or instance members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tallaViaCommon.Common.Dao;
using zalsaTor.COUNT.Entity;
using zalsaTor.ORM;
using System.Data.Entity;

namespace zalsaTor.COUNT.Dao
{
    public class StackerReportDao : CommonDao<StackerReportEntity, COUNTStackerReport>
    {
        private static object Lock = new object();
        private static StackerReportDao Instance = null;
        private StackerReportDao() { }
        public static StackerReportDao GetInstance()
        {
            // The outer check avoids taking the lock once the instance exists; the inner check
            // stops two threads that both saw null from each building an instance.
            if (Instance == null)
                lock (Lock)
                {
                    if (Instance == null)
                        Instance = new StackerReportDao();
                }
            return Instance;
        }

        #region 必须实现的方法
        protected override string GetColumnName(string name)
        {
            return StackerReportEntity.GetColumnName(name);
        }

        protected override string GetTableName()
        {
            return StackerReportEntity.GetTableName();
        }

        protected override StackerReportEntity ToEntity(COUNTStackerReport stackerReport)
        {
            return new StackerReportEntity(stackerReport);
        }

        protected override COUNTStackerReport ToOrm(StackerReportEntity stackerReport)
        {
            return stackerReport.ToOrm();
        }

        /// <summary>
        /// Returns the property names (the map's keys), not the column names; GetColumnName turns
        /// one into the other.
        /// </summary>
        protected override List<String> GetColumnNames()
        {
            return StackerReportEntity.GetColumnMap().Keys.ToList();
        }

        #endregion
    }
}
