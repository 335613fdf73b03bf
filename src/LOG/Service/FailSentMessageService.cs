/*
 * Re-sends stored failed HTTP messages and reports business exceptions for them, working directly
 * on LOGERRORFailSentMessage rows through a DbModelLog context. ReSend chooses a base URL from the
 * row's url name, posts the saved request text again and records the outcome and the retry count
 * on the row. PushBusinessException builds a business-exception message from fields of the stored
 * request and posts it, without changing the row. The service is one lazily created shared
 * instance built on the FailSentMessageDao.
 */
using tallaViaCommon.Common.Dao;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Common.Service;
using tallaViaCommon.Utils;
using zalsaTor.LOG.Entity;
using zalsaTor.ORM;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace zalsaTor.LOG.Service
{
    public class FailSentMessageService : CommonService<FailSentMessageEntity, LOGERRORFailSentMessage, DbModelLog>
    {
        private FailSentMessageService()
            : base(LOG.Dao.FailSentMessageDao.GetInstance())
        {
        }

        private static object Lock = new object();

        private static FailSentMessageService Instance = null;

        /// <summary>
        /// The null check runs both outside and inside the lock. The outer check avoids locking
        /// after the first creation, and the inner one stops a second thread from building a
        /// duplicate.
        /// </summary>
        public static FailSentMessageService GetInstance()
        {
            if (Instance == null)
            {
                lock (Lock)
                {
                    if (Instance == null)
                    {
                        Instance = new FailSentMessageService();
                    }
                }
            }
            return Instance;
        }


        /// <summary>
        /// 重发
        /// </summary>
        public bool ReSend(int id, out string msg)
        {
            // The context is opened for this call only and disposed when the method returns,
            // including on the early return for a missing id.
            using (DbModelLog db = new DbModelLog())
            {
                msg = "";
                // The value stays empty unless the switch matches a url name. In that case the
                // request is sent to m.url alone, with no base address in front.
                string wipUrl = "";
                LOGERRORFailSentMessage m = db.LOGERRORFailSentMessages.FirstOrDefault(x => x.id == id);
                if (m == null)
                {
                    msg = string.Format("没有找到id为{0}的记录", id);
                    return false;
                }

                // The url names listed here pick the WipUrl base or the WipUrl2 base, each with a
                // trailing slash. "reparsetask" and any unlisted name leave wipUrl empty.
                switch (m.url)
                {
                    case "pushstatusforpreheating":
                    case "pushstatusforheatstorage":
                    case "pushstatusforbufferfeed":
                    case "preheatstoragefinish":
                    case "pushstatusforft":
                    case "pushstatusforecmfeedbyrcs":
                    case "pushstatusforecmblankingbyrcs":
                    case "pushstatusforheattrans":
                    case "pushstatusforartificialqualityinspection":
                    case "heatstoroutbindrfid":
                    case "heatstoroutbindfinish":
                    case "pushstatusforbuffertrans":
                        wipUrl = Properties.Resources.WipUrl + "/";
                        break;
                    case "syncmaterialinfo":
                    case "materialstatemodify":
                    case "getloadingtablestatus":
                    case "getecmtablestatus":
                    case "businessexception":
                    case "equipwarn":
                    case "equipstatus":
                    case "agvrealtimelocation":
                    case "outstoragecompleted":
                    case "movestoragecompleted":
                    case "bufferlayingoffcompleted":
                    case "artificialwarehousing":
                    case "processcardforwcs":
                    case "resetprocesscardprintqueue":
                        wipUrl = Properties.Resources.WipUrl2 + "/";
                        break;
                    case "reparsetask":
                        break; //本接口不支持补发。
                    default:
                        break;
                }

                try
                {
                    // The stored request string is parsed back into an object before sending, so
                    // the body comes from the JSON kept on the row. The timeout is 5 * 1000
                    // milliseconds.
                    string responseStr = HttpHelper.GetHttpResponse(wipUrl + m.url, JsonConvert.DeserializeObject(m.requeststr), 5 * 1000); //注意超时时间要小5秒。
                    ResEntity res = JsonConvert.DeserializeObject<ResEntity>(responseStr);

                    // Only resCode "00000" counts as success. For example, a response of "00000"
                    // sets isok to 1 and returns true, and any other code sets isok to 0 and
                    // passes resMsg back through msg.
                    m.isok = (res.resCode == "00000" ? 1 : 0);
                    m.updatetime = DateTime.Now;
                    // Every attempt that gets a response adds one to retrytimes, whether or not it
                    // succeeded. For example, a row at 2 moves to 3.
                    m.retrytimes += 1;
                    db.SaveChanges();
                    // msg stays empty on success and holds the remote message only when the call
                    // failed.
                    if (m.isok == 0)
                    {
                        msg = res.resMsg;
                    }
                    return m.isok == 1;
                }
                catch (Exception ex)
                {
                    // This branch is reached when the request, the parsing of the response, or the
                    // first SaveChanges throws. The exception text becomes msg.
                    msg = ex.Message;
                    // The record is loaded again before marking the failure, dropping what a failed
                    // save left on it, and this attempt counts once toward retrytimes.
                    db.Entry(m).Reload();
                    m.isok = 0;
                    m.updatetime = DateTime.Now;
                    m.retrytimes += 1;
                    db.SaveChanges();
                    // The failure is also written to the text log under LogDir, tagged with the
                    // service and the method name.
                    LogTextHelper.WriteLog(Properties.Resources.LogDir, this.ToString(), "ReSend", msg);
                    return false;
                }
            }
        }


        /// <summary>
        /// 推送业务异常
        /// </summary>
        public bool PushBusinessException(int id, out string msg)
        {
            // The row is loaded only so that its stored request and resmsg can be read. This
            // method never saves the row, so isok and retrytimes stay unchanged.
            using (DbModelLog db = new DbModelLog())
            {
                msg = "";
                LOGERRORFailSentMessage m = db.LOGERRORFailSentMessages.FirstOrDefault(x => x.id == id);
                if (m == null)
                {
                    msg = string.Format("没有找到id为{0}的记录", id);
                    return false;
                }

                //发送HTTP请求
                var businessExcepBack = new BusinessExcepBack("WCS", StringHelper.GetValue(m.requeststr, "taskNo"), StringHelper.GetValue(m.requeststr, "processCardNumber"), "001", m.resmsg, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // The message carries taskNo and processCardNumber taken from the stored request
                // text, the saved resmsg, and the current time as yyyy-MM-dd HH:mm:ss.
                try
                {
                    // The target is always WipUrl2 plus "/businessexception". The response is
                    // logged but not checked, so the method returns true whenever the call does
                    // not throw.
                    string responseStr = HttpHelper.GetHttpResponse(Properties.Resources.WipUrl2 + "/businessexception", businessExcepBack, 5 * 1000); //注意超时时间要小5秒。
                    LogTextHelper.WriteLine(Properties.Resources.LogDir, "PushBusinessException:responseStr = {0}", responseStr);
                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception from the request or the logging returns false, with the
                    // exception text in msg.
                    msg = ex.Message;
                    LogTextHelper.WriteLog(Properties.Resources.LogDir, this.ToString(), "PushBusinessException", msg);
                    return false;
                }
            }
        }


    }


}
