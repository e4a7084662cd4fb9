namespace JaldeMex.Common.Util
{
    using System.Windows;

    public static class CommonResourceDictionary
    {
        /// <summary>
        /// Built once, so every lookup returns the same key for the style stored as a component
        /// resource of this type.
        /// </summary>
        private static readonly ComponentResourceKey HierarchicalViewModelContainerStyleKeyValue = new ComponentResourceKey(typeof(CommonResourceDictionary), "HierarchicalViewModelContainerStyle");

        /// <summary>
        /// Gets the <see cref="ComponentResourceKey"/> of the hierarchical view model container style
        /// </summary>
        public static ComponentResourceKey HierarchicalViewModelContainerStyleKey
        {
            get
            {
                return HierarchicalViewModelContainerStyleKeyValue;
            }
        }
    }
}
