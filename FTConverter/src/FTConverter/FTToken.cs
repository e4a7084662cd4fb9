/*
 * A lexical token that records its kind, its text and an integer position, kept in public fields
 * set by the three-argument constructor or assigned after the empty one.
 */
using System;

namespace FTConverter
{
    class FTToken
    {
        public enum Type
        {
            oper = 0, tag = 1, number = 2, identif = 3, IF = 5, THEN = 6, ELSE = 7,
            l_par = 8, r_par = 9, func = 10, questionMark = 11, not = 12, STRING = 13
        }

        public Type m_nType;
        public string m_sText;
        public int m_nPos;

        public FTToken() { }
        public FTToken(Type nType, string sText, int nPos)
        {
            m_nType = nType;
            m_sText = sText;
            m_nPos = nPos;
        }
    }
}
