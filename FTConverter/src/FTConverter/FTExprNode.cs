/*
 * A node of an expression tree: it holds a kind from ExprType, a text value and an ordered list of
 * child nodes added one at a time and read back by position.
 */
using System.Collections.Generic;

namespace FTConverter
{
    class FTExprNode
    {
        public enum ExprType {
            empty = 0, number = 1, tag = 2, STRING = 3, IF = 4, THEN = 5, ELSE = 6, not = 7,
            questionMark = 8, func = 9, par = 10, T0 = 11, T1 = 12, T2 = 13, T3 = 14, T4 = 15, T5 = 16, T6 = 17
        };
        private ExprType m_nType;
        private string m_sValue;
        List<FTExprNode> m_pSubNode;
        public FTExprNode(ExprType nType, string sValue = "")
        {
            m_nType = nType;
            m_sValue = sValue;
            m_pSubNode = new List<FTExprNode>();
        }

        /// <summary>
        /// Each call appends, so the first node added is read back at index 0, the second at index
        /// 1, and so on.
        /// </summary>
        public void SetSubNode(ref FTExprNode pNode)
        {
            m_pSubNode.Add(pNode);
        }

        public FTExprNode GetSubNode(int index)
        {
            // Indexes outside 0 to 2 give null, but an index in that range with no child added
            // there still throws from the list indexer.
            if (index < 0 || index > 2)
            {
                return null;
            }
            return m_pSubNode[index];
        }

        public ExprType GetExprType()
        {
            return m_nType;
        }

        public string GetValue()
        {
            return m_sValue;
        }
    }
}
