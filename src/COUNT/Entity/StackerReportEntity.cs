/*
 * Holds one stacker report row and converts it both ways to COUNTStackerReport. A single
 * property-to-column map drives these conversions, the column-name lookups and the column list the
 * DAO exposes. CreateTime and FinishTime are nullable, so unset times stay null.
 */
using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.COUNT.Entity
{
    public class StackerReportEntity : ICommonEntity<COUNTStackerReport>
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }
        public DateTime? CreateTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public int IsFinished { get; set; }

        public StackerReportEntity() { }

        public StackerReportEntity(COUNTStackerReport stackerReport)
        {
            EntityPropHelper<StackerReportEntity, COUNTStackerReport>.CopyProp(stackerReport, this, GetColumnMap());
        }

        public static Dictionary<string, string> GetColumnMap()
        {
            // A new dictionary is built on every call, so a caller that changes the result affects
            // no one else.
            return new Dictionary<string, string>{
                {"Id","id"},
                {"Name","name"},
                {"Status","status"},
                {"CreateTime","createtime"},
                {"FinishTime","finishtime"},
                {"IsFinished","isfinished"},
            };
        }

        public COUNTStackerReport ToOrm()
        {
            var orm = new COUNTStackerReport();
            EntityPropHelper<StackerReportEntity, COUNTStackerReport>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }

        public static string GetColumnName(string name)
        {
            var colMap = GetColumnMap();
            // Lookup is case-sensitive and unknown names pass through: "IsFinished" gives
            // "isfinished", while "isFinished" comes back unchanged.
            return colMap.ContainsKey(name) ? colMap[name] : name;
        }

        public static string GetTableName()
        {
            return "[dbo].[COUNTStackerReport]";
        }
    }
}
