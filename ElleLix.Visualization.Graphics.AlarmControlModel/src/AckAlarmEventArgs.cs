/*
 * Carries an acknowledgement's alarm Guids, its comment and the acknowledging operator's name,
 * node, domain and full name; AlarmProxy forwards it through AckAlarmFinished.
 */
using System;
using System.Collections.Generic;

namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    public class AckAlarmEventArgs : EventArgs
    {
        public IEnumerable<Guid> GuidArray { get; set; }

        public string Comment { get; set; }

        public string OperatorName { get; set; }

        public string OperatorNode { get; set; }

        public string OperatorDomain { get; set; }

        public string OperatorFullName { get; set; }
    }
}
