using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// Entity for a sent message log row. These properties have no LOGSendMsgLog column and are
    /// not in the column map, so they are never copied to or from the row.
    /// </summary>
    public partial class SendMsgLogEntity : ICommonEntity<LOGSendMsgLog>
    {
        public string Url { get; set; }
        public string Msg { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
