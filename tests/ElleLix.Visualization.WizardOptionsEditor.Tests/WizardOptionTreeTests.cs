/*
 * Tests the wizard option editor's tree. Open loads a symbol's WizardOptions XML into an
 * aaWizardOptionList and shows it in a WizardOptionTreeControl inside a form, and each test then
 * edits through the tree's aaWizardOptionTreeViewData. Shown renders the tree as text and asserts
 * it matches the option list, so every check covers both tree and model. Adding, renaming, moving,
 * deleting, dragging, undo and toolbar state are covered, and Close disposes the form after each
 * test.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ElleLix.Visualization.WizardOptions;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Visualization.WizardOptionsEditor.Tests
{
    [TestClass]
    public class WizardOptionTreeTests
    {
        /// <summary>
        /// Set by Open in each test; Close assumes Open has run.
        /// </summary>
        private Form form;
        private WizardOptionTreeControl tree;
        private aaWizardOptionList options;

        // The editor's options tree in a window, showing the options of a symbol given as XML.
        private void Open(string wizardOptionsXml)
        {
            var document = new XmlDocument();
            // The fragment is wrapped in a Symbol element, so an empty string gives a symbol with
            // no options, as the first test uses.
            document.LoadXml("<Symbol>" + wizardOptionsXml + "</Symbol>");
            var expressions = new aaWizardExpressionList();
            // The option list and the tree are given the same expression list.
            options = new aaWizardOptionList(expressions);
            options.Load(document.DocumentElement, 1);
            form = new Form();
            tree = new WizardOptionTreeControl { Dock = DockStyle.Fill };
            form.Controls.Add(tree);
            tree.LoadWizardOptions(options, expressions);
            // Showing the form and running pending window messages happens before any test reads
            // the tree.
            form.Show();
            Application.DoEvents();
        }

        [TestCleanup]
        public void Close()
        {
            form.Dispose();
        }

        private TreeViewControl.TreeViewBrowser Browser => tree.TreeViewBrowser;

        // The tree as text, e.g. "Pump(On,Off) Manual", which must match the option list.
        private string Shown()
        {
            // Each top-level node's text, followed by its children's texts in parentheses when it
            // has any; only two levels are read.
            string nodes = string.Join(" ", Browser.Nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text)) + ")" : "")));
            // The same text built from the option list's names and children, so any mismatch
            // between tree and model fails here.
            string list = string.Join(" ", options.Select(o => o.Name + (o.HasChildNodes ? "(" + string.Join(",", o.ChildNodes.Select(c => c.Name)) + ")" : "")));
            Assert.AreEqual(list, nodes);
            return nodes;
        }

        private void Add(NodeType type, string name)
        {
            // AddWizardOption starts a label edit on the new node; EndEdit(false) commits it, and
            // the base name comes out numbered, e.g. "Choice" twice gives Choice1 and Choice2.
            tree.TreeViewData.AddWizardOption(type, name);
            Browser.LabelEditingNode.EndEdit(false);
        }

        [TestMethod]
        public void OptionsAreAddedRenamedMovedDeletedAndUndone()
        {
            Open(string.Empty);
            aaWizardOptionTreeViewData data = tree.TreeViewData;

            Add(NodeType.ChoiceGroup, "ChoiceGroup");
            // The new group stays selected, so both choices go under it.
            Add(NodeType.Choice, "Choice");
            Add(NodeType.Choice, "Choice");
            // Clearing the selection puts the option at the top level instead of under the group.
            Browser.CurrentlySelectedNode = null;
            Add(NodeType.Option, "Option");
            Assert.AreEqual("ChoiceGroup1(Choice1,Choice2) Option1", Shown());

            TreeNode choice = Browser.Nodes[0].Nodes[0];
            Browser.CurrentlySelectedNode = choice;
            // The node is both selected and set as the label-editing node before OnAfterLabelEdit
            // renames it to Running.
            Browser.LabelEditingNode = choice;
            data.OnAfterLabelEdit(new NodeLabelEditEventArgs(choice, "Running"));
            Assert.AreEqual("ChoiceGroup1(Running,Choice2) Option1", Shown());

            // Nodes are addressed by path: group name, a dot, then choice name.
            Assert.IsTrue(data.MoveDownTreeNode("ChoiceGroup1.Running", false));
            Assert.AreEqual("ChoiceGroup1(Choice2,Running) Option1", Shown());

            // Running is still selected after the move, so it is the node deleted, and the
            // selection passes to Choice2.
            data.DeleteNode(Browser.CurrentlySelectedNode);
            Assert.AreEqual("ChoiceGroup1(Choice2) Option1", Shown());
            Assert.AreEqual("Choice2", Browser.CurrentlySelectedNode.Text);

            // Seven undos reverse the steps in reverse order: delete, move, rename, then the four
            // adds, down to an empty list.
            string[] undone =
            {
                "ChoiceGroup1(Choice2,Running) Option1",
                "ChoiceGroup1(Running,Choice2) Option1",
                "ChoiceGroup1(Choice1,Choice2) Option1",
                "ChoiceGroup1(Choice1,Choice2)",
                "ChoiceGroup1(Choice1)",
                "ChoiceGroup1",
                string.Empty,
            };
            foreach (string expected in undone)
            {
                Assert.IsTrue(tree.WizardOptionUndoManager.Undo());
                Assert.AreEqual(expected, Shown());
            }
            // With nothing left, Undo returns false and the option map is empty.
            Assert.IsFalse(tree.WizardOptionUndoManager.Undo());
            Assert.AreEqual(0, options.WizardOptionMap.Count);
        }

        [TestMethod]
        public void RenamingAGroupLeavesAGroupWhoseNameItBeginsAlone()
        {
            // Pump is a prefix of PumpB; after Pump becomes Main, PumpB.On must still resolve
            // under its own name and Main.On under the new one.
            Open("<WizardOptions><ChoiceGroup Name='Pump'><Choice Name='On'/><Choice Name='Off'/></ChoiceGroup><ChoiceGroup Name='PumpB'><Choice Name='On'/><Choice Name='Off'/></ChoiceGroup></WizardOptions>");
            aaWizardOptionTreeViewData data = tree.TreeViewData;
            TreeNode group = Browser.Nodes[0];
            Browser.CurrentlySelectedNode = group;
            Browser.LabelEditingNode = group;
            data.OnAfterLabelEdit(new NodeLabelEditEventArgs(group, "Main"));

            // Each move puts On after Off, so both groups read (Off,On).
            Assert.IsTrue(data.MoveDownTreeNode("PumpB.On", false));
            Assert.IsTrue(data.MoveDownTreeNode("Main.On", false));
            Assert.AreEqual("Main(Off,On) PumpB(Off,On)", Shown());
        }

        [TestMethod]
        public void DeletingAGroupTakesItsChoicesAndUndoBringsThemBack()
        {
            // Manual's Rule refers to Pump.On and Pump has a default choice, so undo must restore
            // both.
            Open("<WizardOptions><ChoiceGroup Name='Pump' DefaultValue='Off'><Choice Name='On'/><Choice Name='Off'/></ChoiceGroup><Option Name='Manual' Rule='Pump.On'/></WizardOptions>");
            Browser.CurrentlySelectedNode = Browser.Nodes[1];

            // Manual goes first, then Pump; with the selected node gone the selection becomes
            // null.
            tree.TreeViewData.DeleteNode(Browser.Nodes[1]);
            tree.TreeViewData.DeleteNode(Browser.Nodes[0]);
            Assert.AreEqual(string.Empty, Shown());
            Assert.AreEqual(0, options.WizardOptionMap.Count);
            Assert.IsNull(Browser.CurrentlySelectedNode);

            // Undo runs in reverse: Pump returns first with its three map keys and default Off,
            // then Manual with its expression.
            tree.WizardOptionUndoManager.Undo();
            Assert.AreEqual("Pump(On,Off)", Shown());
            CollectionAssert.AreEquivalent(new[] { "Pump", "Pump.On", "Pump.Off" }, options.WizardOptionMap.Keys.ToArray());
            Assert.AreEqual("Off", options.GetWizardOption("Pump").DefaultValueForChoiceGroup.Name);
            tree.WizardOptionUndoManager.Undo();
            Assert.AreEqual("Pump(On,Off) Manual", Shown());
            Assert.AreEqual("Pump.On", options.GetWizardOption("Manual").WizardExpressionString);
        }

        [TestMethod]
        public void AnOptionDeletedBeforeTheLastComesBackAtItsPlace()
        {
            // Three options, so the one deleted is not the last; undo must reinsert it at index 0,
            // not append it.
            Open("<WizardOptions><Option Name='Manual'/><Option Name='Remote'/><Option Name='Local'/></WizardOptions>");
            aaWizardOptionTreeViewData data = tree.TreeViewData;
            Browser.CurrentlySelectedNode = Browser.Nodes[0];

            data.DeleteNode(Browser.Nodes[0]);
            Assert.AreEqual("Remote Local", Shown());
            tree.WizardOptionUndoManager.Undo();
            Assert.AreEqual("Manual Remote Local", Shown());

            // The move is undone as a step of its own, back to the original order.
            Assert.IsTrue(data.MoveDownTreeNode("Manual", false));
            Assert.AreEqual("Remote Manual Local", Shown());
            Assert.IsTrue(tree.WizardOptionUndoManager.Undo());
            Assert.AreEqual("Manual Remote Local", Shown());
        }

        [TestMethod]
        public void AChoiceDraggedToAnotherGroupMovesThereAndUndoMovesItBack()
        {
            Open("<WizardOptions><ChoiceGroup Name='Pump'><Choice Name='On'/><Choice Name='Off'/></ChoiceGroup><ChoiceGroup Name='Valve'><Choice Name='Open'/></ChoiceGroup><Option Name='Manual'/></WizardOptions>");
            // Each node's Tag holds its model object, which the Parent checks below compare
            // against.
            TreeNode pump = Browser.Nodes[0], valve = Browser.Nodes[1], manual = Browser.Nodes[2];
            TreeNode off = pump.Nodes[1];
            aaWizardOptionTreeViewData data = tree.TreeViewData;

            // Refused: an option onto a group, a choice onto an option, a choice onto its own
            // group; a choice onto another group or one of its choices is a move.
            Assert.AreEqual(DragDropEffects.None, data.OnDragOver(manual, valve));
            Assert.AreEqual(DragDropEffects.None, data.OnDragOver(off, manual));
            Assert.AreEqual(DragDropEffects.None, data.OnDragOver(off, pump));
            Assert.AreEqual(DragDropEffects.Move, data.OnDragOver(off, valve));
            Assert.AreEqual(DragDropEffects.Move, data.OnDragOver(off, valve.Nodes[0]));

            // Dropped on Open, Off is appended to Valve; its map key changes from Pump.Off to
            // Valve.Off and its parent to Valve's model object.
            data.OnDragDrop(off, valve.Nodes[0]);
            Assert.AreEqual("Pump(On) Valve(Open,Off) Manual", Shown());
            Assert.AreSame(valve.Tag, options.WizardOptionMap["Valve.Off"].Parent);
            Assert.IsFalse(options.WizardOptionMap.ContainsKey("Pump.Off"));

            // Undo restores the old place, key and parent.
            tree.WizardOptionUndoManager.Undo();
            Assert.AreEqual("Pump(On,Off) Valve(Open) Manual", Shown());
            Assert.AreSame(pump.Tag, options.WizardOptionMap["Pump.Off"].Parent);
        }

        [TestMethod]
        public void TheToolbarFollowsTheSelection()
        {
            Open("<WizardOptions><ChoiceGroup Name='Pump'><Choice Name='On'/><Choice Name='Off'/></ChoiceGroup><Option Name='Manual'/></WizardOptions>");
            aaWizardOptionTreeViewData data = tree.TreeViewData;
            // Six flags as 1s and 0s, in order: add option, add group, add choice, move up, move
            // down, delete.
            Func<string> buttons = () => string.Concat(new[] { data.IsOptionsButtonEnable, data.IsChoiceGroupButtonEnable, data.IsChoiceButtonEnable, data.IsMoveUpButtonEnable, data.IsMoveDownButtonEnable, data.IsDeleteButtonEnable }.Select(b => b ? "1" : "0"));

            Browser.CurrentlySelectedNode = Browser.Nodes[0];
            // The first top-level group: a choice can be added, and it cannot move up.
            Assert.AreEqual("111011", buttons());
            Browser.CurrentlySelectedNode = Browser.Nodes[0].Nodes[0];
            // The first choice cannot move up, and no choice can be added under a choice.
            Assert.AreEqual("110011", buttons());
            Browser.CurrentlySelectedNode = Browser.Nodes[0].Nodes[1];
            // The last choice can move up but not down, as can the last top-level node, Manual.
            Assert.AreEqual("110101", buttons());
            Browser.CurrentlySelectedNode = Browser.Nodes[1];
            Assert.AreEqual("110101", buttons());
            Browser.CurrentlySelectedNode = null;
            // With nothing selected, only options and groups can be added.
            Assert.AreEqual("110000", buttons());

            // Read-only, then an explicit toolbar update after selecting: every button is off and
            // the grid's Name property is read-only.
            Browser.ReadOnly = true;
            Browser.CurrentlySelectedNode = Browser.Nodes[1];
            data.UpdateToolBarStatus(false);
            Assert.AreEqual("000000", buttons());
            Assert.IsTrue(TypeDescriptor.GetProperties(data.WizardOptionGridProperties)["Name"].IsReadOnly);
        }
    }
}
