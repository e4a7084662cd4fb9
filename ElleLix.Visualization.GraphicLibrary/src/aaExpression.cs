namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// The text of a configured value (a constant, a reference or an expression) together with what
    /// compiling it found: its expression type, the data sources it reads and, at runtime, its
    /// current value and the quality of each data source.
    /// </summary>
    public class aaExpression : IDisposable, ICloneable
    {
        private string m_expressionString = string.Empty;
        private aaExpressionType m_expressionType = aaExpressionType.Unknown;
        private aaExpressionType m_expectedExpressionType = aaExpressionType.Expression;
        private aaExpressionClientScriptCompiler.CompiledExpression m_compiled;
        private aaDataSubscriptionManager m_subscriptionManager;
        private aaGraphicElement m_owningElement;

        internal aaData m_expressionValue;
        internal aaData m_constantExpressionValue;
        internal ArrayList m_dataSourceList;
        internal aaDataType m_expectedDataType = aaDataType.Unknown;
        internal bool m_expressionValueChanged;

        /// <summary>
        /// The place of the expression among those a well-known client control hands out; its
        /// references note it, so a substitution can be handed back to the right expression. -1
        /// for any other expression.
        /// </summary>
        internal int ReferenceRetrievingOrder { get; set; } = -1;

        public aaExpression()
        {
        }

        public aaExpression(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            Load(r, graphicVersion, compiledBinaries);
        }

        #region Properties

        public string ExpressionString
        {
            get { return m_expressionString; }
            set
            {
                m_expressionString = value ?? string.Empty;
                m_expressionType = aaExpressionType.Unknown;
                m_compiled = null;
                m_dataSourceList = null;
                DataSourceValueStatus = null;
                m_expressionValueChanged = true;
            }
        }

        public aaExpressionType ExpressionType
        {
            get { return m_expressionType; }
            set { m_expressionType = value; }
        }

        /// <summary>
        /// What the text is meant to be. A string kind takes the whole text as a constant text.
        /// </summary>
        public aaExpressionType ExpectedExpressionType
        {
            get { return m_expectedExpressionType; }
            set { m_expectedExpressionType = value; }
        }

        /// <summary>
        /// True when the text may be an expression or a single reference (an animation's condition).
        /// </summary>
        public bool ExpectedExpressionOrReference { get; set; }

        /// <summary>
        /// True for an expression compiled by the rules of an animation's (a popup's symbol
        /// name, which may be a graphic name rather than a reference).
        /// </summary>
        public bool UseAnimationCompile { get; set; }

        /// <summary>
        /// True when an empty text is a valid configuration.
        /// </summary>
        public bool AllowEmpty { get; set; }

        public string ErrorString { get; set; } = string.Empty;

        /// <summary>
        /// True when the last compile failed.
        /// </summary>
        public bool HasError
        {
            get { return !string.IsNullOrEmpty(ErrorString); }
        }

        /// <summary>
        /// The reference of the whole array the expression names: its text with the index of an
        /// element left empty ("Tank1.Levels[2]" and "Tank1.Levels" give "Tank1.Levels[]").
        /// </summary>
        public string GetArrayReference()
        {
            string reference = m_expressionString.Trim();
            if (reference.EndsWith("]", StringComparison.Ordinal))
            {
                int open = reference.LastIndexOf('[');
                if (open >= 0)
                    reference = reference.Substring(0, open);
            }
            return reference.Length > 0 ? reference + "[]" : reference;
        }

        /// <summary>
        /// The custom property this expression is the overriding value of, if any.
        /// </summary>
        public aaGraphicAttribute GraphicAttributeOverride { get; set; }

        /// <summary>
        /// Set when the value came from an object override: true for a reference, false for a
        /// constant; null otherwise.
        /// </summary>
        public bool? IsObjectOverrideReference { get; set; }

        public DateTime TimeStamp
        {
            get { return m_expressionValue != null ? m_expressionValue.TimeStamp : DateTime.MinValue; }
        }

        /// <summary>
        /// The quality and status of each data source, in the order of the data source list.
        /// </summary>
        public aaDataSourceValueStatus[] DataSourceValueStatus { get; private set; }

        public IList ReferenceDataList
        {
            get { return m_dataSourceList; }
        }

        /// <summary>
        /// Gives the expression (a copy of) the list of the data sources it reads.
        /// </summary>
        public void SetReferenceList(ArrayList references)
        {
            m_dataSourceList = references != null ? new ArrayList(references) : new ArrayList();
        }

        public bool IsConstant
        {
            get
            {
                return m_expressionType == aaExpressionType.Constant || m_expressionType == aaExpressionType.ConstString
                    || m_expressionType == aaExpressionType.StringConstant || m_expressionType == aaExpressionType.Literal;
            }
        }

        public bool IsReference
        {
            get { return m_expressionType == aaExpressionType.Reference; }
        }

        public bool IsExpression
        {
            get { return m_expressionType == aaExpressionType.Expression; }
        }

        public bool IsReferenceOrExpression
        {
            get { return IsReference || IsExpression; }
        }

        public bool HasExternalDataSources
        {
            get { return m_dataSourceList != null && m_dataSourceList.Count > 0; }
        }

        /// <summary>
        /// True for a constant text, which is translated per language.
        /// </summary>
        public bool IsLocalizable
        {
            get
            {
                if (m_expressionType == aaExpressionType.ConstString || m_expressionType == aaExpressionType.StringConstant)
                    return true;
                return IsConstant && IsStringKind(m_expectedExpressionType);
            }
        }

        public float ExpressionValueAsFloat
        {
            get { return ConstantValue().Float; }
        }

        public double ExpressionValueAsDouble
        {
            get { return ConstantValue().Double; }
        }

        public string ExpressionValueAsString
        {
            get { return ConstantValue().String; }
        }

        #endregion

        #region Compile

        /// <summary>
        /// Makes the text a compiled constant: the text itself is the value.
        /// </summary>
        public void SetCompiledConstant(string text)
        {
            m_expressionString = text ?? string.Empty;
            m_compiled = null;
            m_dataSourceList = null;
            DataSourceValueStatus = null;
            m_expressionType = IsStringKind(m_expectedExpressionType) ? aaExpressionType.ConstString : aaExpressionType.Constant;
            SetConstantValue(new aaData(m_expressionString));
            ErrorString = string.Empty;
        }

        /// <summary>
        /// Compiles the expression for the given animation; the error, if any, is kept in
        /// ErrorString.
        /// </summary>
        public bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, aaCompileContext context, aaAnimation animation)
        {
            string message;
            return Compile(compiler, hostingElement, context, false, null, out message);
        }

        internal bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, aaCompileContext context,
                              bool ignoreConstants, aaCompiledData compiledData, out string message)
        {
            return Compile(compiler, hostingElement, context, ignoreConstants, compiledData, m_expressionString, out message);
        }

        /// <summary>
        /// Compiles the given text (the expression's own text or an override of it). On success the
        /// expression type, the data sources and, for constants, the value are set.
        /// </summary>
        internal bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, aaCompileContext context,
                              bool ignoreConstants, aaCompiledData compiledData, string text, out string message)
        {
            message = string.Empty;
            ErrorString = string.Empty;
            text = text ?? string.Empty;

            if (IsStringKind(m_expectedExpressionType))
            {
                string saved = m_expressionString;
                SetCompiledConstant(text);
                m_expressionString = saved;
                return true;
            }

            if (text.Trim().Length == 0)
            {
                m_expressionType = aaExpressionType.NotAnExpression;
                m_dataSourceList = null;
                DataSourceValueStatus = null;
                if (AllowEmpty)
                    return true;
                message = aaGraphicLibraryResource.GetString("Animation.NoExpression");
                ErrorString = message;
                return false;
            }

            aaExpressionClientScriptCompiler.CompiledExpression compiled = (compiler ?? new aaExpressionClientScriptCompiler()).Compile(text, out message);
            if (compiled == null)
            {
                ErrorString = message;
                return false;
            }

            m_compiled = compiled;
            if (compiled.IsLiteral)
            {
                m_expressionType = compiled.LiteralValue is string ? aaExpressionType.ConstString : aaExpressionType.Constant;
                m_dataSourceList = null;
                DataSourceValueStatus = null;
                SetConstantValue(new aaData(compiled.LiteralValue));
                return true;
            }

            m_expressionType = compiled.IsSingleReference ? aaExpressionType.Reference : aaExpressionType.Expression;
            m_dataSourceList = new ArrayList();
            foreach (string reference in compiled.References)
            {
                aaDataSourceType type = (hostingElement != null && aaGraphicAttributeManager.ResolveScopedGraphicAttribute(hostingElement, reference, false) != null)
                    ? aaDataSourceType.CustomProperty : aaDataSourceType.ExternalReference;
                m_dataSourceList.Add(new aaDataSource(reference, type));
            }

            DataSourceValueStatus = new aaDataSourceValueStatus[m_dataSourceList.Count];
            for (int i = 0; i < DataSourceValueStatus.Length; i++)
                DataSourceValueStatus[i] = new aaDataSourceValueStatus();

            if (m_dataSourceList.Count == 0)
                Recalculate();
            return true;
        }

        #endregion

        #region Runtime

        internal void Startup(aaDataSubscriptionManager subscriptionManager, aaGraphicContainer parentContainer,
                              aaGraphicContainer owningContainer, aaGraphicElement owningElement, string owningObject)
        {
            m_subscriptionManager = subscriptionManager;
            m_owningElement = owningElement;
            if (m_expressionType == aaExpressionType.Unknown)
            {
                string message;
                Compile(null, owningElement, aaCompileContext.Animation, false, null, out message);
            }
        }

        /// <summary>
        /// Takes a new value of one data source and works out the expression's value again.
        /// </summary>
        internal aaDataValueUpdateStatus UpdateValue(ref int p_dataSourceID, ref aaData p_Value, ref aaQuality sQuality,
                                                     ref aaDataStatus l_MxStatus, ref string strDesc)
        {
            if (m_dataSourceList == null)
                return aaDataValueUpdateStatus.NoChange;

            bool found = false;
            for (int i = 0; i < m_dataSourceList.Count; i++)
            {
                aaDataSource dataSource = (aaDataSource)m_dataSourceList[i];
                if (dataSource.m_dataSourceID != p_dataSourceID)
                    continue;
                found = true;
                dataSource.Value = p_Value != null ? p_Value.Clone() : null;
                DataSourceValueStatus[i].Quality = new aaQuality(sQuality != null ? sQuality.OpcQuality : OpcQualityMask.StatusGood);
                DataSourceValueStatus[i].Status = l_MxStatus ?? new aaDataStatus();
            }
            if (!found)
                return aaDataValueUpdateStatus.NoChange;

            return Recalculate() ? aaDataValueUpdateStatus.Updated : aaDataValueUpdateStatus.NoChange;
        }

        /// <summary>
        /// Works out the value from the current data source values.
        /// </summary>
        internal void UpdateValueAndQuality()
        {
            Recalculate();
        }

        /// <summary>
        /// True when every data source has a value of good or uncertain quality (a constant always
        /// has its value).
        /// </summary>
        internal bool ValidateDataSources(aaAnimationType animationType, bool logErrors)
        {
            return ValidateDataSources(animationType.ToString(), m_expressionString, logErrors);
        }

        internal bool ValidateDataSources(string owner, string expressionString, bool logErrors)
        {
            if (m_dataSourceList == null || m_dataSourceList.Count == 0)
                return m_expressionValue != null;

            for (int i = 0; i < m_dataSourceList.Count; i++)
            {
                aaQuality quality = DataSourceValueStatus[i].Quality;
                if (((aaDataSource)m_dataSourceList[i]).Value == null || quality.IsBad || quality.IsInitializing)
                {
                    if (logErrors)
                        ElleLix.Diagnostics.Logger.LogWarning(string.Format("{0}: '{1}' has no good value for '{2}'.", owner, expressionString, ((aaDataSource)m_dataSourceList[i]).DataSourceTag));
                    return false;
                }
            }
            return m_expressionValue != null;
        }

        /// <summary>
        /// The worst quality of the data sources (good for a constant).
        /// </summary>
        internal void GetQuality(ref aaQuality quality)
        {
            if (quality == null)
                quality = new aaQuality();
            quality.OpcQuality = OpcQualityMask.StatusGood;
            if (DataSourceValueStatus == null)
                return;
            foreach (aaDataSourceValueStatus status in DataSourceValueStatus)
            {
                if (status.Quality.IsInitializing || status.Quality.IsBad || (status.Quality.IsUncertain && quality.IsGood))
                    quality.OpcQuality = status.Quality.OpcQuality;
                if (quality.IsBad)
                    return;
            }
        }

        /// <summary>
        /// The status of the first data source that is not OK.
        /// </summary>
        internal void GetStatus(ref aaDataStatus status)
        {
            if (status == null)
                status = new aaDataStatus();
            status.Category = aaDataStatusCategory.Ok;
            if (DataSourceValueStatus == null)
                return;
            foreach (aaDataSourceValueStatus dataSourceStatus in DataSourceValueStatus)
            {
                if (dataSourceStatus.Status.Category != aaDataStatusCategory.Ok)
                {
                    status.Category = dataSourceStatus.Status.Category;
                    status.Detail = dataSourceStatus.Status.Detail;
                    return;
                }
            }
        }

        /// <summary>
        /// Adds a line for the error of this expression or for each data source without a good
        /// value. Returns true when a line was added.
        /// </summary>
        internal bool GetStatus(ref aaErrorStatus errorStatus, bool simple, string name, string hierarchicalName, string animationType)
        {
            if (errorStatus == null)
                errorStatus = new aaErrorStatus();
            bool added = false;
            if (!string.IsNullOrEmpty(ErrorString))
            {
                errorStatus.Messages.Add(string.Format("{0} {1} {2}: {3}", hierarchicalName, animationType, name, ErrorString).Trim());
                added = true;
            }
            if (DataSourceValueStatus != null && !simple)
            {
                for (int i = 0; i < DataSourceValueStatus.Length; i++)
                {
                    if (!DataSourceValueStatus[i].Quality.IsGood)
                    {
                        errorStatus.Messages.Add(string.Format("{0} {1} {2}: {3} ({4})", hierarchicalName, animationType, name,
                            ((aaDataSource)m_dataSourceList[i]).DataSourceTag, DataSourceValueStatus[i].Status.Category).Trim());
                        added = true;
                    }
                }
            }
            return added;
        }

        /// <summary>
        /// Raises the error state and passes on the quality of this expression. Returns true when it
        /// is not good.
        /// </summary>
        internal bool GetStatusSimple(ref aaErrorState errorState, ref aaQuality quality)
        {
            if (!string.IsNullOrEmpty(ErrorString))
                errorState = aaErrorState.Error;
            aaQuality own = new aaQuality();
            GetQuality(ref own);
            if (!own.IsGood)
            {
                if (errorState == aaErrorState.None)
                    errorState = aaErrorState.Warning;
                if (quality == null)
                    quality = new aaQuality();
                quality.OpcQuality = own.OpcQuality;
                return true;
            }
            return errorState != aaErrorState.None;
        }

        internal bool GetExpressionStatus(ref aaExpressionStatus expressionStatus, bool simple, string name, string hierarchicalName, string animationType)
        {
            if (expressionStatus == null)
                expressionStatus = new aaExpressionStatus();
            aaQuality quality = new aaQuality();
            GetQuality(ref quality);
            expressionStatus.Lines.Add(string.Format("{0} {1} {2}: {3} = {4}", hierarchicalName, animationType, name, m_expressionString,
                m_expressionValue != null ? m_expressionValue.String : (quality.IsInitializing ? "..." : "?")).Trim());
            return true;
        }

        /// <summary>
        /// Adds each reference of the expression to the list, owned by the given element.
        /// </summary>
        internal void GetConfiguredReferences(ref aaReferenceList referenceList, RequiredType requiredType, aaGraphicElement owningElement,
                                              string displayName, string part1, string part2, string part3)
        {
            if (referenceList == null || IsStringKind(m_expectedExpressionType))
                return;
            if (m_compiled == null && m_expressionString.Trim().Length > 0)
            {
                string message;
                Compile(null, owningElement, aaCompileContext.Animation, false, null, out message);
            }
            if (m_compiled == null)
                return;
            foreach (string reference in m_compiled.References)
            {
                referenceList.Add(reference, owningElement, requiredType);
                if (ReferenceRetrievingOrder >= 0)
                    referenceList.AddWKCIndex(reference, owningElement, ReferenceRetrievingOrder);
            }
        }

        #endregion

        #region Persistence

        public void Save(BinaryWriter w)
        {
            w.Write(m_expressionString);
            w.Write((int)m_expressionType);
            w.Write((int)m_expectedExpressionType);
        }

        public void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            ExpressionString = r.ReadString();
            aaExpressionType savedType = (aaExpressionType)r.ReadInt32();
            m_expectedExpressionType = (aaExpressionType)r.ReadInt32();
            if (savedType == aaExpressionType.Constant || savedType == aaExpressionType.ConstString)
                SetCompiledConstant(m_expressionString);
        }

        /// <summary>
        /// Writes the text as the node's inner text.
        /// </summary>
        public void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            if (doc == null || node == null || eFormat == aaXMLFormat.None)
                return;
            node.InnerText = m_expressionString;
        }

        /// <summary>
        /// Reads the node's own text; nodes within it hold other settings.
        /// </summary>
        public void Load(XmlNode node, uint graphicVersion)
        {
            if (node != null)
            {
                XmlNode text = node.SelectSingleNode("text()");
                ExpressionString = text != null ? text.Value : string.Empty;
            }
        }

        #endregion

        public object Clone()
        {
            aaExpression copy = (aaExpression)MemberwiseClone();
            copy.m_expressionValue = m_expressionValue != null ? m_expressionValue.Clone() : null;
            copy.m_constantExpressionValue = m_constantExpressionValue != null ? m_constantExpressionValue.Clone() : null;
            if (m_dataSourceList != null)
            {
                copy.m_dataSourceList = new ArrayList();
                foreach (aaDataSource dataSource in m_dataSourceList)
                    copy.m_dataSourceList.Add(new aaDataSource(dataSource.DataSourceTag, dataSource.DataSourceType));
                copy.DataSourceValueStatus = new aaDataSourceValueStatus[m_dataSourceList.Count];
                for (int i = 0; i < copy.DataSourceValueStatus.Length; i++)
                    copy.DataSourceValueStatus[i] = new aaDataSourceValueStatus();
            }
            copy.m_subscriptionManager = null;
            copy.m_owningElement = null;
            return copy;
        }

        public void Dispose()
        {
            if (m_expressionValue != null)
                m_expressionValue.Dispose();
            m_expressionValue = null;
            m_constantExpressionValue = null;
            m_dataSourceList = null;
            DataSourceValueStatus = null;
            m_subscriptionManager = null;
            m_owningElement = null;
        }

        public override string ToString()
        {
            return m_expressionString;
        }

        private static bool IsStringKind(aaExpressionType type)
        {
            return type == aaExpressionType.ConstString || type == aaExpressionType.String
                || type == aaExpressionType.StringConstant || type == aaExpressionType.Text;
        }

        private aaData ConstantValue()
        {
            if (m_expressionValue != null)
                return m_expressionValue;
            return new aaData(m_expressionString);
        }

        private void SetConstantValue(aaData value)
        {
            value.TimeStamp = aaClock.Now;
            m_constantExpressionValue = value;
            m_expressionValue = value.Clone();
            m_expressionValueChanged = true;
        }

        /// <summary>
        /// Evaluates the compiled text with the current data source values. Returns true when the
        /// value changed.
        /// </summary>
        private bool Recalculate()
        {
            if (m_compiled == null)
                return false;
            object result;
            try
            {
                result = m_compiled.Evaluate(name =>
                {
                    if (m_dataSourceList != null)
                    {
                        foreach (aaDataSource dataSource in m_dataSourceList)
                        {
                            if (string.Equals(dataSource.DataSourceTag, name, StringComparison.OrdinalIgnoreCase))
                                return dataSource.Value != null ? dataSource.Value.Value : null;
                        }
                    }
                    return null;
                });
            }
            catch (Exception e)
            {
                ErrorString = e.Message;
                return false;
            }

            aaData value = new aaData(result);
            value.TimeStamp = aaClock.Now;
            bool changed = m_expressionValue == null || !Equals(m_expressionValue.Value, value.Value);
            m_expressionValue = value;
            if (changed)
                m_expressionValueChanged = true;
            return changed;
        }
    }
}
