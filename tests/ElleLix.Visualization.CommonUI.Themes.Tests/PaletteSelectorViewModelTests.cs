/*
 * Tests the palette selector's view model for light/dark mode and primary/accent swatches. When
 * Control is set, changes apply to that element: its IsDark through ThemeHelper and its merged
 * resource dictionaries. Without a control, the application-wide theme changes. A view model
 * raises IsDark when the theme it follows changes. One test checks that a discarded view model can
 * still be collected while a live one keeps hearing about application-wide changes.
 */
using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Threading;
using System.Windows;
using ElleLix.Visualization.Client.Common.Helper;
using ElleLix.Visualization.CommonUI.Themes;
using MaterialDesignColors;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.CommonUI.Themes.Tests
{
    /// <summary>
    /// The palette selector's view model, as PaletteSelectorControl binds it: light/dark and the swatches, for the
    /// whole application or for one themed control.
    /// </summary>
    [TestClass]
    public class PaletteSelectorViewModelTests
    {
        /// <summary>
        /// Reading PackUriHelper runs its static setup, which registers the scheme; the assertion
        /// gives that read a use.
        /// </summary>
        [ClassInitialize]
        public static void RegisterPackScheme(TestContext context)
        {
            // A WPF application registers the pack:// scheme on start; here no application runs.
            Assert.AreEqual("pack", PackUriHelper.UriSchemePack);
        }

        /// <summary>
        /// Keeps only the file name of each merged dictionary's source, in merge order; for
        /// example, ".../MaterialDesignTheme.Light.xaml" gives "MaterialDesignTheme.Light.xaml".
        /// </summary>
        private static string[] Sources(FrameworkElement element) =>
            element.Resources.MergedDictionaries.Select(d => d.Source.OriginalString.Substring(d.Source.OriginalString.LastIndexOf('/') + 1)).ToArray();

        [TestMethod]
        public void ThemedControlGetsItsOwnLightDarkAndPalettes()
        {
            var control = new FrameworkElement();
            var viewModel = new PaletteSelectorViewModel { Control = control };
            var other = new PaletteSelectorViewModel();
            var changed = new List<string>();
            viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // other has no control; that no "other" entries appear shows that changes made to a
            // control do not reach it.
            other.PropertyChanged += (s, e) => changed.Add("other " + e.PropertyName);

            Assert.IsFalse(viewModel.IsDark);
            // The command's parameter is the dark flag.
            viewModel.ToggleBaseCommand.Execute(true);
            Assert.IsTrue(viewModel.IsDark);
            Assert.AreEqual(true, ThemeHelper.GetIsDark(control));
            viewModel.IsDark = false;
            Assert.IsFalse(viewModel.IsDark);
            // Two changes give three IsDark notifications on this view model and none on other.
            CollectionAssert.AreEqual(new[] { "IsDark", "IsDark", "IsDark" }, changed);

            Swatch[] swatches = viewModel.Swatches.ToArray();
            viewModel.ApplyPrimaryCommand.Execute(swatches[0]);
            viewModel.ApplyAccentCommand.Execute(swatches[0]);
            viewModel.ApplyPrimaryCommand.Execute(swatches[1]);
            // After primary swatch 0, accent swatch 0 and then primary swatch 1, the control holds
            // the light base theme, the blue accent and the grey primary: the later primary
            // replaced the earlier one while the accent stayed.
            CollectionAssert.AreEqual(
                new[] { "MaterialDesignTheme.Light.xaml", "MaterialDesignColor.blue.Accent.xaml", "MaterialDesignColor.grey.xaml" },
                Sources(control));
        }

        [TestMethod]
        public void WithoutAControlTheApplicationThemeChanges()
        {
            var viewModel = new PaletteSelectorViewModel();
            var changed = new List<string>();
            viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            viewModel.IsDark = true;
            // Without a control, IsDark reads and writes ThemeHelper.IsDarkTheme.
            Assert.AreEqual(true, ThemeHelper.IsDarkTheme);
            Assert.IsTrue(viewModel.IsDark);
            viewModel.ToggleBaseCommand.Execute(false);
            Assert.AreEqual(false, ThemeHelper.IsDarkTheme);
            CollectionAssert.AreEqual(new[] { "IsDark", "IsDark", "IsDark" }, changed);

            var control = new FrameworkElement();
            viewModel.Control = control;
            // Assigning a control switches the view model to that control's own state, which is
            // unset (null) and reads as not dark.
            Assert.IsFalse(viewModel.IsDark);
            Assert.IsNull(ThemeHelper.GetIsDark(control));
        }

        [TestMethod]
        public void AViewModelLetGoIsCollectedWhileOthersStillFollowTheTheme()
        {
            // A selector made and discarded on a thread that has ended, so no stack slot still points at it.
            WeakReference dropped = null;
            // The thread keeps only a WeakReference, so once it ends nothing strong points at the
            // view model.
            var thread = new Thread(() => dropped = new WeakReference(new PaletteSelectorViewModel { Control = new FrameworkElement() }));
            thread.Start();
            thread.Join();
            var viewModel = new PaletteSelectorViewModel();
            var changed = new List<string>();
            viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Collect, run finalizers, then collect again so that objects freed by finalizers are
            // gone as well.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.IsFalse(dropped.IsAlive);
            // Two application-wide changes reach the live view model, which has no control, as two
            // notifications.
            ThemeHelper.ChangeLightDark(true, null);
            ThemeHelper.ChangeLightDark(false, null);
            CollectionAssert.AreEqual(new[] { "IsDark", "IsDark" }, changed);
        }

        [TestMethod]
        public void SwatchesAreThePalettesWithOrWithoutAccent()
        {
            // The swatches come in this order, and the second is the only one without an accent.
            CollectionAssert.AreEqual(new[] { "blue", "grey", "teal" }, ThemeHelper.Swatches.Select(s => s.Name).ToArray());
            CollectionAssert.AreEqual(new[] { true, false, true }, ThemeHelper.Swatches.Select(s => s.IsAccented).ToArray());
        }
    }
}
