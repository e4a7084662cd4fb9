// Stand-in for the maker's script editor framework, which is not part of this repository: the label and button of its pages.
namespace EllelixEditorFramework
{
    using System.Windows.Forms;

    /// <summary>
    /// A label whose text the framework can look up in a phrase dictionary; the stand-in shows the
    /// text it is given.
    /// </summary>
    public class aaLabel : Label
    {
        public object Attribute { get; set; }
        public string Dictionary { get; set; }
        public string PhraseID { get; set; }
    }

    /// <summary>
    /// A button whose text the framework can look up in a phrase dictionary; the stand-in shows the
    /// text it is given.
    /// </summary>
    public class aaButton : Button
    {
        public object Attribute { get; set; }
        public string Dictionary { get; set; }
        public string PhraseID { get; set; }
    }
}
