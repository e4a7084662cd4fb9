// Stand-in for Telerik UI for WPF: maps the library's XAML namespace onto the stand-in's control types.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
