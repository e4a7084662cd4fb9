// Stand-in for the data bus SDK: a named status value of the service.
namespace Asb.Base.V2
{
    using Asb.Runtime.V3;

    public class NamedValue
    {
        public string Name { get; set; }

        public Variant Value { get; set; }
    }
}
