// Stand-in for the configuration side (ElleLix.Configuration.ObjectWizard), which is not part of this repository: a request for the symbol overrides of an object.
namespace ElleLix.Configuration.ObjectWizard
{
    /// <summary>
    /// A symbol of an object ("Tagname.SymbolPath") whose overrides are asked for, with the hash
    /// of the symbol as the caller has it.
    /// </summary>
    public class ObjectWizardInfo
    {
        public string SymbolReference { get; set; }

        public long SymbolHashCode { get; set; }
    }
}
