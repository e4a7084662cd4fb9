// Stand-in for the configuration side's association helper, which is not part of this repository: which objects a library symbol is associated with.
namespace ElleLix.ConfigAssociationHelper
{
    /// <summary>
    /// The associations of library symbols with objects, which the galaxy server keeps. The
    /// repository of this stand-in keeps none.
    /// </summary>
    public class AssociationHelper
    {
        public void InitializeProxy(string galaxyName)
        {
        }

        /// <summary>
        /// The objects the symbol is associated with; null, as none are kept.
        /// </summary>
        public string[] GetLeftHandles(int objectId)
        {
            return null;
        }
    }
}
