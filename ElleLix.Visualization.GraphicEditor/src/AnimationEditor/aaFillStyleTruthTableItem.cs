using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
		/// <summary>
		/// A customized aaTruthTableItem used by aaFillStyleTruthTableControl since fill
		/// style animations also have a fill type associated with it.
		/// </summary>
		internal class aaFillStyleTruthTableItem :
			aaTruthTableItem
		{
				#region Constructors
				/// <summary>
				/// The fill style is cloned, so the caller keeps its own object. The custom cache
				/// is filled only when the flag is set. A null fill style leaves both fields null.
				/// </summary>
				public aaFillStyleTruthTableItem(aaExpression p_expression, aaBreakpointOperator p_operator, aaFillStyle p_fillStyle, bool p_customFillStyleChecked)
					: base(p_expression, p_operator)
				{
						// Note that this will still remain valid when the p_fillStyle is null.
						if (p_fillStyle != null)
						{
								m_fillstyle = p_fillStyle.Clone();
								if (p_customFillStyleChecked)
								{
										// Cache the fill style passed in since, if the custom
										// fill style is chosen, the properties need to be cached.
										m_customfillstyle = p_fillStyle.Clone();
								}
						}
						m_customFillStyleChecked = p_customFillStyleChecked;
				}

				public aaFillStyleTruthTableItem()
				{
						m_fillstyle = new aaFillStyle();

						// Most certainly the first item would
						// always be switched to "Custom Properties".
						m_customfillstyle = m_fillstyle.Clone();
						m_customFillStyleChecked = true;
				}

				/// <summary>
				/// Copy constructor
				/// </summary>
				/// <param name="p_fillStyleTruthTableItem"></param>
				public aaFillStyleTruthTableItem(aaFillStyleTruthTableItem p_fillStyleTruthTableItem) : base(p_fillStyleTruthTableItem)
				{
						if (p_fillStyleTruthTableItem != null && p_fillStyleTruthTableItem.m_fillstyle != null)
						{
								m_fillstyle = p_fillStyleTruthTableItem.m_fillstyle.Clone();
								m_customFillStyleChecked = p_fillStyleTruthTableItem.m_customFillStyleChecked;
						}
				}

				public aaFillStyleTruthTableItem(aaDataType type)
					: base(type)
				{
						m_fillstyle = new aaFillStyle();

						// Most certainly the first item would
						// always be switched to "Custom Properties".
						m_customfillstyle = m_fillstyle.Clone();
						m_customFillStyleChecked = true;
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

						// Fields are set to null after disposal, so repeated Dispose calls do
						// nothing further.
						if (m_fillstyle != null)
						{
								m_fillstyle.Dispose();
								m_fillstyle = null;
						}

						if (m_customfillstyle != null)
						{
								m_customfillstyle.Dispose();
								m_customfillstyle = null;
						}
				}

				/// <summary>
				/// Finalizer to ensure allocated memory is freed and dispose is called if needed.
				/// </summary>
				~aaFillStyleTruthTableItem()
				{
						// call aaVisLogger to log dispose error
						aaVisLogger.LogDisposeError(GetType());
				}

				/// <summary>
				/// Get or Set the underlying aaFillStyle object!
				/// </summary>
				public aaFillStyle FillStyle
				{
						get
						{
								return m_fillstyle;
						}
						set
						{
								// A null value is ignored. Otherwise the old fill style is
								// disposed and the item owns the new one, so callers must not
								// dispose it afterwards.
								if (value != null)
								{
										if (m_fillstyle != null)
										{
												m_fillstyle.Dispose();
												m_fillstyle = null;
										}

										m_fillstyle = value;
								}
						}
				}

				/// <summary>
				/// Get or Set the underlying aaFillStyle object!
				/// </summary>
				public aaFillStyle CachCustomFillStyle
				{
						get
						{
								return m_customfillstyle;
						}
						set
						{
								if (value != null)
								{
										if (m_customfillstyle != null)
										{
												m_customfillstyle.Dispose();
												m_customfillstyle = null;
										}

										m_customfillstyle = value;
								}
						}
				}

				public bool CustomFillStyleChecked
				{
						get
						{
								return m_customFillStyleChecked;
						}
						set
						{
								m_customFillStyleChecked = value;
						}
				}

				public aaFillStyleTruthTableItem Clone()
				{
						// The constructor clones the fill style again, giving the copy its own
						// objects. The custom cache is rebuilt from the current fill style rather
						// than copied.
						aaFillStyleTruthTableItem newItem =
							new aaFillStyleTruthTableItem(m_expression, m_operator, m_fillstyle, m_customFillStyleChecked);
						
						return newItem;
				}
				#endregion

				#region Class Data
				protected aaFillStyle m_fillstyle = null;
				protected aaFillStyle m_customfillstyle = null;
				protected bool m_customFillStyleChecked = true;
				#endregion

		}
}
