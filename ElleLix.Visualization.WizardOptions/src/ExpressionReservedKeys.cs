/*
 * Maps the upper-case operator words AND, OR and NOT to the symbols &, | and ! used in compiled
 * expressions.
 */
using System.Collections.Generic;

namespace ElleLix.Visualization.WizardOptions
{
    public static class ExpressionReservedKeys
    {
        internal static Dictionary<string, string> ReservedKeys = new Dictionary<string, string>
        {
            {"AND", "&"},
            {"OR", "|"},
            {"NOT", "!"}
        };
    }
}
