namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Collects the error texts of a compile. With no error list the errors go to the compiled
    /// objects themselves. The errors of a part that does not name itself (a client control) get a
    /// prefix naming it, or, when each element's errors are shown on their own, are taken per
    /// element into the individual infos.
    /// </summary>
    public class aaCompiledData
    {
        private string m_prefix;
        private int m_prefixStart;
        private int m_retrievedCount;

        public aaCompiledData(bool collectErrors)
        {
            if (collectErrors)
                Errors = new ArrayList();
        }

        public ArrayList Errors { get; set; }

        /// <summary>
        /// True when the errors of each element are shown on their own, labelled by the element.
        /// </summary>
        public bool ShowIndividualCompiledInfo { get; set; }

        /// <summary>
        /// What was found part by part (aaIndividualCompiledInfo), when each element's errors are
        /// shown on their own.
        /// </summary>
        public ArrayList IndividualCompiledInfos { get; } = new ArrayList();

        /// <summary>
        /// The errors added from now on get the prefix; null ends the prefix.
        /// </summary>
        public void SetPrefix(string prefix)
        {
            if (m_prefix != null && Errors != null)
            {
                for (int i = m_prefixStart; i < Errors.Count; i++)
                    Errors[i] = m_prefix + Errors[i];
            }
            m_prefix = prefix;
            m_prefixStart = Errors != null ? Errors.Count : 0;
        }

        /// <summary>
        /// Takes the errors added since the last call as the part's own; when each element's
        /// errors are shown on their own, they go into a new individual info, which is returned
        /// (else null).
        /// </summary>
        public aaIndividualCompiledInfo RetriveIndividualInfos(aaGraphicElement element, string hierarchicalName, aaAnimationType animationType,
                                                               aaScriptType scriptType, string scriptName, bool isScript, bool isWarning)
        {
            if (Errors == null)
                return null;
            aaIndividualCompiledInfo info = null;
            if (ShowIndividualCompiledInfo)
            {
                info = new aaIndividualCompiledInfo
                {
                    Name = hierarchicalName, GraphicElement = element, AnimationType = animationType, ScriptType = scriptType,
                    AddionalTypeInfo = isScript && scriptType == aaScriptType.Unknown ? scriptName : null,
                    IsContainerScript = isScript && element is aaGraphicContainer
                };
                for (int i = m_retrievedCount; i < Errors.Count; i++)
                    info.Errors.Add(Errors[i]);
                IndividualCompiledInfos.Add(info);
            }
            m_retrievedCount = Errors.Count;
            return info;
        }
    }
}
