using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// Entity for a received message log row. The same four columns are used by the sent message
    /// log.
    /// </summary>
    public class ReceiveMsgLogEntity : ICommonEntity<LOGReceiveMsgLog>
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public string Msg { get; set; }
        public DateTime? CreateTime { get; set; }

        public ReceiveMsgLogEntity() { }

        /// <summary>
        /// Copies the four mapped names from the ORM row.
        /// </summary>
        public ReceiveMsgLogEntity(LOGReceiveMsgLog rec)
        {
            EntityPropHelper<ReceiveMsgLogEntity, LOGReceiveMsgLog>.CopyProp(rec, this, GetColumnMap());
        }

        /// <summary>
        /// Returns a new ORM object on each call.
        /// </summary>
        public LOGReceiveMsgLog ToOrm()
        {
            var orm = new LOGReceiveMsgLog();
            EntityPropHelper<ReceiveMsgLogEntity, LOGReceiveMsgLog>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }
        /// <summary>
        /// Each property maps to its lowercase name.
        /// </summary>
        public static Dictionary<string, string> GetColumnMap()
        {
            return new Dictionary<string, string>{
                {"Id","id"},
                {"Url","url"},
                {"Msg","msg"},
                {"CreateTime","createtime"},
            };
        }
        /// <summary>
        /// Unknown names are returned as given.
        /// </summary>
        public static string GetColumnName(string name)
        {
            var colMap = GetColumnMap();
            return colMap.ContainsKey(name) ? colMap[name] : name;
        }

        public static string GetTableName()
        {
            return "[dbo].[LOGReceiveMsgLog]";
        }

    }
}
