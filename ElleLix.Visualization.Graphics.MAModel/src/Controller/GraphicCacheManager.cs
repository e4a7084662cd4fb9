namespace ElleLix.Visualization.Graphics.Controller
{
    using System;
    using System.Collections.Concurrent;
    using System.Xml;
    using System.Xml.Linq;
    using ElleLix.Client.CommonCore;
    using ElleLix.Client.ContentHost.Impl;
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// The graphics of a content host, each display file read once and kept until the manager is
    /// disposed. One manager serves a content host.
    /// </summary>
    public class GraphicCacheManager : Disposable, IGraphicCacheManager
    {
        private static readonly ConcurrentDictionary<ContentHost, GraphicCacheManager> Instances =
            new ConcurrentDictionary<ContentHost, GraphicCacheManager>();

        private readonly ConcurrentDictionary<string, XElement> graphics =
            new ConcurrentDictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);

        private readonly ContentHost contentHost;

        private GraphicCacheManager(ContentHost contentHost)
        {
            this.contentHost = contentHost;
        }

        public static IGraphicCacheManager GetInstance(ContentHost contentHost)
        {
            return Instances.GetOrAdd(contentHost, host => new GraphicCacheManager(host));
        }

        /// <summary>
        /// The root of the display file <paramref name="fileName"/> of the content host; throws
        /// FileNotFoundException for a file that is not there and XmlException for one that is not XML.
        /// </summary>
        public XElement GetGraphic(string fileName)
        {
            return this.graphics.GetOrAdd(this.contentHost.GetContentPath(fileName), path =>
            {
                // DTDs are off, so a display cannot pull in external entities.
                using (XmlReader reader = XmlReader.Create(path, new XmlReaderSettings { XmlResolver = null }))
                {
                    return XDocument.Load(reader).Root;
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GraphicCacheManager removed;
                Instances.TryRemove(this.contentHost, out removed);
                this.graphics.Clear();
            }

            base.Dispose(disposing);
        }
    }
}
