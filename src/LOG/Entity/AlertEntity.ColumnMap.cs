/*
 * Converts alert records between the DEVAlert ORM type and a plain entity with the same ten
 * values, and supplies column and table names for that mapping. The constructor and ToOrm both go
 * through EntityPropHelper.CopyProp, handing it the dictionary from GetColumnMap, so the two
 * directions use one shared property-to-column list. GetColumnName looks names up in that same
 * list, and GetTableName gives the matching table.
 */
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;
using zalsaTor.ORM;
using System;
using System.Collections.Generic;

namespace zalsaTor.LOG.Entity
{
    public partial class AlertEntity : ICommonEntity<DEVAlert>
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _type;
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _equipId;
        public string EquipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }

        private string _alertCode;
        public string AlertCode
        {
            get { return _alertCode; }
            set { _alertCode = value; }
        }

        private string _alertName;
        public string AlertName
        {
            get { return _alertName; }
            set { _alertName = value; }
        }

        private int _isFinished;
        public int IsFinished
        {
            get { return _isFinished; }
            set { _isFinished = value; }
        }

        private int _eventCode;
        public int EventCode
        {
            get { return _eventCode; }
            set { _eventCode = value; }
        }

        private DateTime _createTime;
        public DateTime CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }

        private DateTime _finishTime;
        public DateTime FinishTime
        {
            get { return _finishTime; }
            set { _finishTime = value; }
        }

        public AlertEntity() { }

        /// <summary>
        /// Fills a new entity from an ORM row. The ORM object is passed to CopyProp first and this
        /// second, the reverse of the order used in ToOrm.
        /// </summary>
        public AlertEntity(DEVAlert alert)
        {
            EntityPropHelper<AlertEntity, DEVAlert>.CopyProp(alert, this, GetColumnMap());
        }        

        /// <summary>
        /// Builds a fresh DEVAlert and copies this entity's values into it, so each call returns a
        /// separate ORM object that this entity no longer touches.
        /// </summary>
        public DEVAlert ToOrm()
        {
            DEVAlert orm = new DEVAlert();
            EntityPropHelper<AlertEntity, DEVAlert>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }

        /// <summary>
        /// Keys are entity property names and values are lowercase column names. A new dictionary
        /// is built on every call, so a caller that edits the result does not affect later calls. A
        /// property left out of this list is absent from the map that the constructor and ToOrm
        /// pass to CopyProp.
        /// </summary>
        public static Dictionary<string, string> GetColumnMap()
        {
            return new Dictionary<string, string>
            {
               {"Id",      "id" },
               {"Name",    "name"  },
               {"Type",    "type"},
               {"EquipId",    "equipid"},
               {"AlertCode",  "alertcode"},
               {"AlertName",    "alertname"},
               {"IsFinished",    "isfinished"},
               {"EventCode",    "eventcode"},
               {"CreateTime",    "createtime" },
               {"FinishTime",  "finishtime"}
            };
        }

        /// <summary>
        /// Keys are matched with the default case-sensitive comparer. For example, "AlertCode"
        /// gives "alertcode", while an unknown name such as "Foo" comes back unchanged as "Foo".
        /// </summary>
        public static string GetColumnName(string name)
        {
            Dictionary<string, string> columns = GetColumnMap();
            if (columns.ContainsKey(name))
            {
                return columns[name];
            }
            return name;
        }


        /// <summary>
        /// The name is schema-qualified and bracketed, ready to place directly into SQL text.
        /// </summary>
        public static string GetTableName()
        {
            return "[dbo].[DEVAlert]";
        }

    }
}
