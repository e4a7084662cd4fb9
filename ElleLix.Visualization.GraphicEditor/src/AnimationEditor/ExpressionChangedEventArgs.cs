using System;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The text of an expression field changed.
    /// </summary>
    public class ExpressionChangedEventArgs : EventArgs
    {
        public ExpressionChangedEventArgs(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; private set; }
    }
}
