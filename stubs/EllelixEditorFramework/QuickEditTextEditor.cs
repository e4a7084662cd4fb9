// Stand-in for the maker's script editor framework, which is not part of this repository: the script text box.
namespace EllelixEditorFramework
{
    using System;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using ElleLix.IDE.Extensibility;

    /// <summary>
    /// The text box a script is written in: its text in the normal color, strings in the quote
    /// color and the names its reference manager knows in the attribute color; the caret put on a
    /// line and column; text and functions inserted at the caret.
    /// </summary>
    public class QuickEditTextEditor : RichTextBox
    {
        private static readonly Regex s_tokens = new Regex("\"[^\"\\n]*\"?|[A-Za-z_][A-Za-z0-9_]*(\\.[A-Za-z0-9_]+)*");

        public QuickEditTextEditor()
        {
            NormalSyntaxColor = Color.Black;
            QuoteSyntaxColor = Color.Blue;
            AttributeSyntaxColor = Color.Maroon;
        }

        public object Attribute { get; set; }
        public Color AttributeSyntaxColor { get; set; }
        public Font AttributeSyntaxFont { get; set; }
        public Color CommentSyntaxColor { get; set; }
        public Font CommentSyntaxFont { get; set; }
        public Color KeywordSyntaxColor { get; set; }
        public Font KeywordSyntaxFont { get; set; }
        public Color NormalSyntaxColor { get; set; }
        public Font NormalSyntaxFont { get; set; }
        public Color QuoteSyntaxColor { get; set; }
        public Font QuoteSyntaxFont { get; set; }
        public Color ReservedWordSyntaxColor { get; set; }
        public Font ReservedWordSyntaxFont { get; set; }

        /// <summary>The site of the editor hosting the script.</summary>
        public IGraphicEditorSite GraphicEditorSite { get; set; }

        /// <summary>Tells which names of the script are known references.</summary>
        public ReferenceManager ReferenceManager { get; set; }

        /// <summary>True where the host has no application list for the status strip.</summary>
        public bool SuppressAppList { get; set; }

        /// <summary>The caret's line, from 1.</summary>
        public int CurrentLine
        {
            get { return GetLineFromCharIndex(SelectionStart) + 1; }
        }

        /// <summary>The caret's column, from 1.</summary>
        public int CurrentColumn
        {
            get { return SelectionStart - GetFirstCharIndexFromLine(CurrentLine - 1) + 1; }
        }

        /// <summary>
        /// Colors the whole text; the caret stays where it was.
        /// </summary>
        public void FormatAll()
        {
            int start = SelectionStart, length = SelectionLength;
            SelectAll();
            SelectionColor = NormalSyntaxColor;
            if (NormalSyntaxFont != null)
                SelectionFont = NormalSyntaxFont;
            foreach (Match token in s_tokens.Matches(Text))
            {
                bool quote = token.Value.StartsWith("\"", StringComparison.Ordinal);
                if (!quote && (ReferenceManager == null || !ReferenceManager.IsKnownReference(token.Value)))
                    continue;
                Select(token.Index, token.Length);
                SelectionColor = quote ? QuoteSyntaxColor : AttributeSyntaxColor;
                Font font = quote ? QuoteSyntaxFont : AttributeSyntaxFont;
                if (font != null)
                    SelectionFont = font;
            }
            Select(start, length);
        }

        /// <summary>
        /// Puts the caret on the line and column given (from 1), within the text.
        /// </summary>
        public void GoToLineAndColumn(int line, int column)
        {
            if (line < 1)
                return;
            int first = GetFirstCharIndexFromLine(Math.Min(line, Lines.Length) - 1);
            if (first < 0)
                first = 0;
            SelectionStart = Math.Min(TextLength, first + Math.Max(column, 1) - 1);
            SelectionLength = 0;
            ScrollToCaret();
        }

        /// <summary>
        /// Puts the text in place of the selection.
        /// </summary>
        public void Insert(string text)
        {
            if (!string.IsNullOrEmpty(text))
                SelectedText = text;
        }

        /// <summary>
        /// Puts a function call in place of the selection, the caret left between its brackets.
        /// </summary>
        public void InsertFunction(string function)
        {
            Insert(function);
            int bracket = function.IndexOf('(');
            if (bracket >= 0)
                SelectionStart = SelectionStart - function.Length + bracket + 1;
        }
    }
}
