/*
 * Holds one row of the failed-message table: URL, request text, retry count, flags, response text
 * and times. It converts both ways to LOGERRORFailSentMessage through a property-to-column map,
 * and the same map answers column-name lookups and builds the DAO's column list.
 */
using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.LOG.Entity
{
    public class FailSentMessageEntity : ICommonEntity<LOGERRORFailSentMessage>
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public string RequestStr { get; set; }
        public int RetryTimes { get; set; }
        public int IsOk { get; set; }
        public int IsMailed { get; set; }
        /// <summary>
        /// Non-nullable, so an entity built without setting it carries DateTime.MinValue.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
        public string ResMsg { get; set; }

        public FailSentMessageEntity() { }

        public FailSentMessageEntity(LOGERRORFailSentMessage failSentMessage)
        {
            EntityPropHelper<FailSentMessageEntity, LOGERRORFailSentMessage>.CopyProp(failSentMessage, this, GetColumnMap());
        }

        public LOGERRORFailSentMessage ToOrm()
        {
            var orm = new LOGERRORFailSentMessage();
            // Fills a fresh row from this entity using the same map the constructor uses, so both
            // directions cover the same properties.
            EntityPropHelper<FailSentMessageEntity, LOGERRORFailSentMessage>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }
        public static Dictionary<string, string> GetColumnMap()
        {
            return new Dictionary<string, string>{
                {"Id","id"},
                {"Url","url"},
                {"RequestStr","requeststr"},
                {"RetryTimes","retrytimes"},
                {"IsOk","isok"},
                {"IsMailed","ismailed"},
                {"CreateTime","createtime"},
                {"UpdateTime","updatetime"},
                {"ResMsg","resmsg"},
            };
        }
        public static string GetColumnName(string name)
        {
            var colMap = GetColumnMap();
            // Unknown or differently cased names pass through: "ResMsg" gives "resmsg", but
            // "resMsg" stays "resMsg".
            return colMap.ContainsKey(name) ? colMap[name] : name;
        }

        public static string GetTableName()
        {
            return "[dbo].[LOGERRORFailSentMessage]";
        }

    }
}
