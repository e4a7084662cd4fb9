/*
 * Exercises the graphic undo manager with one command per kind of editor change. These cover an
 * animation removal grouped in an opened parent unit, an element addition with its connection
 * point and wizard layer, a connector's type and control points, and an HTML widget property. Each
 * command is built from the value held before the change, and the change itself is made directly
 * on the element. Undo then puts the recorded value back and Redo reapplies the change. The nested
 * Selection class is a small selection service handed to the add command.
 */
using System.Collections.Generic;
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.GraphicLibrary.SymbolWizard;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// Undo of an animation removal, the way the editor's animation side bar records it.
    /// </summary>
    [TestClass]
    public class UndoTests
    {
        [TestMethod]
        public void RemovedAnimationIsUndoneAndRedone()
        {
            var graphic = new aaGraphicContainer();
            var rect = new aaRectangle(0, 0, 10, 10) { Name = "Valve1" };
            graphic.Add(rect);
            // Add returns the new animation as its base type, so it is cast to set the Disable
            // expression and state that the undo must bring back.
            var disable = (aaDisableAnimation)rect.Animations.Add(aaAnimationType.Disable);
            disable.Expression.ExpressionString = "Tank1.Level > 50";
            disable.DisabledState = false;
            // This keeps the last state that GraphicElementAnimationStateChanged reported, so the
            // tests can see the element switch between having animations and having none.
            aaAnimationsState lastState = aaAnimationsState.NoAnimations;
            graphic.GraphicElementAnimationStateChanged += (element, state) => lastState = state;

            aaUndoManager undo = graphic.UndoManager;
            // The parent unit opened here groups the command added before Close, and its text
            // becomes the UndoDescription checked below.
            var step = new aaParentUndoUnit("Remove animation");
            undo.Open(step);
            // The command gets a clone taken before the removal on the next line, so the
            // expression and DisabledState survive for undo.
            var command = new aaRemoveAnimationsCommand(rect, null, disable.Clone(), string.Empty);
            rect.Animations.Remove(aaAnimationType.Disable);
            Assert.IsTrue(undo.Add(command));
            undo.Close(step, true);
            Assert.AreEqual("Remove animation", undo.UndoDescription);

            // Undo puts the cloned animation back and the element reports the Animations state
            // again. CanUndo turns false because the grouped step was the only one.
            Assert.IsTrue(undo.Undo());
            var restored = (aaDisableAnimation)rect.Animations[aaAnimationType.Disable];
            Assert.AreEqual("Tank1.Level > 50", restored.Expression.ExpressionString);
            Assert.IsFalse(restored.DisabledState);
            Assert.AreEqual(aaAnimationsState.Animations, lastState);
            Assert.IsFalse(undo.CanUndo);

            // Redo removes the animation again, and the state event goes back to NoAnimations.
            Assert.IsTrue(undo.Redo());
            Assert.IsNull(rect.Animations[aaAnimationType.Disable]);
            Assert.AreEqual(aaAnimationsState.NoAnimations, lastState);
            Assert.IsTrue(undo.Undo());
            Assert.IsNotNull(rect.Animations[aaAnimationType.Disable]);

            // A new step clears what could be redone.
            undo.Add(new aaEnableDisableAnimationsCommand(rect, aaAnimationType.Disable, aaAnimationState.Inactive, "Disable"));
            // The undo at the step before left a step to redo, and adding this command discards
            // it.
            Assert.IsFalse(undo.CanRedo);
            // The command was added with Inactive as the recorded state and without changing the
            // animation. Undo therefore sets Inactive, and Redo returns the animation to Enabled.
            Assert.IsTrue(undo.Undo());
            Assert.AreEqual(aaAnimationState.Inactive, rect.Animations[aaAnimationType.Disable].State);
            Assert.IsTrue(undo.Redo());
            Assert.AreEqual(aaAnimationState.Enabled, rect.Animations[aaAnimationType.Disable].State);
        }

        /// <summary>
        /// Elements the editor placed are removed by undo, with their connection points and
        /// their place in the wizard layers, and come back by redo.
        /// </summary>
        [TestMethod]
        public void AddedElementsAreUndoneAndRedone()
        {
            var symbol = new aaSymbolDisplayContainerBase();
            var tank = new aaRectangle(0, 0, 40, 40) { Name = "Tank" };
            var valve = new aaRectangle(60, 0, 10, 10) { Name = "Valve" };
            symbol.Add(tank);
            symbol.Add(valve);
            var outlet = new aaConnectionPoint(valve, new PointF(70, 5));
            // The outlet is attached to the valve and appended at index symbol.Count, which is 2
            // after the tank and the valve.
            symbol.AddGraphicElement(outlet, symbol.Count, true);
            var layer = new aaWizardLayer(symbol.GraphicWizardManager);
            symbol.GraphicWizardManager.WizardLayerList.Add(layer);
            layer.Name = "Valves";
            // Layer membership is kept as element IDs, not element references.
            layer.GraphicElementIndexes.Add(valve.ElementID);

            aaUndoManager undo = symbol.UndoManager;
            // The valve is already in the symbol, so this command only records the addition, and
            // the first Undo is what takes it out.
            undo.Add(new aaAddCommand(new List<aaGraphicElement> { valve }, new Selection(), "Add Valve"));

            // Undo removes the valve together with its connection point and empties
            // valve.BaseConnectionPoints, and the step's text moves to RedoDescription.
            Assert.IsTrue(undo.Undo());
            Assert.AreEqual(-1, symbol.IndexOf(valve));
            Assert.AreEqual(-1, symbol.IndexOf(outlet));
            Assert.AreEqual(0, valve.BaseConnectionPoints.Count);
            Assert.AreEqual("Add Valve", undo.RedoDescription);

            // The layer's list is emptied here, so the assertion after Redo shows that Redo
            // restores the valve's layer membership.
            layer.GraphicElementIndexes.Clear();
            Assert.IsTrue(undo.Redo());
            // Redo puts the valve back at index 1, after the tank at 0, with the same outlet
            // instance as its first connection point.
            Assert.AreEqual(1, symbol.IndexOf(valve));
            Assert.AreSame(outlet, valve.BaseConnectionPoints[0]);
            Assert.AreNotEqual(-1, symbol.IndexOf(outlet));
            CollectionAssert.AreEqual(new[] { valve.ElementID }, layer.GraphicElementIndexes);
            Assert.IsTrue(undo.CanUndo);
        }

        /// <summary>
        /// A connector's connection type and its moved points, and a widget property, each
        /// changed in the editor and recorded with the value it had.
        /// </summary>
        [TestMethod]
        public void ConnectorAndWidgetChangesAreUndoneAndRedone()
        {
            var graphic = new aaGraphicContainer();
            var pipe = new aaConnector(new PointF(0, 0), new PointF(100, 50));
            graphic.Add(pipe);
            aaUndoManager undo = graphic.UndoManager;

            // The command takes the connection type before the change made on the next line, so
            // undo restores Angled.
            undo.Add(new aaConnectionTypeCommand(pipe, pipe.ConnectionType, "Connection type"));
            pipe.ConnectionType = aaConnectionType.Straight;
            // A straight connector from (0,0) to (100,50) has only its two end points.
            Assert.AreEqual(2, pipe.ControlPoints.Length);
            Assert.IsTrue(undo.Undo());
            Assert.AreEqual(aaConnectionType.Angled, pipe.ConnectionType);
            // After undo the angled path turns at (100,0), which has the end point's X and the
            // start point's Y.
            Assert.AreEqual(new PointF(100, 0), pipe.ControlPoints[1]);
            Assert.IsTrue(undo.Redo());
            Assert.AreEqual(aaConnectionType.Straight, pipe.ConnectionType);

            var points = (aaPointAnimation)pipe.Animations.Add(aaAnimationType.PointAnimation);
            points.ExpressionStrings = new[] { "P1.X", "P2.X" };
            // The command records the control points, the point animation's expression strings and
            // AutoUpdatePath before the three changes below, and undo restores all three together.
            undo.Add(new aaControlPointsCommand(pipe, pipe.ControlPoints, points.ExpressionStrings, pipe.AutoUpdatePath, "Move points"));
            pipe.AutoUpdatePath = false;
            pipe.ControlPoints = new[] { new PointF(0, 0), new PointF(0, 80), new PointF(100, 80) };
            points.ExpressionStrings = new[] { "P1.X", "P2.X", "P3.X" };
            Assert.IsTrue(undo.Undo());
            Assert.AreEqual(2, pipe.ControlPoints.Length);
            CollectionAssert.AreEqual(new[] { "P1.X", "P2.X" }, points.ExpressionStrings);
            Assert.IsTrue(pipe.AutoUpdatePath);
            Assert.IsTrue(undo.Redo());
            Assert.AreEqual(new PointF(0, 80), pipe.ControlPoints[1]);
            Assert.AreEqual(3, points.ExpressionStrings.Length);
            Assert.IsFalse(pipe.AutoUpdatePath);

            var gauge = new aaHtmlWidgetControl("Gauge", 0, 0, 80, 80) { Name = "Gauge1" };
            graphic.Add(gauge);
            // Speed is set to 10 before the command reads it, so 10 is the value undo returns to
            // after the change to 55.
            gauge.SetPropertyValue("Speed", 10);
            undo.Add(new aaHtmlWidgetCommand(gauge, "Speed", gauge.GetPropertyValue("Speed"), "Speed"));
            gauge.SetPropertyValue("Speed", 55);
            Assert.IsTrue(undo.Undo());
            Assert.AreEqual(10, gauge.GetPropertyValue("Speed"));
            // Undo updates both the widget's property value and the string value held in its
            // attribute manager.
            Assert.AreEqual("10", gauge.GraphicAttributeMgr["Speed"].Value);
            Assert.IsTrue(undo.Redo());
            Assert.AreEqual("55", gauge.GraphicAttributeMgr["Speed"].Value);
        }

        /// <summary>
        /// Keeps the selection as an object array. PrimarySelection is its first entry, or null
        /// when the array is empty. SetSelectedComponents replaces the whole array, raising
        /// SelectionChanging before and SelectionChanged after.
        /// </summary>
        private class Selection : System.ComponentModel.Design.ISelectionService
        {
            private object[] m_selected = new object[0];
            public object PrimarySelection { get { return m_selected.Length > 0 ? m_selected[0] : null; } }
            public int SelectionCount { get { return m_selected.Length; } }
            public event System.EventHandler SelectionChanged;
            public event System.EventHandler SelectionChanging;
            public bool GetComponentSelected(object component) { return System.Array.IndexOf(m_selected, component) >= 0; }
            public System.Collections.ICollection GetSelectedComponents() { return m_selected; }
            public void SetSelectedComponents(System.Collections.ICollection components) { SetSelectedComponents(components, System.ComponentModel.Design.SelectionTypes.Replace); }
            public void SetSelectedComponents(System.Collections.ICollection components, System.ComponentModel.Design.SelectionTypes selectionType)
            {
                if (SelectionChanging != null) SelectionChanging(this, System.EventArgs.Empty);
                // The components are copied into a new array, so later changes to the caller's
                // collection do not change the selection.
                m_selected = new object[components.Count];
                components.CopyTo(m_selected, 0);
                if (SelectionChanged != null) SelectionChanged(this, System.EventArgs.Empty);
            }
        }
    }
}
