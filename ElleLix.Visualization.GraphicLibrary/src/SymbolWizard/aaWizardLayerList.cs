namespace ElleLix.Visualization.GraphicLibrary.SymbolWizard
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ElleLix.Visualization.WizardOptions;

    /// <summary>
    /// The layers of a symbol wizard. It finds layers by name, keeps the default layers (those
    /// made for a wizard option) by option ID, and tells listeners when a layer property changes.
    /// </summary>
    public class aaWizardLayerList : List<aaWizardLayer>
    {
        private readonly aaWizardManager m_wizardManager;
        private readonly Dictionary<string, aaWizardLayer> m_layerAssociationMap = new Dictionary<string, aaWizardLayer>(StringComparer.CurrentCultureIgnoreCase);
        private readonly Dictionary<int, aaWizardLayer> m_defaultLayerMap = new Dictionary<int, aaWizardLayer>();

        public aaWizardLayerList(aaWizardManager wizardManager)
        {
            m_wizardManager = wizardManager;
        }

        /// <summary>
        /// Raised when a property of a layer changed: the layer, the property name, the old and
        /// the new value.
        /// </summary>
        public event Action<aaWizardLayer, string, object, object> LayerPropertyChanged;

        public new void Add(aaWizardLayer layer)
        {
            base.Add(layer);
            AddToLayerElementMap(layer);
            if (layer.OptionId != -1)
                AddDefaultLayerToMap(layer);
        }

        /// <summary>
        /// True when a layer of the given name (case ignored) is in the list.
        /// </summary>
        public bool FindLayer(string layerName)
        {
            return layerName != null && m_layerAssociationMap.ContainsKey(layerName);
        }

        internal void AddToLayerElementMap(aaWizardLayer layer)
        {
            if (!string.IsNullOrEmpty(layer.Name))
                m_layerAssociationMap[layer.Name] = layer;
        }

        internal void RemoveFromLayerAssociationMap(aaWizardLayer layer)
        {
            aaWizardLayer mapped;
            if (!string.IsNullOrEmpty(layer.Name) && m_layerAssociationMap.TryGetValue(layer.Name, out mapped) && mapped == layer)
                m_layerAssociationMap.Remove(layer.Name);
        }

        internal void AddDefaultLayerToMap(aaWizardLayer layer)
        {
            m_defaultLayerMap[layer.OptionId] = layer;
        }

        /// <summary>
        /// True for the ID of a default layer whose wizard option no longer exists.
        /// </summary>
        public bool IsDefaultOrpahnLayer(int optionId)
        {
            if (optionId == -1)
                return false;
            aaWizardOptionList options = m_wizardManager != null ? m_wizardManager.WizardOptionsList : null;
            if (options != null)
            {
                foreach (aaWizardOption option in options.WizardOptionMap.Values)
                {
                    if (option.OptionId == optionId)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Records, for each element, the layers it belongs to (key: the element, value: a list of
        /// the layers), so that the association can be given back when the removal is undone.
        /// </summary>
        public void ExtractLayerAssociationsForUndoRedo(Hashtable associations, List<aaGraphicElement> elements, AssociationElementType elementType)
        {
            if (associations == null || elements == null || elementType != AssociationElementType.GraphicElement)
                return;
            foreach (aaGraphicElement element in elements)
            {
                if (element == null)
                    continue;
                List<aaWizardLayer> layers = new List<aaWizardLayer>();
                foreach (aaWizardLayer layer in this)
                {
                    if (layer.GraphicElementIndexes.Contains(element.ElementID))
                        layers.Add(layer);
                }
                if (layers.Count > 0)
                    associations[element] = layers;
            }
        }

        /// <summary>
        /// Gives back associations recorded by ExtractLayerAssociationsForUndoRedo.
        /// </summary>
        public void RestoreLayerAssociationsForUndoRedo(Hashtable associations)
        {
            if (associations == null)
                return;
            foreach (DictionaryEntry entry in associations)
            {
                aaGraphicElement element = entry.Key as aaGraphicElement;
                List<aaWizardLayer> layers = entry.Value as List<aaWizardLayer>;
                if (element == null || layers == null)
                    continue;
                foreach (aaWizardLayer layer in layers)
                {
                    if (Contains(layer) && !layer.GraphicElementIndexes.Contains(element.ElementID))
                        layer.GraphicElementIndexes.Add(element.ElementID);
                }
            }
        }

        internal void OnLayerPropChanged(aaWizardLayer layer, string propertyName, object oldValue, object newValue)
        {
            Action<aaWizardLayer, string, object, object> handler = LayerPropertyChanged;
            if (handler != null)
                handler(layer, propertyName, oldValue, newValue);
        }
    }
}
