/*
 * Checks the alarm reports of AlertService and the stock-movement report of InOutService against
 * rows written straight into the tables. Each test uses its own day, so rows left by other tests
 * stay out of its window. The expected numbers show four rules. A window includes its start and
 * excludes its end. Open alarms are counted but add no downtime. A group whose alarms are all open
 * reports null downtime. Null keys form their own group with a count of 0.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Xunit;
using zalsaTor.LOG.EnumType;
using zalsaTor.ORM;
using zalsaTor.Report.Service;

namespace zalsaTor.Tests
{
    [Collection("stand-ins")]
    public class ReportTests
    {
        private static DEVAlert Alert(string name, string code, DateTime create, int? seconds)
        {
            // equipid is the first two characters of the name; an open alarm (seconds null) gets
            // isfinished 0 and a finishtime equal to createtime, which Add then clears.
            return new DEVAlert { name = name, equipid = name.Substring(0, 2), alertcode = code, createtime = create, finishtime = create.AddSeconds(seconds ?? 0), isfinished = seconds == null ? 0 : 1 };
        }

        private static void Add(params DEVAlert[] alerts)
        {
            // Open alarms are stored with a null finishtime.
            foreach (var alert in alerts.Where(a => a.isfinished == 0)) alert.finishtime = null;
            using (var db = new DbModelLog())
            {
                db.DEVAlerts.AddRange(alerts);
                db.SaveChanges();
            }
        }

        [Fact]
        public void AlarmsAreCountedAndTheirDowntimeSummedPerMachineAndPerCode()
        {
            DateTime start = new DateTime(2031, 1, 1), end = start.AddDays(1);
            // Of the seven alarms, the last two start exactly at end and one second before start,
            // so they lie outside the window.
            Add(Alert("堆垛机1", "A1", start.AddHours(8), 30),
                Alert("堆垛机1", "A2", start.AddHours(9), 90),
                Alert("堆垛机1", "A1", start.AddHours(10), null),
                Alert("输送线2", null, start.AddHours(11), 45),
                Alert("输送线2", null, start.AddHours(12), null),
                Alert("堆垛机1", "A1", end, 1000),
                Alert("堆垛机1", "A1", start.AddSeconds(-1), 1000));

            var byMachine = AlertService.GetInstance().GetAlertByMachine(start, end).ToDictionary(x => x.name, x => (x.devalertcount, x.datediffs));
            Assert.Equal(2, byMachine.Count);
            // Three in-window alarms on the first machine give downtime 30 + 90 = 120 seconds; the
            // open one adds nothing.
            Assert.Equal((3, 120), byMachine["堆垛机1"]);
            Assert.Equal((2, 45), byMachine["输送线2"]);

            var byCode = AlertService.GetInstance().GetAlertByAlertCode(start, end).OrderBy(x => x.alertcode).Select(x => (x.alertcode, x.alertcount, x.datediffs));
            // The null-code group reports count 0 yet downtime 45 from its one finished alarm; A1
            // has two alarms in range, one of them open, so its downtime is 30.
            Assert.Equal(new (string, int, int?)[] { (null, 0, 45), ("A1", 2, 30), ("A2", 1, 90) }, byCode);
        }

        [Fact]
        public void AGroupWhoseAlarmsAreAllOpenIsCountedWithNoDowntime()
        {
            DateTime start = new DateTime(2033, 1, 1);
            Add(Alert("堆垛机3", "A9", start.AddHours(1), null));

            var byMachine = AlertService.GetInstance().GetAlertByMachine(start, start.AddDays(1)).Single();
            // With every alarm open, the summed downtime is null rather than 0.
            Assert.Equal(("堆垛机3", 1, (int?)null), (byMachine.name, byMachine.devalertcount, byMachine.datediffs));
            var byCode = AlertService.GetInstance().GetAlertByAlertCode(start, start.AddDays(1)).Single();
            Assert.Equal(("A9", 1, (int?)null), (byCode.alertcode, byCode.alertcount, byCode.datediffs));
        }

        [Fact]
        public void MovesOfOneTypeAreCountedPerMaterialTypeName()
        {
            foreach (var (id, typename) in new[] { (101, "钢板"), (102, "钢板"), (103, "型材") })
            {
                // Fills the material view, created as a table in the core database, with two
                // materials sharing one type name and one material of another.
                StandIns.Execute("INSERT SELNETOR_WB19011_CORE.[dbo].[BASEMaterialView] (id, typename) VALUES (@id, @typename)",
                    new SqlParameter("@id", id), new SqlParameter("@typename", typename));
            }
            DateTime start = new DateTime(2032, 2, 1), end = start.AddDays(1), inRange = start.AddHours(3);
            using (var db = new DbModelLog())
            {
                InOutStorageDetail Move(EInOutStorageType type, int? material, DateTime? updated) =>
                    new InOutStorageDetail { fromplacecode = "P1", type = (int)type, materialid = material, createtime = inRange, updatetime = updated };
                // Only moves whose updatetime lies in the window count: the one updated at end and
                // the one with no updatetime drop out, even though all of them share an in-window
                // createtime.
                db.InOutStorageDetails.AddRange(new[] {
                    Move(EInOutStorageType.入库, 101, inRange), Move(EInOutStorageType.入库, 102, inRange),
                    Move(EInOutStorageType.入库, 103, inRange), Move(EInOutStorageType.出库, 103, inRange),
                    Move(EInOutStorageType.入库, 103, end), Move(EInOutStorageType.入库, 101, null),
                    Move(EInOutStorageType.入库, null, inRange) });
                db.SaveChanges();
            }

            var stored = InOutService.GetInstance().GetMaterial(start, end, (int)EInOutStorageType.入库).OrderBy(x => x.materialcode).Select(x => (x.materialcode, x.quantity));
            // materialcode carries the view's typename; the move with no material forms a null
            // group counted as 0, and the three in-window inbound moves split into 1 and 2.
            Assert.Equal(new[] { ((string)null, 0), ("型材", 1), ("钢板", 2) }, stored);
            var taken = InOutService.GetInstance().GetMaterial(start, end, (int)EInOutStorageType.出库).Select(x => (x.materialcode, x.quantity));
            Assert.Equal(new[] { ("型材", 1) }, taken);
        }
    }
}
