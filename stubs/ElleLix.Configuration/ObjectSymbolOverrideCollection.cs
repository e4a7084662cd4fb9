// Stand-in for the configuration side (ElleLix.Configuration.ObjectWizard), which is not part of this repository: symbol overrides by object.
namespace ElleLix.Configuration.ObjectWizard
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The symbol overrides of several objects; the string indexer finds an object's entry
    /// (case ignored), or null.
    /// </summary>
    public class ObjectSymbolOverrideCollection : List<ObjectSymbolOverride>
    {
        public ObjectSymbolOverride this[string contextObject]
        {
            get { return Find(o => string.Equals(o.ContextObject, contextObject, StringComparison.OrdinalIgnoreCase)); }
        }
    }
}
