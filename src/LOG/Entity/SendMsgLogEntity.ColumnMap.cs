/*
 * Converts sent-message log rows between LOGSendMsgLog and a plain entity with the same seven
 * values: type, interface name, request and response text, send time and remark. The constructor
 * and ToOrm both call EntityPropHelper.CopyProp with the dictionary from GetColumnMap.
 * GetColumnName and GetTableName resolve names against that mapping.
 */
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;
using zalsaTor.ORM;
using System;
using System.Collections.Generic;

namespace zalsaTor.LOG.Entity
{
    public partial class SendMsgLogEntity : ICommonEntity<LOGSendMsgLog>
    {
        private int _id;
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _interfaceName;
        public string InterfaceName
        {
            get { return _interfaceName; }
            set { _interfaceName = value; }
        }

        private string _requestStr;
        public string RequestStr
        {
            get { return _requestStr; }
            set { _requestStr = value; }
        }

        private string _responseStr;
        public string ResponseStr
        {
            get { return _responseStr; }
            set { _responseStr = value; }
        }

        private DateTime _sendTime;
        public DateTime SendTime
        {
            get { return _sendTime; }
            set { _sendTime = value; }
        }

        private string _remark;

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// This is the backing field for Type. It is declared apart from its property, which sits
        /// after the parameterless constructor.
        /// </summary>
        private int _type;

        public SendMsgLogEntity() { }

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Copies an ORM row into this entity, with the ORM object first and this second, the
        /// reverse of ToOrm.
        /// </summary>
        public SendMsgLogEntity(LOGSendMsgLog send)
        {
            EntityPropHelper<SendMsgLogEntity, LOGSendMsgLog>.CopyProp(send, this, GetColumnMap());
        }

        /// <summary>
        /// The map is the same as the received-message one except that SendTime maps to sendtime. A
        /// fresh dictionary is returned on each call.
        /// </summary>
        public static Dictionary<string, string> GetColumnMap()
        {
            return new Dictionary<string, string>
            {
               {"Id",      "id" },
               {"Type",    "type"  },
               {"InterfaceName",    "interfacename"},
               {"RequestStr",    "requeststr"},
               {"ResponseStr",  "responsestr"},
               {"SendTime",    "sendtime"},
               {"Remark",    "remark"}
            };
        }

        /// <summary>
        /// Creates a new LOGSendMsgLog and fills it from this entity through the map.
        /// </summary>
        public LOGSendMsgLog ToOrm()
        {
            LOGSendMsgLog orm = new LOGSendMsgLog();
            EntityPropHelper<SendMsgLogEntity, LOGSendMsgLog>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }

        /// <summary>
        /// The lookup is case-sensitive. "SendTime" gives "sendtime", and any name that is not a
        /// key passes through unchanged.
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
        /// Returns the bracketed, schema-qualified table name.
        /// </summary>
        public static string GetTableName()
        {
            return "[dbo].[LOGSendMsgLog]";
        }

    }
}
