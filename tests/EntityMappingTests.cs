/*
 * Checks that each entity class copies every column of its table row in both directions, and that
 * it names the columns its properties map to. AssertRoundTrip passes a filled row through an
 * entity constructor and then ToOrm. It then compares every public property by reflection, so a
 * column the entity fails to copy is caught whenever the test gives that column a non-default
 * value.
 */
using System;
using Xunit;
using zalsaTor.COUNT.Entity;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;

namespace zalsaTor.Tests
{
    public class EntityMappingTests
    {
        /// <summary>
        /// T1 and T2 differ, so an entity that swaps two time columns, such as createtime and
        /// finishtime, fails the comparison.
        /// </summary>
        private static readonly DateTime T1 = new DateTime(2026, 3, 4, 5, 6, 7);
        private static readonly DateTime T2 = new DateTime(2026, 3, 4, 6, 7, 8);

        // Every column of the row must come back unchanged from entity constructor + ToOrm().
        private static void AssertRoundTrip<TOrm>(TOrm row, Func<TOrm, TOrm> roundTrip)
        {
            TOrm back = roundTrip(row);
            foreach (var prop in typeof(TOrm).GetProperties())
            {
                // The static object.Equals compares boxed values by value and treats two nulls as
                // equal, which the null createtime of the stacker report relies on; the message
                // names the failing type and property.
                Assert.True(Equals(prop.GetValue(row), prop.GetValue(back)), typeof(TOrm).Name + "." + prop.Name);
            }
        }

        [Fact]
        public void EachTableRowBecomesAnEntityAndBackWithEveryColumn()
        {
            AssertRoundTrip(new DEVAlert { id = 1, name = "堆垛机1", type = 2, equipid = "E01", alertcode = "A100", alertname = "超时", isfinished = 1, eventcode = 7, createtime = T1, finishtime = T2 },
                r => new AlertEntity(r).ToOrm());
            // Runs the other way, entity to row to entity, with only Code set, so Code must
            // survive ToOrm and the constructor on its own.
            Assert.Equal("A100", new AlertEntity(new AlertEntity { Code = "A100" }.ToOrm()).Code);
            AssertRoundTrip(new LOGERRORFailSentMessage { id = 2, url = "equipstatus", requeststr = "{\"a\":1}", retrytimes = 3, isok = 1, ismailed = 1, createtime = T1, updatetime = T2, resmsg = "ok" },
                r => new FailSentMessageEntity(r).ToOrm());
            // toplaceid and equipid are int? in the row and int in the entity.
            AssertRoundTrip(new InOutStorageDetail { id = 3, formplaceid = 4, fromplacecode = "P04", toplaceid = 5, toplacecode = "P05", createtime = T1, updatetime = T2, type = 3, equipid = 6, equipname = "输送线", materialid = 7, materialcode = "M07" },
                r => new InOutStorageDetailEntity(r).ToOrm());
            AssertRoundTrip(new LOGOperation { wbdatalogid = 8, wblogtype = 1, wblogdate = T1, wblogaccount = "admin", wbusername = "管理员", wbuseripaddress = "::1", wblogtxt = "登录", log_backup1 = "b1", log_backup2 = "b2", log_backup3 = "b3" },
                r => new OperationEntity(r).ToOrm());
            AssertRoundTrip(new LOGReceiveMsgLog { id = 9, type = 1, interfacename = "reparsetask", requeststr = "{}", responsestr = "{\"resCode\":\"00000\"}", receivetime = T1, remark = "r" },
                r => new ReceiveMsgLogEntity(r).ToOrm());
            AssertRoundTrip(new LOGSendMsgLog { id = 10, interfacename = "equipwarn", requeststr = "{}", responsestr = "{}", sendtime = T2, remark = "s", type = 2 },
                r => new SendMsgLogEntity(r).ToOrm());
            // createtime stays null through the entity's DateTime?.
            AssertRoundTrip(new COUNTStackerReport { id = 11, name = "1号堆垛机", status = 1, createtime = null, finishtime = T2, isfinished = 1 },
                r => new StackerReportEntity(r).ToOrm());
        }

        [Fact]
        public void ColumnNameIsTheMappedColumnOrTheNameItself()
        {
            // GetColumnName turns a property name into the row's column name, for example Id to
            // wbdatalogid for OperationEntity; names an entity does not map, like Foo and Msg,
            // come back as given with their case kept.
            Assert.Equal("alertcode", AlertEntity.GetColumnName("AlertCode"));
            Assert.Equal("updatetime", FailSentMessageEntity.GetColumnName("UpdateTime"));
            Assert.Equal("type", InOutStorageDetailEntity.GetColumnName("Type"));
            Assert.Equal("wbdatalogid", OperationEntity.GetColumnName("Id"));
            Assert.Equal("receivetime", ReceiveMsgLogEntity.GetColumnName("ReceiveTime"));
            Assert.Equal("sendtime", SendMsgLogEntity.GetColumnName("SendTime"));
            Assert.Equal("isfinished", StackerReportEntity.GetColumnName("IsFinished"));
            Assert.Equal("Foo", OperationEntity.GetColumnName("Foo"));
            Assert.Equal("Msg", SendMsgLogEntity.GetColumnName("Msg"));
        }
    }
}
