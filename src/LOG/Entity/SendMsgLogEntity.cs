using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// Entity for a sent message log row. Its shape matches ReceiveMsgLogEntity, but it uses a
    /// different table.
    /// </summary>
    public class SendMsgLogEntity : ICommonEntity<LOGSendMsgLog>
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public string Msg { get; set; }
        public DateTime? CreateTime { get; set; }

        public SendMsgLogEntity() { }

        /// <summary>
        /// Copies the four mapped names from the ORM row.
        /// </summary>
        public SendMsgLogEntity(LOGSendMsgLog send)
        {
            EntityPropHelper<SendMsgLogEntity, LOGSendMsgLog>.CopyProp(send, this, GetColumnMap());
        }

        /// <summary>
        /// Each call builds a new ORM object.
        /// </summary>
        public LOGSendMsgLog ToOrm()
        {
            var orm = new LOGSendMsgLog();
            EntityPropHelper<SendMsgLogEntity, LOGSendMsgLog>.CopyProp(this, orm, GetColumnMap());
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
        /// Unknown names pass through unchanged.
        /// </summary>
        public static string GetColumnName(string name)
        {
            var colMap = GetColumnMap();
            return colMap.ContainsKey(name) ? colMap[name] : name;
        }

        public static string GetTableName()
        {
            return "[dbo].[LOGSendMsgLog]";
        }

    }
}
