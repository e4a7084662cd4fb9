/*
 * Tests that DisplayHierarchyViewModel reports which sides of the surrounding layout window offer
 * slide-ins for the pane that shows a display. Each test places a pane in a window, lets ViewModel
 * put a display into it, and reads the four HasLeft, HasRight, HasTop and HasBottom SlideIn flags.
 * The flags come from the SlideInHostWindow of the window holding the pane and are read again only
 * when RefreshNavigationButtons runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ElleLix.Visualization.Client.Application.View;
using ElleLix.Visualization.Client.Common;
using ElleLix.Visualization.Services.HierarchyNavigation.ViewModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace HierarchyNavigation.Tests
{
    [TestClass]
    public class DisplayHierarchyViewModelTests
    {
        /// <summary>
        /// A bare subclass gives the tests a ContentPaneBase to place in windows.
        /// </summary>
        private class Pane : ContentPaneBase
        {
        }

        private static DisplayHierarchyViewModel ViewModel(ContentPaneBase pane)
        {
            // The application shows the display in the pane; the navigation window that
            // HierarchyNavigationService makes for it then makes the view model (WPF windows do not run here).
            var display = new Display("Overview", new FrameworkElement());
            pane.Content = display.FrameworkElement;
            // The third constructor argument is passed as null in both tests.
            return new DisplayHierarchyViewModel(display, pane, null);
        }

        [TestMethod]
        public void ButtonsKnowTheSlideInSidesOfThePanesLayoutWindow()
        {
            var pane = new Pane();
            var host = new SlideInHostWindow();
            host.SlideInSides.Add(Dock.Left);
            host.SlideInSides.Add(Dock.Bottom);
            // The pane sits in an AcfWindow whose host lists Left and Bottom, so only those two
            // flags should be true.
            var window = new AcfWindow { Content = pane, SlideInHostWindow = host };

            DisplayHierarchyViewModel viewModel = ViewModel(pane);
            Assert.AreEqual("Overview", viewModel.Display.DisplayName);
            Assert.IsTrue(viewModel.HasLeftSlideIn && viewModel.HasBottomSlideIn);
            Assert.IsFalse(viewModel.HasRightSlideIn || viewModel.HasTopSlideIn);

            host.SlideInSides.Add(Dock.Top);
            Assert.IsFalse(viewModel.HasTopSlideIn, "sides are read again only on refresh");
            viewModel.RefreshNavigationButtons();
            Assert.IsTrue(viewModel.HasTopSlideIn);

            // Once disposed, a refresh must clear every flag, although the host still lists Left,
            // Top and Bottom.
            viewModel.Dispose();
            viewModel.RefreshNavigationButtons();
            Assert.IsFalse(viewModel.HasLeftSlideIn || viewModel.HasTopSlideIn || viewModel.HasBottomSlideIn, "a disposed view model has let go of its pane");
            // Keeps the window reachable until here so it is not collected while the pane it holds
            // is still being checked.
            GC.KeepAlive(window);
        }

        [TestMethod]
        public void APaneOutsideALayoutWindowHasNoSlideIns()
        {
            var pane = new Pane();
            // A plain SlideInWindow holds the pane and has no host with slide-in sides, so all
            // four flags are expected false.
            var window = new SlideInWindow { Content = pane };

            DisplayHierarchyViewModel viewModel = ViewModel(pane);

            Assert.IsFalse(viewModel.HasLeftSlideIn || viewModel.HasRightSlideIn || viewModel.HasTopSlideIn || viewModel.HasBottomSlideIn);
            GC.KeepAlive(window);
        }
    }
}
