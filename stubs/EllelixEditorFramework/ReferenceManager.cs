// Stand-in for the maker's script editor framework, which is not part of this repository: what the script text box asks about names.
namespace EllelixEditorFramework
{
    /// <summary>
    /// Tells the script text box which names of a script are references its host knows; the text
    /// box shows those in its attribute color.
    /// </summary>
    public abstract class ReferenceManager
    {
        public abstract bool IsKnownReference(string reference);
    }
}
