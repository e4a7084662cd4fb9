namespace ElleLix.Visualization.SWDefinitionMgr
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using ElleLix.Diagnostics;

    /// <summary>
    /// Symbol expression for particular symbol element
    /// </summary>
    public class Expression
    {
        /// <summary>
        /// Backing Field that holds the visibility flag
        /// </summary>
        private bool? isVisible = true;

        /// <summary>
        /// Field that holds the expression index of wizard options 
        /// </summary>
        private string visibleExpressionIndexes;
        
        /// <summary>
        /// Field that holds the backing expression
        /// </summary>
        private string _visibleExpression;

        /// <summary>
        /// Field that holds the configuration mapping table.
        /// </summary>
        protected ISWConfigMappingTable configMappingTable;

        /// <summary>
        /// Initializes a new instance of the <see cref="Expression" /> class.
        /// </summary>
        /// <param name="configMappingTable">The configuration mapping table.</param>
        public Expression(ISWConfigMappingTable configMappingTable)
        {
            this.configMappingTable = configMappingTable;
            // Both start empty, so a new expression evaluates as always visible and saves an empty
            // index string.
            this.visibleExpressionIndexes = this._visibleExpression = string.Empty;
        }

        /// <summary>
        ///  indicates expression is visilbe or not 
        /// </summary>
        [DefaultValue(true)]
        public bool IsVisible 
        {
            get
            {
                // A null evaluation result, such as one caused by a reference to an unknown
                // option, reads as hidden.
                if (!this.isVisible.HasValue)
                {
                    return false;
                }

                return this.isVisible.Value;
            }

            private set
            {
                this.isVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the expression string.
        /// The identifiers in this string are expected to be arbitrary string - these will be mapped to key = name attributes of 
        /// a Choice or an Option.
        /// Example:
        ///  .... [Foo] && [Bar]...
        /// Here, Foo and Bar are two unknown names - one of these names MUST be a key for a specific Choice or an Option in the user's
        /// symbol,
        ///  <option key="Foo"/> and <option key="Bar"/> in symbol definition.
        ///  
        /// Expression evaluation will then be done solely based on the current state of the Choice or Option (visible and value).
        /// </summary>
        /// <value>The expression string.</value>
        public string ExpressionString
        {
            get
            {
                return this._visibleExpression;
            }

            set
            {
                // set expression indexes only when there is changes in expression
                if (this._visibleExpression != value)
                {
                    // Indexes are recomputed only when the text changes, using the mapping table
                    // as it stands then. Save writes these indexes, not the text.
                    this._visibleExpression = value;
                    this.visibleExpressionIndexes = ConvertExpressionToIndexes();
                }
            }
        }

        /// <summary>
        /// Evaluates the specified reference resolver.
        /// </summary>
        /// <param name="referenceResoler">The reference resolver.</param>
        /// <returns>Evaluates status of the expression and returns true if the expression yields a value of true otherwise false.
        /// </returns>
        public virtual bool? Evaluate(ReferenceResolver referenceResoler)
        {
            if (string.IsNullOrEmpty(this._visibleExpression))
            {
                this.IsVisible = true; // no expression, its visible always
                return true;
            }

            // The text is parsed again on every call, with nothing cached between evaluations; a
            // syntax error surfaces as ApplicationException.
            var booleanExpression = new BooleanExpression(this._visibleExpression);
            this.isVisible = booleanExpression.Evaluate(referenceResoler);
            return this.isVisible;
        }

        /// <summary>
        /// Loads the specified reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="version">version of the symbol wizard definition</param>
        public virtual void Load(BinaryReader reader, int version)
        {
            if (version >= 3)
            {
                // Version 3 and later store the index string and rebuild the text from it; older
                // versions store the text itself.
                this.visibleExpressionIndexes = reader.ReadString();
                this._visibleExpression = ConvertIndexesToExpression();
            }
            else
            {
                // Through the property, so the indexes that Save writes are made from the text.
                this.ExpressionString = reader.ReadString();
            }
        }

        /// <summary>
        /// Saves the specified binary writer.
        /// </summary>
        /// <param name="binaryWriter">The binary writer.</param>
        public virtual void Save(BinaryWriter binaryWriter)
        {
            binaryWriter.Write(this.visibleExpressionIndexes);
        }

        /// <summary>
        /// coverts the expression to indexes.
        /// </summary>
        /// <returns>indexes string of the expression</returns>
        private string ConvertExpressionToIndexes()
        {
            string visibleIndexesString = string.Empty;

            Logger.LogTrace(() => "START: Conversion of Expression to indexes", null);
            // Each token, operators included, becomes "index." through the Wizard mapping. "&&" is
            // looked up as "AND". A dotted name becomes three indexes: group, "." and choice.
            // Example with assumed indexes A=4, AND=7, B=5, "."=1, C=6: "[A] && [B.C]" becomes
            // "4.7.5.1.6.".
            var expression = new BooleanExpression(this._visibleExpression);
            var tokens = expression.Tokens.GetEnumerator();
            while (tokens.MoveNext())
            {
                visibleIndexesString += ConverWizardNameToIndex(tokens.Current.Value);
            }

            Logger.LogTrace(() => "END: Conversion of Expression to indexes", null);
            return visibleIndexesString;
        }

        /// <summary>
        /// covert index to back to original name of expression
        /// </summary>
        /// <returns>String of indexes converted back to names</returns>
        private string ConvertIndexesToExpression()
        {
            var operators = new[] { "AND", "OR", "NOT" };
            // The trailing '.' leaves an empty last entry. It fails short.TryParse, as any
            // unparsable entry does, and is looked up as -1.
            string[] indexes = this.visibleExpressionIndexes.Split(".".ToCharArray());
            int size = indexes.Length;
            string expressionFromIndex = string.Empty;

            for (int i = 0; i < size; i++)
            {
                var wizardIndexKey = !short.TryParse(indexes[i], out var index) ? (short)-1 : index;
                var NameFromIndex = this.configMappingTable.GetName(wizardIndexKey, SWMappingType.Wizard);
                // Operator words get a space on each side because the tokenizer only accepts AND,
                // OR and NOT when whitespace follows. Names come back without brackets: the
                // example above gives "A AND B.C" before the last entry.
                NameFromIndex = operators.Contains(NameFromIndex) ? " " + NameFromIndex + " " : NameFromIndex;
                expressionFromIndex = expressionFromIndex + NameFromIndex;
            }

            return expressionFromIndex;
        }

        /// <summary>
        /// coverting the wizard index to a string of index delimitrd by "."
        /// </summary>
        /// <param name="ruleValue">String of the wizard name to convert to index</param>
        /// <returns>Returns the index as string delimitted by period (.) for rname space elements </returns>
        private string ConverWizardNameToIndex(string ruleValue)
        {
            string indexString = string.Empty;
            string[] names = ruleValue.Split(".".ToCharArray());
            if (names.Length > 1)
            {
                indexString = string.Format("{0}.{1}.{2}.", this.configMappingTable.GetIndex(names[0], SWMappingType.Wizard), this.configMappingTable.GetIndex(".", SWMappingType.Wizard), this.configMappingTable.GetIndex(names[1], SWMappingType.Wizard));
            }
            else
            {
                indexString = string.Format("{0}.", this.configMappingTable.GetIndex(ruleValue, SWMappingType.Wizard));
            }

            return indexString;
        }

        /// <summary>
        /// Clones the internal.
        /// </summary>
        /// <param name="expression">The expression.</param>
        protected virtual void CloneInternal(Expression expression)
        {
            // The text and its index string are copied; the target's visibility stays as it was.
            expression._visibleExpression = this._visibleExpression;
            expression.visibleExpressionIndexes = this.visibleExpressionIndexes;
        }
    }
}
