using System.Runtime.CompilerServices;

// The graphic editor works on the library's internal members (animation expressions, element
// state); the tests work on them the way the editor does.
[assembly: InternalsVisibleTo("ElleLix.Visualization.GraphicEditor")]
[assembly: InternalsVisibleTo("ElleLix.Visualization.GraphicLibrary.Tests")]
