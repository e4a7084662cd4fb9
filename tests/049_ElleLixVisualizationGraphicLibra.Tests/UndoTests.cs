using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Visualization.GraphicLibrary;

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
            var disable = (aaDisableAnimation)rect.Animations.Add(aaAnimationType.Disable);
            disable.Expression.ExpressionString = "Tank1.Level > 50";
            disable.DisabledState = false;
            aaAnimationsState lastState = aaAnimationsState.NoAnimations;
            graphic.GraphicElementAnimationStateChanged += (element, state) => lastState = state;

            aaUndoManager undo = graphic.UndoManager;
            var step = new aaParentUndoUnit("Remove animation");
            undo.Open(step);
            var command = new aaRemoveAnimationsCommand(rect, null, disable.Clone(), string.Empty);
            rect.Animations.Remove(aaAnimationType.Disable);
            Assert.IsTrue(undo.Add(command));
            undo.Close(step, true);
            Assert.AreEqual("Remove animation", undo.UndoDescription);

            Assert.IsTrue(undo.Undo());
            var restored = (aaDisableAnimation)rect.Animations[aaAnimationType.Disable];
            Assert.AreEqual("Tank1.Level > 50", restored.Expression.ExpressionString);
            Assert.IsFalse(restored.DisabledState);
            Assert.AreEqual(aaAnimationsState.Animations, lastState);
            Assert.IsFalse(undo.CanUndo);

            Assert.IsTrue(undo.Redo());
            Assert.IsNull(rect.Animations[aaAnimationType.Disable]);
            Assert.AreEqual(aaAnimationsState.NoAnimations, lastState);
            Assert.IsTrue(undo.Undo());
            Assert.IsNotNull(rect.Animations[aaAnimationType.Disable]);

            // A new step clears what could be redone.
            undo.Add(new aaEnableDisableAnimationsCommand(rect, aaAnimationType.Disable, aaAnimationState.Inactive, "Disable"));
            Assert.IsFalse(undo.CanRedo);
            Assert.IsTrue(undo.Undo());
            Assert.AreEqual(aaAnimationState.Inactive, rect.Animations[aaAnimationType.Disable].State);
            Assert.IsTrue(undo.Redo());
            Assert.AreEqual(aaAnimationState.Enabled, rect.Animations[aaAnimationType.Disable].State);
        }
    }
}
