/*
 * Groups symbols by the part of their name before the first '.' or '[' and merges what each group
 * produces into single dictionaries. Add sends each symbol to a SimilarTags keyed by that base
 * name, creating one with the shared source and PLC config the first time a name appears. GetTags
 * and GetStructures then walk every group and combine their results case-insensitively, keeping
 * only the first entry seen for a repeated key.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.Data;

namespace CSysTagProvider
{
    class CompressTags
    {
        private string _source;
        private PLCConfig _config;
        /// <summary>
        /// Uses the default case-sensitive comparer, so "Motor" and "motor" form separate groups
        /// even though the merged output treats their keys as equal.
        /// </summary>
        private Dictionary<string, SimilarTags> _similares = new Dictionary<string, SimilarTags>();

        public CompressTags(string source, PLCConfig config)
        {
            _source = source;
            _config = config;
        }

        /// <summary>
        /// Irá incluir um novo símbolo na lista de tags similares.
        /// </summary>
        /// <param name="symbol"></param>
        public void Add(SimpleSymbol symbol)
        {
            // Symbols sharing a base name, such as "Motor[1].Speed" and "Motor[2].Run" (both
            // giving "Motor"), land in the same group.
            string mainName = GetFirstPart(symbol.Name);
            if (_similares.ContainsKey(mainName)) 
            {
                SimilarTags similar = _similares[mainName];
                similar.AddSymbol(symbol);
            }
            else
            {
                // Each new group gets the same source and config passed to this object's
                // constructor.
                SimilarTags similar = new SimilarTags(_source, _config);
                similar.AddSymbol(symbol);
                _similares.Add(mainName, similar);
            }
        }


        /// <summary>
        /// Irá obter todas as tags similares.
        /// </summary>
        /// <returns>Uma lista de tags similares.</returns>
        public Dictionary<string, Tag> GetTags()
        {
            Dictionary<string, Tag> tags = new Dictionary<string, Tag>(StringComparer.InvariantCultureIgnoreCase);
            foreach (SimilarTags sim in _similares.Values)
            {
                Dictionary<string, Tag> similares = sim.GetSimilarTags();
                foreach (string key in similares.Keys)
                {
                    // An existing key, compared ignoring case, is skipped, so the group enumerated
                    // first keeps that entry.
                    if (!tags.ContainsKey(key))
                    {
                        tags.Add(key, similares[key]);
                    }
                }
            }
            return tags;
        }

        /// <summary>
        /// Irá obter todas as estruturas similares.
        /// </summary>
        /// <returns>Lista de estruturas similares.</returns>
        public Dictionary<string, Structure> GetStructures()
        {
            Dictionary<string, Structure> structures = new Dictionary<string, Structure>(StringComparer.InvariantCultureIgnoreCase);
            foreach (SimilarTags sim in _similares.Values)
            {
                Dictionary<string, Structure> similares = sim.GetSimilarStructures();
                foreach (string key in similares.Keys)
                {
                    // Same first-wins rule as GetTags, here for structure names.
                    if (!structures.ContainsKey(key))
                    {
                        structures.Add(key, similares[key]);
                    }
                }
            }
            return structures;
        }

        #region Funções Privadas de Auxilio

        private string GetFirstPart(string name)
        {
            string part = "";
            string[] sNames = name.Split('.');
            // Only the segment before the first '.' is scanned; a '[' at index 0 fails the pos > 0
            // test, so the whole segment, bracket included, is returned.
            int pos = sNames[0].IndexOf('[');
            if (pos > 0)
            {
                part = sNames[0].Substring(0, pos);
            }
            else
            {
                part = sNames[0];
            }
            return part;
        }
        #endregion
    }
}
