using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Summary description for aaWizardExpressionCompiler.
    /// </summary>
    public class aaWizardExpressionCompiler
    {
        #region // Data Members
        /// <summary>
        /// May be null. In that case tokens are either passed through unchanged or dropped; see
        /// ProcessToken.
        /// </summary>
        ITokenValidator tokenValidator = null;
        /// <summary>
        /// Collects names validated across every call on this instance. It is never cleared here.
        /// </summary>
        List<string> optionNamesList = new List<string>();
        #endregion // Data Members

        #region // Constructors
        public aaWizardExpressionCompiler(ITokenValidator tokenValidator) : base()
        {
            this.tokenValidator = tokenValidator;
        }
        #endregion // Constructors

        #region // Public Properties

        public List<string> OptionNamesList
        {
            get
            {
                return optionNamesList;
            }
        }

        public bool Loaded { get; set; }

        /// <summary>
        /// Return a new string for the incoming expression 
        /// where the option names are converted to internal names
        /// and operators to C# formats.
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="nameConverter"></param>
        /// <returns></returns>
        public string GetCompiledString(string expression, InternalNameConverter nameConverter)
        {
            // Rule keywords pass through ProcessToken unchanged, so they are turned into C#
            // operators here. Every token, whitespace runs included, is followed by one space.
            StringBuilder buffer = new StringBuilder();
            ArrayList symbolTokens = TranslateToIds(expression, nameConverter);
            foreach (string token in symbolTokens)
            {
                string updatedKey = token.ToUpper(CultureInfo.InvariantCulture);
                if (ExpressionReservedKeys.ReservedKeys.ContainsKey(updatedKey))
                {
                    string convertedToken = string.Empty;
                    ExpressionReservedKeys.ReservedKeys.TryGetValue(updatedKey, out convertedToken);
                    buffer.Append(convertedToken);
                }
                else
                    buffer.Append(token);
                buffer.Append(" ");
            }

            return buffer.ToString();
        }
        /// <summary>
        ///	Parse the incoming string to tokens.
        /// Tokens are anything between the delimiters ' ', '\t', '&', '|', '(', ')'.
        /// Options Names converted too.
        /// </summary>
        /// <param name="expression">
        /// ex: "Caption1 | (option2 AND _option4 AND !NOT_U_WANT)"
        /// " Caption1 | ( option2 & _5 & !_6 )"
        /// </param>
        /// <param name="nameConverter"></param>
        public ArrayList TranslateToIds(string expression,
                                        InternalNameConverter nameConverter)
        {
            ArrayList tokens = new ArrayList();
            Parse(expression, tokens, nameConverter);

            return tokens;
        }
        #endregion // Public Properties

        #region Private Parsing methods

        /// <summary>
        /// Scans a string breaking it into tokens. If it finds option names
        /// converts them to an integer and stores a reference for that
        /// option(we use the ints or _ids for easy checks, instead
        /// of searching the whole option tree for matches)
        /// </summary>
        /// <param name="line"></param>
        /// <param name="result"></param>
        private void Parse(string line,
                           ArrayList result,
                           InternalNameConverter nameConverter)
        {
            // The scan uses three states. 0 means start or just after a delimiter, 1 means inside
            // a name, and 2 means inside a whitespace run. Whitespace runs are kept as their own
            // tokens so callers can rebuild the original text.
            result.Clear();

            StringBuilder token = new StringBuilder();
            StringBuilder ws = new StringBuilder();
            int state = 0;

            // During init time if there are many option tables, and options, and long expression
            // that refers to various options, we will spend time here in this function doing
            // translation of op names.
            for (int i = 0; i < line.Length; i++)
            {
                if (Char.IsWhiteSpace(line[i]))
                {
                    if (state == 1)
                    {
                        // token
                        ProcessToken(token, result, nameConverter);
                    }

                    state = 2;
                    ws.Append(line[i]);
                }
                else if ((line[i] == '|') || (line[i] == '&') ||
                         (line[i] == '(') || (line[i] == ')') ||
                         (line[i] == '!'))
                {
                    // delimiters
                    if (state == 1)
                    {
                        ProcessToken(token, result, nameConverter);
                    }
                    else if (state == 2)
                    {
                        result.Add(ws.ToString());
                        ws.Length = 0;
                    }
                    state = 0;
                    result.Add(new string(line[i], 1));
                }
                else
                {
                    if (state == 2)
                    {
                        result.Add(ws.ToString());
                        ws.Length = 0;
                    }

                    state = 1;
                    token.Append(line[i]);
                }
            }

            // Flushes what is pending at end of input. For example, "A AND (B)" yields A, " ",
            // AND, " ", (, B, ).
            if (state == 1)
            {
                if (token.Length > 0)
                {
                    ProcessToken(token, result, nameConverter);
                }
            }
            else if (state == 2 && ws.Length > 0)
            {
                result.Add(ws.ToString());
            }
        }

        /// <summary>
        /// Used by the Parse method, processes a single token, and
        /// stores referrences to options.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="result"></param>
        private void ProcessToken(StringBuilder token,
                                  ArrayList result,
                                  InternalNameConverter nameConverter)
        {
            string key = token.ToString();
            bool validated = false;

            // Rule keywords are kept as typed, so they are never treated as option names.
            if (ExpressionReservedKeys.ReservedKeys.ContainsKey(key.ToUpper(CultureInfo.InvariantCulture)))
            {
                result.Add(key);
                token.Length = 0;
                return;
            }

            if (tokenValidator != null)
            {
                // With no name converter, the name only has its existence checked. It becomes the
                // literal true or false and is recorded in optionNamesList.
                if (nameConverter == null)
                {
                    validated = tokenValidator.ValidateToken(key);
                    if (validated)
                    {
                        if (optionNamesList == null)
                        {
                            optionNamesList = new List<string>();
                        }
                        optionNamesList.Add(key);
                        result.Add("true");
                    }
                    else
                    {
                        result.Add("false");
                    }
                }
                else
                {
                    result.Add(tokenValidator.ConvertToken(key, nameConverter));
                }
            }
            else
            {
                // With no validator but a converter, the name is dropped from the output. With
                // neither, it is kept as typed.
                if (nameConverter == null)
                    result.Add(key);
            }
            token.Length = 0;
        }
        #endregion // Private Parsing methods
    }
}
