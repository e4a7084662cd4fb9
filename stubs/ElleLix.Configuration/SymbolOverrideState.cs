// Stand-in for the configuration side (ElleLix.Configuration.GalaxyGraphics), which is not part of this repository: the overrides of one object gathered from its settings.
namespace ElleLix.Configuration.GalaxyGraphics
{
    using System;
    using System.Collections.Generic;
    using ElleLix.Configuration.ObjectWizard;

    /// <summary>
    /// Gathers the symbol settings of one object into its overrides, one per symbol; a later
    /// setting of a symbol replaces the earlier one.
    /// </summary>
    public class SymbolOverrideState
    {
        private readonly List<SymbolOverride> m_symbolOverrides = new List<SymbolOverride>();

        public List<SymbolOverride> SymbolOverrides
        {
            get { return m_symbolOverrides; }
        }

        public void AddSymbolOverride(SymbolSetting setting)
        {
            m_symbolOverrides.RemoveAll(s => string.Equals(s.Name, setting.Symbol_Name, StringComparison.OrdinalIgnoreCase));
            m_symbolOverrides.Add(new SymbolOverride { Name = setting.Symbol_Name, HashCode = setting.Hash_Code });
        }
    }
}
