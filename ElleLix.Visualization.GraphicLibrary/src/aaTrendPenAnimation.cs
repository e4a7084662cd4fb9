/*
 * Holds the settings of one trend pen as five expressions: the plotted value, the time range, the
 * historian server and the two Y-axis limits. Flags add historian discovery, automatic Y axis,
 * history file reading, plot type and time mode. Defaults are set in the constructor and again
 * whenever the configuration is reset. Compile adds a check that a constant time range is a
 * positive number. Startup and Shutdown subscribe and release the five expressions together, and
 * the binary and XML forms write them and the flags in a fixed order that Load reads back.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// The pen of a trend: the reference it plots, the time range it shows (in seconds), the
    /// historian server its history comes from (found by itself, or given), the Y-axis limits
    /// (or an automatic Y axis), how it plots and whether its time range moves. A trend draws
    /// the pen from these; while the graphic runs the pen's expressions are kept subscribed so
    /// that their values are current.
    /// </summary>
    public class aaTrendPenAnimation : aaAnimation
    {
        private readonly aaExpression m_expression = new aaExpression();
        private readonly aaExpression m_timeExpression = new aaExpression();
        private readonly aaExpression m_serverExpression = new aaExpression();
        private readonly aaExpression m_minExpression = new aaExpression();
        private readonly aaExpression m_maxExpression = new aaExpression();

        internal aaTrendPenAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // The plotted value must be an expression or a reference. The server may only be a
            // constant string, and it may be left empty.
            m_expression.ExpectedExpressionOrReference = true;
            m_serverExpression.ExpectedExpressionType = aaExpressionType.ConstString;
            m_serverExpression.AllowEmpty = true;
            m_animationDataType = aaAnimationDataType.Analog;
            SetDefaults();
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.TrendPen; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("TrendPenAnimation"); }
        }

        public aaExpression Expression
        {
            get { return m_expression; }
        }

        /// <summary>
        /// The time range shown, in seconds.
        /// </summary>
        public aaExpression TimeExpression
        {
            get { return m_timeExpression; }
        }

        public aaExpression ServerExpression
        {
            get { return m_serverExpression; }
        }

        public aaExpression MinExpression
        {
            get { return m_minExpression; }
        }

        public aaExpression MaxExpression
        {
            get { return m_maxExpression; }
        }

        public bool AutoDetectHistorian { get; set; }

        public bool AutoYAxis { get; set; }

        /// <summary>
        /// True to read the history from the application's history files instead of a historian.
        /// </summary>
        public bool EnableHistFileRead { get; set; }

        public TrendPenPlotType PlotType { get; set; }

        public TrendPenTimeMode TimeMode { get; set; }

        /// <summary>
        /// The order of this array is part of the binary format, because Save and Load walk it.
        /// Startup, Shutdown and Dispose also use it to reach all five expressions.
        /// </summary>
        public override aaExpression[] Expressions
        {
            get { return new[] { m_expression, m_timeExpression, m_serverExpression, m_minExpression, m_maxExpression }; }
        }

        /// <summary>
        /// Returns a new pen on the same element with the constructor's defaults; it copies none of
        /// this pen's settings itself.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaTrendPenAnimation(m_graphicElement);
        }

        private void SetDefaults()
        {
            m_expression.ExpressionString = string.Empty;
            // The range is in seconds, so 60 is one minute.
            m_timeExpression.ExpressionString = "60";
            m_serverExpression.ExpressionString = string.Empty;
            m_minExpression.ExpressionString = "0";
            m_maxExpression.ExpressionString = "100";
            AutoDetectHistorian = true;
            AutoYAxis = true;
            EnableHistFileRead = false;
            PlotType = TrendPenPlotType.Line;
            TimeMode = TrendPenTimeMode.Moving;
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            // The base reset runs first, and SetDefaults then restores this pen's own defaults, so
            // none of its settings keep their old values.
            base.ClearConfigurationAndResetDefaultValues();
            SetDefaults();
        }

        /// <summary>
        /// Compiles the expressions; a constant time range must be more than zero seconds.
        /// </summary>
        public override bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, bool ignoreConstants, aaCompiledData compiledData)
        {
            bool success = base.Compile(compiler, hostingElement, ignoreConstants, compiledData);
            double seconds;
            // Only a constant range is checked here, parsed with aaData.NUMBER_INFO: "60" passes,
            // while "0", "-5" or text that is not a number fails. A range that comes from a
            // reference is not checked at compile time.
            if (m_timeExpression.IsConstant && (!double.TryParse(m_timeExpression.ExpressionValueAsString, System.Globalization.NumberStyles.Float, aaData.NUMBER_INFO, out seconds) || seconds <= 0))
            {
                m_timeExpression.ErrorString = aaGraphicLibraryResource.GetString("TrendPen.TimeRange");
                // The message goes into the compiled data only when an error list exists. In any
                // case the pen is marked as having errors and Compile returns false, even if the
                // base compile succeeded.
                if (compiledData != null && compiledData.Errors != null)
                    compiledData.Errors.Add(FormatErrorMessage(m_timeExpression.ErrorString));
                m_hasErrors = true;
                success = false;
            }
            return success;
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            // An inactive pen subscribes nothing, yet Shutdown below releases all five expressions
            // whatever the state.
            if (IsActive)
                StartupExpressions(Expressions, null, aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            ShutdownExpressions(Expressions, aaSubscriptionManager, aaOwningElement);
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            foreach (aaExpression expression in Expressions)
                expression.Save(w);
            // The flags follow the expressions: three booleans, then plot type and time mode as
            // integers. Load must read them in this same order.
            w.Write(AutoDetectHistorian);
            w.Write(AutoYAxis);
            w.Write(EnableHistFileRead);
            w.Write((int)PlotType);
            w.Write((int)TimeMode);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            foreach (aaExpression expression in Expressions)
                expression.Load(r, graphicVersion, compiledBinaries);
            AutoDetectHistorian = r.ReadBoolean();
            AutoYAxis = r.ReadBoolean();
            EnableHistFileRead = r.ReadBoolean();
            PlotType = (TrendPenPlotType)r.ReadInt32();
            TimeMode = (TrendPenTimeMode)r.ReadInt32();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // The pen's own settings are written only when the format includes NonLocalizable;
            // other formats get just the base part.
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            SaveExpression(doc, node, "Expression", m_expression, eFormat);
            SaveExpression(doc, node, "TimeExpression", m_timeExpression, eFormat);
            SaveExpression(doc, node, "ServerExpression", m_serverExpression, eFormat);
            SaveExpression(doc, node, "MinExpression", m_minExpression, eFormat);
            SaveExpression(doc, node, "MaxExpression", m_maxExpression, eFormat);
            AppendValue(doc, node, "AutoDetectHistorian", XmlConvert.ToString(AutoDetectHistorian));
            AppendValue(doc, node, "AutoYAxis", XmlConvert.ToString(AutoYAxis));
            AppendValue(doc, node, "EnableHistFileRead", XmlConvert.ToString(EnableHistFileRead));
            AppendValue(doc, node, "PlotType", PlotType.ToString());
            AppendValue(doc, node, "TimeMode", TimeMode.ToString());
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            LoadExpression(node, "Expression", m_expression, graphicVersion);
            LoadExpression(node, "TimeExpression", m_timeExpression, graphicVersion);
            LoadExpression(node, "ServerExpression", m_serverExpression, graphicVersion);
            LoadExpression(node, "MinExpression", m_minExpression, graphicVersion);
            LoadExpression(node, "MaxExpression", m_maxExpression, graphicVersion);
            // A value missing from the XML leaves its property as it is, normally the default set
            // in the constructor. Enum names are parsed without regard to case.
            string value;
            if ((value = ReadValue(node, "AutoDetectHistorian")) != null)
                AutoDetectHistorian = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "AutoYAxis")) != null)
                AutoYAxis = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "EnableHistFileRead")) != null)
                EnableHistFileRead = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "PlotType")) != null)
                PlotType = (TrendPenPlotType)Enum.Parse(typeof(TrendPenPlotType), value, true);
            if ((value = ReadValue(node, "TimeMode")) != null)
                TimeMode = (TrendPenTimeMode)Enum.Parse(typeof(TrendPenTimeMode), value, true);
        }

        public override void Dispose()
        {
            // The expressions are released before the base animation.
            foreach (aaExpression expression in Expressions)
                expression.Dispose();
            base.Dispose();
        }
    }
}
