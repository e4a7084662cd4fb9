/*
 * Holds one counter reading as a description, an item count and a time string.
 */
namespace ElleLix.Visualization.GraphicEditor.GPI
{
    public class CounterItem
    {
        public CounterItem()
        {
        }

        public string CounterDescription { get; set; }
        public int ItemCount { get; set; }
        public string Time { get; set; }
    }
}
