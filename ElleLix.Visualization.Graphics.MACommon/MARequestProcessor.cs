using System;
using System.Collections.Concurrent;

namespace ElleLix.Visualization.Graphics.MACommon
{
    /// <summary>
    /// The request processors the host registered, by name (names ignore case).
    /// </summary>
    public class MARequestProcessor
    {
        private readonly ConcurrentDictionary<string, IMARequestProcessor> processors =
            new ConcurrentDictionary<string, IMARequestProcessor>(StringComparer.OrdinalIgnoreCase);

        public void Register(string name, IMARequestProcessor processor)
        {
            this.processors[name] = processor;
        }

        /// <summary>
        /// The processor registered under <paramref name="name"/>, or null.
        /// </summary>
        public IMARequestProcessor GetProcessor(string name)
        {
            IMARequestProcessor processor;
            return this.processors.TryGetValue(name, out processor) ? processor : null;
        }
    }
}
