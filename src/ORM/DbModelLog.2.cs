namespace zalsaTor.ORM
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class DbModelLog : DbContext
    {
        /// <summary>
        /// Connection settings come from the config entry named DbModelLog.
        /// </summary>
        public DbModelLog()
            : base("name=DbModelLog")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here means the context never builds a schema from these classes, so the
            // mapping must already exist in the named connection.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<DEVAlert> DEVAlert { get; set; }
        public virtual DbSet<InOutStorageDetail> InOutStorageDetail { get; set; }
        public virtual DbSet<LOGERRORFailSentMessage> LOGERRORFailSentMessage { get; set; }
        public virtual DbSet<LOGOperation> LOGOperation { get; set; }
        public virtual DbSet<LOGReceiveMsgLog> LOGReceiveMsgLog { get; set; }
        public virtual DbSet<LOGSendMsgLog> LOGSendMsgLog { get; set; }
    }
}
