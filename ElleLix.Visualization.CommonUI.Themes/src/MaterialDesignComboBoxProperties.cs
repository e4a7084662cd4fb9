using MaterialDesignThemes.Wpf;
using MaterialDesignThemes.Wpf.Converters;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ElleLix.Visualization.CommonUI.Themes {
    /// <summary>
    /// Is used to hold controlTemplate properties for certain ComboBoxPopupPositions.
    /// The ControlTemplates are applied to the PopupContent and Presenter part of the ComboBoxPopup object.
    /// </summary>
    public static class MaterialDesignComboBoxProperties {
        /// <summary>
        /// Used to apply a <see cref="ControlTemplate"/> to the dropDown content part of the ComboBoxPopup control. 
        /// The content part is only visible if is defined as <see cref="ComboBoxPopupPosition.Down"/>.
        /// </summary>
        public static readonly DependencyProperty PopupDownTemplateOverrideProperty = DependencyProperty.RegisterAttached(
            "PopupDownTemplateOverride", typeof(ControlTemplate), typeof(MaterialDesignComboBoxProperties),
            new PropertyMetadata(null, OnPopupDownTemplateOverrideChanged));

        /// <summary>
        /// Used to apply a <see cref="ControlTemplate"/> to the dropUp content part of the ComboBoxPopup control. 
        /// The content part is only visible if is defined as <see cref="ComboBoxPopupPosition.Up"/>.
        /// </summary>
        public static readonly DependencyProperty PopupUpTemplateOverrideProperty = DependencyProperty.RegisterAttached(
            "PopupUpTemplateOverride", typeof(ControlTemplate), typeof(MaterialDesignComboBoxProperties),
            new PropertyMetadata(null, OnPopupUpTemplateOverrideChanged));

        /// <summary>
        /// Used to apply a <see cref="ControlTemplate"/> to the dropUp content part of the ComboBoxPopup control. 
        /// The content part is only visible if is defined as <see cref="ComboBoxPopupPosition.Down"/> and <see cref="ComboBoxPopup.IsClassicModeEnabled"/> is set to true.
        /// </summary>
        public static readonly DependencyProperty PopupDefaultTemplateOverrideProperty = DependencyProperty.RegisterAttached(
            "PopupDefaultTemplateOverride", typeof(ControlTemplate), typeof(MaterialDesignComboBoxProperties),
            new PropertyMetadata(null, OnPopupDefaultTemplateOverrideChanged));

        /// <summary>
        /// Set value to property <see cref="PopupDownTemplateOverrideProperty"/>
        /// </summary>
        /// <param name="element"><see cref="DependencyObject"/></param>
        /// <param name="template"><see cref="ControlTemplate"/></param>
        public static void SetPopupDownTemplateOverride(DependencyObject element, ControlTemplate template) {
            // Only the element is checked. A null template is stored and handed on to the popup
            // unchanged.
            if (element == null) {
                throw new ArgumentNullException("element");
            }

            element.SetValue(PopupDownTemplateOverrideProperty, template);
        }

        /// <summary>
        /// Get value from property <see cref="PopupDownTemplateOverrideProperty"/>
        /// </summary>
        /// <param name="element"><see cref="DependencyObject"/></param>
        /// <returns><see cref="ControlTemplate"/></returns>
        public static ControlTemplate GetPopupDownTemplateOverride(DependencyObject element) {
            if (element == null) {
                throw new ArgumentNullException("element");
            }

            return (ControlTemplate)element.GetValue(PopupDownTemplateOverrideProperty);
        }

        /// <summary>
        /// Set value to property <see cref="PopupUpTemplateOverrideProperty"/>
        /// </summary>
        /// <param name="element"><see cref="DependencyObject"/></param>
        /// <param name="template"><see cref="ControlTemplate"/></param>
        public static void SetPopupUpTemplateOverride(DependencyObject element, ControlTemplate template) {
            if (element == null) {
                throw new ArgumentNullException("element");
            }

            element.SetValue(PopupUpTemplateOverrideProperty, template);
        }

        /// <summary>
        /// Get value from property <see cref="PopupUpTemplateOverrideProperty"/>
        /// </summary>
        /// <param name="element"><see cref="DependencyObject"/></param>
        /// <returns><see cref="ControlTemplate"/></returns>
        public static ControlTemplate GetPopupUpTemplateOverride(DependencyObject element) {
            if (element == null) {
                throw new ArgumentNullException("element");
            }

            return (ControlTemplate)element.GetValue(PopupUpTemplateOverrideProperty);
        }

        /// <summary>
        /// Set value to property <see cref="PopupDefaultTemplateOverrideProperty"/>
        /// </summary>
        /// <param name="element"><see cref="DependencyObject"/></param>
        /// <param name="template"><see cref="ControlTemplate"/></param>
        public static void SetPopupDefaultTemplateOverride(DependencyObject element, ControlTemplate template) {
            if (element == null) {
                throw new ArgumentNullException("element");
            }

            element.SetValue(PopupDefaultTemplateOverrideProperty, template);
        }

        /// <summary>
        /// Get value from property <see cref="PopupDefaultTemplateOverrideProperty"/>
        /// </summary>
        /// <param name="element"><see cref="DependencyObject"/></param>
        /// <returns><see cref="ControlTemplate"/></returns>
        public static ControlTemplate GetPopupDefaultTemplateOverride(DependencyObject element) {
            if (element == null) {
                throw new ArgumentNullException("element");
            }

            return (ControlTemplate)element.GetValue(PopupDefaultTemplateOverrideProperty);
        }

        /// <summary>
        /// Callback for changes to the <see cref="PopupDownTemplateOverrideProperty"/>.
        /// </summary>
        /// <param name="obj"><see cref="DependencyObject"/> raising the change.</param>
        /// <param name="e"><see cref="DependencyPropertyChangedEventArgs"/></param>
        private static void OnPopupDownTemplateOverrideChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            // On anything other than a ComboBox the value is stored but has no effect.
            if (!(obj is ComboBox combobox)) {
                return;
            }

            // Every change to this property subscribes another MouseDown handler and resets the
            // width binding. Repeated changes on one ComboBox therefore add more close-on-click
            // handlers, which are never removed.
            TriggerActionWhenComboBoxPopupTemplateChanged((popup, template) => {
                if (popup != null) {
                    popup.DownContentTemplate = template;
                    SetWidthBindingToPopUp(popup, combobox);
                    // Any mouse press that reaches the popup unhandled closes the drop-down.
                    popup.MouseDown += (_, __) => {
                        combobox.IsDropDownOpen = false;
                    };
                }
            }, combobox, e.NewValue as ControlTemplate);
        }

        /// <summary>
        /// This binds the popup's Width, not MinWidth, to the ComboBox's ActualWidth. The value
        /// passes through MathConverter with 45 as the parameter. SetBinding replaces any earlier
        /// binding on Width, so repeated calls do not stack.
        /// </summary>
        private static void SetWidthBindingToPopUp(ComboBoxPopup popup, ComboBox combobox) {
            var widthBinding = new Binding {
                Source = combobox,
                Converter = new MathConverter(),
                ConverterParameter = 45,
                Path = new PropertyPath(nameof(ComboBox.ActualWidth)),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            BindingOperations.SetBinding(popup, ComboBoxPopup.WidthProperty, widthBinding);
        }

        /// <summary>
        /// Callback for changes to the <see cref="PopupUpTemplateOverrideProperty"/>.
        /// </summary>
        /// <param name="obj"><see cref="DependencyObject"/> raising the change.</param>
        /// <param name="e"><see cref="DependencyPropertyChangedEventArgs"/></param>
        private static void OnPopupUpTemplateOverrideChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            if (!(obj is ComboBox combobox)) {
                return;
            }

            TriggerActionWhenComboBoxPopupTemplateChanged((popup, template) => {
                if (popup != null) {
                    popup.UpContentTemplate = template;
                    SetWidthBindingToPopUp(popup, combobox);
                    popup.MouseDown += (_, __) => {
                        combobox.IsDropDownOpen = false;
                    };
                }
            }, combobox, e.NewValue as ControlTemplate);
        }

        /// <summary>
        /// Callback for changes to the <see cref="PopupDefaultTemplateOverrideProperty"/>.
        /// </summary>
        /// <param name="obj"><see cref="DependencyObject"/> raising the change.</param>
        /// <param name="e"><see cref="DependencyPropertyChangedEventArgs"/></param>
        private static void OnPopupDefaultTemplateOverrideChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
            if (!(obj is ComboBox combobox)) {
                return;
            }

            TriggerActionWhenComboBoxPopupTemplateChanged((popup, template) => {
                if (popup != null) {
                    popup.ClassicContentTemplate = template;
                    SetWidthBindingToPopUp(popup, combobox);
                    popup.MouseDown += (_, __) => {
                        combobox.IsDropDownOpen = false;
                    };
                }
            }, combobox, e.NewValue as ControlTemplate);
        }

        /// <summary>
        /// PART_Popup can only be found once the template is applied. Before Loaded the work is
        /// deferred, and after Loaded it runs immediately. If the part is missing or is not a
        /// ComboBoxPopup, nothing happens.
        /// </summary>
        private static void TriggerActionWhenComboBoxPopupTemplateChanged(Action<ComboBoxPopup, ControlTemplate> action, ComboBox combobox, ControlTemplate template) {
            if (combobox.IsLoaded) {
                if (combobox.Template.FindName("PART_Popup", combobox) is ComboBoxPopup popup) {
                    action.Invoke(popup, template);
                }
            } else {
                // The handler starts as null so the lambda can refer to itself when it
                // unsubscribes.
                RoutedEventHandler onLoaded = null;
                onLoaded = (_, __) => {
                    // Loaded can fire again, for example when the ComboBox is re-added to the
                    // visual tree. Unsubscribing first makes the deferred action run only once per
                    // registration.
                    combobox.Loaded -= onLoaded;
                    if (combobox.Template.FindName("PART_Popup", combobox) is ComboBoxPopup loadedPopup) {
                        action.Invoke(loadedPopup, template);
                    }
                };
                // Changes made before Loaded each register their own handler. All of them run in
                // order, so the last template wins, but each one still adds a MouseDown handler.
                combobox.Loaded += onLoaded;
            }
        }
    }
}
