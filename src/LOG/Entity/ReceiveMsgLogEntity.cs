using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// Entity for a received message log row. These properties have no LOGReceiveMsgLog column and
    /// are not in the column map, so they are never copied to or from the row.
    /// </summary>
    public partial class ReceiveMsgLogEntity : ICommonEntity<LOGReceiveMsgLog>
    {
        public string Url { get; set; }
        public string Msg { get; set; }
        public DateTime? CreateTime { get; set; }
    }
}
