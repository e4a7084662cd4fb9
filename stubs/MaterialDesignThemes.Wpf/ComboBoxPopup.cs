// Stand-in for MaterialDesignThemes.Wpf.ComboBoxPopup: the drop-down popup of a ComboBox, with a content template per position.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// Opens downwards: its child control takes <see cref="DownContentTemplate" />. The up and classic templates
    /// are kept for popups that open upwards or in classic mode, which this stand-in does not do.
    /// </summary>
    public class ComboBoxPopup : Popup
    {
        public static readonly DependencyProperty DownContentTemplateProperty = DependencyProperty.Register(
            nameof(DownContentTemplate), typeof(ControlTemplate), typeof(ComboBoxPopup),
            new PropertyMetadata(null, (d, e) => ((ComboBoxPopup)d).ApplyTemplateToChild()));

        public static readonly DependencyProperty UpContentTemplateProperty = DependencyProperty.Register(
            nameof(UpContentTemplate), typeof(ControlTemplate), typeof(ComboBoxPopup), new PropertyMetadata(null));

        public static readonly DependencyProperty ClassicContentTemplateProperty = DependencyProperty.Register(
            nameof(ClassicContentTemplate), typeof(ControlTemplate), typeof(ComboBoxPopup), new PropertyMetadata(null));

        public ControlTemplate DownContentTemplate
        {
            get { return (ControlTemplate)GetValue(DownContentTemplateProperty); }
            set { SetValue(DownContentTemplateProperty, value); }
        }

        public ControlTemplate UpContentTemplate
        {
            get { return (ControlTemplate)GetValue(UpContentTemplateProperty); }
            set { SetValue(UpContentTemplateProperty, value); }
        }

        public ControlTemplate ClassicContentTemplate
        {
            get { return (ControlTemplate)GetValue(ClassicContentTemplateProperty); }
            set { SetValue(ClassicContentTemplateProperty, value); }
        }

        protected override void OnOpened(System.EventArgs e)
        {
            ApplyTemplateToChild();
            base.OnOpened(e);
        }

        private void ApplyTemplateToChild()
        {
            if (Child is Control content && DownContentTemplate != null)
            {
                content.Template = DownContentTemplate;
            }
        }
    }
}
