using System;
using System.Collections.Generic;
using ElleLix.Visualization.GraphicLibrary;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// This class stores the overriden parameters of the symbol property in the dictionary 
    /// so that they can be restored for undo/redo operation
    /// </summary>
    public class aaSymbolPropertiesCommand : aaBaseUndoUnit
    {
        /// <summary>
        /// A place holder store the overriddenwizard properties before the undo
        /// </summary>
        protected Dictionary<String, String> overridenWizardProperties;

        /// <summary>
        /// A place holder to store the symbol for which the command is generated
        /// </summary>
        private aaGraphicContainer symbol;

        /// <summary>
        /// A clone of the symbol's attribute manager, taken at construction. This snapshot is what
        /// Do restores.
        /// </summary>
        private aaGraphicAttributeManager graphicAttributes;
        
        /// <summary>
        /// Constructor
        /// creates and initalizes the dictionaries,symbol and assigns the description property
        /// </summary>
        /// <param name="overridenWizProperties"></param>
        /// <param name="symbol"></param>
        /// <param name="description">sets the description</param>
        internal aaSymbolPropertiesCommand(Dictionary<String, String> overridenWizProperties, aaGraphicContainer symbol, string description)
            : base(description)
        {
            // A null dictionary is allowed; Do then leaves the wizard options as they are.
            if (overridenWizProperties != null)
            {
                overridenWizardProperties = new Dictionary<string, string>(overridenWizProperties);
            }

            this.symbol = symbol;
            if (this.symbol != null && this.symbol.HasGraphicAttributeMgr)
            {
                graphicAttributes = this.symbol.GraphicAttributeMgr.Clone();
            }
        }

        ~aaSymbolPropertiesCommand() // did not override finalize since no un-managed/unsafe resource used
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        #region Methods

        /// <summary>
        /// Dispose this object
        /// </summary>
        public override void Dispose()
        {
            symbol = null;
            if (overridenWizardProperties != null)
            {
                overridenWizardProperties.Clear();
            }

            if (this.graphicAttributes != null)
            {
                // This is only reached while Do has not yet handed the clone to the symbol.
                this.graphicAttributes.Dispose();
                this.graphicAttributes = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Method that performs the sets the wizard properties to the object
        /// </summary>
        /// <param name="undoManager"></param>
        /// <returns></returns>
        public override bool Do(aaUndoManager undoManager)
        {
            if (undoManager != null && symbol != null)
            {
                Dictionary<string, string> currentOverridenWizardProperties = symbol.OverriddenWizardProperties; ;

                if (overridenWizardProperties != null)
                {
                    symbol.OverrideSymbolWizardOptions(overridenWizardProperties, true);
                }
                
                // The inverse must be built before the assignment below, so that its clone holds
                // the attributes being replaced.
                aaSymbolPropertiesCommand symbolPropertiesCommand = new aaSymbolPropertiesCommand(currentOverridenWizardProperties, symbol, m_description);

                // The clone is handed to the symbol, or null if the symbol had no manager at
                // construction.
                symbol.GraphicAttributeMgr = this.graphicAttributes;
                symbol.UpdateGraphicAttributeProperties();
                // Clearing the field stops Dispose from disposing the manager the symbol now uses.
                // A second Do on the same instance would therefore assign null.
                this.graphicAttributes = null;

                if (symbolPropertiesCommand != null)
                {
                    // If Add refuses the inverse, it is disposed, and so is its clone.
                    if (undoManager.Add(symbolPropertiesCommand) == false)
                    {
                        symbolPropertiesCommand.Dispose();
                    }
                    symbolPropertiesCommand = null;
                }

                return true;
            }

            return false;
        }

        #endregion
    }
}
