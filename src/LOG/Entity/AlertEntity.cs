using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// Entity for an equipment alarm. Several properties map to columns with different names, so
    /// use the map rather than guessing a column name.
    /// </summary>
    public class AlertEntity : ICommonEntity<DEVAlert>
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public string MotionObjectName { get; set; }
        public string CenterPosition { get; set; }
        public DateTime CreateTime { get; set; }
        public String Code { get; set; }
        public int IsMailed { get; set; }
        public string Content { get; set; }
        public string AlertMsg { get; set; }

        public AlertEntity() { }

        /// <summary>
        /// Copies from the ORM row through the map, so CreateTime is read from "alarmdate".
        /// </summary>
        public AlertEntity(DEVAlert alert)
        {
            EntityPropHelper<AlertEntity, DEVAlert>.CopyProp(alert, this, GetColumnMap());
        }

        /// <summary>
        /// Builds a new ORM object from the properties listed in the map.
        /// </summary>
        public DEVAlert ToOrm()
        {
            var orm = new DEVAlert();
            EntityPropHelper<AlertEntity, DEVAlert>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }
        /// <summary>
        /// The renamed pairs are Id to alarmid, Type to alarmtype, CreateTime to alarmdate and
        /// Content to alarmtxt.
        /// </summary>
        public static Dictionary<string, string> GetColumnMap()
        {
            return new Dictionary<string, string>{
                {"Id","alarmid"},
                {"Type","alarmtype"},
                {"MotionObjectName","motionobjectname"},
                {"CenterPosition","centerposition"},
                {"CreateTime","alarmdate"},
                {"IsMailed","ismailed"},
                {"Content","alarmtxt"},
                {"AlertMsg","alertmsg"},
            };
        }
        /// <summary>
        /// Unmapped property names pass through unchanged.
        /// </summary>
        public static string GetColumnName(string name)
        {
            var colMap = GetColumnMap();
            return colMap.ContainsKey(name) ? colMap[name] : name;
        }

        public static string GetTableName()
        {
            return "[dbo].[DEVAlert]";
        }

    }
}
