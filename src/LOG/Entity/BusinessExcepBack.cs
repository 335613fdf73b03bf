/*
 * Six string properties, the time among them, are filled in declaration order by the only
 * constructor, and with no parameterless constructor every instance is built from all six values
 * passed in.
 */
namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// 推送给 WIP 的业务异常。
    /// </summary>
    public class BusinessExcepBack
    {
        public string source { get; set; }
        public string taskNo { get; set; }
        public string processCardNumber { get; set; }
        public string exceptionCode { get; set; }
        public string exceptionMsg { get; set; }
        public string time { get; set; }

        public BusinessExcepBack(string source, string taskNo, string processCardNumber, string exceptionCode, string exceptionMsg, string time)
        {
            this.source = source;
            this.taskNo = taskNo;
            this.processCardNumber = processCardNumber;
            this.exceptionCode = exceptionCode;
            this.exceptionMsg = exceptionMsg;
            this.time = time;
        }
    }
}
