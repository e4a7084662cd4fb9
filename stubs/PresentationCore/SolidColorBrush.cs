// Stand-in for System.Windows.Media.SolidColorBrush of WPF's PresentationCore (Mono has none): a brush of one colour.
namespace System.Windows.Media
{
    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }

        protected override Freezable CreateInstanceCore()
        {
            return new SolidColorBrush(this.Color);
        }
    }
}
