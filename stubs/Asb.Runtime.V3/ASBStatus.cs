// Stand-in for the data bus SDK: the quality of a value (192 is good, 0 bad).
namespace Asb.Runtime.V3
{
    using ElleLixServices.Contract;

    public struct ASBStatus
    {
        public ushort Quality { get; set; }

        /// <summary>A status of the given words; it carries the last word's value as its quality.</summary>
        public static ASBStatus Create(ASBStatusElement[] elements)
        {
            var status = new ASBStatus();
            foreach (ASBStatusElement element in elements)
            {
                status.Quality = element.Value;
            }

            return status;
        }
    }
}
