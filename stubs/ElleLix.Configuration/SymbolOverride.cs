// Stand-in for the configuration side (ElleLix.Configuration.ObjectWizard), which is not part of this repository: a symbol override set on an object.
namespace ElleLix.Configuration.ObjectWizard
{
    /// <summary>
    /// A symbol an object overrides, and the hash of the symbol the override was made for.
    /// </summary>
    public class SymbolOverride
    {
        public string Name { get; set; }

        public long HashCode { get; set; }
    }
}
