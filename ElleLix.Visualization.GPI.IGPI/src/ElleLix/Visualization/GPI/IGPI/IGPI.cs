using System;
using System.IO;

namespace ElleLix.Visualization.GPI.IGPI
{
    /// <summary>
    /// This interface defines properties and functions 
    /// for counter.
    /// </summary>
    public interface IGPICounterHelper
    {
        /// <summary>
        /// Provide the type of counter
        /// </summary>
        GPCounterItemType CounterType { set; get; }

        /// <summary>
        /// Provide counter decription
        /// </summary>
        string CounterDescription { set; get; }

        /// <summary>
        /// Provide counter count
        /// </summary>
        int ItemCount { set; get; }

        /// <summary>
        /// Provide counter consumed time
        /// </summary>
        double Time { set; get; }
    }

    /// <summary>
    /// This interface defines helper functionality for GPI Helper class.
    /// </summary>
    public interface IGPIHelper
    {
        /// <summary>
        /// Loads GPI Value
        /// </summary>
        /// <param name="readStream">Stream to read the value from</param>
        /// <returns>GPIValue</returns>
        double LoadGPIValue(BinaryReader readStream);

        /// <summary>
        /// Saves the GPI Value
        /// </summary>
        /// <param name="writeStream">Stream to write GPI value to</param>
        /// <returns>True on success else false</returns>
        bool SaveGPIValue(BinaryWriter writeStream);

        /// <summary>
        /// Loads the GPI Counter
        /// </summary>
        /// <param name="readStream">Stream to read the value from</param>
        /// <returns>Array of IGPICounter</returns>
        IGPICounterHelper[] LoadGPICounter(BinaryReader readStream);

        /// <summary>
        /// Saves the GPI Counter
        /// </summary>
        /// <param name="writeStream">Stream to write GPI counter value to</param>
        /// <returns>True on success else false</returns>
        bool SaveGPICounter(BinaryWriter writeStream);
    }
}
