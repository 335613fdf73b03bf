/*
 * Checks that OperationService.Save writes an operation row, and that a row the database cannot
 * store is logged rather than thrown.
 */
using System;
using System.Linq;
using Xunit;
using zalsaTor.LOG.Entity;
using zalsaTor.LOG.Service;
using zalsaTor.ORM;

namespace zalsaTor.Tests
{
    [Collection("stand-ins")]
    public class OperationServiceTests
    {
        [Fact]
        public void SaveStoresTheOperationRow()
        {
            // A random account makes this row the only one with that value, so Single finds it in
            // the shared database.
            string account = "op" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var saved = new OperationEntity { WbLogType = 2, WbLogDate = new DateTime(2026, 5, 6, 7, 8, 9), WbLogacCount = account, WbUserName = "张三", WbUserIpaddress = "::1", WbLogTxt = "出库确认", Log_backup1 = "b1" };

            OperationService.GetInstance().Save(saved);

            using (var db = new DbModelLog())
            {
                var read = new OperationEntity(db.LOGOperations.Single(x => x.wblogaccount == account));
                Assert.True(read.Id > 0);
                // Log_backup2 was never set and must read back as null.
                Assert.Equal((saved.WbLogType, saved.WbLogDate, saved.WbUserName, saved.WbUserIpaddress, saved.WbLogTxt, saved.Log_backup1, (string)null),
                    (read.WbLogType, read.WbLogDate, read.WbUserName, read.WbUserIpaddress, read.WbLogTxt, read.Log_backup1, read.Log_backup2));
            }
        }

        [Fact]
        public void SaveThatCannotBeStoredLogsTheErrorAndThrowsNothing()
        {
            string account = "long" + Guid.NewGuid().ToString("N").Substring(0, 8);
            int before = StandIns.Logged("OperationService.Save: ");

            // A 256-character text that the save cannot store; Save must swallow the failure.
            OperationService.GetInstance().Save(new OperationEntity { WbLogacCount = account, WbLogTxt = new string('x', 256) });

            Assert.Equal(before + 1, StandIns.Logged("OperationService.Save: "));
            using (var db = new DbModelLog())
            {
                // Nothing is left behind for that account.
                Assert.Equal(0, db.LOGOperations.Count(x => x.wblogaccount == account));
            }
        }
    }
}
