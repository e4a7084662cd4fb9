/*
 * Turns a text expression into a tree of nodes, then renders that tree as script text in one of
 * two target forms. GetTokens scans the string into a flat token list, and Parse stores that list
 * in m_pTokens. Parse then runs a recursive-descent chain GetT6, GetT5, GetT4, GetT3, GetT2,
 * GetT1, GetT0; every level shares the m_nNextToken cursor and puts it back when it fails.
 * GetIWSExpression and GetVBScriptExpression walk the finished tree recursively and rename tag
 * leaves through the shared tables in FtGlobal. Indexed or '#' tags go through
 * GetParameterOrTagPLC, which can add entries to FtGlobal.tagIwsDriverAdreessFT. Parse must run
 * before any GetT* method, since they all read m_pTokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
namespace FTConverter
{
	/// <summary>
	/// One instance holds the token list and cursor of one parse at a time, so each Parse call
	/// replaces what the previous call left. The renderers keep no state of their own but do read
	/// and write FtGlobal.
	/// </summary>
	internal class CFTExpParser
	{
		/// <summary>
		/// Holds the tokens of the last successful Parse and is null after a tokenizer error. It is
		/// public, so a caller reading it gets the very list object that ClearTokens empties on the
		/// next parse.
		/// </summary>
		public List<FTToken> m_pTokens;
		/// <summary>
		/// Index of the next token to consume. Every GetT* method saves it on entry and writes it
		/// back on failure; this is how the parser backtracks without copying the list.
		/// </summary>
		private int m_nNextToken;
		public CFTExpParser()
		{
		}
		/// <summary>
		/// Hands out tokens in order and advances the cursor. Past the end it returns null, and the
		/// GetT* methods treat that null as end of input rather than as an error by itself.
		/// </summary>
		private FTToken NextToken()
		{
			if (this.m_nNextToken < this.m_pTokens.Count)
			{
				List<FTToken> tokens = this.m_pTokens;
				int index = this.m_nNextToken;
				this.m_nNextToken = index + 1;
				return tokens[index];
			}
			return null;
		}
		/// <summary>
		/// Scans the expression left to right with one position index. At each position it tries,
		/// in order: a '!' comment, a two-character then a three-character keyword operator, a
		/// parenthesis, a single-character operator, a quoted string, a word (keyword, function,
		/// tag or number), and finally a bare number or whitespace. On an unknown character it sets
		/// sError with a 1-based position and returns null. Input that is empty or holds only
		/// comments gives an empty list.
		/// </summary>
		public List<FTToken> GetTokens(string sExpression, ref string sError)
		{
			int pos = 0;
			sError = string.Empty;
			List<FTToken> tokens = new List<FTToken>();
			// '(' and ')' are in this set but never arrive here as operators, because the
			// parenthesis branch below takes them first.
			string singleCharOperators = "()~*/%&+-|^<>=?";
			// Key and value are both the canonical uppercase spelling, so a lowercase match such
			// as "and" is stored in the token as "AND". GetInfix later compares operator text
			// case-sensitively and relies on this.
			Dictionary<string, string> operators = new Dictionary<string, string>();
			operators.Add("NOT", "NOT");
			operators.Add("MOD", "MOD");
			operators.Add("**", "**");
			operators.Add("AND", "AND");
			operators.Add("&&", "&&");
			operators.Add(">>", ">>");
			operators.Add("<<", "<<");
			operators.Add("OR", "OR");
			operators.Add("||", "||");
			operators.Add("EQ", "EQ");
			operators.Add("==", "==");
			operators.Add("NE", "NE");
			operators.Add("<>", "<>");
			operators.Add("LT", "LT");
			operators.Add("GT", "GT");
			operators.Add("LE", "LE");
			operators.Add("<=", "<=");
			operators.Add("GE", "GE");
			operators.Add(">=", ">=");
			while (pos < sExpression.Length)
			{
				char c = sExpression[pos];
				// '!' starts a comment that runs through the next newline, and the newline itself
				// is consumed. A comment with no newline swallows the rest of the input.
				if (c.Equals('!'))
				{
					while (pos <= sExpression.Length - 1)
					{
						char c2 = sExpression[pos];
						if (c2.Equals('\n'))
						{
							pos++;
							break;
						}
						pos++;
					}
				}
				else
				{
					// Substring throws when fewer than two or three characters remain, and
					// indexing at pos + 2 or pos + 3 throws when the match ends the string. The
					// empty catch turns both cases into "no keyword here", and the rules below
					// then take over at the same position.
					try
					{
						string oper;
						if (operators.TryGetValue(sExpression.Substring(pos, 2).ToUpper(), out oper))
						{
							// A symbolic pair such as "&&" or "<=" is always accepted. A word pair
							// such as "OR" or "EQ" is accepted only when the next character is not
							// a letter, so "ORDER" scans as one word instead of "OR" plus "DER".
							if (!char.IsLetter(oper[0]) || !char.IsLetter(sExpression[pos + 2]))
							{
								tokens.Add(new FTToken(FTToken.Type.oper, oper, pos));
								pos += 2;
								continue;
							}
						}
						// The three-character keywords are NOT, MOD and AND. Trying two characters
						// first is harmless because no two-character key is a prefix of these;
						// "NO", for instance, is not a key. A word such as "NOTE" fails the letter
						// check and becomes a word token.
						if (operators.TryGetValue(sExpression.Substring(pos, 3).ToUpper(), out oper))
						{
							if (!char.IsLetter(sExpression[pos + 3]))
							{
								tokens.Add(new FTToken(FTToken.Type.oper, oper, pos));
								pos += 3;
								continue;
							}
						}
					}
					catch
					{
					}
					// Parentheses get their own token types, but GetT1 matches them by their text,
					// not by type.
					if (sExpression.Substring(pos, 1) == "(" || sExpression.Substring(pos, 1) == ")")
					{
						if (sExpression.Substring(pos, 1) == "(")
						{
							tokens.Add(new FTToken(FTToken.Type.l_par, sExpression.Substring(pos, 1), pos));
						}
						else
						{
							tokens.Add(new FTToken(FTToken.Type.r_par, sExpression.Substring(pos, 1), pos));
						}
						pos++;
					}
					else if (singleCharOperators.Contains(sExpression[pos]))
					{
						char c3 = sExpression[pos];
						// '?' gets its own token type. GetT0 accepts it as an operand leaf, not as
						// an operator.
						if (c3.Equals('?'))
						{
							tokens.Add(new FTToken(FTToken.Type.questionMark, sExpression[pos].ToString(), pos));
						}
						else
						{
							tokens.Add(new FTToken(FTToken.Type.oper, sExpression[pos].ToString(), pos));
						}
						pos++;
					}
					else
					{
						c = sExpression[pos];
						// A string literal runs from this quote through the next one, and both
						// quotes stay in the token text. The input "x", quotes included, gives a
						// three-character token, and the renderers copy it through unchanged.
						if (c.Equals('"'))
						{
							int tokenEnd = pos;
							while (tokenEnd < sExpression.Length)
							{
								tokenEnd++;
								if (tokenEnd < sExpression.Length)
								{
									c = sExpression[tokenEnd];
								}
								if (c.Equals('"'))
								{
									tokenEnd++;
									break;
								}
							}
							tokens.Add(new FTToken(FTToken.Type.STRING, sExpression.Substring(pos, tokenEnd - pos), pos));
							pos = tokenEnd;
						}
						else
						{
							bool isNumber = false;
							c = sExpression[pos];
							// A word may start with a letter, a digit, '{', '[', ':' or '#'. '.'
							// is not a start character, so ".5" skips this branch and is read by
							// the number scanner below.
							if (char.IsLetter(c) || char.IsNumber(c) || c.Equals('{') || c.Equals('[') || c.Equals(':') || c.Equals('#'))
							{
								int tokenEnd = pos;
								// A braced name such as {Area\Tank 1} is taken whole, up to and
								// including '}', so spaces inside the braces stay part of one
								// token. c is left on the '}', so the loop below adds nothing and
								// the token ends there. With no closing '}' the token takes the
								// rest of the input.
								if (c.Equals('{'))
								{
									while (tokenEnd < sExpression.Length && !c.Equals('}'))
									{
										tokenEnd++;
										if (tokenEnd < sExpression.Length)
										{
											c = sExpression[tokenEnd];
										}
									}
									if (tokenEnd < sExpression.Length)
									{
										tokenEnd++;
									}
								}
								else
								{
									// For any other start character, that character is the first
									// of the word, and c moves on to the next one for the loop
									// below.
									tokenEnd++;
									if (tokenEnd < sExpression.Length)
									{
										c = sExpression[tokenEnd];
									}
								}
								// Word characters are letters, digits, '\', ':', '_', '.', '[',
								// ']' and '#', so "[PLC]N7:0.1" scans as one token. At the end of
								// the string c stays on the last character, and only the tokenEnd
								// < Length test stops the loop.
								while (tokenEnd < sExpression.Length && (char.IsLetter(c) || char.IsNumber(c) || (c == '\\' || c == ':' || c == '_' || c == '.' || c.Equals('[') || c.Equals(']') || c.Equals('#'))))
								{
									tokenEnd++;
									if (tokenEnd < sExpression.Length)
									{
										c = sExpression[tokenEnd];
									}
								}
								int intValue = 0;
								double doubleValue = 0;
								// Keywords and function names are matched case-insensitively
								// against the whole word, so "ifx" is a tag. The token keeps the
								// text as written, e.g. "Sin" stays "Sin"; the renderers uppercase
								// function names themselves.
								if (sExpression.Substring(pos, tokenEnd - pos).ToLower() == "if")
								{
									tokens.Add(new FTToken(FTToken.Type.IF, sExpression.Substring(pos, tokenEnd - pos), pos));
								}
								else if (sExpression.Substring(pos, tokenEnd - pos).ToLower() == "then")
								{
									tokens.Add(new FTToken(FTToken.Type.THEN, sExpression.Substring(pos, tokenEnd - pos), pos));
								}
								else if (sExpression.Substring(pos, tokenEnd - pos).ToLower() == "else")
								{
									tokens.Add(new FTToken(FTToken.Type.ELSE, sExpression.Substring(pos, tokenEnd - pos), pos));
								}
								else if (sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("arccos") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("arccosd") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("arcsin") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("arcsind") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("arctan") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("arctand") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("cos") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("cosd") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("log") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("log10") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("sin") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("sind") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("sqrt") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("tan") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("tand") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("currentusername") || sExpression.Substring(pos, tokenEnd - pos).ToLower().Equals("currentuserhascode"))
								{
									tokens.Add(new FTToken(FTToken.Type.func, sExpression.Substring(pos, tokenEnd - pos), pos));
								}
								else
								{
									// A run that parses as an int is not emitted here; isNumber stays
									// true and control falls to the number scanner below, which
									// also picks up a decimal part, e.g. "12.5".
									isNumber = int.TryParse(sExpression.Substring(pos, tokenEnd - pos), out intValue) || double.TryParse(sExpression.Substring(pos, tokenEnd - pos), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out doubleValue);
									// Anything that is not a keyword, function or number becomes a
									// tag. This includes words that mix digits and dots, such as
									// "1.2.3", because both parses reject them.
									if (!isNumber)
									{
										tokens.Add(new FTToken(FTToken.Type.tag, sExpression.Substring(pos, tokenEnd - pos), pos));
									}
								}
								if (!isNumber)
								{
									pos = tokenEnd;
									continue;
								}
							}
							// This applies only to numbers. The word scan moved c past the start,
							// so c is reset to the first character before the number scanner runs.
							// For a character that started no word, c already holds it.
							if (isNumber)
							{
								c = sExpression[pos];
							}
							if (c == '.' || char.IsNumber(c))
							{
								// A '.' must be followed by a digit, so a lone "." is an error,
								// and so is ". 5"; ".5" passes.
								if (c == '.' && (pos == sExpression.Length - 1 || sExpression[pos + 1] < '0' || sExpression[pos + 1] > '9'))
								{
									sError = string.Format("Error on position {0}. Unexpected char.", pos + 1);
									break;
								}
								else
								{
									// Reads digits and at most one '.'. A second '.', as in
									// ".5.3", sets sError and ends the number there; that error
									// later makes the whole call return null. "12.5" yields one
									// number token.
									bool seenDecimalPoint = false;
									int tokenEnd = pos;
									while (tokenEnd < sExpression.Length && (c == '.' || char.IsNumber(c)))
									{
										if (c == '.')
										{
											if (seenDecimalPoint)
											{
												sError = string.Format("Error on position {0}. Unexpected char.", tokenEnd + 1);
												break;
											}
											seenDecimalPoint = true;
										}
										tokenEnd++;
										if (tokenEnd < sExpression.Length)
										{
											c = sExpression[tokenEnd];
										}
									}
									tokens.Add(new FTToken(FTToken.Type.number, sExpression.Substring(pos, tokenEnd - pos), pos));
									pos = tokenEnd;
								}
							}
							else if (sExpression[pos] == ' ' || sExpression[pos] == '\n')
							{
								pos++;
							}
							else
							{
								// The reported position is 1-based: an unknown character at index
								// 4 is reported as position 5.
								sError = string.Format("Error on position {0}. Unexpected char.", pos + 1);
								break;
							}
						}
					}
				}
			}
			// On any error the partly built list is dropped and null is returned, so a caller
			// never receives a half-scanned expression.
			operators.Clear();
			if (sError.Length != 0)
			{
				return null;
			}
			return tokens;
		}
		/// <summary>
		/// Entry point. It tokenizes, parses from the loosest level, and requires every token to be
		/// consumed. On failure it returns null with a message in sError. Input with no tokens
		/// gives an empty node rather than an error.
		/// </summary>
		public FTExprNode Parse(string sExpression, ref string sError, int nPosition)
		{
			string subError = null;
			int subPosition = 0;
			FTExprNode fTExprNode = null;
			// Resets the cursor and drops the tokens of any earlier call before the new list is
			// stored.
			this.ClearTokens();
			if ((this.m_pTokens = this.GetTokens(sExpression, ref subError)) == null)
			{
				sError = subError;
				return null;
			}
			if (this.m_pTokens.Count == 0)
			{
				sError = string.Empty;
				nPosition = 0;
				return new FTExprNode(FTExprNode.ExprType.empty, "");
			}
			this.m_nNextToken = 0;
			// The grammar levels, loosest first: T6 comparisons; T5 + - OR || | ^; T4 ** AND && &
			// >> <<; T3 * / MOD %; T2 prefix NOT and ~; T1 function calls, parentheses and
			// if-then-else; T0 single operands. So "a + b AND c" parses as a + (b AND c). And "a *
			// b ** c" parses as (a * b) ** c, because ** sits below *.
			fTExprNode = this.GetT6(ref subError, ref subPosition);
			if (fTExprNode == null)
			{
				sError = subError;
				nPosition = subPosition;
				return null;
			}
			// A complete tree with tokens left over is rejected. For "a b" the leftover tag sits
			// at index 2, so the reported position is 3.
			if (this.m_nNextToken < this.m_pTokens.Count)
			{
				FTToken fTToken = this.m_pTokens[this.m_nNextToken];
				sError = "Unexpected character";
				nPosition = fTToken.m_nPos + 1;
				fTExprNode = null;
				return null;
			}
			sError = string.Empty;
			return fTExprNode;
		}
		/// <summary>
		/// Empties the previous list object as well as dropping the reference, so a caller still
		/// holding that list sees it empty.
		/// </summary>
		private void ClearTokens()
		{
			this.m_nNextToken = 0;
			if (this.m_pTokens != null)
			{
				this.m_pTokens.Clear();
				this.m_pTokens = null;
			}
		}
		/// <summary>
		/// Comparisons form the loosest level. The operator list is built on every call and handed
		/// to GetInfix, with T5 as the level of the operands. Word and symbol spellings are both
		/// listed because the tokenizer keeps whichever one was written.
		/// </summary>
		private FTExprNode GetT6(ref string sError, ref int nPosition)
		{
			List<string> operators = new List<string>();
			operators.Add("EQ");
			operators.Add("==");
			operators.Add("NE");
			operators.Add("<>");
			operators.Add("LT");
			operators.Add("<");
			operators.Add("GT");
			operators.Add(">");
			operators.Add("LE");
			operators.Add("<=");
			operators.Add("GE");
			operators.Add(">=");
			operators.Add("=");
			return this.GetInfix(FTExprNode.ExprType.T6, operators, operators.Count, FTExprNode.ExprType.T5, ref sError, ref nPosition);
		}
		/// <summary>
		/// Additive and OR-like operators share one level and are read left to right, so "a | b +
		/// c" becomes (a | b) + c.
		/// </summary>
		private FTExprNode GetT5(ref string sError, ref int nPosition)
		{
			List<string> operators = new List<string>();
			operators.Add("+");
			operators.Add("-");
			operators.Add("OR");
			operators.Add("||");
			operators.Add("|");
			operators.Add("^");
			return this.GetInfix(FTExprNode.ExprType.T5, operators, operators.Count, FTExprNode.ExprType.T4, ref sError, ref nPosition);
		}
		/// <summary>
		/// '**' shares this level with the AND family and the shifts, and chains are
		/// left-associative, so "2 ** 3 ** 2" parses as (2 ** 3) ** 2.
		/// </summary>
		private FTExprNode GetT4(ref string sError, ref int nPosition)
		{
			List<string> operators = new List<string>();
			operators.Add("**");
			operators.Add("AND");
			operators.Add("&&");
			operators.Add("&");
			operators.Add(">>");
			operators.Add("<<");
			return this.GetInfix(FTExprNode.ExprType.T4, operators, operators.Count, FTExprNode.ExprType.T3, ref sError, ref nPosition);
		}
		/// <summary>
		/// The tightest binary level. Its operands come from T2, so a prefix NOT or ~ binds tighter
		/// than any binary operator.
		/// </summary>
		private FTExprNode GetT3(ref string sError, ref int nPosition)
		{
			List<string> operators = new List<string>();
			operators.Add("*");
			operators.Add("/");
			operators.Add("MOD");
			operators.Add("%");
			return this.GetInfix(FTExprNode.ExprType.T3, operators, operators.Count, FTExprNode.ExprType.T2, ref sError, ref nPosition);
		}
		/// <summary>
		/// Peeks at one token. If it is not NOT or ~, the cursor is put back and all the work goes
		/// to GetT1. The operand is read at T1, not T2, so "NOT NOT a" fails, and "NOT a AND b"
		/// means (NOT a) AND b.
		/// </summary>
		private FTExprNode GetT2(ref string sError, ref int nPosition)
		{
			string subError = string.Empty;
			int subPosition = 0;
			FTToken fTToken = null;
			int nNextToken = this.m_nNextToken;
			fTToken = this.NextToken();
			if (fTToken == null || (fTToken.m_sText.ToUpper() != "NOT" && fTToken.m_sText != "~"))
			{
				this.m_nNextToken = nNextToken;
				return this.GetT1(ref sError, ref nPosition);
			}
			FTExprNode operand = this.GetT1(ref subError, ref subPosition);
			if (operand == null)
			{
				this.m_nNextToken = nNextToken;
				sError = subError;
				nPosition = subPosition;
				return null;
			}
			FTExprNode notNode = null;
			// The node's value is the canonical text, "NOT" or "~", and the operand is its single
			// sub node, which the renderers read as sub node 0.
			if (fTToken.m_sText.ToUpper().Equals("NOT"))
			{
				notNode = new FTExprNode(FTExprNode.ExprType.T2, "NOT");
			}
			else
			{
				notNode = new FTExprNode(FTExprNode.ExprType.T2, "~");
			}
			notNode.SetSubNode(ref operand);
			return notNode;
		}
		/// <summary>
		/// Handles the constructs that begin with a recognizable token: a function name, '(' or IF.
		/// Any other token is put back and parsed by GetT0, so this level also covers plain
		/// operands. Every failure restores the cursor to where this call started.
		/// </summary>
		private FTExprNode GetT1(ref string sError, ref int nPosition)
		{
			string subError = string.Empty;
			int subPosition = 0;
			FTToken fTToken = null;
			int nNextToken = this.m_nNextToken;
			fTToken = this.NextToken();
			FTToken lastToken = null;
			// Tokens ran out where an operand is needed. For "a +" this takes the '+' at index 2
			// and reports position 3, just past it.
			if (fTToken == null)
			{
				lastToken = null;
				if (nNextToken <= this.m_pTokens.Count)
				{
					lastToken = this.m_pTokens[nNextToken - 1];
					nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
				}
				else
				{
					nPosition = -1;
				}
				sError = "Unexpected end of expression";
				this.m_nNextToken = nNextToken;
				return null;
			}
			// A function takes exactly one argument: a full T6 expression between its parentheses,
			// such as sqrt(a + b). ',' is not a token, so a second argument already fails in the
			// tokenizer.
			if (fTToken.m_nType == FTToken.Type.func)
			{
				string sText = fTToken.m_sText;
				fTToken = this.NextToken();
				if (fTToken == null || fTToken.m_sText != "(")
				{
					lastToken = null;
					if (nNextToken <= this.m_pTokens.Count)
					{
						lastToken = this.m_pTokens[nNextToken];
						nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
					}
					else
					{
						nPosition = -1;
					}
					sError = "Expected open parenthesis";
					this.m_nNextToken = nNextToken;
					return null;
				}
				FTExprNode subNode = this.GetT6(ref subError, ref subPosition);
				if (subNode == null)
				{
					nPosition = subPosition;
					sError = subError;
					this.m_nNextToken = nNextToken;
					return null;
				}
				fTToken = this.NextToken();
				if (fTToken == null || fTToken.m_sText != ")")
				{
					lastToken = null;
					if (this.m_nNextToken < this.m_pTokens.Count)
					{
						lastToken = this.m_pTokens[this.m_nNextToken - 1];
						nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
					}
					else
					{
						nPosition = -1;
					}
					sError = "Unclosed parenthesis";
					this.m_nNextToken = nNextToken;
					return null;
				}
				// The function node keeps the name as written and holds the argument as its only
				// sub node.
				FTExprNode node = new FTExprNode(FTExprNode.ExprType.func, sText);
				node.SetSubNode(ref subNode);
				return node;
			}
			else if (fTToken.m_sText == "(")
			{
				FTExprNode subNode = this.GetT6(ref subError, ref subPosition);
				if (subNode == null)
				{
					nPosition = subPosition;
					sError = subError;
					this.m_nNextToken = nNextToken;
					return null;
				}
				fTToken = this.NextToken();
				if (fTToken == null || fTToken.m_sText != ")")
				{
					lastToken = null;
					if (this.m_nNextToken < this.m_pTokens.Count)
					{
						lastToken = this.m_pTokens[this.m_nNextToken - 1];
						nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
					}
					else
					{
						nPosition = -1;
					}
					this.m_nNextToken = nNextToken;
					sError = "Unclosed parenthesis";
					return null;
				}
				FTExprNode node = new FTExprNode(FTExprNode.ExprType.T1, "()");
				node.SetSubNode(ref subNode);
				return node;
			}
			else
			{
				// if C then A else B. Each of the three parts is a full T6 expression, attached as
				// sub nodes 0, 1 and 2, the order in which the renderers read them back. THEN and
				// ELSE are matched by text, case-insensitively.
				if (fTToken.m_nType == FTToken.Type.IF)
				{
					FTExprNode node = new FTExprNode(FTExprNode.ExprType.T1, "if");
					FTExprNode subNode = this.GetT6(ref subError, ref subPosition);
					node.SetSubNode(ref subNode);
					if (subNode == null)
					{
						nPosition = subPosition;
						sError = subError;
						this.m_nNextToken = nNextToken;
						return null;
					}
					fTToken = this.NextToken();
					if (fTToken == null || fTToken.m_sText.ToUpper() != "THEN")
					{
						lastToken = null;
						if (nNextToken <= this.m_pTokens.Count)
						{
							lastToken = this.m_pTokens[nNextToken];
							nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
						}
						else
						{
							nPosition = -1;
						}
						sError = "Expected then";
						this.m_nNextToken = nNextToken;
						return null;
					}
					subNode = this.GetT6(ref subError, ref subPosition);
					if (subNode == null)
					{
						nPosition = subPosition;
						sError = subError;
						this.m_nNextToken = nNextToken;
						return null;
					}
					node.SetSubNode(ref subNode);
					fTToken = this.NextToken();
					if (fTToken == null || fTToken.m_sText.ToUpper() != "ELSE")
					{
						lastToken = null;
						if (nNextToken <= this.m_pTokens.Count)
						{
							lastToken = this.m_pTokens[nNextToken];
							nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
						}
						else
						{
							nPosition = -1;
						}
						sError = "Expected else";
						this.m_nNextToken = nNextToken;
						return null;
					}
					subNode = this.GetT6(ref subError, ref subPosition);
					node.SetSubNode(ref subNode);
					return node;
				}
				// Not a compound construct, so the cursor is rewound and GetT0 reads the same
				// token again as a leaf.
				this.m_nNextToken = nNextToken;
				return this.GetT0(ref sError, ref nPosition);
			}
		}
		/// <summary>
		/// Turns one token into a leaf node (number, tag, '?' or string) with the token text as its
		/// value. Any other token, such as an operator, ')', THEN or ELSE, is an error. This is
		/// where "-5" fails, since no level takes a prefix minus. On success the token stays
		/// consumed.
		/// </summary>
		private FTExprNode GetT0(ref string sError, ref int nPosition)
		{
			FTToken fTToken = null;
			int nNextToken = this.m_nNextToken;
			fTToken = this.NextToken();
			FTToken lastToken = null;
			if (fTToken == null)
			{
				lastToken = null;
				if (nNextToken <= this.m_pTokens.Count)
				{
					lastToken = this.m_pTokens[nNextToken - 1];
					nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
				}
				else
				{
					nPosition = -1;
				}
				sError = "Unexpected end of expression";
				this.m_nNextToken = nNextToken;
				return null;
			}
			if (fTToken.m_nType == FTToken.Type.number)
			{
				return new FTExprNode(FTExprNode.ExprType.number, fTToken.m_sText);
			}
			if (fTToken.m_nType == FTToken.Type.tag)
			{
				return new FTExprNode(FTExprNode.ExprType.tag, fTToken.m_sText);
			}
			if (fTToken.m_nType == FTToken.Type.questionMark)
			{
				return new FTExprNode(FTExprNode.ExprType.questionMark, fTToken.m_sText);
			}
			if (fTToken.m_nType == FTToken.Type.STRING)
			{
				return new FTExprNode(FTExprNode.ExprType.STRING, fTToken.m_sText);
			}
			if (this.m_nNextToken < this.m_pTokens.Count)
			{
				lastToken = this.m_pTokens[this.m_nNextToken - 1];
				nPosition = lastToken.m_nPos + lastToken.m_sText.Length;
			}
			else
			{
				nPosition = -1;
			}
			sError = "Unexpected char";
			this.m_nNextToken = nNextToken;
			return null;
		}
		/// <summary>
		/// Maps a level to its parsing method, so GetInfix can recurse one level tighter by type
		/// value. GetInfix only passes T5 through T2. The leaf types listed with T6 restart at the
		/// loosest level, and any other type gives an error with position -1.
		/// </summary>
		private FTExprNode GetExpr(FTExprNode.ExprType nType, ref string sError, ref int nPosition)
		{
			switch (nType)
			{
			case FTExprNode.ExprType.number:
			case FTExprNode.ExprType.tag:
			case FTExprNode.ExprType.not:
			case FTExprNode.ExprType.func:
			case FTExprNode.ExprType.T6:
				return this.GetT6(ref sError, ref nPosition);
			case FTExprNode.ExprType.T5:
				return this.GetT5(ref sError, ref nPosition);
			case FTExprNode.ExprType.T4:
				return this.GetT4(ref sError, ref nPosition);
			case FTExprNode.ExprType.T3:
				return this.GetT3(ref sError, ref nPosition);
			case FTExprNode.ExprType.T2:
				return this.GetT2(ref sError, ref nPosition);
			case FTExprNode.ExprType.T1:
				return this.GetT1(ref sError, ref nPosition);
			case FTExprNode.ExprType.T0:
				return this.GetT0(ref sError, ref nPosition);
			default:
				sError = "Unexistent expression type";
				nPosition = -1;
				return null;
			}
		}
		/// <summary>
		/// Parses a left-associative chain. It reads a first operand at nSubType; then, while the
		/// next token's text is among the first nOpers entries of pOpers, it consumes that token
		/// and reads another operand. Each step wraps what has been built so far as the left sub
		/// node, so "1 - 2 - 3" becomes (1 - 2) - 3.
		/// </summary>
		private FTExprNode GetInfix(FTExprNode.ExprType nType, List<string> pOpers, int nOpers, FTExprNode.ExprType nSubType, ref string sError, ref int nPosition)
		{
			string subError = string.Empty;
			int subPosition = 0;
			int nNextToken = this.m_nNextToken;
			FTExprNode chain = this.GetExpr(nSubType, ref subError, ref subPosition);
			if (chain == null)
			{
				this.m_nNextToken = nNextToken;
				sError = subError;
				nPosition = subPosition;
				return null;
			}
			bool failed = false;
			int operatorStart = this.m_nNextToken;
			while (true)
			{
				string oper = string.Empty;
				operatorStart = this.m_nNextToken;
				FTToken fTToken = this.NextToken();
				if (fTToken != null && pOpers != null)
				{
					for (int i = 0; i < nOpers; i++)
					{
						if (pOpers[i].Equals(fTToken.m_sText))
						{
							oper = fTToken.m_sText;
							break;
						}
					}
				}
				// No operator from this level, so the cursor steps back before the peeked token,
				// and the caller one level looser can try it against its own list.
				if (oper.Length == 0)
				{
					this.m_nNextToken = operatorStart;
					break;
				}
				FTExprNode right = this.GetExpr(nSubType, ref subError, ref subPosition);
				// A dangling operator, such as the trailing '*' of "a *", fails the whole chain
				// rather than just the last step. The cursor goes back to where the chain began.
				if (right == null)
				{
					failed = true;
					this.m_nNextToken = nNextToken;
					break;
				}
				FTExprNode left = chain;
				chain = new FTExprNode(nType, oper);
				chain.SetSubNode(ref left);
				chain.SetSubNode(ref right);
			}
			if (failed)
			{
				this.m_nNextToken = nNextToken;
				sError = subError;
				nPosition = subPosition;
				return null;
			}
			sError = string.Empty;
			return chain;
		}
		/// <summary>
		/// Renders a tree as plain expression text by recursing over the sub nodes. Binary nodes
		/// are written without added parentheses, so the output keeps the source's operator order
		/// and only the brackets that came from "()" nodes. A null node or an unknown node type
		/// gives text that starts with "//EXPRESSION_NOT_SUPPORTED: ".
		/// </summary>
		public string GetIWSExpression(FTExprNode pExpr, string sTagPrefix)
		{
			string nodeText = string.Empty;
			string firstText = string.Empty;
			string secondText = string.Empty;
			string result;
			if (pExpr == null)
			{
				result = "//EXPRESSION_NOT_SUPPORTED: ";
				return result;
			}
			FTExprNode.ExprType exprType = pExpr.GetExprType();
			switch (exprType)
			{
			case FTExprNode.ExprType.empty:
				result = "";
				break;
			case FTExprNode.ExprType.number:
				result = pExpr.GetValue();
				break;
			case FTExprNode.ExprType.tag:
			{
				bool replaced = false;
				string value = pExpr.GetValue();
				string originalTag = pExpr.GetValue();
				string tagName;
				// && binds tighter than ||, so this reads as (starts with '{' and contains '[') or
				// contains '#'. A braced indexed name, or any name with '#', goes to
				// GetParameterOrTagPLC, and the result is used without a prefix of its own here.
				if (value.StartsWith("{") && value.Contains("[") || value.Contains("#"))
				{
					tagName = this.GetParameterOrTagPLC(pExpr, value, sTagPrefix);
					result = tagName;
				}
				else
				{
					tagName = value;
					// Looks up the name, braces removed, in FtGlobal.lReplacedTags. A match takes
					// the stored name and skips the character clean-up below, but it still goes
					// through the system-name checks, the underscore trim and the prefix.
					for (int i = 0; i < FtGlobal.lReplacedTags.Count; i++)
					{
						if (tagName.Replace("{", "").Replace("}", "") == FtGlobal.lReplacedTags.Keys.ElementAt(i))
						{
							value = FtGlobal.lReplacedTags.Values.ElementAt(i);
							replaced = true;
						}
					}
					if (!replaced)
					{
						while (true)
						{
							// A '.' right after ']' is dropped, any other becomes '_'. Each pass
							// replaces every '.', so the first dot decides for all: "a.b" becomes
							// "a_b", "x].y" becomes "x]y". A leading '.' throws, since dotIndex - 1 is
							// -1.
							int dotIndex = -1;
							dotIndex = value.IndexOf(".", StringComparison.Ordinal);
							if (dotIndex == -1)
							{
								break;
							}
							if (value.Substring(dotIndex - 1, 1) == "]")
							{
								value = value.Replace(".", "");
							}
							else
							{
								value = value.Replace(".", "_");
							}
						}
						// Makes the remaining characters name-safe. Braces and '@' are dropped,
						// and "::" is dropped before any single ':'. '[', ']', '\', ':' and '-'
						// become '_', and '/' becomes "__". For example, "{Area\Motor-1}" becomes
						// "Area_Motor_1".
						value = value.Replace("{", "").Replace("}", "").Replace("[", "_").Replace("]", "_").Replace("/", "__").Replace("\\", "_").Replace("@", "").Replace("::", "").Replace(":", "_").Replace("-", "_");
					}
					// System names are matched after clean-up and return early, with no prefix and
					// no mapping warning. For example, "{System\Hour}" becomes "System_Hour" and
					// renders as Hour.
					string lowerValue = value.ToLower();
					if (lowerValue == "system_blinkfast")
					{
						result = "BlinkFast";
						return result;
					}
					if (lowerValue == "system_blinkslow")
					{
						result = "BlinkSlow";
						return result;
					}
					if (lowerValue == "system_date")
					{
						result = "Date";
						return result;
					}
					if (lowerValue == "system_dateandtimeinteger")
					{
						result = "DateTime2Clock(Date,Time)";
						return result;
					}
					if (lowerValue == "system_dateandtimestring")
					{
						result = "Date + \" \" + Time";
						return result;
					}
					if (lowerValue == "system_dayofmonth")
					{
						result = "Day";
						return result;
					}
					if (lowerValue == "system_dayofweek")
					{
						result = "Weekday";
						return result;
					}
					if (lowerValue == "system_dayofyear")
					{
						result = "DayOfTheYear";
						return result;
					}
					if (lowerValue == "system_hour")
					{
						result = "Hour";
						return result;
					}
					if (lowerValue == "system_minute")
					{
						result = "Minute";
						return result;
					}
					if (lowerValue == "system_month")
					{
						result = "Month";
						return result;
					}
					if (lowerValue == "system_monthstring")
					{
						result = "Month";
						return result;
					}
					if (lowerValue == "system_second")
					{
						result = "Second";
						return result;
					}
					if (lowerValue == "system_time")
					{
						result = "Time";
						return result;
					}
					if (lowerValue == "system_user")
					{
						result = "UserName";
						return result;
					}
					if (lowerValue == "system_year")
					{
						result = "Year";
						return result;
					}
					// Only one leading '_' is dropped before the prefix is added. "{\Tank}"
					// becomes "_Tank", then "Tank", then sTagPrefix + "Tank".
					if (value.StartsWith("_"))
					{
						value = value.Remove(0, 1);
					}
					value = sTagPrefix + value;
					// When screens are imported without a tag file, a name that changed during
					// mapping is logged together with the current file and object taken from
					// FtGlobal.
					if (FtGlobal.importingScreenWithoutTagFile && !originalTag.Equals(value))
					{
						FtGlobal.Log(string.Concat(new string[]
						{
							"Warning: File: ",
							FtGlobal.currentFileGenerating,
							" - Object: ",
							FtGlobal.currentObjectGenerating,
							" - The tag factory talk \"",
							originalTag,
							"\" was mapped to the\u00A0zalvelio\u00A0\"",
							value,
							"\". We have no way to guarantee that this mapping is correct. You can either inform the tags database when using the import wizard or change the tag yourself in case it is incorrect."
						}));
					}
					result = value;
				}
				break;
			}
			case FTExprNode.ExprType.STRING:
				result = pExpr.GetValue();
				break;
			case FTExprNode.ExprType.questionMark:
				result = pExpr.GetValue();
				break;
			// Function names are uppercased for the switch. The math names map to the target
			// spelling. The degree forms map to the same function with "*Pi()/180" appended to the
			// argument text, so SIND(x) becomes Sin(x*Pi()/180). The current-user functions are
			// not converted; they return a //EXPRESSION_NOT_SUPPORTED text that holds the call.
			case FTExprNode.ExprType.func:
			{
				nodeText = pExpr.GetValue().ToUpper();
				firstText = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				switch (nodeText)
				{
				case "ARCCOS":
					nodeText = "ACos";
					break;
				case "ARCCOSD":
					nodeText = "ACos";
					firstText += "*Pi()/180";
					break;
				case "ARCSIN":
					nodeText = "ASin";
					break;
				case "ARCSIND":
					nodeText = "ASin";
					firstText += "*Pi()/180";
					break;
				case "ARCTAN":
					nodeText = "ATan";
					break;
				case "ARCTAND":
					nodeText = "ATan";
					firstText += "*Pi()/180";
					break;
				case "COS":
					nodeText = "Cos";
					break;
				case "COSD":
					nodeText = "Cos";
					firstText += "*Pi()/180";
					break;
				case "LOG":
					nodeText = "Log";
					break;
				case "LOG10":
					nodeText = "Log10";
					break;
				case "SIN":
					nodeText = "Sin";
					break;
				case "SIND":
					nodeText = "Sin";
					firstText += "*Pi()/180";
					break;
				case "SQRT":
					nodeText = "Sqrt";
					break;
				case "TAN":
					nodeText = "Tan";
					break;
				case "TAND":
					nodeText = "Tan";
					firstText += "*Pi()/180";
					break;
				case "CURRENTUSERNAME":
					result = "//EXPRESSION_NOT_SUPPORTED: " + nodeText + "(" + firstText + ")";
					return result;
				case "CURRENTUSERHASCODE":
					result = "//EXPRESSION_NOT_SUPPORTED: " + nodeText + "(" + firstText + ")";
					return result;
				case "CURRENTLANGUAGE":
					result = "//EXPRESSION_NOT_SUPPORTED: " + nodeText + "(" + firstText + ")";
					return result;
				}
				result = nodeText + "(" + firstText + ")";
				break;
			}
			// A T0 node passes its first sub node through. GetT0 itself never builds one; it
			// returns leaves directly.
			case FTExprNode.ExprType.T0:
				result = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				break;
			// A T1 node is either if-then-else, rendered as if(C, A, B) from sub nodes 0 to 2, or
			// a "()" group, which keeps its brackets. Function nodes have their own type and never
			// land here.
			case FTExprNode.ExprType.T1:
				nodeText = pExpr.GetValue().ToLower();
				firstText = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (nodeText.ToUpper().Equals("IF"))
				{
					secondText = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
					string thirdText = this.GetIWSExpression(pExpr.GetSubNode(2), sTagPrefix);
					result = string.Concat(new string[]
					{
						"if(",
						firstText,
						", ",
						secondText,
						", ",
						thirdText,
						")"
					});
				}
				else if (nodeText.Equals("()"))
				{
					result = "(" + firstText + ")";
				}
				else
				{
					result = firstText;
				}
				break;
			// A prefix operator is bracketed together with its operand, so NOT a gives (Not a) and
			// stays one unit inside any surrounding binary text.
			case FTExprNode.ExprType.T2:
				nodeText = pExpr.GetValue().ToLower();
				firstText = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (nodeText.ToUpper().Equals("NOT"))
				{
					result = "(Not " + firstText + ")";
				}
				else if (nodeText.Equals("~"))
				{
					result = "(~" + firstText + ")";
				}
				else
				{
					result = firstText;
				}
				break;
			// MOD and % both become mod(a,b). '*' and '/' are written between the operands with
			// single spaces.
			case FTExprNode.ExprType.T3:
				nodeText = pExpr.GetValue().ToLower();
				firstText = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.ToUpper().Equals("MOD") || nodeText.ToUpper().Equals("%"))
				{
					result = string.Concat(new string[]
					{
						"mod(",
						firstText,
						",",
						secondText,
						")"
					});
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			// '**' becomes pow(a,b), "&&" and AND both become AND, and '&', '>>' and '<<' are
			// written as they came.
			case FTExprNode.ExprType.T4:
				nodeText = pExpr.GetValue();
				firstText = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.Equals("**"))
				{
					result = string.Concat(new string[]
					{
						"pow(",
						firstText,
						",",
						secondText,
						")"
					});
				}
				else if (nodeText.Equals("&&") || nodeText.ToUpper().Equals("AND"))
				{
					result = firstText + " AND " + secondText;
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			// '||' and OR both become OR; '+', '-', '|' and '^' are copied through.
			case FTExprNode.ExprType.T5:
				nodeText = pExpr.GetValue();
				firstText = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.Equals("||") || nodeText.ToUpper().Equals("OR"))
				{
					result = firstText + " OR " + secondText;
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			// Every spelling of a comparison is normalized to one symbol: "==", EQ and "=" all
			// give " = ", NE and "<>" give " <> ", and likewise for the rest.
			case FTExprNode.ExprType.T6:
				nodeText = pExpr.GetValue();
				firstText = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.Equals("==") || nodeText.ToUpper().Equals("EQ") || nodeText.Equals("="))
				{
					result = firstText + " = " + secondText;
				}
				else if (nodeText.Equals("<>") || nodeText.ToUpper().Equals("NE"))
				{
					result = firstText + " <> " + secondText;
				}
				else if (nodeText.Equals("<") || nodeText.ToUpper().Equals("LT"))
				{
					result = firstText + " < " + secondText;
				}
				else if (nodeText.Equals(">") || nodeText.ToUpper().Equals("GT"))
				{
					result = firstText + " > " + secondText;
				}
				else if (nodeText.Equals("<=") || nodeText.ToUpper().Equals("LE"))
				{
					result = firstText + " <= " + secondText;
				}
				else if (nodeText.Equals(">=") || nodeText.ToUpper().Equals("GE"))
				{
					result = firstText + " >= " + secondText;
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			default:
				result = "//EXPRESSION_NOT_SUPPORTED: " + pExpr.GetValue();
				break;
			}
			return result;
		}
		/// <summary>
		/// Renders a parse tree as script: tags and built-ins get a '$' prefix, '?' is quoted, and
		/// if-then-else becomes a multi-line If block. Sub nodes are rendered the same way.
		/// </summary>
		public string GetVBScriptExpression(FTExprNode pExpr, string sTagPrefix)
		{
			string nodeText = string.Empty;
			string firstText = string.Empty;
			string secondText = string.Empty;
			string result;
			if (pExpr == null)
			{
				result = "//EXPRESSION_NOT_SUPPORTED: ";
				return result;
			}
			FTExprNode.ExprType exprType = pExpr.GetExprType();
			switch (exprType)
			{
			case FTExprNode.ExprType.empty:
				result = "";
				break;
			case FTExprNode.ExprType.number:
				result = pExpr.GetValue();
				break;
			case FTExprNode.ExprType.tag:
			{
				bool replaced = false;
				string value = pExpr.GetValue();
				string originalTag = pExpr.GetValue();
				// As in the plain-expression path, braced tags with an index, or any tag with
				// '#', take the parameter/address path here.
				if (value.StartsWith("{") && value.Contains("[") || value.Contains("#"))
				{
					// The parameter or address name gets the '$' prefix like every other tag in
					// this form.
					string tagName = this.GetParameterOrTagPLC(pExpr, value, sTagPrefix);
					result = "$" + tagName;
				}
				else
				{
					string tagName = value;
					// Replaced names work as in GetIWSExpression: a match skips the character
					// clean-up but still goes through the system-name checks and the prefix.
					for (int i = 0; i < FtGlobal.lReplacedTags.Count; i++)
					{
						if (tagName.Replace("{", "").Replace("}", "") == FtGlobal.lReplacedTags.Keys.ElementAt(i))
						{
							value = FtGlobal.lReplacedTags.Values.ElementAt(i);
							replaced = true;
						}
					}
					// Unlike GetIWSExpression, every '.' and ':' is simply dropped here rather
					// than turned into '_', so "{Area.Tank:1}" becomes "AreaTank1". '[', ']', '\'
					// and '-' still become '_', and '/' becomes "__".
					if (!replaced)
					{
						value = value.Replace("{", "").Replace("}", "").Replace("[", "_").Replace("]", "_").Replace("/", "__").Replace("\\", "_").Replace(".", "").Replace("@", "").Replace(":", "").Replace("-", "_");
					}
					// System names are compared case-insensitively and come out with '$' and no
					// prefix. The month-name case becomes MonthName($Month), and the date-and-time
					// string joins $Date and $Time.
					if (value.Equals("system_Blinkfast", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$BlinkFast";
					}
					else if (value.Equals("system_blinkslow", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$BlinkSlow";
					}
					else if (value.Equals("system_date", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Date";
					}
					else if (value.Equals("system_dateandtimeinteger", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$DateTime2Clock(Date,Time)";
					}
					else if (value.Equals("system_dateandtimestring", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Date + \" \" + $Time";
					}
					else if (value.Equals("system_dayofmonth", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Day";
					}
					else if (value.Equals("system_dayofweek", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Weekday";
					}
					else if (value.Equals("system_dayofyear", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$DayOfTheYear";
					}
					else if (value.Equals("system_hour", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Hour";
					}
					else if (value.Equals("system_minute", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Minute";
					}
					else if (value.Equals("system_month", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Month";
					}
					else if (value.Equals("system_monthstring", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "MonthName($Month)";
					}
					else if (value.Equals("system_second", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Second";
					}
					else if (value.Equals("system_time", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Time";
					}
					else if (value.Equals("system_user", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$UserName";
					}
					else if (value.Equals("system_year", StringComparison.InvariantCultureIgnoreCase))
					{
						result = "$Year";
					}
					else
					{
						// For other tags, one leading '_' is trimmed, then '$' and the prefix are
						// added. The mapping warning compares the original text against this '$'
						// form.
						if (value.StartsWith("_"))
						{
							value = value.Remove(0, 1);
						}
						value = "$" + sTagPrefix + value;
						if (FtGlobal.importingScreenWithoutTagFile && !originalTag.Equals(value))
						{
							FtGlobal.Log(string.Concat(new string[]
							{
								"Warning: File: ",
								FtGlobal.currentFileGenerating,
								" - Object: ",
								FtGlobal.currentObjectGenerating,
								" - The tag factory talk \"",
								originalTag,
								"\" was mapped to the\u00A0zalvelio\u00A0\"",
								value,
								"\". We have no way to guarantee that this mapping is correct. You can either inform the tags database when using the import wizard or change the tag yourself in case it is incorrect."
							}));
						}
						result = value;
					}
				}
				break;
			}
			case FTExprNode.ExprType.STRING:
				result = pExpr.GetValue();
				break;
			case FTExprNode.ExprType.questionMark:
				// A '?' leaf is written as a quoted string literal here, whereas GetIWSExpression
				// emits it bare.
				result = "\"" + pExpr.GetValue() + "\"";
				break;
			// Uses the same mapping as GetIWSExpression, but with '$' names and "*$Pi()/180" for
			// the degree forms. The current-user functions have no case here and come out as
			// NAME(arg), with the name uppercased.
			case FTExprNode.ExprType.func:
			{
				nodeText = pExpr.GetValue().ToUpper();
				firstText = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				switch (nodeText)
				{
				case "ARCCOS":
					nodeText = "$ACos";
					break;
				case "ARCCOSD":
					nodeText = "$ACos";
					firstText += "*$Pi()/180";
					break;
				case "ARCSIN":
					nodeText = "$ASin";
					break;
				case "ARCSIND":
					nodeText = "$ASin";
					firstText += "*$Pi()/180";
					break;
				case "ARCTAN":
					nodeText = "$ATan";
					break;
				case "ARCTAND":
					nodeText = "$ATan";
					firstText += "*$Pi()/180";
					break;
				case "COS":
					nodeText = "$Cos";
					break;
				case "COSD":
					nodeText = "$Cos";
					firstText += "*$Pi()/180";
					break;
				case "LOG":
					nodeText = "$Log";
					break;
				case "LOG10":
					nodeText = "$Log10";
					break;
				case "SIN":
					nodeText = "$Sin";
					break;
				case "SIND":
					nodeText = "$Sin";
					firstText += "*$Pi()/180";
					break;
				case "SQRT":
					nodeText = "$Sqrt";
					break;
				case "TAN":
					nodeText = "$Tan";
					break;
				case "TAND":
					nodeText = "$Tan";
					firstText += "*$Pi()/180";
					break;
				}
				result = nodeText + "(" + firstText + ")";
				break;
			}
			case FTExprNode.ExprType.T0:
				result = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				break;
			// A "()" group keeps its brackets. The if form puts each branch on its own indented
			// line, which makes the result a statement block rather than an inline value.
			case FTExprNode.ExprType.T1:
				nodeText = pExpr.GetValue().ToLower();
				firstText = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (nodeText.ToUpper().Equals("IF"))
				{
					secondText = this.GetVBScriptExpression(pExpr.GetSubNode(1), sTagPrefix);
					string thirdText = this.GetVBScriptExpression(pExpr.GetSubNode(2), sTagPrefix);
					result = string.Concat(new string[]
					{
						"If ",
						firstText,
						" Then\n    ",
						secondText,
						"\nElse\n    ",
						thirdText,
						"\nEnd If"
					});
				}
				else if (nodeText.Equals("()"))
				{
					result = "(" + firstText + ")";
				}
				else
				{
					result = firstText;
				}
				break;
			case FTExprNode.ExprType.T2:
				nodeText = pExpr.GetValue().ToLower();
				firstText = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (nodeText.ToUpper().Equals("NOT"))
				{
					result = "(Not " + firstText + ")";
				}
				else if (nodeText.Equals("~"))
				{
					result = "(~" + firstText + ")";
				}
				else
				{
					result = firstText;
				}
				break;
			// MOD and % become the infix Mod operator here, instead of a mod() call.
			case FTExprNode.ExprType.T3:
				nodeText = pExpr.GetValue().ToLower();
				firstText = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetVBScriptExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.ToUpper().Equals("MOD") || nodeText.ToUpper().Equals("%"))
				{
					result = firstText + " Mod " + secondText;
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			// '**' becomes $Pow(a,b), AND or && becomes And, and the other operators of this group
			// pass through.
			case FTExprNode.ExprType.T4:
				nodeText = pExpr.GetValue();
				firstText = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetVBScriptExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.Equals("**"))
				{
					result = string.Concat(new string[]
					{
						"$Pow(",
						firstText,
						",",
						secondText,
						")"
					});
				}
				else if (nodeText.Equals("&&") || nodeText.ToUpper().Equals("AND"))
				{
					result = firstText + " And " + secondText;
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			// '||' and OR become Or; the rest are copied.
			case FTExprNode.ExprType.T5:
				nodeText = pExpr.GetValue();
				firstText = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetVBScriptExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.Equals("||") || nodeText.ToUpper().Equals("OR"))
				{
					result = firstText + " Or " + secondText;
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			// Comparisons are normalized exactly as in GetIWSExpression.
			case FTExprNode.ExprType.T6:
				nodeText = pExpr.GetValue();
				firstText = this.GetVBScriptExpression(pExpr.GetSubNode(0), sTagPrefix);
				secondText = this.GetVBScriptExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (nodeText.Equals("==") || nodeText.ToUpper().Equals("EQ") || nodeText.Equals("="))
				{
					result = firstText + " = " + secondText;
				}
				else if (nodeText.Equals("<>") || nodeText.ToUpper().Equals("NE"))
				{
					result = firstText + " <> " + secondText;
				}
				else if (nodeText.Equals("<") || nodeText.ToUpper().Equals("LT"))
				{
					result = firstText + " < " + secondText;
				}
				else if (nodeText.Equals(">") || nodeText.ToUpper().Equals("GT"))
				{
					result = firstText + " > " + secondText;
				}
				else if (nodeText.Equals("<=") || nodeText.ToUpper().Equals("LE"))
				{
					result = firstText + " <= " + secondText;
				}
				else if (nodeText.Equals(">=") || nodeText.ToUpper().Equals("GE"))
				{
					result = firstText + " >= " + secondText;
				}
				else
				{
					result = string.Concat(new string[]
					{
						firstText,
						" ",
						nodeText,
						" ",
						secondText
					});
				}
				break;
			default:
				result = "//EXPRESSION_NOT_SUPPORTED: " + pExpr.GetValue();
				break;
			}
			return result;
		}
		/// <summary>
		/// Builds a target name for a tag that came from a braced indexed name or a '#' name. '#'
		/// names become a placeholder reference. Names starting with ':' or '[' are registered in
		/// FtGlobal.tagIwsDriverAdreessFT, keyed by the new name, with the raw node text, braces
		/// included, as the address. Any other name only gets the prefix. Both renderers call this
		/// method, and a call may add an entry to that shared table.
		/// </summary>
		public string GetParameterOrTagPLC(FTExprNode pExpr, string indTag, string sTagPrefix)
		{
			// First pass, shared by every branch: braces and '@' are dropped, '\' and '-' become
			// '_', and '/' becomes "__".
			indTag = indTag.Replace("{", "").Replace("}", "").Replace("\\", "_").Replace("/", "__").Replace("@", "").Replace("-", "_");
			string result;
			if (indTag.Contains("#"))
			{
				// Every '#' becomes '_' behind a new leading '#', so "#1" gives "#_1", the name
				// that the .mne files written from the PAR files use.
				indTag = "#" + indTag.Replace("#", "_").Replace(":", "_") + ":" + sTagPrefix + "CustomPropertyPlaceHolder";
				// Any ':' inside the name was already turned into '_', so the only ':' left is the
				// separator before the suffix. Brackets become '_' next, so "{#1[2]}" with prefix
				// "P" gives "#_1_2_:PCustomPropertyPlaceHolder".
				indTag = indTag.Replace("[", "_").Replace("]", "_");
				if (indTag.StartsWith("_"))
				{
					indTag = indTag.Remove(0, 1);
				}
				result = indTag;
			}
			else
			{
				// Addresses in ':' or '[' form. Dots are handled as in GetIWSExpression; then "::"
				// is dropped and ':', '[' and ']' become '_'. For example, "{[PLC]N7:0}" becomes
				// "_PLC_N7_0", and with prefix "P" the key is "PPLC_N7_0".
				if (indTag.StartsWith(":") || indTag.StartsWith("["))
				{
					while (true)
					{
						int dotIndex = -1;
						dotIndex = indTag.IndexOf(".", StringComparison.Ordinal);
						if (dotIndex == -1)
						{
							break;
						}
						if (indTag.Substring(dotIndex - 1, 1) == "]")
						{
							indTag = indTag.Replace(".", "");
						}
						else
						{
							indTag = indTag.Replace(".", "_");
						}
					}
					indTag = indTag.Replace("::", "").Replace(":", "_").Replace("[", "_").Replace("]", "_");
					string sKey = sTagPrefix + (indTag.StartsWith("_") ? indTag.Remove(0, 1) : indTag);
					// The name is not in the table yet. The method reuses the name of an entry
					// that already holds the same raw address; failing that, it adds a new entry
					// with wasCreated set to false.
					if (!FtGlobal.tagIwsDriverAdreessFT.ContainsKey(sKey))
					{
						string key = FtGlobal.tagIwsDriverAdreessFT.FirstOrDefault((KeyValuePair<string, DriverTag> x) => x.Value.address == pExpr.GetValue()).Key;
						if (key == null)
						{
							if (indTag.StartsWith("_"))
							{
								indTag = indTag.Remove(0, 1);
							}
							DriverTag driverTag = default(DriverTag);
							driverTag.name = sTagPrefix + indTag;
							driverTag.address = pExpr.GetValue();
							driverTag.wasCreated = false;
							FtGlobal.tagIwsDriverAdreessFT.Add(driverTag.name, driverTag);
							result = driverTag.name;
						}
						else
						{
							result = key;
						}
					}
					else if (FtGlobal.tagIwsDriverAdreessFT[sKey].address != pExpr.GetValue())
					{
						if (indTag.StartsWith("_"))
						{
							indTag = indTag.Remove(0, 1);
						}
						DriverTag driverTag2 = default(DriverTag);
						driverTag2.name = sTagPrefix + indTag + FtGlobal.tagIwsDriverAdreessFT.Count.ToString();
						driverTag2.address = pExpr.GetValue();
						driverTag2.wasCreated = false;
						FtGlobal.tagIwsDriverAdreessFT.Add(driverTag2.name, driverTag2);
						result = driverTag2.name;
					}
					else
					{
						if (indTag.StartsWith("_"))
						{
							indTag = indTag.Remove(0, 1);
						}
						result = sTagPrefix + indTag;
					}
				}
				else
				{
					// Any other name, such as "Tank[3]" once the braces of "{Tank[3]}" are
					// dropped, only loses one leading '_' and gets the prefix; its brackets are
					// kept.
					if (indTag.StartsWith("_"))
					{
						indTag = indTag.Remove(0, 1);
					}
					result = sTagPrefix + indTag;
				}
			}
			return result;
		}
	}
}
