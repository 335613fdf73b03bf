/*
 * Counts storage movement records of one kind per material type over a half-open window on
 * updatetime. Type names come from a material view in another database. Results map onto
 * InOutHelper by alias. Errors are written to the text log and turned into a null result. The
 * service is reached through GetInstance.
 */
using tallaViaCommon.Utils;
using zalsaTor.LOG.EnumType;
using zalsaTor.ORM;
using zalsaTor.Report.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace zalsaTor.Report.Service
{
    public class InOutService
    {
        /// <summary>
        /// 获取物料的入库.出库_详情
        /// </summary>
        /// <param name="start">开始日期</param>
        /// <param name="end">结束日期</param>
        /// <param name="type">类型InOrOut,InMoveOut</param>
        /// <returns></returns>
        public List<InOutHelper> GetMaterial(DateTime start, DateTime end, int type)
        {
            using (DbModelLog db = new DbModelLog())
            {
                try
                {
                    // The view is referenced by a three-part name, so the query depends on that
                    // database being reachable from this connection. For example, three type 1
                    // rows whose materials share typename A give one row with quantity 3 and
                    // materialcode A.
                    string sql = @"select count(B.typename)quantity,B.typename materialcode from  InOutStorageDetail A left join SELNETOR_WB19011_CORE.[dbo].[BASEMaterialView] B on A.materialid=B.id
                                    where A.type=@p0 and A.updatetime>=@p1 and A.updatetime<@p2 group by B.typename";

                    // Argument order must match @p0 type, @p1 start, @p2 end; reordering them
                    // silently swaps the filters.
                    return db.Database.SqlQuery<InOutHelper>(sql, type,start,end).ToList();

                }
                catch (Exception ex)
                {
                    // Logged under the label GetInMaterial, so search the log for that name.
                    LogTextHelper.WriteLine("InOutService", "GetInMaterial", ex.ToString());
                    return null;
                }
            }
        }


        private static object Lock = new object();
        private static InOutService Instance = null;

        /// <summary>
        /// Same double-checked creation under Lock as AlertService.GetInstance.
        /// </summary>
        public static InOutService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null) { Instance = new InOutService(); }
                }
            }
            return Instance;
        }

    }
}
