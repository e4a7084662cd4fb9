/*
 * Tests the drop-down that adds animations to a graphic element. The private Manager plays both
 * the animation manager and the drop-down button: it adds requested types to its element and
 * records whether it is dropped down. The menu's constructor and ShowMenu are not public, so the
 * test builds and shows the menu by reflection. It then checks that items mark the animations
 * already present, disable those the element cannot take, and that a click adds an animation and
 * closes the menu.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor.CommonControls;
using ElleLix.Visualization.GraphicLibrary;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.GraphicEditor.Tests
{
    [TestClass]
    public class AddAnimationMenuTests
    {
        // The editor's side: the animation manager adds what the menu asks for to its element, and
        // the menu drops down from the manager's add button.
        private class Manager : IAnimationManager, IDropDownButton
        {
            public aaGraphicElement Element;
            /// <summary>
            /// Fixed bounds give the menu a screen position without a real button.
            /// </summary>
            public Rectangle ScreenBounds => new Rectangle(10, 10, 80, 22);
            public bool DroppedDown { get; set; }
            public void Add(aaAnimationType type) => Element.Animations.Add(type);
        }

        /// <summary>
        /// The same Manager is passed as both constructor arguments, serving as manager and as
        /// button.
        /// </summary>
        private static aaAddAnimationDropDown NewMenu(Manager manager) =>
            (aaAddAnimationDropDown)Activator.CreateInstance(typeof(aaAddAnimationDropDown), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { manager, manager }, null);

        /// <summary>
        /// ShowMenu gets the element's current animations, from which item states are set.
        /// </summary>
        private static void ShowMenu(aaAddAnimationDropDown menu, aaAnimationList animations) =>
            typeof(aaAddAnimationDropDown).GetMethod("ShowMenu", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { animations });

        /// <summary>
        /// Single throws unless exactly one control in the menu has that name.
        /// </summary>
        private static aaAddAnimationMenuItem Item(Control menu, string name) => (aaAddAnimationMenuItem)menu.Controls.Find(name, true).Single();

        [TestMethod]
        public void MenuAddsTheAnimationClickedAndMarksOrRefusesTheOthers()
        {
            var graphic = new aaGraphicContainer();
            var text = new aaText(10, 10, 100, 20);
            graphic.Add(text);
            // Visibility is present from the start so that its item shows as selected.
            text.Animations.Add(aaAnimationType.Visibility);
            var manager = new Manager { Element = text };

            using (var menu = NewMenu(manager))
            {
                ShowMenu(menu, text.Animations);
                // Runs queued window messages so the menu has finished showing before its state is
                // read.
                Application.DoEvents();

                Assert.IsTrue(manager.DroppedDown);
                Assert.IsTrue(Item(menu, "m_visibilityLabel").Selected);
                Assert.IsFalse(Item(menu, "m_valueDisplayLabel").Selected);
                // A text element has no fill: its fill animations are refused.
                Assert.IsFalse(Item(menu, "m_fillColorLabel").Enabled);
                Assert.IsFalse(Item(menu, "m_percentFillHorizLabel").Enabled);

                // The click calls Add on the Manager, which adds ValueDisplay to the text element.
                Item(menu, "m_valueDisplayLabel").PerformClick();

                Assert.IsNotNull(text.Animations[aaAnimationType.ValueDisplay]);
                Assert.IsFalse(menu.Visible);
                Assert.IsFalse(manager.DroppedDown);
            }
        }
    }
}
