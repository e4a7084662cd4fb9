// Stand-in for StudioToolkitWrapper.ExprInfo (the missing C++/CLI wrapper): one subscribed expression's result.
using System;

namespace StudioToolkitWrapper
{
    public class ExprInfo
    {
        /// <summary>The id Subscribe gave.</summary>
        public uint Id { get; set; }
        public string Expression { get; set; }
        public string Value { get; set; }
        public DateTime Timestamp { get; set; }
        /// <summary>The object that subscribed the expression.</summary>
        public object ExprData { get; set; }
    }
}
