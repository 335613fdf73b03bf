/*
 * Holds one operation log row: type, date, account, user name and address, text and three spare
 * fields. A property-to-column map drives conversion to and from LOGOperation, column-name lookup
 * and the DAO's column list.
 */
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;
using zalsaTor.ORM;
using System;
using System.Collections.Generic;

namespace zalsaTor.LOG.Entity
{
    public class OperationEntity : ICommonEntity<LOGOperation>
    {
        public int Id { get; set; }
        public int WbLogType { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime WbLogDate { get; set; }
        public string WbLogacCount { get; set; }
        public string WbUserName { get; set; }
        public string WbUserIpaddress { get; set; }
        public string WbLogTxt { get; set; }
        public string Log_backup1 { get; set; }
        public string Log_backup2 { get; set; }
        public string Log_backup3 { get; set; }
        public OperationEntity() { }
        public OperationEntity(LOGOperation operation)
        {
            EntityPropHelper<OperationEntity, LOGOperation>.CopyProp(operation, this, GetColumnMap());
        }

        public LOGOperation ToOrm()
        {
            var orm = new LOGOperation();
            // Uses the same map as the constructor, so both directions cover the same properties.
            EntityPropHelper<OperationEntity, LOGOperation>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }
        public static Dictionary<string, string> GetColumnMap()
        {
            return new Dictionary<string, string>{
                {"Id","wbdatalogid"},
                {"WbLogType","wblogtype"},
                {"WbLogDate","wblogdate"},
                {"WbLogacCount","wblogaccount"},
                {"WbUserName","wbusername"},
                {"WbUserIpaddress","wbuseripaddress"},
                {"WbLogTxt","wblogtxt"},
                {"Log_backup1","log_backup1" },
                {"Log_backup2","log_backup2" },
                {"Log_backup3","log_backup3" },
            };
        }
        public static string GetColumnName(string name)
        {
            var colMap = GetColumnMap();
            // Case-sensitive: "wbLogTxt" is not found and is returned unchanged.
            return colMap.ContainsKey(name) ? colMap[name] : name;
        }

        public static string GetTableName()
        {
            return "[dbo].[LOGOperation]";
        }
    }
}
