/*
 * Holds one device row parsed from the driver configuration file.
 */
namespace FTConverter
{
    public class DriverFT
    {
        public string deviceName;
        public string driverType;
        public string station;
        public bool wasSpecifiedByCustomer;
    }
}
