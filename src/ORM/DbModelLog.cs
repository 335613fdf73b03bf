/*
 * Defines the Entity Framework context for the log database, with one DbSet for each of seven row
 * types used by the log services.
 */
namespace zalsaTor.ORM
{
    using System.Data.Entity;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class DbModelLog : DbContext
    {
        /// <summary>
        /// The "name=" form requires a connection string called DbModelLog in the application
        /// configuration.
        /// </summary>
        public DbModelLog()
            : base("name=DbModelLog")
        {
        }

        public virtual DbSet<COUNTStackerReport> COUNTStackerReports { get; set; }
        public virtual DbSet<DEVAlert> DEVAlerts { get; set; }
        public virtual DbSet<InOutStorageDetail> InOutStorageDetails { get; set; }
        public virtual DbSet<LOGERRORFailSentMessage> LOGERRORFailSentMessages { get; set; }
        public virtual DbSet<LOGOperation> LOGOperations { get; set; }
        public virtual DbSet<LOGReceiveMsgLog> LOGReceiveMsgLogs { get; set; }
        public virtual DbSet<LOGSendMsgLog> LOGSendMsgLogs { get; set; }

        /// <summary>
        /// The override adds no configuration, so table and column mapping comes only from
        /// attributes and Entity Framework conventions.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
        }
    }
}
