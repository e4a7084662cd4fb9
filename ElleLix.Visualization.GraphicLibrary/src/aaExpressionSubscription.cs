namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// The subscription of the expressions a well-known client control holds: it tells the worst
    /// state and quality among them.
    /// </summary>
    internal class aaExpressionSubscription : IExpressionSubscription
    {
        private readonly aaEmbeddedClientControl m_owner;

        internal aaExpressionSubscription(aaEmbeddedClientControl owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Returns true when one of the expressions is in error or its data is not good.
        /// </summary>
        internal bool GetStatusSimple(ref aaErrorState p_aaErrorState, ref aaQuality p_quality)
        {
            bool hasStatus = false;
            List<IExpression> expressions = m_owner.GetIExpressionFromWKCC();
            if (expressions != null)
            {
                foreach (IExpression expression in expressions)
                {
                    aaExpression aaexpression = expression as aaExpression;
                    if (aaexpression != null && aaexpression.GetStatusSimple(ref p_aaErrorState, ref p_quality))
                        hasStatus = true;
                }
            }
            return hasStatus;
        }
    }
}
