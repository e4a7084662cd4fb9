// Stand-in for StudioToolkitWrapper.AlarmItem (the missing C++/CLI wrapper): one alarm of the runtime's alarm list.
using System;
using System.Globalization;

namespace StudioToolkitWrapper
{
    public class AlarmItem
    {
        /// <summary>Tag and type ("Tag.Hi"): one alarm keeps its key while it stays in the list.</summary>
        public string Key { get; set; }
        public string TagName { get; set; }
        /// <summary>Alarm type: Hi, HiHi, Lo or LoLo.</summary>
        public string Type { get; set; }
        public string Message { get; set; }
        /// <summary>The tag's value at the last event.</summary>
        public string Value { get; set; }
        public bool Active { get; set; }
        public bool Acked { get; set; }
        /// <summary>Time of the last event (start, value change, end or acknowledgement).</summary>
        public DateTime Time { get; set; }
        /// <summary>Acknowledgement comment, user and station: read from the runtime, and sent with an ack.</summary>
        public string Comment { get; set; }
        public string UserName { get; set; }
        public string Station { get; set; }

        internal static AlarmItem FromRecord(string[] r)
        {
            return new AlarmItem
            {
                Key = r[0], TagName = r[1], Type = r[2], Message = r[3], Value = r[4], Active = r[5] == "1", Acked = r[6] == "1",
                Time = new DateTime(long.Parse(r[7], CultureInfo.InvariantCulture)), Comment = r[8], UserName = r[9], Station = r[10],
            };
        }

        public override string ToString()
        {
            return TagName + " " + Type + ": " + Message + " (" + Value + ")" + (Active ? "" : " normalized") + (Acked ? " acked" : "");
        }
    }
}
