/*
 * Stores one expression's text together with its numeric id and reads and writes that pair in
 * binary. It can also rename an option inside the text while leaving every other character as it
 * was.
 */
using System.IO;
using System.Text;

namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Summary description for aaWizardExpression.
    /// </summary>
    public class aaWizardExpression
    {
        #region MEMBERS

        private string wizardExpressionString = null;
        /// <summary>
        /// Stays -1 until a constructor or ExpressionId assigns an id.
        /// </summary>
        private int wizardExpressionId = -1;

        #endregion //MEMBERS

        #region CONSTRUCTOR
        public aaWizardExpression(int expressionId)
            : base()
        {
            wizardExpressionId = expressionId;
        }
        public aaWizardExpression(string expressionString, int expressionId)
            : this(expressionId)
        {
            wizardExpressionString = expressionString;
        }
        #endregion //CONSTRUCTOR

        #region PROPERTIES

        public string ExpressionString
        {
            get
            {
                return wizardExpressionString;
            }
            set
            {
                wizardExpressionString = value;
            }
        }
        public int ExpressionId
        {
            get
            {
                return wizardExpressionId;
            }
            set
            {
                wizardExpressionId = value;
            }
        }
        #endregion //PROPERTIES

        #region EXPRESSION_UPDATE_FUNCTION
        public void UpdateExpression(string oldHeirarchalName, string newHeirarchalName)
        {
            // Nothing changes when there is no old name or no expression text.
            if (string.IsNullOrEmpty(oldHeirarchalName) || string.IsNullOrEmpty(wizardExpressionString))
            {
                return;
            }

            // With neither a validator nor a name converter, the compiler returns every part
            // verbatim: names, reserved words, runs of whitespace, and each delimiter as its own
            // token. Joining the tokens therefore rebuilds the original text.
            aaWizardExpressionCompiler compiler = new aaWizardExpressionCompiler(null);
            System.Collections.ArrayList tokens = compiler.TranslateToIds(wizardExpressionString, null);

            string outputToken = string.Empty;
            StringBuilder textBuilder = new StringBuilder();

            foreach (string token in tokens)
            {
                outputToken = token;
                // Only whole tokens are replaced, compared case-insensitively in the current
                // culture. For example, renaming "a" to "B" in "A&ab" gives "B&ab".
                if (oldHeirarchalName.Equals(outputToken, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    outputToken = newHeirarchalName;
                }
                textBuilder.Append(outputToken);
            }
            wizardExpressionString = textBuilder.ToString();
        }
        #endregion //***EXPRESSION_UPDATE_FUNCTION

        #region LOAD_SAVE

        /// <summary>
        /// The version is passed along but not used: the layout is always the string followed by
        /// the int id, the same order Save writes.
        /// </summary>
        public virtual void Load(BinaryReader reader, int version)
        {
            LoadLatestVersion(reader, version);
        }
        public virtual void Save(BinaryWriter writer)
        {
            if (writer != null)
            {
                writer.Write(wizardExpressionString);
                writer.Write(wizardExpressionId);
            }
        }
        #endregion //LOAD_SAVE
        
        /// <summary>
        /// Reads the string first, then the id. This must stay in the same order as Save.
        /// </summary>
        private void LoadLatestVersion(BinaryReader reader, int version)
        {
            wizardExpressionString = reader.ReadString();
            wizardExpressionId = reader.ReadInt32();
        }
    }
}
