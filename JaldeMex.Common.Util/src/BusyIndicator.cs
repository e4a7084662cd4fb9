/*
 * A lookless spinning busy control. The static constructor registers HaloVisibility and points the
 * default style key at this type, so the theme style for BusyIndicator supplies the template. It
 * also creates one RotateTransform and starts it turning forever. Every instance shares that
 * SpinTransform, so anything using it spins in step and no per-instance animation is ever started.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace JaldeMex.Common.Util
{
    public class BusyIndicator : Control
    {
        public static readonly DependencyProperty HaloVisibilityProperty;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "WPF OverrideMetadata pattern")]
        static BusyIndicator()
        {
            HaloVisibilityProperty = DependencyProperty.Register(
                "HaloVisibility",
                typeof(Visibility),
                typeof(BusyIndicator),
                new PropertyMetadata(Visibility.Hidden));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(BusyIndicator), new FrameworkPropertyMetadata(typeof(BusyIndicator)));

            SpinTransform = new RotateTransform();
            // One full turn, from 0 to 360 degrees, each second; Forever restarts at 0, so the
            // angle repeatedly runs 0 to 360.
            var doubleAnimation = new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(1.0)))
                                      {
                                          RepeatBehavior = RepeatBehavior.Forever
                                      };
            SpinTransform.BeginAnimation(RotateTransform.AngleProperty, doubleAnimation);
        }

        /// <summary>
        /// Shared by every BusyIndicator; the private setter means only the static constructor
        /// assigns it.
        /// </summary>
        public static RotateTransform SpinTransform { get; private set; }

        public Visibility HaloVisibility
        {
            get { return (Visibility)GetValue(HaloVisibilityProperty); }
            set { SetValue(HaloVisibilityProperty, value); }
        }

        /// <summary>
        /// Returns a peer so the control is exposed to UI Automation.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new BusyIndicatorAutomationPeer(this);
        }

        private sealed class BusyIndicatorAutomationPeer : FrameworkElementAutomationPeer
        {
            public BusyIndicatorAutomationPeer(FrameworkElement owner)
                : base(owner)
            {
            }
        }
    }
}
