/*
 * Entity classes mapped by Table attributes to tables for device alerts, storage movements, failed
 * outbound messages, operation logs, and received and sent message logs. StringLength caps column
 * lengths and Required marks columns that cannot be null; string properties without StringLength
 * map to unbounded text. The report services read DEVAlert and InOutStorageDetail through
 * hand-written SQL that names their tables and columns directly, so renaming a table or column
 * here must be mirrored in those query strings.
 */
namespace zalsaTor.ORM
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    [Table("DEVAlert")]
    public class DEVAlert
    {
        public int id { get; set; }

        [StringLength(50)]
        public string name { get; set; }

        public int type { get; set; }

        [StringLength(50)]
        public string equipid { get; set; }

        [StringLength(50)]
        public string alertcode { get; set; }

        [StringLength(100)]
        public string alertname { get; set; }

        public int isfinished { get; set; }

        public int eventcode { get; set; }

        /// <summary>
        /// The alert reports filter on this column with a half-open window, createtime &gt;= start
        /// and &lt; end.
        /// </summary>
        public DateTime? createtime { get; set; }

        /// <summary>
        /// Stays null while an alert is open; in the reports, DATEDIFF against a null end yields
        /// NULL, which SUM skips, so open alerts add nothing to datediffs.
        /// </summary>
        public DateTime? finishtime { get; set; }
    }

    [Table("InOutStorageDetail")]
    public class InOutStorageDetail
    {
        public int id { get; set; }

        /// <summary>
        /// A plain int, so it is required, while the destination id below is nullable.
        /// </summary>
        public int formplaceid { get; set; }

        [Required]
        [StringLength(20)]
        public string fromplacecode { get; set; }

        public int? toplaceid { get; set; }

        [StringLength(20)]
        public string toplacecode { get; set; }

        public DateTime createtime { get; set; }

        /// <summary>
        /// The in/out report filters on this column rather than createtime, so rows whose
        /// updatetime is still null never appear there.
        /// </summary>
        public DateTime? updatetime { get; set; }

        /// <summary>
        /// GetMaterial selects rows by comparing this integer with its type argument.
        /// </summary>
        public int type { get; set; }

        public int? equipid { get; set; }

        [StringLength(50)]
        public string equipname { get; set; }

        /// <summary>
        /// Joined to the material view's id in the in/out report; a null or unmatched id leaves
        /// typename null, which forms one group whose count(B.typename) is 0 because COUNT skips
        /// nulls.
        /// </summary>
        public int? materialid { get; set; }

        [StringLength(50)]
        public string materialcode { get; set; }
    }

    [Table("LOGERRORFailSentMessage")]
    public class LOGERRORFailSentMessage
    {
        public int id { get; set; }

        [Required]
        [StringLength(200)]
        public string url { get; set; }

        public string requeststr { get; set; }

        public int retrytimes { get; set; }

        public int isok { get; set; }

        public int ismailed { get; set; }

        public DateTime createtime { get; set; }

        public DateTime updatetime { get; set; }

        [StringLength(200)]
        public string resmsg { get; set; }
    }

    [Table("LOGOperation")]
    public class LOGOperation
    {
        /// <summary>
        /// Marked explicitly because this name does not follow the id naming convention that the
        /// other entities rely on for their keys.
        /// </summary>
        [Key]
        public int wbdatalogid { get; set; }

        public int? wblogtype { get; set; }

        public DateTime? wblogdate { get; set; }

        [StringLength(50)]
        public string wblogaccount { get; set; }

        [StringLength(50)]
        public string wbusername { get; set; }

        [StringLength(50)]
        public string wbuseripaddress { get; set; }

        [StringLength(255)]
        public string wblogtxt { get; set; }

        [StringLength(50)]
        public string log_backup1 { get; set; }

        [StringLength(50)]
        public string log_backup2 { get; set; }

        [StringLength(50)]
        public string log_backup3 { get; set; }
    }

    [Table("LOGReceiveMsgLog")]
    public class LOGReceiveMsgLog
    {
        public int id { get; set; }

        public int type { get; set; }

        [Required]
        [StringLength(100)]
        public string interfacename { get; set; }

        public string requeststr { get; set; }

        public string responsestr { get; set; }

        public DateTime receivetime { get; set; }

        [StringLength(200)]
        public string remark { get; set; }
    }

    [Table("LOGSendMsgLog")]
    public class LOGSendMsgLog
    {
        public int id { get; set; }

        [Required]
        [StringLength(100)]
        public string interfacename { get; set; }

        public string requeststr { get; set; }

        public string responsestr { get; set; }

        public DateTime sendtime { get; set; }

        [StringLength(200)]
        public string remark { get; set; }

        public int type { get; set; }
    }
}
