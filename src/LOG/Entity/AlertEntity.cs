using System;
using System.Collections.Generic;
using zalsaTor.ORM;
using tallaViaCommon.Common.Entity;
using tallaViaCommon.Utils;

namespace zalsaTor.LOG.Entity
{
    /// <summary>
    /// Entity for an equipment alarm. Code is AlertCode under another name; the other properties
    /// have no DEVAlert column and are not in the column map, so they are never copied to or from
    /// the row.
    /// </summary>
    public partial class AlertEntity : ICommonEntity<DEVAlert>
    {
        public string MotionObjectName { get; set; }
        public string CenterPosition { get; set; }
        public String Code { get { return AlertCode; } set { AlertCode = value; } }
        public int IsMailed { get; set; }
        public string Content { get; set; }
        public string AlertMsg { get; set; }
    }
}
