/*
 * Holds one storage in/out detail row: source and target place ids and codes, a type, equipment,
 * material and times. Conversion to and from InOutStorageDetail, column-name lookup and the DAO's
 * column list all use one map from property names to lower-case columns.
 */
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;
using zalsaTor.ORM;
using System.Collections.Generic;

namespace zalsaTor.LOG.Entity
{
    public class InOutStorageDetailEntity : ICommonEntity<InOutStorageDetail>
    {
        public int Id { get; set; }
        public int FormPlaceId { get; set; }
        public string FromPlaceCode { get; set; }
        public int ToPlaceId { get; set; }
        public string ToPlaceCode { get; set; }
        /// <summary>
        /// CreateTime and UpdateTime are non-nullable, so an unset value is DateTime.MinValue
        /// rather than null.
        /// </summary>
        public System.DateTime CreateTime { get; set; }
        public System.DateTime UpdateTime { get; set; }
        public int Type { get; set; }
        public int EquipId { get; set; }
        public string EquipName { get; set; }
        public int MaterialId { get; set; }
        public string MaterialCode { get; set; }
        public InOutStorageDetailEntity() { }
        public InOutStorageDetailEntity(InOutStorageDetail inOutStorageDetail)
        {
            // Fills this entity from the row, driven by GetColumnMap.
            EntityPropHelper<InOutStorageDetailEntity, InOutStorageDetail>.CopyProp(inOutStorageDetail, this, GetColumnMap());
        }

        public InOutStorageDetail ToOrm()
        {
            var orm = new InOutStorageDetail();
            EntityPropHelper<InOutStorageDetailEntity, InOutStorageDetail>.CopyProp(this, orm, GetColumnMap());
            return orm;
        }
        /// <summary>
        /// The map is built anew on each call, so callers may alter the result freely.
        /// </summary>
        public static Dictionary<string, string> GetColumnMap()
        {
            // Map keys must match the property names exactly as spelled: "FormPlaceId" maps to
            // "formplaceid", while "FromPlaceCode" maps to "fromplacecode".
            return new Dictionary<string, string>{
                {"Id","id"},
                {"FormPlaceId","formplaceid"},
                {"FromPlaceCode","fromplacecode"},
                {"ToPlaceId","toplaceid"},
                {"ToPlaceCode","toplacecode"},
                {"CreateTime","createtime"},
                {"UpdateTime","updatetime"},
                {"Type","type"},
                {"EquipId","equipid"},
                {"EquipName","equipname"},
                {"MaterialId","materialid"},
                {"MaterialCode","materialcode"},
            };
        }
        public static string GetColumnName(string name)
        {
            var colMap = GetColumnMap();
            // Unmapped names such as "Remark" come back as given.
            return colMap.ContainsKey(name) ? colMap[name] : name;
        }

        public static string GetTableName()
        {
            return "[dbo].[InOutStorageDetail]";
        }
    }
}
