// Stand-in for the data bus SDK: a value of any type as the service carries it.
namespace Asb.Runtime.V3
{
    public class Variant
    {
        public object Item { get; private set; }

        public static Variant Create(object value)
        {
            return new Variant { Item = value };
        }
    }
}
