using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;


namespace ElleLix.Visualization.AnimationEditor
{
		/// <summary>
		/// A customized aaTruthTableItem used by aaLineStyleTruthTableControl since line
		/// style animations also have a line pattern type and a line weight associated with it.
		/// </summary>
		internal class aaLineStyleTruthTableItem :
			aaFillStyleTruthTableItem
		{
				#region Constructors
				/// <summary>
				/// The line pattern and weight are stored as given, without cloning. The custom
				/// values are cached only when their flag is set; otherwise the custom weight stays
				/// 1 and the custom pattern stays null.
				/// </summary>
				public aaLineStyleTruthTableItem(aaExpression p_expression, aaBreakpointOperator p_operator, 
					aaFillStyle p_fillStyle, bool p_customFillStyleChecked,
					aaLinePattern p_linePattern, bool p_customLinePatternChecked,
					int p_lineWeight, bool p_customLineWeightChecked)
					: base(p_expression, p_operator, p_fillStyle, p_customFillStyleChecked)
				{
						m_lineWeight = p_lineWeight;
						m_customLineWeightChecked = p_customLineWeightChecked;
						if (p_customLineWeightChecked)
						{
								m_customlineWeight = p_lineWeight;
						}

						m_linePattern = p_linePattern;
						if (p_customLinePatternChecked)
						{
								m_customlinePattern = p_linePattern;
						}
						m_customLinePatternChecked = p_customLinePatternChecked;

				}

				/// <summary>
				/// The base constructor supplies a default fill style. The weight defaults to 1,
				/// the pattern to null, and both custom flags to true.
				/// </summary>
				public aaLineStyleTruthTableItem()
				{
				}

				public aaLineStyleTruthTableItem(aaDataType type)
					: base(type)
				{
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

				}

				/// <summary>
				/// Finalizer to ensure allocated memory is freed and dispose is called if needed.
				/// </summary>
				~aaLineStyleTruthTableItem()
				{
						// call aaVisLogger to log dispose error
						aaVisLogger.LogDisposeError(GetType());
				}

				public aaLinePattern LinePattern
				{
						get
						{
								return m_linePattern;
						}
						set
						{
								m_linePattern = value;
						}
				}

				public aaLinePattern CustomLinePattern
				{
						get
						{
								return m_customlinePattern;
						}
						set
						{
								m_customlinePattern = value;
						}
				}

				public int LineWeight
				{
						get
						{
								return m_lineWeight;
						}
						set
						{
								m_lineWeight = value;
						}
				}

				public int CustomLineWeight
				{
						get
						{
								return m_customlineWeight;
						}
						set
						{
								m_customlineWeight =value;
						}
				}

				public bool CustomLineWeightChecked
				{
						get
						{
								return m_customLineWeightChecked;
						}
						set
						{
								m_customLineWeightChecked = value;
						}
				}

				public bool CustomLinePatternChecked
				{
						get
						{
								return m_customLinePatternChecked;
						}
						set
						{
								m_customLinePatternChecked = value;
						}
				}

				/// <summary>
				/// Built through the full constructor, so the custom pattern and weight in the copy
				/// come from the current values, and only where the matching flag is set.
				/// </summary>
				public aaLineStyleTruthTableItem Clone()
				{
						aaLineStyleTruthTableItem newItem =
							new aaLineStyleTruthTableItem(m_expression, m_operator, 
							m_fillstyle, m_customFillStyleChecked, 
							m_linePattern, m_customLinePatternChecked, 
							m_lineWeight, m_customLineWeightChecked);
						
						return newItem;
				}
				#endregion


				#region Class Data
				protected aaLinePattern m_linePattern = aaLinePattern.Solid;
				protected aaLinePattern m_customlinePattern = aaLinePattern.Solid;
				protected bool m_customLineWeightChecked = true;
				protected bool m_customLinePatternChecked = true;
				/// <summary>
				/// The weight is a plain int with no range check here; 1 is the default for new
				/// rows.
				/// </summary>
				protected int m_lineWeight = 1;
				protected int m_customlineWeight = 1;
				#endregion
		}
}
