using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
namespace FTConverter
{
	internal class CFTExpParser
	{
		public List<FTToken> m_pTokens;
		private int m_nNextToken;
		public CFTExpParser()
		{
		}
		/// <summary>
		/// Returns the next token and advances the cursor, or null once the list is exhausted
		/// without advancing.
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
		/// Splits an expression into tokens, recording each token's 0-based start offset. Returns
		/// null and a message with a 1-based position on the first unexpected char; an empty input
		/// yields an empty list.
		/// </summary>
		public List<FTToken> GetTokens(string sExpression, ref string sError)
		{
			int num = 0;
			sError = string.Empty;
			List<FTToken> list = new List<FTToken>();
			// Single-char operators. '?' is in this set but becomes its own token type; '(' and
			// ')' are handled before this set is consulted.
			string text = "()~*/%&+-|^<>=?";
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("NOT", "NOT");
			dictionary.Add("MOD", "MOD");
			dictionary.Add("**", "**");
			dictionary.Add("AND", "AND");
			dictionary.Add("&&", "&&");
			dictionary.Add(">>", ">>");
			dictionary.Add("<<", "<<");
			dictionary.Add("OR", "OR");
			dictionary.Add("||", "||");
			dictionary.Add("EQ", "EQ");
			dictionary.Add("==", "==");
			dictionary.Add("NE", "NE");
			dictionary.Add("<>", "<>");
			dictionary.Add("LT", "LT");
			dictionary.Add("GT", "GT");
			dictionary.Add("LE", "LE");
			dictionary.Add("<=", "<=");
			dictionary.Add("GE", "GE");
			dictionary.Add(">=", ">=");
			while (num < sExpression.Length)
			{
				char c = sExpression[num];
				// A '!' starts a comment that runs to the next newline or the end of the text; the
				// newline itself is consumed and no token is produced.
				if (c.Equals('!'))
				{
					while (num <= sExpression.Length - 1)
					{
						char c2 = sExpression[num];
						if (c2.Equals('\n'))
						{
							num++;
							break;
						}
						num++;
					}
				}
				else
				{
					try
					{
						string oper;
						// Two-char operators are tried before three-char ones; Substring throws
						// near the end of the text, which the catch swallows so the char is
						// retried as a single-char token.
						if (dictionary.TryGetValue(sExpression.Substring(num, 2).ToUpper(), out oper))
						{
							if (!char.IsLetter(oper[0]) || !char.IsLetter(sExpression[num + 2]))
							{
								list.Add(new FTToken(FTToken.Type.oper, oper, num));
								num += 2;
								continue;
							}
						}
						if (dictionary.TryGetValue(sExpression.Substring(num, 3).ToUpper(), out oper))
						{
							if (!char.IsLetter(sExpression[num + 3]))
							{
								list.Add(new FTToken(FTToken.Type.oper, oper, num));
								num += 3;
								continue;
							}
						}
					}
					catch
					{
					}
					if (sExpression.Substring(num, 1) == "(" || sExpression.Substring(num, 1) == ")")
					{
						if (sExpression.Substring(num, 1) == "(")
						{
							list.Add(new FTToken(FTToken.Type.l_par, sExpression.Substring(num, 1), num));
						}
						else
						{
							list.Add(new FTToken(FTToken.Type.r_par, sExpression.Substring(num, 1), num));
						}
						num++;
					}
					else if (text.Contains(sExpression[num]))
					{
						char c3 = sExpression[num];
						if (c3.Equals('?'))
						{
							list.Add(new FTToken(FTToken.Type.questionMark, sExpression[num].ToString(), num));
						}
						else
						{
							list.Add(new FTToken(FTToken.Type.oper, sExpression[num].ToString(), num));
						}
						num++;
					}
					else
					{
						c = sExpression[num];
						if (c.Equals('"'))
						{
							// String literal scan: the token keeps both quotes. An unterminated
							// string runs to the end of the text without error, so "abc yields the
							// token "abc.
							int num2 = num;
							while (num2 < sExpression.Length)
							{
								num2++;
								if (num2 < sExpression.Length)
								{
									c = sExpression[num2];
								}
								if (c.Equals('"'))
								{
									num2++;
									break;
								}
							}
							list.Add(new FTToken(FTToken.Type.STRING, sExpression.Substring(num, num2 - num), num));
							num = num2;
						}
						else
						{
							bool flag = false;
							c = sExpression[num];
							// Names, numbers and bracketed tags share one scan. A '{' start reads
							// through the matching '}' first, so "{Area\Tag}" is one token even
							// with spaces inside.
							if (char.IsLetter(c) || char.IsNumber(c) || c.Equals('{') || c.Equals('[') || c.Equals(':') || c.Equals('#'))
							{
								int num3 = num;
								if (c.Equals('{'))
								{
									while (num3 < sExpression.Length && !c.Equals('}'))
									{
										num3++;
										if (num3 < sExpression.Length)
										{
											c = sExpression[num3];
										}
									}
									if (num3 < sExpression.Length)
									{
										num3++;
									}
								}
								else
								{
									num3++;
									if (num3 < sExpression.Length)
									{
										c = sExpression[num3];
									}
								}
								// After the first char, letters, digits, '\', ':', '_', '.', '[',
								// ']' and '#' continue the name, so "[PLC]N7:0.1" stays one tag
								// token.
								while (num3 < sExpression.Length && (char.IsLetter(c) || char.IsNumber(c) || (c == '\\' || c == ':' || c == '_' || c == '.' || c.Equals('[') || c.Equals(']') || c.Equals('#'))))
								{
									num3++;
									if (num3 < sExpression.Length)
									{
										c = sExpression[num3];
									}
								}
								int num4 = 0;
								double num5 = 0;
								if (sExpression.Substring(num, num3 - num).ToLower() == "if")
								{
									list.Add(new FTToken(FTToken.Type.IF, sExpression.Substring(num, num3 - num), num));
								}
								else if (sExpression.Substring(num, num3 - num).ToLower() == "then")
								{
									list.Add(new FTToken(FTToken.Type.THEN, sExpression.Substring(num, num3 - num), num));
								}
								else if (sExpression.Substring(num, num3 - num).ToLower() == "else")
								{
									list.Add(new FTToken(FTToken.Type.ELSE, sExpression.Substring(num, num3 - num), num));
								}
								else if (sExpression.Substring(num, num3 - num).ToLower().Equals("arccos") || sExpression.Substring(num, num3 - num).ToLower().Equals("arccosd") || sExpression.Substring(num, num3 - num).ToLower().Equals("arcsin") || sExpression.Substring(num, num3 - num).ToLower().Equals("arcsind") || sExpression.Substring(num, num3 - num).ToLower().Equals("arctan") || sExpression.Substring(num, num3 - num).ToLower().Equals("arctand") || sExpression.Substring(num, num3 - num).ToLower().Equals("cos") || sExpression.Substring(num, num3 - num).ToLower().Equals("cosd") || sExpression.Substring(num, num3 - num).ToLower().Equals("log") || sExpression.Substring(num, num3 - num).ToLower().Equals("log10") || sExpression.Substring(num, num3 - num).ToLower().Equals("sin") || sExpression.Substring(num, num3 - num).ToLower().Equals("sind") || sExpression.Substring(num, num3 - num).ToLower().Equals("sqrt") || sExpression.Substring(num, num3 - num).ToLower().Equals("tan") || sExpression.Substring(num, num3 - num).ToLower().Equals("tand") || sExpression.Substring(num, num3 - num).ToLower().Equals("currentusername") || sExpression.Substring(num, num3 - num).ToLower().Equals("currentuserhascode"))
								{
									list.Add(new FTToken(FTToken.Type.func, sExpression.Substring(num, num3 - num), num));
								}
								else
								{
									// A run that parses as an int is not emitted here; flag stays
									// true and control falls to the number scanner below, which
									// also picks up a decimal part, e.g. "12.5".
									flag = int.TryParse(sExpression.Substring(num, num3 - num), out num4) || double.TryParse(sExpression.Substring(num, num3 - num), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out num5);
									if (!flag)
									{
										list.Add(new FTToken(FTToken.Type.tag, sExpression.Substring(num, num3 - num), num));
									}
								}
								if (!flag)
								{
									num = num3;
									continue;
								}
							}
							if (flag)
							{
								c = sExpression[num];
							}
							if (c == '.' || char.IsNumber(c))
							{
								// A lone '.' not followed by a digit is a tokenizer error reported
								// at its 1-based position.
								if (c == '.' && (num == sExpression.Length - 1 || sExpression[num + 1] < '0' || sExpression[num + 1] > '9'))
								{
									sError = string.Format("Error on position {0}. Unexpected char.", num + 1);
									break;
								}
								else
								{
									bool flag2 = false;
									int num3 = num;
									while (num3 < sExpression.Length && (c == '.' || char.IsNumber(c)))
									{
										if (c == '.')
										{
											if (flag2)
											{
												sError = string.Format("Error on position {0}. Unexpected char.", num3 + 1);
												// A second '.' inside a number sets the error but
												// only leaves the inner loop; the partial number is
												// still added, and the outer loop keeps scanning
												// with the error set.
												break;
											}
											flag2 = true;
										}
										num3++;
										if (num3 < sExpression.Length)
										{
											c = sExpression[num3];
										}
									}
									list.Add(new FTToken(FTToken.Type.number, sExpression.Substring(num, num3 - num), num));
									num = num3;
								}
							}
							else if (sExpression[num] == ' ' || sExpression[num] == '\n')
							{
								num++;
							}
							else
							{
								sError = string.Format("Error on position {0}. Unexpected char.", num + 1);
								break;
							}
						}
					}
				}
			}
			dictionary.Clear();
			// Any error discards all tokens, so callers see either a full token list or null.
			if (sError.Length != 0)
			{
				return null;
			}
			return list;
		}
		/// <summary>
		/// Tokenizes and parses a whole expression. An empty or comment-only input gives an empty
		/// node, not an error. Any token left after the top level is reported as an error, so "a b"
		/// fails. nPosition is passed by value, so positions set here are not seen by the caller.
		/// </summary>
		public FTExprNode Parse(string sExpression, ref string sError, int nPosition)
		{
			string text = null;
			int num = 0;
			FTExprNode fTExprNode = null;
			this.ClearTokens();
			if ((this.m_pTokens = this.GetTokens(sExpression, ref text)) == null)
			{
				sError = text;
				return null;
			}
			if (this.m_pTokens.Count == 0)
			{
				sError = string.Empty;
				nPosition = 0;
				return new FTExprNode(FTExprNode.ExprType.empty, "");
			}
			this.m_nNextToken = 0;
			fTExprNode = this.GetT6(ref text, ref num);
			if (fTExprNode == null)
			{
				sError = text;
				nPosition = num;
				return null;
			}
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
		/// Comparison level, the lowest precedence: each level parses its operands through the next
		/// higher level.
		/// </summary>
		private FTExprNode GetT6(ref string sError, ref int nPosition)
		{
			List<string> list = new List<string>();
			list.Add("EQ");
			list.Add("==");
			list.Add("NE");
			list.Add("<>");
			list.Add("LT");
			list.Add("<");
			list.Add("GT");
			list.Add(">");
			list.Add("LE");
			list.Add("<=");
			list.Add("GE");
			list.Add(">=");
			list.Add("=");
			return this.GetInfix(FTExprNode.ExprType.T6, list, list.Count, FTExprNode.ExprType.T5, ref sError, ref nPosition);
		}
		/// <summary>
		/// Additive level; OR, || and bitwise | and ^ share precedence with + and -.
		/// </summary>
		private FTExprNode GetT5(ref string sError, ref int nPosition)
		{
			List<string> list = new List<string>();
			list.Add("+");
			list.Add("-");
			list.Add("OR");
			list.Add("||");
			list.Add("|");
			list.Add("^");
			return this.GetInfix(FTExprNode.ExprType.T5, list, list.Count, FTExprNode.ExprType.T4, ref sError, ref nPosition);
		}
		/// <summary>
		/// ** is grouped with AND, shifts and &amp; here, above + but below * and /.
		/// </summary>
		private FTExprNode GetT4(ref string sError, ref int nPosition)
		{
			List<string> list = new List<string>();
			list.Add("**");
			list.Add("AND");
			list.Add("&&");
			list.Add("&");
			list.Add(">>");
			list.Add("<<");
			return this.GetInfix(FTExprNode.ExprType.T4, list, list.Count, FTExprNode.ExprType.T3, ref sError, ref nPosition);
		}
		/// <summary>
		/// Multiplicative level, the highest binary precedence.
		/// </summary>
		private FTExprNode GetT3(ref string sError, ref int nPosition)
		{
			List<string> list = new List<string>();
			list.Add("*");
			list.Add("/");
			list.Add("MOD");
			list.Add("%");
			return this.GetInfix(FTExprNode.ExprType.T3, list, list.Count, FTExprNode.ExprType.T2, ref sError, ref nPosition);
		}
		/// <summary>
		/// Unary NOT or ~ applied to one T1 operand; any other token rewinds the cursor and parses
		/// T1 directly. Only one prefix is taken, so "NOT NOT a" fails.
		/// </summary>
		private FTExprNode GetT2(ref string sError, ref int nPosition)
		{
			string str = string.Empty;
			int num = 0;
			FTToken fTToken = null;
			int nNextToken = this.m_nNextToken;
			fTToken = this.NextToken();
			if (fTToken == null || (fTToken.m_sText.ToUpper() != "NOT" && fTToken.m_sText != "~"))
			{
				this.m_nNextToken = nNextToken;
				return this.GetT1(ref sError, ref nPosition);
			}
			FTExprNode fTExprNode = this.GetT1(ref str, ref num);
			if (fTExprNode == null)
			{
				this.m_nNextToken = nNextToken;
				sError = str;
				nPosition = num;
				return null;
			}
			FTExprNode fTExprNode2 = null;
			if (fTToken.m_sText.ToUpper().Equals("NOT"))
			{
				fTExprNode2 = new FTExprNode(FTExprNode.ExprType.T2, "NOT");
			}
			else
			{
				fTExprNode2 = new FTExprNode(FTExprNode.ExprType.T2, "~");
			}
			fTExprNode2.SetSubNode(ref fTExprNode);
			return fTExprNode2;
		}
		/// <summary>
		/// Parses a function call, a parenthesised group, or if-then-else; anything else rewinds
		/// and parses as an operand in T0. On failure the cursor is restored to where this call
		/// began.
		/// </summary>
		private FTExprNode GetT1(ref string sError, ref int nPosition)
		{
			string str = string.Empty;
			int num = 0;
			FTToken fTToken = null;
			int nNextToken = this.m_nNextToken;
			fTToken = this.NextToken();
			FTToken fTToken2 = null;
			if (fTToken == null)
			{
				fTToken2 = null;
				if (nNextToken <= this.m_pTokens.Count)
				{
					// At end of input the error position points just past the last token.
					fTToken2 = this.m_pTokens[nNextToken - 1];
					nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
				}
				else
				{
					nPosition = -1;
				}
				sError = "Unexpected end of expression";
				this.m_nNextToken = nNextToken;
				return null;
			}
			if (fTToken.m_nType == FTToken.Type.func)
			{
				string sText = fTToken.m_sText;
				fTToken = this.NextToken();
				if (fTToken == null || fTToken.m_sText != "(")
				{
					fTToken2 = null;
					if (nNextToken <= this.m_pTokens.Count)
					{
						fTToken2 = this.m_pTokens[nNextToken];
						nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
					}
					else
					{
						nPosition = -1;
					}
					sError = "Expected open parenthesis";
					this.m_nNextToken = nNextToken;
					return null;
				}
				// A function takes exactly one argument expression; commas are not tokens, so
				// multi-argument calls fail.
				FTExprNode fTExprNode = this.GetT6(ref str, ref num);
				if (fTExprNode == null)
				{
					nPosition = num;
					sError = str;
					this.m_nNextToken = nNextToken;
					return null;
				}
				fTToken = this.NextToken();
				if (fTToken == null || fTToken.m_sText != ")")
				{
					fTToken2 = null;
					if (this.m_nNextToken < this.m_pTokens.Count)
					{
						fTToken2 = this.m_pTokens[this.m_nNextToken - 1];
						nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
					}
					else
					{
						nPosition = -1;
					}
					sError = "Unclosed parenthesis";
					this.m_nNextToken = nNextToken;
					return null;
				}
				FTExprNode fTExprNode2 = new FTExprNode(FTExprNode.ExprType.func, sText);
				fTExprNode2.SetSubNode(ref fTExprNode);
				return fTExprNode2;
			}
			else if (fTToken.m_sText == "(")
			{
				FTExprNode fTExprNode = this.GetT6(ref str, ref num);
				if (fTExprNode == null)
				{
					nPosition = num;
					sError = str;
					this.m_nNextToken = nNextToken;
					return null;
				}
				fTToken = this.NextToken();
				if (fTToken == null || fTToken.m_sText != ")")
				{
					fTToken2 = null;
					if (this.m_nNextToken < this.m_pTokens.Count)
					{
						fTToken2 = this.m_pTokens[this.m_nNextToken - 1];
						nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
					}
					else
					{
						nPosition = -1;
					}
					this.m_nNextToken = nNextToken;
					sError = "Unclosed parenthesis";
					return null;
				}
				FTExprNode fTExprNode2 = new FTExprNode(FTExprNode.ExprType.T1, "()");
				fTExprNode2.SetSubNode(ref fTExprNode);
				return fTExprNode2;
			}
			else
			{
				if (fTToken.m_nType == FTToken.Type.IF)
				{
					// The if node collects condition, then-branch and else-branch as sub nodes 0,
					// 1 and 2, which the generators read by index.
					FTExprNode fTExprNode2 = new FTExprNode(FTExprNode.ExprType.T1, "if");
					FTExprNode fTExprNode = this.GetT6(ref str, ref num);
					fTExprNode2.SetSubNode(ref fTExprNode);
					if (fTExprNode == null)
					{
						nPosition = num;
						sError = str;
						this.m_nNextToken = nNextToken;
						return null;
					}
					fTToken = this.NextToken();
					if (fTToken == null || fTToken.m_sText.ToUpper() != "THEN")
					{
						fTToken2 = null;
						if (nNextToken <= this.m_pTokens.Count)
						{
							fTToken2 = this.m_pTokens[nNextToken];
							nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
						}
						else
						{
							nPosition = -1;
						}
						sError = "Expected then";
						this.m_nNextToken = nNextToken;
						return null;
					}
					fTExprNode = this.GetT6(ref str, ref num);
					if (fTExprNode == null)
					{
						nPosition = num;
						sError = str;
						this.m_nNextToken = nNextToken;
						return null;
					}
					fTExprNode2.SetSubNode(ref fTExprNode);
					fTToken = this.NextToken();
					if (fTToken == null || fTToken.m_sText.ToUpper() != "ELSE")
					{
						fTToken2 = null;
						if (nNextToken <= this.m_pTokens.Count)
						{
							fTToken2 = this.m_pTokens[nNextToken];
							nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
						}
						else
						{
							nPosition = -1;
						}
						sError = "Expected else";
						this.m_nNextToken = nNextToken;
						return null;
					}
					// The else branch is not checked for null here, so a failed else branch still
					// returns the if node.
					fTExprNode = this.GetT6(ref str, ref num);
					fTExprNode2.SetSubNode(ref fTExprNode);
					return fTExprNode2;
				}
				this.m_nNextToken = nNextToken;
				return this.GetT0(ref sError, ref nPosition);
			}
		}
		/// <summary>
		/// Accepts a single number, tag, '?' or string token as a leaf node.
		/// </summary>
		private FTExprNode GetT0(ref string sError, ref int nPosition)
		{
			FTToken fTToken = null;
			int nNextToken = this.m_nNextToken;
			fTToken = this.NextToken();
			FTToken fTToken2 = null;
			if (fTToken == null)
			{
				fTToken2 = null;
				if (nNextToken <= this.m_pTokens.Count)
				{
					fTToken2 = this.m_pTokens[nNextToken - 1];
					nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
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
				FTExprNode result = new FTExprNode(FTExprNode.ExprType.number, fTToken.m_sText);
				return result;
			}
			if (fTToken.m_nType == FTToken.Type.tag)
			{
				FTExprNode result = new FTExprNode(FTExprNode.ExprType.tag, fTToken.m_sText);
				return result;
			}
			if (fTToken.m_nType == FTToken.Type.questionMark)
			{
				FTExprNode result = new FTExprNode(FTExprNode.ExprType.questionMark, fTToken.m_sText);
				return result;
			}
			if (fTToken.m_nType == FTToken.Type.STRING)
			{
				FTExprNode result = new FTExprNode(FTExprNode.ExprType.STRING, fTToken.m_sText);
				return result;
			}
			if (this.m_nNextToken < this.m_pTokens.Count)
			{
				fTToken2 = this.m_pTokens[this.m_nNextToken - 1];
				nPosition = fTToken2.m_nPos + fTToken2.m_sText.Length;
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
		/// Dispatches to the parser for a precedence level; leaf-like types start again from the
		/// top level.
		/// </summary>
		private FTExprNode GetExpr(FTExprNode.ExprType nType, ref string sError, ref int nPosition)
		{
			FTExprNode.ExprType exprType = nType;
			switch (exprType)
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
		/// Left-associative chain: "a - b - c" builds ((a - b) - c). Operators are matched by exact
		/// text, so a lowercase "and" token does not match "AND" here.
		/// </summary>
		private FTExprNode GetInfix(FTExprNode.ExprType nType, List<string> pOpers, int nOpers, FTExprNode.ExprType nSubType, ref string sError, ref int nPosition)
		{
			string text = string.Empty;
			int num = 0;
			int nNextToken = this.m_nNextToken;
			FTExprNode fTExprNode = this.GetExpr(nSubType, ref text, ref num);
			if (fTExprNode == null)
			{
				this.m_nNextToken = nNextToken;
				sError = text;
				nPosition = num;
				return null;
			}
			bool flag = false;
			int num2 = this.m_nNextToken;
			while (true)
			{
				string text2 = string.Empty;
				num2 = this.m_nNextToken;
				FTToken fTToken = this.NextToken();
				if (fTToken != null && pOpers != null)
				{
					for (int i = 0; i < nOpers; i++)
					{
						if (pOpers[i].Equals(fTToken.m_sText))
						{
							text2 = fTToken.m_sText;
							break;
						}
					}
				}
				// A token that is not an operator of this level is pushed back and ends the chain.
				if (text2.Length == 0)
				{
					this.m_nNextToken = num2;
					break;
				}
				// A missing right operand fails the whole chain and rewinds to its start, even if
				// earlier pairs parsed.
				FTExprNode fTExprNode2 = this.GetExpr(nSubType, ref text, ref num);
				if (fTExprNode2 == null)
				{
					flag = true;
					this.m_nNextToken = nNextToken;
					break;
				}
				FTExprNode fTExprNode3 = fTExprNode;
				fTExprNode = new FTExprNode(nType, text2);
				fTExprNode.SetSubNode(ref fTExprNode3);
				fTExprNode.SetSubNode(ref fTExprNode2);
			}
			if (flag)
			{
				this.m_nNextToken = nNextToken;
				sError = text;
				nPosition = num;
				return null;
			}
			sError = string.Empty;
			return fTExprNode;
		}
		/// <summary>
		/// Renders a parse tree as a plain expression for the target product; tag names get
		/// sTagPrefix, and unsupported nodes become a "//EXPRESSION_NOT_SUPPORTED: " marker.
		/// </summary>
		public string GetIWSExpression(FTExprNode pExpr, string sTagPrefix)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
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
				bool flag = false;
				string value = pExpr.GetValue();
				string originalTag = pExpr.GetValue();
				string text4;
				// Braced tags with an index, or any tag with '#', go through the parameter/address
				// path; && binds tighter than ||, so a '#' alone is enough.
				if (value.StartsWith("{") && value.Contains("[") || value.Contains("#"))
				{
					text4 = this.GetParameterOrTagPLC(pExpr, value, sTagPrefix);
					result = text4;
				}
				else
				{
					text4 = value;
					// A tag listed in the replacement map takes the mapped name and skips the
					// character rewrite below; if several keys match, the last one wins.
					for (int i = 0; i < FtGlobal.lReplacedTags.Count; i++)
					{
						if (text4.Replace("{", "").Replace("}", "") == FtGlobal.lReplacedTags.Keys.ElementAt(i))
						{
							value = FtGlobal.lReplacedTags.Values.ElementAt(i);
							flag = true;
						}
					}
					if (!flag)
					{
						while (true)
						{
							// A '.' right after ']' is dropped, any other becomes '_'. Each pass
							// replaces every '.', so the first dot decides for all: "a.b" becomes
							// "a_b", "x].y" becomes "x]y". A leading '.' throws, since num - 1 is
							// -1.
							int num = -1;
							num = value.IndexOf(".", StringComparison.Ordinal);
							if (num == -1)
							{
								break;
							}
							if (value.Substring(num - 1, 1) == "]")
							{
								value = value.Replace(".", "");
							}
							else
							{
								value = value.Replace(".", "_");
							}
						}
						// Order matters: "::" is removed before single ':' becomes '_', so "a::b"
						// gives "ab" but "a:b" gives "a_b".
						value = value.Replace("{", "").Replace("}", "").Replace("[", "_").Replace("]", "_").Replace("/", "__").Replace("\\", "_").Replace("@", "").Replace("::", "").Replace(":", "_").Replace("-", "_");
					}
					// System variables are matched after the rewrite, e.g. "{System\Hour}" becomes
					// "System_Hour" and maps to Hour; these return without the prefix.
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
					// A single leading '_' left by the rewrite, as from "[PLC]" giving "_PLC_", is
					// removed before prefixing.
					if (value.StartsWith("_"))
					{
						value = value.Remove(0, 1);
					}
					value = sTagPrefix + value;
					// Without a tag database the rename is only a guess, so every changed name is
					// logged for the user to check.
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
			case FTExprNode.ExprType.func:
			{
				text = pExpr.GetValue().ToUpper();
				// The argument is rendered first; the degree variants then append the
				// degree-to-radian factor to it, e.g. "30" becomes "30*Pi()/180".
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				string funcName = text;
				switch (funcName)
				{
				case "ARCCOS":
					text = "ACos";
					break;
				case "ARCCOSD":
					text = "ACos";
					text2 += "*Pi()/180";
					break;
				case "ARCSIN":
					text = "ASin";
					break;
				case "ARCSIND":
					text = "ASin";
					text2 += "*Pi()/180";
					break;
				case "ARCTAN":
					text = "ATan";
					break;
				case "ARCTAND":
					text = "ATan";
					text2 += "*Pi()/180";
					break;
				case "COS":
					text = "Cos";
					break;
				case "COSD":
					text = "Cos";
					text2 += "*Pi()/180";
					break;
				case "LOG":
					text = "Log";
					break;
				case "LOG10":
					text = "Log10";
					break;
				case "SIN":
					text = "Sin";
					break;
				case "SIND":
					text = "Sin";
					text2 += "*Pi()/180";
					break;
				case "SQRT":
					text = "Sqrt";
					break;
				case "TAN":
					text = "Tan";
					break;
				case "TAND":
					text = "Tan";
					text2 += "*Pi()/180";
					break;
				case "CURRENTUSERNAME":
					result = "//EXPRESSION_NOT_SUPPORTED: " + text + "(" + text2 + ")";
					return result;
				case "CURRENTUSERHASCODE":
					result = "//EXPRESSION_NOT_SUPPORTED: " + text + "(" + text2 + ")";
					return result;
				case "CURRENTLANGUAGE":
					result = "//EXPRESSION_NOT_SUPPORTED: " + text + "(" + text2 + ")";
					return result;
				}
				result = text + "(" + text2 + ")";
				break;
			}
			case FTExprNode.ExprType.T0:
				result = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				break;
			case FTExprNode.ExprType.T1:
				text = pExpr.GetValue().ToLower();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (text.ToUpper().Equals("IF"))
				{
					text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
					string text5 = this.GetIWSExpression(pExpr.GetSubNode(2), sTagPrefix);
					result = string.Concat(new string[]
					{
						"if(",
						text2,
						", ",
						text3,
						", ",
						text5,
						")"
					});
				}
				else if (text.Equals("()"))
				{
					result = "(" + text2 + ")";
				}
				else
				{
					result = text2;
				}
				break;
			case FTExprNode.ExprType.T2:
				text = pExpr.GetValue().ToLower();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (text.ToUpper().Equals("NOT"))
				{
					result = "(Not " + text2 + ")";
				}
				else if (text.Equals("~"))
				{
					result = "(~" + text2 + ")";
				}
				else
				{
					result = text2;
				}
				break;
			case FTExprNode.ExprType.T3:
				text = pExpr.GetValue().ToLower();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				// MOD and % both become a mod(a,b) call.
				if (text.ToUpper().Equals("MOD") || text.ToUpper().Equals("%"))
				{
					result = string.Concat(new string[]
					{
						"mod(",
						text2,
						",",
						text3,
						")"
					});
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
					});
				}
				break;
			case FTExprNode.ExprType.T4:
				text = pExpr.GetValue();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				// ** becomes pow(a,b).
				if (text.Equals("**"))
				{
					result = string.Concat(new string[]
					{
						"pow(",
						text2,
						",",
						text3,
						")"
					});
				}
				else if (text.Equals("&&") || text.ToUpper().Equals("AND"))
				{
					result = text2 + " AND " + text3;
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
					});
				}
				break;
			case FTExprNode.ExprType.T5:
				text = pExpr.GetValue();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (text.Equals("||") || text.ToUpper().Equals("OR"))
				{
					result = text2 + " OR " + text3;
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
					});
				}
				break;
			case FTExprNode.ExprType.T6:
				text = pExpr.GetValue();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (text.Equals("==") || text.ToUpper().Equals("EQ") || text.Equals("="))
				{
					result = text2 + " = " + text3;
				}
				else if (text.Equals("<>") || text.ToUpper().Equals("NE"))
				{
					result = text2 + " <> " + text3;
				}
				else if (text.Equals("<") || text.ToUpper().Equals("LT"))
				{
					result = text2 + " < " + text3;
				}
				else if (text.Equals(">") || text.ToUpper().Equals("GT"))
				{
					result = text2 + " > " + text3;
				}
				else if (text.Equals("<=") || text.ToUpper().Equals("LE"))
				{
					result = text2 + " <= " + text3;
				}
				else if (text.Equals(">=") || text.ToUpper().Equals("GE"))
				{
					result = text2 + " >= " + text3;
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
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
		/// if-then-else becomes a multi-line If block. Sub nodes are rendered by GetIWSExpression,
		/// so only the top node uses script syntax.
		/// </summary>
		public string GetVBScriptExpression(FTExprNode pExpr, string sTagPrefix)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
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
				bool flag = false;
				string value = pExpr.GetValue();
				string originalTag = pExpr.GetValue();
				// As in the plain-expression path, braced tags with an index, or any tag with
				// '#', take the parameter/address path here.
				if (value.StartsWith("{") && value.Contains("[") || value.Contains("#"))
				{
					string text4 = this.GetParameterOrTagPLC(pExpr, value, sTagPrefix);
					result = "$" + text4;
				}
				else
				{
					string text5 = value;
					for (int i = 0; i < FtGlobal.lReplacedTags.Count; i++)
					{
						if (text5.Replace("{", "").Replace("}", "") == FtGlobal.lReplacedTags.Keys.ElementAt(i))
						{
							value = FtGlobal.lReplacedTags.Values.ElementAt(i);
							flag = true;
						}
					}
					if (!flag)
					{
						// Here every '.' and ':' is simply removed, unlike the plain-expression
						// rewrite.
						value = value.Replace("{", "").Replace("}", "").Replace("[", "_").Replace("]", "_").Replace("/", "__").Replace("\\", "_").Replace(".", "").Replace("@", "").Replace(":", "").Replace("-", "_");
					}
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
				result = "\"" + pExpr.GetValue() + "\"";
				break;
			case FTExprNode.ExprType.func:
			{
				text = pExpr.GetValue().ToUpper();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				switch (text)
				{
				case "ARCCOS":
					text = "$ACos";
					break;
				case "ARCCOSD":
					text = "$ACos";
					text2 += "*$Pi()/180";
					break;
				case "ARCSIN":
					text = "$ASin";
					break;
				case "ARCSIND":
					text = "$ASin";
					text2 += "*$Pi()/180";
					break;
				case "ARCTAN":
					text = "$ATan";
					break;
				case "ARCTAND":
					text = "$ATan";
					text2 += "*$Pi()/180";
					break;
				case "COS":
					text = "$Cos";
					break;
				case "COSD":
					text = "$Cos";
					text2 += "*$Pi()/180";
					break;
				case "LOG":
					text = "$Log";
					break;
				case "LOG10":
					text = "$Log10";
					break;
				case "SIN":
					text = "$Sin";
					break;
				case "SIND":
					text = "$Sin";
					text2 += "*$Pi()/180";
					break;
				case "SQRT":
					text = "$Sqrt";
					break;
				case "TAN":
					text = "$Tan";
					break;
				case "TAND":
					text = "$Tan";
					text2 += "*$Pi()/180";
					break;
				}
				result = text + "(" + text2 + ")";
				break;
			}
			case FTExprNode.ExprType.T0:
				result = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				break;
			case FTExprNode.ExprType.T1:
				text = pExpr.GetValue().ToLower();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (text.ToUpper().Equals("IF"))
				{
					text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
					string text5 = this.GetIWSExpression(pExpr.GetSubNode(2), sTagPrefix);
					result = string.Concat(new string[]
					{
						"If ",
						text2,
						" Then\n    ",
						text3,
						"\nElse\n    ",
						text5,
						"\nEnd If"
					});
				}
				else if (text.Equals("()"))
				{
					result = "(" + text2 + ")";
				}
				else
				{
					result = text2;
				}
				break;
			case FTExprNode.ExprType.T2:
				text = pExpr.GetValue().ToLower();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				if (text.ToUpper().Equals("NOT"))
				{
					result = "(Not " + text2 + ")";
				}
				else if (text.Equals("~"))
				{
					result = "(~" + text2 + ")";
				}
				else
				{
					result = text2;
				}
				break;
			case FTExprNode.ExprType.T3:
				text = pExpr.GetValue().ToLower();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (text.ToUpper().Equals("MOD") || text.ToUpper().Equals("%"))
				{
					result = text2 + " Mod " + text3;
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
					});
				}
				break;
			case FTExprNode.ExprType.T4:
				text = pExpr.GetValue();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (text.Equals("**"))
				{
					result = string.Concat(new string[]
					{
						"$Pow(",
						text2,
						",",
						text3,
						")"
					});
				}
				else if (text.Equals("&&") || text.ToUpper().Equals("AND"))
				{
					result = text2 + " And " + text3;
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
					});
				}
				break;
			case FTExprNode.ExprType.T5:
				text = pExpr.GetValue();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (text.Equals("||") || text.ToUpper().Equals("OR"))
				{
					result = text2 + " Or " + text3;
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
					});
				}
				break;
			case FTExprNode.ExprType.T6:
				text = pExpr.GetValue();
				text2 = this.GetIWSExpression(pExpr.GetSubNode(0), sTagPrefix);
				text3 = this.GetIWSExpression(pExpr.GetSubNode(1), sTagPrefix);
				if (text.Equals("==") || text.ToUpper().Equals("EQ") || text.Equals("="))
				{
					result = text2 + " = " + text3;
				}
				else if (text.Equals("<>") || text.ToUpper().Equals("NE"))
				{
					result = text2 + " <> " + text3;
				}
				else if (text.Equals("<") || text.ToUpper().Equals("LT"))
				{
					result = text2 + " < " + text3;
				}
				else if (text.Equals(">") || text.ToUpper().Equals("GT"))
				{
					result = text2 + " > " + text3;
				}
				else if (text.Equals("<=") || text.ToUpper().Equals("LE"))
				{
					result = text2 + " <= " + text3;
				}
				else if (text.Equals(">=") || text.ToUpper().Equals("GE"))
				{
					result = text2 + " >= " + text3;
				}
				else
				{
					result = string.Concat(new string[]
					{
						text2,
						" ",
						text,
						" ",
						text3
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
		/// Converts a parameter or device address into a target tag name. '#' parameters become
		/// "#name:&lt;prefix&gt;CustomPropertyPlaceHolder"; addresses starting with ':' or '[' are
		/// registered in the shared driver-address map so each address gets one name.
		/// </summary>
		public string GetParameterOrTagPLC(FTExprNode pExpr, string indTag, string sTagPrefix)
		{
			indTag = indTag.Replace("{", "").Replace("}", "").Replace("\\", "_").Replace("/", "__").Replace("@", "").Replace("-", "_");
			string result;
			if (indTag.Contains("#"))
			{
				// Every '#' becomes '_' behind a new leading '#', so "#1" gives "#_1", the name
				// that the .mne files written from the PAR files use.
				indTag = "#" + indTag.Replace("#", "_").Replace(":", "_") + ":" + sTagPrefix + "CustomPropertyPlaceHolder";
				indTag = indTag.Replace("[", "_").Replace("]", "_");
				if (indTag.StartsWith("_"))
				{
					indTag = indTag.Remove(0, 1);
				}
				result = indTag;
			}
			else
			{
				if (indTag.StartsWith(":") || indTag.StartsWith("["))
				{
					while (true)
					{
						int num = -1;
						num = indTag.IndexOf(".", StringComparison.Ordinal);
						if (num == -1)
						{
							break;
						}
						if (indTag.Substring(num - 1, 1) == "]")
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
					if (!FtGlobal.tagIwsDriverAdreessFT.ContainsKey(sKey))
					{
						// A new name is first checked for an existing entry with the same address,
						// which is reused instead of adding a second tag.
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
