using ElleLix.Visualization.Client.Common.Helper;
using MaterialDesignColors;
using Microsoft.Expression.Interactivity.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace ElleLix.Visualization.CommonUI.Themes
{
    /// <summary>
    /// Response to the dark-light theme and palette theme changes.
    /// </summary>
    public class PaletteSelectorViewModel : INotifyPropertyChanged
    {
        private FrameworkElement control;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaletteSelectorViewModel"/> class.
        /// </summary>
        public PaletteSelectorViewModel()
        {
            // subscribe to the IsDarkChanged event; the handler holds this view model weakly and
            // leaves the event once the view model is gone.
            var weakSelf = new WeakReference<PaletteSelectorViewModel>(this);
            EventHandler isDarkChanged = null;
            isDarkChanged = (sender, e) =>
            {
                // With no control, only events raised with a null sender match, which ties this
                // view model to app-wide changes. With a control, only that element's changes
                // count.
                PaletteSelectorViewModel self;
                if (!weakSelf.TryGetTarget(out self))
                {
                    ThemeHelper.IsDarkChanged -= isDarkChanged;
                }
                else if (sender == self.control)
                {
                    self.RaisePropertyChanged(nameof(self.IsDark));
                }
            };
            ThemeHelper.IsDarkChanged += isDarkChanged;

            // set the default themed control.
            this.control = null;

            // set command
            this.ToggleBaseCommand = new ActionCommand(o =>
            {
                // The command parameter must be a non-null bool; otherwise the cast throws.
                this.ApplyBase((bool)o);
            });

            this.ApplyPrimaryCommand = new ActionCommand(o =>
            {
                // A parameter that is not a Swatch becomes null, and ApplyPrimary then throws on
                // swatch.Name. The same applies to ApplyAccentCommand.
                this.ApplyPrimary(o as Swatch);
            });

            this.ApplyAccentCommand = new ActionCommand(o =>
            {
                this.ApplyAccent(o as Swatch);
            });
        }

        /// <summary>
        /// Event will trigger when the property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the command called when toggle button changed.
        /// </summary>
        public ICommand ToggleBaseCommand { get; }

        /// <summary>
        /// Gets a collection of available swatches.
        /// </summary>
        public IEnumerable<Swatch> Swatches
        {
            get
            {
                return ThemeHelper.Swatches;
            }
        }

        /// <summary>
        /// Gets the command called when applying the primary change
        /// </summary>
        public ICommand ApplyPrimaryCommand { get; }

        /// <summary>
        /// Gets the command called when applying the accent change
        /// </summary>
        public ICommand ApplyAccentCommand { get; }

        /// <summary>
        /// Gets or sets the themed control.
        /// </summary>
        public FrameworkElement Control
        {
            get
            {
                return this.control;
            }

            set
            {
                // There is no equality check, so every assignment raises both notifications.
                // IsDark is raised too because its value depends on which control is set.
                this.control = value;
                this.RaisePropertyChanged();
                this.RaisePropertyChanged(nameof(this.IsDark));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the theme is dark.
        /// </summary>
        public bool IsDark
        {
            get
            {
                if (this.control != null)
                {
                    // A null result means no theme is set; it is shown as light.
                    return ThemeHelper.GetIsDark(this.control) ?? false;
                }
                else
                {
                    return ThemeHelper.IsDarkTheme ?? false;
                }
            }

            set
            {
                // Nothing is stored here. The getter reads the state back from ThemeHelper, so the
                // notification reports whatever ThemeHelper now returns.
                this.ApplyBase(value);
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="prop">The changed property</param>
        internal void RaisePropertyChanged([CallerMemberName] string prop = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(prop));
        }

        /// <summary>
        /// Apply dark-light theme change.
        /// </summary>
        /// <param name="isDark">To indicate whether the theme is dark.</param>
        private void ApplyBase(bool isDark)
        {
            // With a control, the setting goes onto that element. Without one, the app-wide Change
            // method is called, and the control argument in that branch is always null.
            if (this.control != null)
            {
                ThemeHelper.SetIsDark(this.control, isDark);
            }
            else
            {
                ThemeHelper.ChangeLightDark(isDark, this.control);
            }
        }

        /// <summary>
        /// Apply primary palette color change.
        /// </summary>
        /// <param name="swatch">Theme name.</param>
        private void ApplyPrimary(Swatch swatch)
        {
            if (this.control != null)
            {
                // swatch must be non-null here, because its Name is read without a check.
                ThemeHelper.SetPrimaryTheme(this.control, swatch.Name);
            }
            else
            {
                ThemeHelper.ChangePrimaryTheme(swatch.Name, this.control);
            }
        }

        /// <summary>
        /// Apply accent palette color change.
        /// </summary>
        /// <param name="swatch">Theme name.</param>
        private void ApplyAccent(Swatch swatch)
        {
            if (this.control != null)
            {
                ThemeHelper.SetAccentTheme(this.control, swatch.Name);
            }
            else
            {
                ThemeHelper.ChangeAccentTheme(swatch.Name, this.control);
            }
        }
    }
}
