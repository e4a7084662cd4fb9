/*
 * Gives the IDs of an object database's items, read from its item list at each call.
 */
namespace ElleLix.Visualization.GraphicFileDBProvider
{
    using System.Linq;

    /// <summary>
    /// The symbols of an object database.
    /// </summary>
    public class SymbolDB
    {
        private readonly GObjectDB m_db;

        internal SymbolDB(GObjectDB db)
        {
            m_db = db;
        }

        public int[] GetAllSymbolIds()
        {
            // Builds a new array in the list's order each time; an empty list gives an empty
            // array.
            return m_db.m_items.Select(i => i.Id).ToArray();
        }
    }
}
