/*
 * A tooltip animation for a graphic element. It holds one text-typed expression, evaluates it into
 * formatted tooltip text, and Apply copies that text onto the element's tooltip field. Startup
 * subscribes Expression- and Script-type expressions with the data subscription manager and
 * evaluates constant or source-less expressions at once, because no initial value callback will
 * come for them; Shutdown, OnShow and OnHide unsubscribe, register or unregister the same two
 * types. The expression is persisted after the base animation data in both binary and XML form,
 * and its string is exchanged with locale tables when it is localizable. Within this class, Apply
 * follows Evaluate only when Evaluate reports neither NoChange nor Error.
 */
using System;
using System.Text;
using System.Xml;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.GraphicLibrary
{
	//===========================================================
	internal class aaTooltipAnimation : aaAnimation
	{
		/// <summary>
		/// The single expression. This animation owns it and disposes it when it is replaced, reset
		/// or disposed.
		/// </summary>
		protected aaExpression m_expression;
		/// <summary>
		/// The last text produced by Evaluate. Apply copies it to the element, so it stays stale
		/// until Evaluate runs again.
		/// </summary>
		protected String m_toolTipText = "";
		protected bool m_boolData;
		/// <summary>
		/// Name of the child XML element that holds the expression.
		/// </summary>
		private const string m_xmlElement_Expression = "Expression";

		//===========================================================
		internal aaTooltipAnimation(aaGraphicElement graphicElement)
			: base(graphicElement)
		{
			m_expression = new aaExpression();
			// The Text expected type marks this as tooltip text; ResyncLocale drops translations
			// when the expected type is anything else.
			m_expression.ExpectedExpressionType = aaExpressionType.Text;
		}

		//===========================================================
		protected override aaAnimation CreateAnimation()
		{
			// A fresh instance bound to the same graphic element, with a new empty expression
			// rather than a copy of this one.
			return new aaTooltipAnimation(m_graphicElement);
		}

		//===========================================================
		~aaTooltipAnimation()
		{
			// Logs a dispose error for this type when the object is finalized.
			aaVisLogger.LogDisposeError(this.GetType());
		}

		//===========================================================
		public override void Dispose()
		{
			// Base cleanup runs first. The expression is then disposed and cleared, so a second
			// call skips it.
			base.Dispose();
			InternalDispose();
		}

		//===========================================================
		internal void InternalDispose()
		{
			if (m_expression != null)
			{
				m_expression.Dispose();
				m_expression = null;
			}
		}
		//===========================================================
		internal aaExpression Expression
		{
			get { return m_expression; }
			set
			{
				// Assigning marks the owning container as modified and disposes the previous
				// expression, so the caller hands ownership of the new one to this animation.
				if ((m_graphicElement != null) && (m_graphicElement.m_container != null))
					m_graphicElement.m_container.IsModified = true;

				if (m_expression != null)
					m_expression.Dispose();

				m_expression = value;
			}
		}

		//===========================================================
		public override string DescriptionText
		{
			get
			{
				// Builds the base text and a space, then either the no-expression text and a dot,
				// or the configured-for text followed by a space, the quoted expression string and
				// a dot. For expression Tag1 the tail reads as the configured-for text, then
				// "Tag1" in quotes, then the dot.
				string description = base.DescriptionText + aaGraphicLibraryResource.GetString("Animation.Space");

				if ((Expression == null) ||
					(Expression.ExpressionString.Length <= 0))
				{
					description += aaGraphicLibraryResource.GetString("Animation.NoExpression") + aaGraphicLibraryResource.GetString("Animation.Dot");
				}
				else
				{
					description += aaGraphicLibraryResource.GetString("Animation.ConfgFor");

					description += " \"" + Expression.ExpressionString + "\"" + aaGraphicLibraryResource.GetString("Animation.Dot");
				}
				return description;
			}
		}

		//===========================================================
		public override aaExpression[] Expressions
		{
			get
			{
				// Always a one-element array, which may hold null after InternalDispose.
				return new aaExpression[] { m_expression };
			}
		}

		//===========================================================
		internal override bool HasLocalizableText
		{
			get
			{
				// does expression have localizable text
				return  m_expression.IsLocalizable;

			}
		}
		
		//===========================================================
		public override String DisplayName
		{
			get { return aaGraphicLibraryResource.GetString("TooltipAnimation"); }
		}

		//===========================================================
		public override aaAnimationType Type
		{
			get { return aaAnimationType.Tooltip; }
		}

		//===========================================================
		public override void ClearConfigurationAndResetDefaultValues()
		{
			base.ClearConfigurationAndResetDefaultValues();

			if (m_expression != null)
			{
				m_expression.Dispose();
			}
			// Replaces the expression instead of clearing it, restoring the Text expected type
			// that the constructor sets.
			m_expression = new aaExpression();
			m_expression.ExpectedExpressionType = aaExpressionType.Text;
		}

		//===========================================================
		public override void Save(System.IO.BinaryWriter w)
		{
			base.Save(w);

			// The expression bytes follow the base animation bytes, and LoadLatestVersion reads
			// them in the same order.
			m_expression.Save(w);
		}
		//===========================================================
		public override void Load(System.IO.BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
		{
			// Every graphic version is read by the same routine.
			LoadLatestVersion(r,graphicVersion,compiledBinaries);
		}
		//===========================================================
		private void LoadLatestVersion(System.IO.BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
		{
			base.Load(r, graphicVersion, compiledBinaries);

			// A null expression is rebuilt from the stream; otherwise the existing one reads the
			// data into itself.
			if (m_expression == null)
			{
				m_expression = new aaExpression(r, graphicVersion, compiledBinaries);
			}
			else
			{
				m_expression.Load(r, graphicVersion, compiledBinaries);
			}

		}
		//===========================================================
		internal override void SetLocalizedText(aaLocalizedElementLocale translationItem)
		{
			// we do nothing if tooltip text is does not contain expression
			if ((m_expression != null) && (!m_expression.IsLocalizable))
				return;

			// With no ToolTipAnimation entry, no container or an empty value set, the expression
			// is left unchanged.
			aaTooltipAnimationLocalizations tooltipLocalization = translationItem[aaLocalizedElementTypes.ToolTipAnimation] as aaTooltipAnimationLocalizations;
			if ((tooltipLocalization == null) || (m_graphicElement.m_container == null) || (tooltipLocalization.Values.Count == 0))
				return;

			aaStringType stringValue = tooltipLocalization.GetValue(aaTooltipAnimationLocalizedTypes.TooltipString) as aaStringType;
			// now update internal tooltip expression
			if (stringValue != null)
			{
				String tagString = stringValue.Value;
				// A missing expression gets a new empty one. An existing localizable one takes the
				// translated string as its compiled constant, and in runtime mode also as its
				// expression string.
				if (m_expression == null )
				{
					m_expression = new aaExpression();
				}
				else if (m_expression.IsLocalizable)
				{
					// Update the SettingString only when entering running mode. Do NOT do it in design mode, or
					// when forcing language switch.
					if (m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
						m_expression.ExpressionString = tagString;

					m_expression.SetCompiledConstant(tagString);
				}
			}

			// special handling for runtime
			// TT383317:SetLocalizedText - get new localized tooltip text
			if (m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
			{
				// Marking the value as changed and evaluating at once pushes the translated text
				// to the element through Apply, without waiting for a data update.
				m_expression.m_expressionValueChanged = true;

				aaDataValueUpdateStatus eUpdateStatus = Evaluate();
				if (eUpdateStatus != aaDataValueUpdateStatus.NoChange &&
					eUpdateStatus != aaDataValueUpdateStatus.Error)
				{
					Apply();
				}
			}
		}


		//===========================================================
		internal override void GetLocalizedText(aaLocalizedElementLocale translationItem)
		{
			// we do nothing if tooltip text is does not contain expression
			if ((m_expression != null) && (!m_expression.IsLocalizable))
				return;

			// Works in the opposite direction to SetLocalizedText: the current expression string
			// is written into the locale entry.
			aaTooltipAnimationLocalizations tooltipDisplayString = translationItem[aaLocalizedElementTypes.ToolTipAnimation] as aaTooltipAnimationLocalizations;
			if (tooltipDisplayString == null)
				return;

			// only get text if expression is localizable
			if (m_expression.IsLocalizable)
				tooltipDisplayString.SetValue(aaTooltipAnimationLocalizedTypes.TooltipString, m_expression.ExpressionString);
		}

		//===========================================================
		internal override void ResyncLocale(aaLocalizedElement element)
		{
			// remove any translations that are no longer localizable
			foreach (System.Collections.Generic.KeyValuePair<int, aaLocalizedElementLocale> localeItem in element.Values)
			{
				aaTooltipAnimationLocalizations locale = localeItem.Value[aaLocalizedElementTypes.ToolTipAnimation] as aaTooltipAnimationLocalizations;
				// Every locale loses its tooltip string when the expression is not expected to be
				// text. With the Text expected type, nothing is removed.
				if (m_expression.ExpectedExpressionType != aaExpressionType.Text)
				{
					if (locale != null)
					{
						locale.Remove(aaTooltipAnimationLocalizedTypes.TooltipString);
					}
				}

			}

		}

		//===========================================================
		internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
		{
			if (m_expression != null)
			{
				// References are reported under this animation's display name, with no required
				// type.
				m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, String.Empty, String.Empty, String.Empty);
			}
		}

		//===========================================================
		/// <summary>
		///  Save the animation in XML
		/// </summary>
		public override void Save(XmlDocument doc, XmlNode nodeIn, aaXMLFormat eFormat)
		{
			// A null document or node saves nothing at all, not even the base data.
			if (doc == null || nodeIn == null)
				return;

			XmlNode nodeAnimation = nodeIn;

			// let base class save its info first
			base.Save(doc, nodeAnimation, eFormat);

			// The expression is written only when the format includes NonLocalizable; otherwise
			// only the base data is saved.
			if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
			{
				XmlNode nodeExpression = nodeAnimation.AppendChild(doc.CreateElement(m_xmlElement_Expression));
				Expression.Save(doc, nodeExpression, eFormat);
			}
		}

		//===========================================================
		public override void Load(XmlNode node, uint graphicVersion)
		{
			//First we read the current version supported
			const uint shippedVersion1 = 1;

			// Version 0 graphics load nothing here, not even the base data.
			if (graphicVersion >= shippedVersion1)               // current version is the one support for versioning
			{
				LoadLatestVersion(node, graphicVersion);
			}
		}

		//===========================================================
		private void LoadLatestVersion(XmlNode node, uint graphicVersion)
		{
			if (node == null)
				return;

			base.Load(node, graphicVersion);

			//get the element for expression and load all the base class info in it
			XmlNode nodeExpression = node.SelectSingleNode(m_xmlElement_Expression);
	
			// SelectSingleNode returns null when there is no Expression child, and that null is
			// passed straight to Expression.Load.
			Expression.Load(nodeExpression, graphicVersion);
		}

		//===========================================================
		internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer, aaGraphicElement p_aaOwningElement, String p_owningObject)
		{
            if (IsActive)
            {
                if ((m_expression != null))
                {
                    // The expected data type is forced to text before Startup, whatever was
                    // loaded.
                    m_expression.m_expectedDataType = aaDataType.aaText;

                    m_expression.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);

                    if (p_aaSubscriptionManager != null)
                    {
                        // It registers directly if the expression contains a from(DataAccess.XX,item,property)
                        aaExpressionType expType = m_expression.ExpressionType;
                        // Only the Expression and Script types are subscribed, and Shutdown,
                        // OnShow and OnHide test the same two types.
                        if ((expType == aaExpressionType.Expression) || (expType == aaExpressionType.Script))
                        {
                            p_aaSubscriptionManager.SubscribeExpression(m_expression, p_aaOwningElement, this, this, p_owningObject);
                        }
                    }

                    // If we have a constant value or an expression with no data sources we need to evaluate it now
                    // since there will not be a InitialValue callback (from DataWarehouse) to do this for us.
                    if ((m_expression.ExpressionType == aaExpressionType.Constant)
                        || (!m_expression.HasExternalDataSources && m_expression.IsExpression))
                    {
                        // NoChange and Error leave the element's current tooltip untouched; any
                        // other status applies the new text.
                        switch (Evaluate())
                        {
                            case aaDataValueUpdateStatus.NoChange:
                            case aaDataValueUpdateStatus.Error:
                                break;

                            default:
                                Apply();
                                break;
                        }
                    }
                }
            }
		}

		//===========================================================
		internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicElement p_aaOwningElement)
		{
			// Mirrors Startup: only an active animation whose expression is Expression- or
			// Script-type unsubscribes.
			if (IsActive && (m_expression != null) && (p_aaSubscriptionManager != null))
			{
				// It unsubscribes directly if the expression contains a from(DataAccess.XX,item,property)
				aaExpressionType expType = m_expression.ExpressionType;
				if ((expType == aaExpressionType.Expression) || (expType == aaExpressionType.Script))
				{
					p_aaSubscriptionManager.UnsubscribeExpression(m_expression, p_aaOwningElement, this);
				}
			}
		}

		//===========================================================
		internal override void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
		{
			// This registration is separate from the subscription made in Startup, and OnHide
			// undoes it for the same expression types.
			if (IsActive && (m_expression != null) && (p_aaSubscriptionManager != null))
			{
				// It registers directly if the expression contains a from(DataAccess.XX,item,property)
				aaExpressionType expType = m_expression.ExpressionType;
				if ((expType == aaExpressionType.Expression) || (expType == aaExpressionType.Script))
				{
					p_aaSubscriptionManager.RegisterExpression(m_expression);
				}
			}
		}

		//===========================================================
		internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
		{
			if (IsActive && (m_expression != null) && (p_aaSubscriptionManager != null))
			{
				// It unregisters directly if the expression contains a from(DataAccess.XX,item,property)
				aaExpressionType expType = m_expression.ExpressionType;
				if ((expType == aaExpressionType.Expression) || (expType == aaExpressionType.Script))
				{
					p_aaSubscriptionManager.UnregisterExpression(m_expression);
				}
			}
		}

		//===========================================================
		public override aaDataValueUpdateStatus Evaluate()
		{
			// The result is Updated whenever the data sources validate and formatting succeeds,
			// even if the text equals the previous one. Otherwise it is NoChange, which includes a
			// null expression.
			aaDataValueUpdateStatus updateStatus = aaDataValueUpdateStatus.NoChange;
			bool validDataSources = false;
			if (m_expression != null)
			{
				validDataSources = m_expression.ValidateDataSources(Type, false);
				
				if(validDataSources)
				{
                    try
                    {
                        // Formats the raw expression value using the owning element's formatting
                        // rules.
                        m_toolTipText = ElleLix.Visualization.GraphicLibrary.Common.aaDataFormatting.ToString(m_graphicElement, m_expression.m_expressionValue);
                    }
                    catch
                    {
						// A formatting failure turns the result into NoChange and keeps the old
						// tooltip text. It is traced with the element name when there is an
						// element.
						validDataSources = false;
						// Any exception raised while tracing or marking quality is swallowed, so
						// Evaluate still returns a status.
						try
						{
							if( m_graphicElement != null )
							{
								ElleLix.Diagnostics.Logger.LogTrace(String.Format("'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data",
									m_graphicElement.Name, this.GetType().FullName));
							}
							else
							{
								ElleLix.Diagnostics.Logger.LogTrace(String.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data",
									this.GetType().FullName));
							}
							// Adjust Quality to BAD and update client ONLY for Dynamic Tooltips since these are associated with valid I/O access
							if ((m_expression.ExpressionType == aaExpressionType.Script) || (m_expression.ExpressionType == aaExpressionType.Expression))
							{
								if (m_expression.DataSourceValueStatus != null)
								{
									int iLen = m_expression.DataSourceValueStatus.Length;
									for (int i = 0; i < iLen; i++)
									{
										if (m_expression.DataSourceValueStatus[i] != null)
										{
											// Adjust the quality of each I/O access within the expression as appropriate for error
											m_expression.DataSourceValueStatus[i].Quality.OpcQuality = OpcQualityMask.Bad;
											m_expression.DataSourceValueStatus[i].Status.Category = aaDataStatusCategory.QualityChange;
										}
									}
								}
							}
						}
						catch
						{}
                    }
				}
            }

			if (validDataSources)
				updateStatus = aaDataValueUpdateStatus.Updated;

			return updateStatus;
		}

		//===========================================================
		public override void Apply()
		{
			// Apply only copies the text; with no element it does nothing.
			if (m_graphicElement != null)
				m_graphicElement.m_tooltipText = m_toolTipText;
		}

		//===========================================================
		public override void SetupTestCode(String p_tagString)
		{
			// Forces the animation to be enabled and active, then sets the expression string to
			// the given tag, creating the expression first if needed.
			m_animationState = aaAnimationState.Enabled;
			IsActive = true;

			if (m_expression == null)
				m_expression = new aaExpression();

			if (m_expression != null)
				m_expression.ExpressionString = p_tagString;
		}

	}	// class aaTooltipAnimation

}	// namespace ElleLix.Visualization.GraphicLibrary
