namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;

    /// <summary>
    /// The animation a common control always has: it binds the control's value to a reference.
    /// At runtime a new value of the reference is shown in the control, and a value the user
    /// chooses in the control is written to the reference.
    /// </summary>
    public abstract class aaCommonControlAnimation : aaAnimation
    {
        private const string m_xmlElement_Value = "ValueExpression";

        protected aaExpression m_valueExpression = new aaExpression();
        private aaControlBase m_hookedControl;

        protected aaCommonControlAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_valueExpression.AllowEmpty = true;
            m_valueExpression.ExpectedExpressionOrReference = true;
        }

        /// <summary>
        /// The reference the control's value is bound to; empty for none.
        /// </summary>
        public aaExpression ValueExpression
        {
            get { return m_valueExpression; }
        }

        public override aaExpression[] Expressions
        {
            get { return new[] { m_valueExpression }; }
        }

        public override string DisplayName
        {
            get { return Type.ToString(); }
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_valueExpression.ExpressionString = string.Empty;
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            if (!IsActive)
                return;
            m_valueExpression.Startup(aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
            if (aaSubscriptionManager != null && m_valueExpression.HasExternalDataSources)
                aaSubscriptionManager.SubscribeExpression(m_valueExpression, aaOwningElement, this, this, owningObject);
            m_hookedControl = m_graphicElement as aaControlBase;
            if (m_hookedControl != null)
                m_hookedControl.ValueChanged += OnControlValueChanged;
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            if (m_hookedControl != null)
            {
                m_hookedControl.ValueChanged -= OnControlValueChanged;
                m_hookedControl = null;
            }
            if (aaSubscriptionManager != null)
                aaSubscriptionManager.UnsubscribeExpression(m_valueExpression, aaOwningElement, this);
        }

        /// <summary>
        /// Shows the reference's value in the control.
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaControlBase control = m_graphicElement as aaControlBase;
            if (control == null || m_valueExpression.m_expressionValue == null)
                return aaDataValueUpdateStatus.NoChange;
            control.Value = m_valueExpression.m_expressionValue.Value;
            return aaDataValueUpdateStatus.Updated;
        }

        private void OnControlValueChanged(object sender, EventArgs e)
        {
            if (m_valueExpression.m_dataSourceList == null || m_valueExpression.m_dataSourceList.Count == 0)
                return;
            aaDataSource dataSource = (aaDataSource)m_valueExpression.m_dataSourceList[0];
            aaQuality quality = new aaQuality();
            DateTime timeStamp = DateTime.MinValue;
            m_graphicElement.WriteData(dataSource.m_dataSourceID, new aaData(((aaControlBase)sender).Value), ref quality, ref timeStamp, m_graphicElement, 0, null);
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_valueExpression.Save(w);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_valueExpression.Load(r, graphicVersion, compiledBinaries);
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
                m_valueExpression.Save(doc, node.AppendChild(doc.CreateElement(m_xmlElement_Value)), eFormat);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            XmlNode value = node.SelectSingleNode(m_xmlElement_Value);
            if (value != null)
                m_valueExpression.Load(value, graphicVersion);
        }

        public override void Dispose()
        {
            if (m_hookedControl != null)
                m_hookedControl.ValueChanged -= OnControlValueChanged;
            m_valueExpression.Dispose();
            base.Dispose();
        }
    }
}
