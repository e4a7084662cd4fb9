// Stand-in for the native screen-task compiler's ExpressionInfo: one expression with its range expressions.
namespace ScreenTaskWrapper
{
    public class ExpressionInfo
    {
        public int Id { get; set; }
        public string Expression { get; set; }
        public string Context { get; set; }
        public int Security { get; set; }
        public bool Writable { get; set; }
        public int MinId { get; set; } = -1;
        public string MinExpression { get; set; }
        public string MinContext { get; set; }
        public int MaxId { get; set; } = -1;
        public string MaxExpression { get; set; }
        public string MaxContext { get; set; }
    }
}
