// Stand-in for the maker's script editor framework, which is not part of this repository: the status strip under the script text box.
namespace EllelixEditorFramework
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the line and column of the caret in its script text box.
    /// </summary>
    public class QuickEditStatusStrip : StatusStrip
    {
        private readonly ToolStripStatusLabel m_place = new ToolStripStatusLabel { Name = "m_place" };
        private QuickEditTextEditor m_scriptEditor;

        public QuickEditStatusStrip()
        {
            LineLabel = "Line";
            ColumnLabel = "Column";
            Items.Add(m_place);
        }

        public string LineLabel { get; set; }
        public string ColumnLabel { get; set; }

        public QuickEditTextEditor ScriptEditor
        {
            get { return m_scriptEditor; }
            set
            {
                if (m_scriptEditor != null)
                    m_scriptEditor.SelectionChanged -= OnCaretMoved;
                m_scriptEditor = value;
                if (m_scriptEditor != null)
                    m_scriptEditor.SelectionChanged += OnCaretMoved;
            }
        }

        private void OnCaretMoved(object sender, EventArgs e)
        {
            m_place.Text = string.Format("{0} {1}   {2} {3}", LineLabel, m_scriptEditor.CurrentLine, ColumnLabel, m_scriptEditor.CurrentColumn);
        }
    }
}
