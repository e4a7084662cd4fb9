// Stand-in for MaterialDesignColors.Swatch: a named palette, with an accent palette or without.
namespace MaterialDesignColors
{
    public class Swatch
    {
        public Swatch(string name, bool isAccented)
        {
            Name = name;
            IsAccented = isAccented;
        }

        public string Name { get; }

        public bool IsAccented { get; }
    }
}
