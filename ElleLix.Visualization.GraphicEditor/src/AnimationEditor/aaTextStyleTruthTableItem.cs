using System.Drawing;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
		/// <summary>
		/// A customized aaTruthTableItem used by aaTextStyleTruthTableControl since text
		/// style animations also have a font type associated with it.
		/// </summary>
		internal class aaTextStyleTruthTableItem :
			aaFillStyleTruthTableItem
		{
				#region Constructors
				/// <summary>
				/// Takes copies of the fill style and the font, so the caller keeps ownership of
				/// the objects it passes. A null font leaves both font fields null, but the custom
				/// font flag is still recorded.
				/// </summary>
				public aaTextStyleTruthTableItem(aaExpression p_expression,
					aaBreakpointOperator p_operator,
					aaFillStyle p_fillStyle,
					bool p_customFillStyleChecked,
					aaFont p_font,
					bool p_customFontChecked)
					: base(p_expression, p_operator, p_fillStyle, p_customFillStyleChecked)
				{
						// Note that this will still remain valid when the p_font is null.
						if (p_font != null)
						{
								m_font = p_font.Clone();
								if (p_customFontChecked)
								{
										// Cache the font passed in since, if the custom
										// font is chosen, the properties need to be cached.
										m_customFont = p_font.Clone();
								}

						}

						m_customFontChecked = p_customFontChecked;
				}

				/// <summary>
				/// The implicit base constructor also creates a default fill style with its custom
				/// cache. The custom font flag keeps its field default of true.
				/// </summary>
				public aaTextStyleTruthTableItem()
				{
						m_font = new aaFont();

						// Most certainly the first item would
						// always be switched to "Custom Properties".
						m_customFont = m_font.Clone();
				}

				/// <summary>
				/// Unlike the parameterless constructor, this one makes no custom font cache, so
				/// CustomFont stays null until it is assigned.
				/// </summary>
				public aaTextStyleTruthTableItem(aaDataType type)
					: base(type)
				{
						m_font = new aaFont();
				}
				#endregion



				#region Public Methods
				/// <summary>
				/// Call Dispose on all owned members.
				/// NOTE: Should be implemented such that
				/// Calling Dispose multiple times has no ill effect.
				/// </summary>
				public override void Dispose()
				{
						base.Dispose();

						if (m_font != null)
						{
								m_font.Dispose();
								m_font = null;
						}

						if (m_customFont != null)
						{
								m_customFont.Dispose();
								m_customFont = null;
						}
				}

				/// <summary>
				/// Finalizer to ensure allocated memory is freed and dispose is called if needed.
				/// </summary>
				~aaTextStyleTruthTableItem()
				{
						// call aaVisLogger to log dispose error
						aaVisLogger.LogDisposeError(GetType());
				}

				/// <summary>
				/// Get or Set the underlying aaFont object!
				/// </summary>
				public aaFont Font
				{
						get
						{
								return m_font;
						}
						set
						{
								// A null value is ignored. Otherwise the old font is disposed and
								// the item takes ownership of the new one, so the caller must not
								// dispose it afterwards.
								if (value != null)
								{
										if (m_font != null)
										{
												m_font.Dispose();
												m_font = null;
										}

										m_font = value;
								}
						}
				}

				/// <summary>
				/// Get or Set the underlying aaFont object!
				/// </summary>
				public aaFont CustomFont
				{
						get
						{
								return m_customFont;
						}
						set
						{
								// Follows the same ownership rule as Font: null is ignored, and
								// the previously cached font is disposed.
								if (value != null)
								{
										if (m_customFont != null)
										{
												m_customFont.Dispose();
												m_customFont = null;
										}

										m_customFont = value;
								}
						}
				}

				public bool CustomFontChecked
				{
						get
						{
								return m_customFontChecked;
						}
						set
						{
								m_customFontChecked = value;
						}
				}


				/// <summary>
				/// Strong typed version of the Data property of the data grid
				/// </summary>
				public string FontStr
				{
						get
						{
								string s = string.Empty;
								if (m_font != null)
								{
										// Example: a 10.5 pt bold italic font named Arial gives
										// "Arial, 10pt " followed by the bold and italic resource
										// texts joined by a comma. The size is truncated, not
										// rounded.
										string attr = GetFontDetailString(m_font, true);
										if (attr != null)
										{
												s = string.Format("{0}, {1}pt {2}",
													m_font.Name, (int)m_font.Size, attr);
										}
								}

								return s;
						}
				}

				/// <summary>
				/// Joins the resource names of the set style flags in the order bold, italic,
				/// underline, strikeout. A separator is added only after an earlier flag, so there
				/// is never a leading one. singleLine picks ", " over a line break. A null or plain
				/// font gives an empty string.
				/// </summary>
				public static string GetFontDetailString(aaFont font, bool singleLine)
				{
						string sFontDetail = string.Empty;
						if (font != null)
						{
								if (font.Bold)
								{
										sFontDetail = aaGraphicEditorResource.GetString("FontStyle.Bold");
								}

								if (font.Italic)
								{
										if (font.Bold)
										{
												if (singleLine)
												{
														sFontDetail += ", ";
												}
												else
												{
														sFontDetail += "\r\n";
												}
										}
										sFontDetail += aaGraphicEditorResource.GetString("FontStyle.Italic");
								}

								if (font.Underline)
								{
										if (font.Bold || font.Italic)
										{
												if (singleLine)
												{
														sFontDetail += ", ";
												}
												else
												{
														sFontDetail += "\r\n";
												}
										}
										sFontDetail += aaGraphicEditorResource.GetString("FontStyle.Underline");
								}

								if (font.Strikeout)
								{
										if (font.Bold || font.Italic || font.Underline)
										{
												if (singleLine)
												{
														sFontDetail += ", ";
												}
												else
												{
														sFontDetail += "\r\n";
												}
										}
										sFontDetail += aaGraphicEditorResource.GetString("FontStyle.Strikeout");
								}
						}

						return sFontDetail;
				}

				public aaTextStyleTruthTableItem Clone()
				{
						// The constructor clones the font again, so the copy owns independent
						// objects. Its custom font cache is rebuilt from the current font, and
						// only when the custom flag is set.
						aaTextStyleTruthTableItem newItem =
							new aaTextStyleTruthTableItem(m_expression, m_operator, m_fillstyle, m_customFillStyleChecked, m_font, m_customFontChecked);
						
						return newItem;
				}
				#endregion

				#region Class Data
				protected aaFont m_font = null;
				protected aaFont m_customFont = null;
				protected bool m_customFontChecked = true;
				#endregion
		}
}
