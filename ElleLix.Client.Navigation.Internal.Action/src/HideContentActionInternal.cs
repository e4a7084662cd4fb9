using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ElleLix.Client.CommonCore;
using ElleLix.Client.CommonTypes;
using ElleLix.Client.Navigation.Action;
using ElleLix.Client.ViewApp.CommonTypes;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Client.Common;
using ElleLix.Visualization.SymbolsMetadata;

namespace ElleLix.Client.Navigation.Internal.Action
{
    /// <summary>
    /// Represents the <see cref="HideContentAction"/> available for internal use.
    /// </summary>
    public class HideContentActionInternal : HideContentAction
    {
        /// <summary>
        /// Gets the application specific identifier of this <see cref="HideContentActionInternal"/>.
        /// </summary>
        /// <value>The action type.</value>
        public override string ActionType
        {
            get
            {
                // This is the assembly-qualified form, the shape that Type.GetType accepts: the
                // full type name, a comma, then the assembly name. Both parts must change together
                // if the class or assembly is renamed.
                return "ElleLix.Client.Navigation.Internal.Action.HideContentActionInternal, " +
                    "ElleLix.Client.Navigation.Internal.Action";
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public override string Value { get; set; }

        /// <summary>
        /// Determines whether [can execute].
        /// </summary>
        /// <returns>The value indicating whether the action can be executed.</returns>
        public override bool CanExecute()
        {
            // No precondition is checked here. A missing service only makes Execute do nothing.
            return true;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A deep copy of the current <see cref="HideContentActionInternal"/>.</returns>
        public override NavigationAction Clone()
        {
            return new HideContentActionInternal()
            {
                PaneName = this.PaneName,
                ScreenName = this.ScreenName,
                Value = this.Value,
                MultiContentNames = this.MultiContentNames?.ToList()
            };
        }

        /// <summary>
        /// Executes the current <see cref="HideContentActionInternal" />.
        /// </summary>
        /// <param name="parameters">The action parameters.</param>
        /// <exception cref="ElleLix.Client.Navigation.Action.NavigationActionException">
        /// A failure prevented successful execution.
        /// </exception>
        public override void Execute(ActionParameters parameters)
        {
            IShowContent showContentService = null;
            string layoutId = null;
            // This starts empty, but becomes null when a PanePath entry is present and is not a
            // string, because of the as cast below.
            string panePath = string.Empty;

            if (parameters != null)
            {
                if (parameters.ContainsKey("LayoutId"))
                {
                    // ToString lets the layout id arrive as any object type. A null entry leaves
                    // layoutId null, and so does a missing key.
                    layoutId = parameters["LayoutId"]?.ToString();
                }

                if (parameters.ContainsKey("PanePath"))
                {
                    panePath = parameters["PanePath"] as string;
                }
            }

            // The direct cast throws InvalidCastException when App.Application is not a
            // ViewApplication. A service that is not registered gives null, and then Execute
            // returns without clearing anything and without raising an error.
            showContentService =
                ((ElleLix.Client.ViewApp.ViewApplication)App.Application).GetService(typeof(IShowContent)) as
                IShowContent;
            // A non-empty MultiContentNames selects the ClearPane overload that takes the name
            // list. A null or empty list uses the overload without names.
            if (this.MultiContentNames != null && this.MultiContentNames.Any())
            {
                if (showContentService != null)
                {
                    showContentService.ClearPane(layoutId, this.PaneName, this.MultiContentNames, panePath, true);
                }
            }
            else if (showContentService != null)
            {
                showContentService.ClearPane(layoutId, this.PaneName, true, panePath);
            }
        }

        /// <summary>
        /// Loads the <see cref="HideContentActionInternal"/> using the specified reader and version.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> instance to read from.</param>
        /// <param name="version">The version of the <see cref="BinaryReader"/> object.</param>
        public override void Load(BinaryReader reader, int version)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads the <see cref="HideContentActionInternal"/> using the specified XML element and version.
        /// </summary>
        /// <param name="navigationAction">
        /// The <see cref="XElement"/> object containing the serialized action to load.
        /// </param>
        /// <param name="version">The version of the <see cref="XElement"/>.</param>
        public override void Load(XElement navigationAction, int version)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads the <see cref="HideContentActionInternal"/> using the specified reader, version and references.
        /// </summary>
        /// <param name="reader">The <see cref="BinaryReader"/> instance to read from.</param>
        /// <param name="version">The version of the <see cref="BinaryReader"/> object.</param>
        /// <param name="references">The value references.</param>
        public override void Load(BinaryReader reader, int version, IVisualElementReferenceList references)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Loads the references.
        /// </summary>
        /// <param name="references">The value references.</param>
        public override void LoadReferences(IVisualElementReferenceList references)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the <see cref="HideContentActionInternal"/> using the specified writer.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> instance to save to.</param>
        public override void Save(BinaryWriter writer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the specified writer.
        /// </summary>
        /// <param name="navigationAction">The <see cref="XElement"/> instance to save to.</param>
        public override void Save(XElement navigationAction)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the <see cref="HideContentActionInternal"/> using the specified writer and value references.
        /// </summary>
        /// <param name="writer">The <see cref="BinaryWriter"/> instance to save to.</param>
        /// <param name="references">The value references.</param>
        public override void Save(BinaryWriter writer, IVisualElementReferenceList references)
        {
            throw new NotImplementedException();
        }
    }
}
