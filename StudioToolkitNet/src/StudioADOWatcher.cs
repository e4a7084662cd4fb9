/*
 * Delegate signatures for data-source, tag-connection, tag, trend, expression and tag-creation
 * events, each taking the sender and an argument object.
 */
using System.Collections.Generic;
using StudioToolkitWrapper;

namespace StudioToolkitNet
{
    /// <summary>
    /// A function that is called when the server stores new data
    /// </summary>
    public delegate void StudioADOEventHandler(object sender, StudioDataSourceEventArgs e);

    public delegate void StudioTagConnectionStatusEventHandler(object sender, StudioTagConnectionStatusArgs e);
    
    public delegate void StudioTagEventHandler(object sender, StudioTagEventArgs e);
    
    public delegate void StudioTrendEventHandler(object sender, StudioTrendEventArgs e);
    
    public delegate void StudioExpressionEventHandler(object sender, StudioExpressionEventArgs e);
    
    /// <summary>
    /// Carries a string-int pair directly instead of a dedicated event-argument class.
    /// </summary>
    public delegate void StudioCreateTagEventHandler(object sender, KeyValuePair<string, int> e);
}
