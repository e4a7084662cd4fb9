using System;
using System.Collections.Generic;
using ElleLix.Visualization.Client.Application.View;

namespace ElleLix.Client.Navigation.Action
{
    /// <summary>
    /// The named values a navigation action runs with.
    /// </summary>
    public class ActionParameters : Dictionary<string, object>
    {
        /// <summary>
        /// Gets or sets what runs on a display the action creates, before it is shown.
        /// </summary>
        public Action<Display> OnInitialize { get; set; }
    }
}
