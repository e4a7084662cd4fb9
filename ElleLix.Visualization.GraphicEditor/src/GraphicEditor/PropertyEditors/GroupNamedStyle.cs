/*
 * Adds a group name and a group order number to the inherited aaNamedStyleInfo.
 */
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.PropertyEditors
{
    public class GroupNamedStyle : aaNamedStyleInfo
    {
        public GroupNamedStyle()
        {
        }

        public string GroupName { get; set; }
        public int GroupOrderID { get; set; }
    }
}
