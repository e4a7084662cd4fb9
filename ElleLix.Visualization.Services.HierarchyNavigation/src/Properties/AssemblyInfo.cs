using System.Runtime.CompilerServices;

// The navigation window makes its view model (WPF does not run under Mono); the tests make it as the window does.
[assembly: InternalsVisibleTo("ElleLix.Visualization.Services.HierarchyNavigation.Tests")]
