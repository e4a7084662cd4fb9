namespace ElleLix.Visualization.GraphicLibrary.SymbolWizard
{
    using ElleLix.Visualization.WizardOptions;

    /// <summary>
    /// The wizard of a symbol: its options, the rule expressions of options and layers, and its
    /// layers, all scoped to the symbol's root container.
    /// </summary>
    public class aaWizardManager
    {
        private readonly aaGraphicContainer m_scopeContainer;
        private readonly aaWizardExpressionList m_wizardExpressionList;
        private readonly aaWizardOptionList m_wizardOptionsList;
        private readonly aaWizardLayerList m_wizardLayerList;

        public aaWizardManager(aaGraphicContainer scopeContainer)
        {
            m_scopeContainer = scopeContainer;
            m_wizardExpressionList = new aaWizardExpressionList();
            m_wizardOptionsList = new aaWizardOptionList(m_wizardExpressionList);
            m_wizardLayerList = new aaWizardLayerList(this);
        }

        /// <summary>
        /// The container whose elements, named scripts and custom properties the layers refer to.
        /// </summary>
        public aaGraphicContainer ScopeContainer
        {
            get { return m_scopeContainer; }
        }

        public aaWizardExpressionList WizardExpressionList
        {
            get { return m_wizardExpressionList; }
        }

        public aaWizardOptionList WizardOptionsList
        {
            get { return m_wizardOptionsList; }
        }

        public aaWizardLayerList WizardLayerList
        {
            get { return m_wizardLayerList; }
        }
    }
}
