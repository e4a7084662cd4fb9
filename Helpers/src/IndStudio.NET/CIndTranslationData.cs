namespace IndStudio.NET
{
    /// <summary>
    /// Native translation data of IndStudio.dll: source and target language and the list of languages, in order.
    /// </summary>
    public unsafe struct CIndTranslationData
    {
        public int m_source;
        public int m_target;
        public CIndTranslationLanguage* m_first;
    }
}
