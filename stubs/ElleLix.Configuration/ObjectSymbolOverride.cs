// Stand-in for the configuration side (ElleLix.Configuration.ObjectWizard), which is not part of this repository: the symbol overrides of one object.
namespace ElleLix.Configuration.ObjectWizard
{
    using System.Collections.Generic;

    public class ObjectSymbolOverride
    {
        public string ContextObject { get; set; }

        public IEnumerable<SymbolOverride> SymbolOverrides { get; set; }
    }
}
