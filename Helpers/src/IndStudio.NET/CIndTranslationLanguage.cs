namespace IndStudio.NET
{
    /// <summary>
    /// Native language entry of IndStudio.dll; m_hide is nonzero while the language is only hidden.
    /// </summary>
    public unsafe struct CIndTranslationLanguage
    {
        public uint m_LCID;
        public int m_hide;
        public CIndTranslationLanguage* m_next;
    }
}
