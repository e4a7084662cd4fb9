using System.Windows;
using System.Windows.Controls;

namespace ElleLix.Visualization.CommonUI.Themes
{
    /// <summary>
    /// Interaction logic for PaletteSelectorControl.xaml.
    /// </summary>
    public partial class PaletteSelectorControl : UserControl
    {
        /// <summary>
        /// Define a XAML used DependencyProperty as themed control.
        /// </summary>
        private static readonly DependencyProperty ThemedControlPropertyValue =
            DependencyProperty.Register(
                "ThemedControl",
                typeof(FrameworkElement),
                typeof(PaletteSelectorControl),
                new PropertyMetadata(
                    null,
                    (obj, e) =>
                    {
                        // Changes are forwarded only while the DataContext is a
                        // PaletteSelectorViewModel. If the DataContext is replaced with another
                        // type, ThemedControl stops reaching the view model.
                        if (e.NewValue != e.OldValue && obj is PaletteSelectorControl control && control.DataContext != null)
                        {
                            if (control.DataContext is PaletteSelectorViewModel vm)
                            {
                                vm.Control = e.NewValue as FrameworkElement;
                            }
                        }
                    }));

        /// <summary>
        /// Initializes a new instance of the <see cref="PaletteSelectorControl" /> class.
        /// </summary>
        public PaletteSelectorControl()
        {
            // The DataContext is set before InitializeComponent so that XAML bindings find the
            // view model right away. ThemedControl is still at its default of null here; a value
            // set later arrives through the property callback.
            this.DataContext = new PaletteSelectorViewModel { Control = this.ThemedControl };
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the DependencyProperty of themed control.
        /// </summary>
        public static DependencyProperty ThemedControlProperty
        {
            get
            {
                return ThemedControlPropertyValue;
            }
        }

        /// <summary>
        /// Gets or sets a themed control.
        /// </summary>
        public FrameworkElement ThemedControl
        {
            // use attached property to get the attached control.
            get
            {
                return this.GetValue(ThemedControlProperty) as FrameworkElement;
            }

            set
            {
                this.SetValue(ThemedControlProperty, value);
            }
        }
    }
}
