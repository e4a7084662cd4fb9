namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The root container of a symbol or display: besides its elements it holds the symbol's
    /// custom properties.
    /// </summary>
    public class aaSymbolDisplayContainerBase : aaGraphicContainer
    {
        /// <summary>
        /// True when the symbol may open several popup windows at a time.
        /// </summary>
        public bool MultiplePopupsAllowed { get; set; }

        /// <summary>
        /// Why the graphic is being loaded; a duplicated or pasted graphic looks its embedded
        /// graphics up again by reference.
        /// </summary>
        public aaGraphicLoadMode GraphicLoadMode { get; set; }

        public IEnumerable<aaGraphicAttribute> CustomProperties
        {
            get { return GraphicAttributeMgr; }
        }

        /// <summary>
        /// Compiles the animations of every element of the graphic (those in groups and symbols
        /// too) for a graphic of the given file extension; each animation's errors and the
        /// external references it uses go to the compiled data, as an individual info when each
        /// element's errors are shown on their own.
        /// </summary>
        public void CompileAll(aaExpressionClientScriptCompiler compiler, string graphicExtension, aaCompiledData compiledData)
        {
            CompileElements(this, compiler, compiledData);
        }

        private static void CompileElements(aaGraphicContainer container, aaExpressionClientScriptCompiler compiler, aaCompiledData compiledData)
        {
            foreach (aaGraphicElement element in container)
            {
                foreach (aaAnimation animation in element.Animations.Values)
                {
                    animation.Compile(compiler, element, false, compiledData);
                    aaIndividualCompiledInfo info = compiledData.RetriveIndividualInfos(element, element.HierarchicalName, animation.Type,
                                                                                        aaScriptType.Unknown, null, false, false);
                    if (info == null)
                        continue;
                    foreach (aaExpression expression in animation.Expressions)
                    {
                        if (expression != null && expression.m_dataSourceList != null)
                        {
                            foreach (aaDataSource dataSource in expression.m_dataSourceList)
                            {
                                if (dataSource.DataSourceType == aaDataSourceType.ExternalReference)
                                    info.Attributes.Add(dataSource.DataSourceTag);
                            }
                        }
                    }
                }
                aaGraphicContainer inner = element as aaGraphicContainer;
                if (inner != null)
                    CompileElements(inner, compiler, compiledData);
            }
        }
    }
}
