// Stand-in for MaterialDesignColors.SwatchesProvider: the swatches whose palette dictionaries this assembly holds.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace MaterialDesignColors
{
    public class SwatchesProvider
    {
        private const string PrimaryPrefix = "themes/recommended/primary/materialdesigncolor.";
        private const string AccentPrefix = "themes/recommended/accent/materialdesigncolor.";

        /// <summary>
        /// One swatch per primary dictionary (Themes/Recommended/Primary/MaterialDesignColor.{name}.xaml), in name
        /// order; it is accented when Accent/MaterialDesignColor.{name}.Accent.xaml is there too.
        /// </summary>
        public SwatchesProvider()
        {
            var names = new List<string>();
            var assembly = typeof(SwatchesProvider).Assembly;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources")))
            {
                foreach (DictionaryEntry entry in reader)
                {
                    names.Add((string)entry.Key);
                }
            }

            Swatches = names
                .Where(n => n.StartsWith(PrimaryPrefix) && n.EndsWith(".baml"))
                .Select(n => n.Substring(PrimaryPrefix.Length, n.Length - PrimaryPrefix.Length - ".baml".Length))
                .OrderBy(n => n)
                .Select(n => new Swatch(n, names.Contains(AccentPrefix + n + ".accent.baml")))
                .ToList();
        }

        public IEnumerable<Swatch> Swatches { get; }
    }
}
