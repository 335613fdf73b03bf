/*
 * Records operation entries in the LOGOperation table. It does this through a lazily created
 * shared instance on top of the OperationDao and a Save method that writes one row.
 */
using tallaViaCommon.Common.Dao;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Common.Service;
using tallaViaCommon.Utils;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;
using System;

namespace zalsaTor.LOG.Service
{
    public class OperationService : CommonService<OperationEntity, LOGOperation, DbModelLog>
    {
        private OperationService()
            : base(LOG.Dao.OperationDao.GetInstance())
        {
        }

        private static object Lock = new object();

        private static OperationService Instance = null;

        /// <summary>
        /// The double null check around the lock means the service is built once, and later calls
        /// read Instance without taking the lock.
        /// </summary>
        public static OperationService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null)
                    {
                        Instance = new OperationService();
                    }
                }
            }
            return Instance;
        }

        /// <summary>
        /// Save opens its own context, converts the entity with ToOrm, adds the row and saves it.
        /// Any exception is written to the text log and not rethrown, so the caller gets no sign of
        /// a failed insert.
        /// </summary>
        public void Save(OperationEntity operation)
        {
            try
            {
                using (DbModelLog db = new DbModelLog())
                {
                    db.LOGOperations.Add(operation.ToOrm());
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogTextHelper.WriteLog(Properties.Resources.LogDir, this.ToString(), "Save", ex.Message);
            }
        }
    }
}
