using System;
using System.Collections.Generic;
using ElleLix.Client.CommonTypes;
using ElleLix.Visualization.Client.Application.View;

namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// What to show, where, and how, for <see cref="IShowContent.ShowInPane"/>.
    /// </summary>
    public class ShowInPaneParameters
    {
        public string Content { get; set; }

        public string ContentId { get; set; }

        public string Pane { get; set; }

        public string PanePath { get; set; }

        public string LayoutId { get; set; }

        public bool ActivateContent { get; set; }

        public string OwningObject { get; set; }

        public bool OverrideChildOwningObject { get; set; }

        public ContentFilledMode FillMode { get; set; }

        /// <summary>
        /// Gets or sets what runs on the display once it is created, before it is shown.
        /// </summary>
        public Action<Display> OnInitializeDisplay { get; set; }

        /// <summary>
        /// Gets the values that override the content's properties, by property name.
        /// </summary>
        public Dictionary<string, IPropertyValue> ContentOverrides { get; } = new Dictionary<string, IPropertyValue>();
    }
}
