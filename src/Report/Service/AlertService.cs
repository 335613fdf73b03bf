/*
 * Reports alert statistics from DEVAlert over a half-open time window. The service is reached
 * through GetInstance. Each method opens its own DbModelLog, runs a grouped SQL query mapped onto
 * AlertHelper, and materialises it before the context is disposed. On any exception it writes the
 * error to the text log and returns null instead of a list.
 */
using tallaViaCommon.Utils;
using zalsaTor.ORM;
using zalsaTor.Report.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace zalsaTor.Report.Service
{
    public class AlertService
    {
        private static object Lock = new object();
        private static AlertService Instance = null;

        /// <summary>
        /// The second check inside the lock stops a caller that waited on Lock from replacing the
        /// instance another caller has just created.
        /// </summary>
        public static AlertService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null) { Instance = new AlertService(); }
                }
            }
            return Instance;
        }

        /// <summary>
        /// 按设备统计告警
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<AlertHelper> GetAlertByMachine(DateTime start, DateTime end)
        {
            using (DbModelLog db = new DbModelLog())
            {
                try
                {
                    // Groups by name, not equipid; COUNT(equipid) counts rows in the group. For
                    // example, two alerts named X, one lasting 30 seconds and one still open, give
                    // devalertcount 2 and datediffs 30.
                    string sql = @"SELECT  name,COUNT(equipid) as devalertcount, sum(DATEDIFF(SECOND,createtime,finishtime)) as datediffs FROM DEVAlert  WHERE createtime >= @p0 and createtime < @p1 group by name";

                    // start and end bind to @p0 and @p1 by position; ToList runs the query while
                    // db is still open.
                    return db.Database.SqlQuery<AlertHelper>(sql, start, end).ToList();

                }
                catch (Exception ex)
                {
                    LogTextHelper.WriteLine("AlertService", "GetAlertByMachine", ex.ToString());
                    // Callers must handle null here, which differs from an empty list meaning no
                    // alerts in the window.
                    return null;
                }
            }
        }
        /// <summary>
        /// 按告警码统计
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public List<AlertHelper> GetAlertByAlertCode(DateTime start, DateTime end)
        {
            using (DbModelLog db = new DbModelLog())
            {
                try
                {
                    // Same window and duration sum as GetAlertByMachine, grouped by alertcode;
                    // name stays null in these rows.
                    string sql = @"SELECT alertcode, COUNT(alertcode) as alertcount, sum(DATEDIFF(SECOND,createtime,finishtime)) as datediffs FROM DEVAlert  WHERE createtime >= @p0 and createtime < @p1 group by alertcode";

                    return db.Database.SqlQuery<AlertHelper>(sql, start, end).ToList();

                }
                catch (Exception ex)
                {
                    LogTextHelper.WriteLine("AlertService", "GetAlertByAlertCode", ex.ToString());
                    return null;
                }
            }
        }
    }
}
