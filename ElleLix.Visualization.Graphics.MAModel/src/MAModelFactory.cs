using ElleLix.Graphics.SkiaBounds;
using ElleLix.Visualization.Graphics.MACommon;
using ElleLix.Visualization.Graphics.Model;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace ElleLix.Visualization.Graphics.MAModel
{
    /// <summary>
    /// Factory for instances of IMAContainer.
    /// </summary>
    internal class MAModelFactory
    {
        #region Singleton methods

        /// <summary>
        /// A static member to hold the singleton instance.
        /// </summary>
        private static MAModelFactory instance;

        /// <summary>
        /// Gets the singleton instance of MAModelFactory. The instance is created on first access.
        /// </summary>
        internal static MAModelFactory Instance
        {
            // No lock is taken, so concurrent first access may create more than one instance. The
            // factory has no instance fields, so the instances carry no state.
            get
            {
                if (instance == null)
                {
                    instance = new MAModelFactory();
                }

                return instance;
            }
        }

        #endregion Singleton methods
        
        /// <summary>
        /// Creates specific IMAContainer based on given symbol name.
        /// If the symbol or the instance is a Layout or a Screen, return a new ScreenContainer.
        /// Otherwise, return a DisplayContainer.
        /// </summary>
        /// <param name="instance">The instance name.</param>
        /// <param name="symbol">URL to the primitive.</param>
        /// <param name="owningObject">Full tag name to the OwningObject of the widget.</param>
        /// <param name="customProperties">Custom properties to initialize widget properties.</param>
        /// <returns>New IMAContainer instance.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "customProperties"),
        SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "symbol"),
        SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "owningObject"),
        SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "instance"),
        SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public IMAContainer Create(string instance, string symbol, string owningObject = null, Collection<CustomPropertyData> customProperties = null)
        {
            // symbol must be non-null, or StartsWith throws; instance may be null or empty.
            // Matching is by case-insensitive prefix, and both the "::" and "!" forms are
            // accepted. Layout and Screen are checked on either argument and take precedence over
            // every other rule.
            if (symbol.StartsWith("Layout::", System.StringComparison.OrdinalIgnoreCase)
                || symbol.StartsWith("Screen::", System.StringComparison.OrdinalIgnoreCase)
                || symbol.StartsWith("Layout!", System.StringComparison.OrdinalIgnoreCase)
                || symbol.StartsWith("Screen!", System.StringComparison.OrdinalIgnoreCase)
                || (!string.IsNullOrEmpty(instance)
                    && (instance.StartsWith("Layout::", System.StringComparison.OrdinalIgnoreCase)
                    || instance.StartsWith("Screen::", System.StringComparison.OrdinalIgnoreCase)
                    || instance.StartsWith("Layout!", System.StringComparison.OrdinalIgnoreCase)
                    || instance.StartsWith("Screen!", System.StringComparison.OrdinalIgnoreCase)))
                )
            {
                // Return MAModel.ScreenContainer instance
                return new ScreenContainer();
            }

            // AppInstance and MultiWindow are matched on symbol only.
            if (symbol.StartsWith("AppInstance::", System.StringComparison.OrdinalIgnoreCase)
                || symbol.StartsWith("AppInstance!", System.StringComparison.OrdinalIgnoreCase))
            {
                // Return MAModel.AppInstanceContainer instance
                return new AppInstanceContainer();
            }

            if (symbol.StartsWith("MultiWindow::", System.StringComparison.OrdinalIgnoreCase)
                || symbol.StartsWith("MultiWindow!", System.StringComparison.OrdinalIgnoreCase))
            {
                // Its should be a root Contaioner
                return new AppInstanceContainer();
            }

            // Return MAModel.DisplayContainer instance
            if (MAApp.IsEdgeClient)
            {
                // The edge container's constructor throws when the edge client's Init cannot be
                // resolved, so Create propagates that exception. owningObject and customProperties
                // are not used when choosing the type.
                return new EdgeDisplayContainer(new ElleLix.Graphics.SkiaBounds.SkiaBoundsCalculator());
            }
            else
            {
                return new MADisplayContainer(new SkiaBoundsCalculator());
            }
        }
    }
}
