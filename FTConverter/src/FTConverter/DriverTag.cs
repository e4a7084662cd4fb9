/*
 * Holds one driver tag's name, address and a wasCreated flag.
 */
namespace FTConverter
{
    public struct DriverTag
    {
        public string name;
        public string address;
        public bool wasCreated;
    }
}
