/*
 * Undo unit for the overridden wizard options of an embedded symbol wizard container. Do reads the
 * container's current overrides, applies the stored set through OverrideSymbolWizardOptions and
 * registers a command that holds the previous set. The two states then alternate on undo and redo.
 */
using System;
using System.Collections.Generic;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// This class stores the overriden parameters of the wizard symbol property in the overridenWizardProperties dictionary 
    /// so that they can be restored for undo/redo operation
    /// </summary>
    internal class aaEmbededWizardSymbolPropertiesCommand : aaBaseUndoUnit
    {
        protected Dictionary<String, String> overridenWizardProperties;

        private aaGraphicContainer embeddedSymbolWizard;
        
        internal aaEmbededWizardSymbolPropertiesCommand(Dictionary<String, String> overridenWizProperties, aaGraphicContainer embeddedSymbolWiz, string description)
            : base(description)
        {
            // The dictionary is copied, so later changes to the one passed in do not affect the
            // stored snapshot; a null argument makes the Dictionary constructor throw
            // ArgumentNullException.
            overridenWizardProperties = new Dictionary<string, string>(overridenWizProperties);
            embeddedSymbolWizard = embeddedSymbolWiz;
        }

        ~aaEmbededWizardSymbolPropertiesCommand() // did not override finalize since no un-managed/unsafe resource used
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        #region Methods

        public override void Dispose()
        {
            // Clears only this command's own copy, not the container's overrides.
            if (overridenWizardProperties != null)
            {
                overridenWizardProperties.Clear();
            }
            base.Dispose();
        }

        public override bool Do(aaUndoManager undoManager)
        {
            // Returns false without changing anything when the undo manager or the container is
            // missing, and true otherwise.
            if (undoManager != null && embeddedSymbolWizard != null)
            {
                Dictionary<string, string> currentOverridenWizardProperties = embeddedSymbolWizard.OverriddenWizardProperties;

                embeddedSymbolWizard.OverrideSymbolWizardOptions(overridenWizardProperties, true);


                aaEmbededWizardSymbolPropertiesCommand symbolPropertiesCommand = new aaEmbededWizardSymbolPropertiesCommand(currentOverridenWizardProperties, embeddedSymbolWizard, m_description);

                if (symbolPropertiesCommand != null)
                {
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
