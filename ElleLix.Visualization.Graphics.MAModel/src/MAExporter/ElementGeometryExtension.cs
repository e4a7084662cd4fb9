namespace ElleLix.Visualization.Graphics.MAExporter
{
    using System;
    using System.Globalization;
    using System.Linq;
    using ElleLix.Visualization.Graphics.Animator;
    using ElleLix.Visualization.Graphics.CoreTypes;
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Services.RuntimeData.TableBase;

    /// <summary>
    /// The names and geometry of graphic elements as the mobile-access client takes them.
    /// </summary>
    public static class ElementGeometryExtension
    {
        /// <summary>
        /// The property a property reference names, upper case: "Group1.Arc1.StartAngle" gives "STARTANGLE".
        /// </summary>
        public static string GetPropertyName(string referenceString)
        {
            return referenceString.Substring(referenceString.LastIndexOf('.') + 1).ToUpperInvariant();
        }

        /// <summary>
        /// The reference name of a symbol: its name without the instance ("Galaxy!Tank1.Overview"
        /// gives "Tank1.Overview").
        /// </summary>
        public static string GetSymbolReferenceName(string symbolReferenceString)
        {
            return symbolReferenceString.Substring(symbolReferenceString.IndexOf('!') + 1).Trim();
        }

        /// <summary>
        /// Applies the text of every animation of the graphic and of its embedded symbols again,
        /// each on its own, so that one that fails leaves the others.
        /// </summary>
        public static void ApplyStringOverrideForAll(GraphicContainer container, CultureInfo culture)
        {
            foreach (Animation animation in ((AnimationTable)container.GetTable(TableType.AnimationsTable)).Items)
            {
                try
                {
                    animation.Apply();
                }
                catch (Exception e)
                {
                    ElleLix.Diagnostics.Logger.LogTrace(() => "[ElementGeometryExtension] " + animation.GraphicElement + ": " + e.Message);
                }
            }

            foreach (GraphicElement element in ((GraphicElementsTable)container.GetTable(TableType.Model_GraphicElementsTable)).Items)
            {
                var symbol = element as SymbolElement;
                if (symbol != null)
                {
                    ApplyStringOverrideForAll(symbol.SymbolContainer, culture);
                }
            }
        }

        /// <summary>
        /// The value rounded to 4 decimals, as the client's HTML takes numbers.
        /// </summary>
        public static double ToHtmlDecimal(this double value)
        {
            return Math.Round(value, 4);
        }

        /// <summary>
        /// "M11,M12,M21,M22,OffsetX,OffsetY" of the matrix with the offsets moved by
        /// <paramref name="offsetX"/> and <paramref name="offsetY"/>.
        /// </summary>
        public static string GetMatrixParametersString(this Matrix matrix, double offsetX, double offsetY)
        {
            return string.Join(",", new[] { matrix.M11, matrix.M12, matrix.M21, matrix.M22, matrix.OffsetX + offsetX, matrix.OffsetY + offsetY }
                .Select(number => number.ToHtmlDecimal().ToString(CultureInfo.InvariantCulture)));
        }
    }
}
