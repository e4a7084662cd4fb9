/*
 * Binds a common control's value to a reference expression and writes the user's choices back to
 * it. Startup starts the value expression and each bound setting, subscribes those with external
 * sources, and hooks the control's ValueChanged event. Subscribed value changes reach Evaluate,
 * which puts the value into the control, while setting changes reach their Apply delegates. A
 * value the user picks is written at once to the first data source of the value expression. With
 * SubmitOnTrigger, it is held until the trigger expression rises from false to true. Shutdown and
 * Dispose unhook the control.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;

    /// <summary>
    /// The animation a common control always has: it binds the control's value to a reference.
    /// At runtime a new value of the reference is shown in the control, and a value the user
    /// chooses in the control is written to the reference: at once, or, with SubmitOnTrigger,
    /// when the trigger expression turns true. A control's own settings (its dates, its caption)
    /// can be bound to expressions too; their values are handed to the control as they change.
    /// </summary>
    public abstract class aaCommonControlAnimation : aaAnimation
    {
        /// <summary>
        /// The trigger's element name is also its setting's XML name, so the trigger is saved in
        /// the settings loop rather than next to the value.
        /// </summary>
        private const string m_xmlElement_Value = "ValueExpression";
        private const string m_xmlElement_Trigger = "TriggerExpression";
        private const string m_xmlElement_SubmitOnTrigger = "SubmitOnTrigger";

        protected aaExpression m_valueExpression = new aaExpression();
        private aaExpression m_triggerExpression = new aaExpression();
        private bool m_submitOnTrigger;
        /// <summary>
        /// Kept so that Shutdown and Dispose unhook the same control instance Startup hooked.
        /// </summary>
        private aaControlBase m_hookedControl;
        private object m_pendingValue;
        /// <summary>
        /// A separate flag, because null is a valid pending value.
        /// </summary>
        private bool m_hasPendingValue;
        /// <summary>
        /// The last readable trigger state, used to write only on a false-to-true edge.
        /// </summary>
        private bool m_lastTrigger;
        /// <summary>
        /// Settings in the order they were added; this order fixes the binary layout and the XML
        /// order of Save and Load.
        /// </summary>
        private readonly List<Setting> m_settings = new List<Setting>();

        /// <summary>
        /// An expression bound to one of the control's settings.
        /// </summary>
        private class Setting : IExpressionDataChange
        {
            internal string XmlName;
            internal aaExpression Expression;
            internal Action<aaData> Apply;

            public aaDataValueUpdateStatus Evaluate()
            {
                // Reports Updated whenever the expression holds any value; no comparison with an
                // earlier value is made.
                return Expression.m_expressionValue != null ? aaDataValueUpdateStatus.Updated : aaDataValueUpdateStatus.NoChange;
            }

            /// <summary>
            /// Explicit interface member, distinct from the Apply delegate field it calls; it does
            /// nothing until the expression has a value.
            /// </summary>
            void IExpressionDataChange.Apply()
            {
                if (Expression.m_expressionValue != null)
                    Apply(Expression.m_expressionValue);
            }
        }

        protected aaCommonControlAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_valueExpression.AllowEmpty = true;
            m_valueExpression.ExpectedExpressionOrReference = true;
            m_triggerExpression.AllowEmpty = true;
            m_triggerExpression.ExpectedExpressionOrReference = true;
            // The base constructor runs before a subclass's, so the trigger is always the first
            // setting, and subclass settings follow it.
            AddSetting(m_xmlElement_Trigger, m_triggerExpression, OnTrigger);
        }

        /// <summary>
        /// The reference the control's value is bound to; empty for none.
        /// </summary>
        public aaExpression ValueExpression
        {
            get { return m_valueExpression; }
        }

        /// <summary>
        /// The condition on which a value the user chose is written, with SubmitOnTrigger.
        /// </summary>
        public aaExpression TriggerExpression
        {
            get { return m_triggerExpression; }
        }

        /// <summary>
        /// True to write a value the user chose only when the trigger expression turns true.
        /// </summary>
        public bool SubmitOnTrigger
        {
            get { return m_submitOnTrigger; }
            set { m_submitOnTrigger = value; MarkContainerAsModified(); }
        }

        public override aaExpression[] Expressions
        {
            get
            {
                // The value expression comes first, then each setting's expression in the order
                // added, the trigger's included.
                List<aaExpression> expressions = new List<aaExpression> { m_valueExpression };
                foreach (Setting setting in m_settings)
                    expressions.Add(setting.Expression);
                return expressions.ToArray();
            }
        }

        public override string DisplayName
        {
            get { return Type.ToString(); }
        }

        /// <summary>
        /// Binds a setting of the control to an expression (empty for none), saved under the
        /// given XML name; apply hands each value of the expression to the control.
        /// </summary>
        protected void AddSetting(string xmlName, aaExpression expression, Action<aaData> apply)
        {
            // Every setting may be left empty, which leaves that setting unbound.
            expression.AllowEmpty = true;
            m_settings.Add(new Setting { XmlName = xmlName, Expression = expression, Apply = apply });
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_valueExpression.ExpressionString = string.Empty;
            foreach (Setting setting in m_settings)
                setting.Expression.ExpressionString = string.Empty;
            // Only configuration is reset; a pending user value and the last trigger state are
            // left as they are.
            m_submitOnTrigger = false;
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            // An inactive animation neither subscribes nor hooks the control, so the user's
            // choices are never written.
            if (!IsActive)
                return;
            m_valueExpression.Startup(aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
            // The animation itself is the change handler here, which is how reference values reach
            // Evaluate.
            if (aaSubscriptionManager != null && m_valueExpression.HasExternalDataSources)
                aaSubscriptionManager.SubscribeExpression(m_valueExpression, aaOwningElement, this, this, owningObject);
            foreach (Setting setting in m_settings)
            {
                setting.Expression.Startup(aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
                // A subscribed setting passes the Setting object as handler. An unsubscribed one,
                // such as a constant, is applied once right here, if it already has a value.
                if (setting.Expression.HasExternalDataSources)
                {
                    if (aaSubscriptionManager != null)
                        aaSubscriptionManager.SubscribeExpression(setting.Expression, aaOwningElement, setting, this, owningObject);
                }
                else if (setting.Expression.m_expressionValue != null)
                {
                    setting.Apply(setting.Expression.m_expressionValue);
                }
            }
            // Writing back needs an aaControlBase; any other element only gets settings and no
            // write path.
            m_hookedControl = m_graphicElement as aaControlBase;
            if (m_hookedControl != null)
                m_hookedControl.ValueChanged += OnControlValueChanged;
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            if (m_hookedControl != null)
            {
                // Unhooking first stops user changes from writing to a reference that is being
                // unsubscribed.
                m_hookedControl.ValueChanged -= OnControlValueChanged;
                m_hookedControl = null;
            }
            if (aaSubscriptionManager != null)
            {
                aaSubscriptionManager.UnsubscribeExpression(m_valueExpression, aaOwningElement, this);
                foreach (Setting setting in m_settings)
                    aaSubscriptionManager.UnsubscribeExpression(setting.Expression, aaOwningElement, this);
            }
        }

        /// <summary>
        /// Shows the reference's value in the control.
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaControlBase control = m_graphicElement as aaControlBase;
            // No change when the element is not a control, or when the reference has no value yet.
            if (control == null || m_valueExpression.m_expressionValue == null)
                return aaDataValueUpdateStatus.NoChange;
            control.Value = m_valueExpression.m_expressionValue.Value;
            return aaDataValueUpdateStatus.Updated;
        }

        private void OnControlValueChanged(object sender, EventArgs e)
        {
            object value = ((aaControlBase)sender).Value;
            // Only the latest choice is kept: if the user picks 3 and then 5 before the trigger
            // fires, only 5 is written.
            if (m_submitOnTrigger)
            {
                m_pendingValue = value;
                m_hasPendingValue = true;
                return;
            }
            WriteValue(value);
        }

        /// <summary>
        /// Writes the value the user chose last when the trigger turns true.
        /// </summary>
        private void OnTrigger(aaData trigger)
        {
            bool value;
            try
            {
                value = trigger.Boolean;
            }
            catch (FormatException)
            {
                // Trigger text that is neither a number nor true or false is ignored and leaves
                // the last state unchanged.
                return;
            }
            // Writes happen only on a rising edge. With the trigger already true, a new pending
            // value waits until the trigger goes false and then true again. m_lastTrigger is
            // updated even when nothing is pending.
            if (value && !m_lastTrigger && m_submitOnTrigger && m_hasPendingValue)
            {
                m_hasPendingValue = false;
                WriteValue(m_pendingValue);
            }
            m_lastTrigger = value;
        }

        private void WriteValue(object value)
        {
            // An empty value expression has no data source, so the value is dropped. With several
            // sources, only the first is written.
            if (m_valueExpression.m_dataSourceList == null || m_valueExpression.m_dataSourceList.Count == 0)
                return;
            aaDataSource dataSource = (aaDataSource)m_valueExpression.m_dataSourceList[0];
            aaQuality quality = new aaQuality();
            DateTime timeStamp = DateTime.MinValue;
            // A fresh quality and a MinValue time stamp are handed over by reference with the new
            // value.
            m_graphicElement.WriteData(dataSource.m_dataSourceID, new aaData(value), ref quality, ref timeStamp, m_graphicElement, 0, null);
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_valueExpression.Save(w);
            // Load reads the same sequence of base, value expression, flag and then each setting.
            // Adding or reordering AddSetting calls therefore changes the binary layout.
            w.Write(m_submitOnTrigger);
            foreach (Setting setting in m_settings)
                setting.Expression.Save(w);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_valueExpression.Load(r, graphicVersion, compiledBinaries);
            m_submitOnTrigger = r.ReadBoolean();
            foreach (Setting setting in m_settings)
                setting.Expression.Load(r, graphicVersion, compiledBinaries);
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // Expressions and the flag are written only for formats that include NonLocalizable.
            if ((eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            SaveExpression(doc, node, m_xmlElement_Value, m_valueExpression, eFormat);
            AppendValue(doc, node, m_xmlElement_SubmitOnTrigger, XmlConvert.ToString(m_submitOnTrigger));
            foreach (Setting setting in m_settings)
                SaveExpression(doc, node, setting.XmlName, setting.Expression, eFormat);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            LoadExpression(node, m_xmlElement_Value, m_valueExpression, graphicVersion);
            string submit = ReadValue(node, m_xmlElement_SubmitOnTrigger);
            // A missing flag element keeps the current setting.
            if (submit != null)
                m_submitOnTrigger = XmlConvert.ToBoolean(submit);
            foreach (Setting setting in m_settings)
                LoadExpression(node, setting.XmlName, setting.Expression, graphicVersion);
        }

        public override void Dispose()
        {
            // Unhooks without clearing m_hookedControl, unlike Shutdown.
            if (m_hookedControl != null)
                m_hookedControl.ValueChanged -= OnControlValueChanged;
            m_valueExpression.Dispose();
            foreach (Setting setting in m_settings)
                setting.Expression.Dispose();
            base.Dispose();
        }
    }
}
