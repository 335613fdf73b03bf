/*
 * Drives the resend and business-exception pushes of FailSentMessageService against rows the tests
 * write themselves, with a WipServer recording each call it receives. Insert stores a failed send
 * with two retries and both timestamps at Failed, and the service then acts on that id. Row reads
 * the row back through a new context, so the assertions see what was saved rather than a tracked
 * copy.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using zalsaTor.LOG.Service;
using zalsaTor.ORM;

namespace zalsaTor.Tests
{
    [Collection("stand-ins")]
    public class FailSentMessageServiceTests
    {
        private static readonly DateTime Failed = new DateTime(2026, 1, 2, 3, 4, 5);

        /// <summary>
        /// SaveChanges fills row.id with the key the database generated, which the tests hand to
        /// the service.
        /// </summary>
        private static int Insert(string url, string requeststr, string resmsg = null)
        {
            using (var db = new DbModelLog())
            {
                var row = new LOGERRORFailSentMessage { url = url, requeststr = requeststr, retrytimes = 2, createtime = Failed, updatetime = Failed, resmsg = resmsg };
                db.LOGERRORFailSentMessages.Add(row);
                db.SaveChanges();
                return row.id;
            }
        }

        private static LOGERRORFailSentMessage Row(int id)
        {
            using (var db = new DbModelLog())
            {
                return db.LOGERRORFailSentMessages.Single(x => x.id == id);
            }
        }

        [Theory]
        [InlineData("pushstatusforft", "WipUrl")]
        [InlineData("equipstatus", "WipUrl2")]
        public void ReSendPostsTheStoredJsonToItsBaseAndMarksTheRowDone(string url, string baseSetting)
        {
            // The task number comes from the url length, for example T15 for pushstatusforft and
            // T11 for equipstatus, so the two cases post different bodies.
            string request = "{\"taskNo\":\"T" + url.Length + "\",\"status\":1}";
            int id = Insert(url, request);
            using (var wip = StandIns.StartWip())
            {
                Assert.True(FailSentMessageService.GetInstance().ReSend(id, out string msg), msg);

                var call = wip.Calls.Single();
                Assert.Equal((StandIns.Setting(baseSetting), url), (call.BaseUrl, call.Interface));
                // Comparing parsed tokens accepts any spacing or key order the service uses when
                // it reposts the stored JSON.
                Assert.True(JToken.DeepEquals(JToken.Parse(request), JToken.Parse(call.Body)));
            }
            var row = Row(id);
            // Success sets isok to 1 and raises retrytimes from the stored 2 to 3.
            Assert.Equal((1, 3), (row.isok, row.retrytimes));
            Assert.True(row.updatetime > Failed);
        }

        [Fact]
        public void ReSendFailsWithTheAnswersMessageTheMissingIdOrAnUnreachableWip()
        {
            int refused = Insert("equipwarn", "null");
            using (var wip = StandIns.StartWip())
            {
                // The call reaches the WipServer but fails, and the message handed back equals the
                // resMsg field of the server's answer.
                Assert.False(FailSentMessageService.GetInstance().ReSend(refused, out string msg));
                Assert.Equal((string)JObject.Parse(wip.Calls.Single().Answer)["resMsg"], msg);
                // A missing id fails with a message naming that id.
                Assert.False(FailSentMessageService.GetInstance().ReSend(-1, out msg));
                Assert.Equal("没有找到id为-1的记录", msg);
            }
            // A refused resend still counts as an attempt: retrytimes goes to 3 while isok stays
            // 0.
            Assert.Equal((0, 3), (Row(refused).isok, Row(refused).retrytimes));

            // The WipServer from the block above is disposed by now, so this post cannot connect.
            int unreachable = Insert("pushstatusforheattrans", "{\"taskNo\":\"T2\"}");
            // Counting marker lines before and after the call shows that the service logs exactly
            // one line for the failure instead of throwing.
            int logged = StandIns.Logged("FailSentMessageService.ReSend: ");
            Assert.False(FailSentMessageService.GetInstance().ReSend(unreachable, out string error));
            Assert.NotEmpty(error);
            Assert.Equal((0, 3), (Row(unreachable).isok, Row(unreachable).retrytimes));
            Assert.Equal(logged + 1, StandIns.Logged("FailSentMessageService.ReSend: "));
        }

        [Fact]
        public void PushBusinessExceptionPostsTheRowsTaskCardAndMessage()
        {
            int id = Insert("syncmaterialinfo", "{\"taskNo\":\"T9\",\"processCardNumber\":\"PC9\",\"qty\":3}", "库位已满");
            using (var wip = StandIns.StartWip())
            {
                Assert.True(FailSentMessageService.GetInstance().PushBusinessException(id, out string msg), msg);
                // This failing call is made before the Calls.Single check below, so a missing id
                // must post nothing.
                Assert.False(FailSentMessageService.GetInstance().PushBusinessException(-2, out msg));
                Assert.Equal("没有找到id为-2的记录", msg);

                var call = wip.Calls.Single();
                Assert.Equal((StandIns.Setting("WipUrl2"), "businessexception"), (call.BaseUrl, call.Interface));
                var body = JObject.Parse(call.Body);
                // taskNo and processCardNumber are read from the stored request JSON, and
                // exceptionMsg comes from the row's resmsg column.
                Assert.Equal(("T9", "PC9", "库位已满"), ((string)body["taskNo"], (string)body["processCardNumber"], (string)body["exceptionMsg"]));
            }
        }
    }
}
