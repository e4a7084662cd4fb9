/*
 * Tests of the navigation item tree and its model. They cover building a tree from items, passing
 * paths and the owning model down to descendants, and change events rising to the root. They also
 * cover announcing the current item as items run their actions, filtering children at runtime by
 * the logged-in user's access level and roles, checking names, and a save and load round trip
 * through a binary stream. Each test first creates an App. All but the security test put it in
 * design mode, where Items lists every child. The Item helper builds subtrees bottom-up, so
 * children exist before their parent and before the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElleLix.Client.Navigation;
using ElleLix.Client.Navigation.Internal;
using ElleLix.Client.RuntimeData.Contracts;
using ElleLix.Visualization.Client.Application.View;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Client.Navigation.Internal.Tests
{
    [TestClass]
    public class NavigationModelTests
    {
        /// <summary>
        /// Adds the given children in argument order, so Item("Plant", a, b) lists a then b. With
        /// no children it returns a leaf.
        /// </summary>
        private static NavigationItemInternal Item(string name, params NavigationItemInternal[] children)
        {
            var item = new NavigationItemInternal(name);
            foreach (var child in children)
            {
                item.AddItem(child);
            }
            return item;
        }

        /// <summary>
        /// Reads Items, which is filtered at runtime, so outside design mode this gives only the
        /// children the logged-in user may see.
        /// </summary>
        private static string[] Names(NavigationItem item) => item.Items.Select(i => i.Name).ToArray();

        [TestMethod]
        public void ModelBuiltFromItemsGivesPathsAndHierarchyAndForwardsChanges()
        {
            // Kept only for its effect: design mode leaves Items unfiltered, as the end of the
            // security test shows.
            new App { IsDesignMode = true };
            var pump = Item("Pump");
            var area1 = Item("Area1", pump);
            var root = Item("Plant", area1);
            // The model is built over a finished tree, yet items added to the root afterwards
            // (Area2, Valve) still report this model.
            var model = new NavigationModelInternal("Main", root);
            var changes = new List<string>();
            // Each event is reduced to its action, the name of its first new or old item, and its
            // property name. A remove has no NewItems, hence the fallback to OldItems. Adds and
            // removes add nothing after the last colon, while a title change arrives as Replace
            // with "Title".
            root.CollectionChangedEvent += (s, e) => changes.Add(
                e.Action + ":" + ((NavigationItem)(e.NewItems ?? e.OldItems)[0]).Name + ":" + ((NotifyNavigationModelChangedEventArgs)e).PropertyName);

            var valve = Item("Valve");
            var area2 = Item("Area2");
            root.AddItem(area2);
            // Valve joins Area2 after Area2 is already under the root, and its add still reaches
            // the root's handler, so changes deep in the tree rise to the root.
            area2.AddItem(valve);
            pump.SetTitle("Main pump");

            Assert.AreSame(root, model.RootItem);
            Assert.AreEqual("Plant\\Area1\\Pump", pump.Path);
            Assert.AreEqual("Plant\\Area2\\Valve", valve.Path);
            Assert.AreSame(model, pump.NavigationModel);
            Assert.AreSame(model, valve.NavigationModel);
            CollectionAssert.AreEqual(new[] { "Area1", "Area2" }, Names(root));
            Assert.IsTrue(area2.HasItems);
            Assert.IsFalse(pump.HasItems);
            CollectionAssert.AreEqual(new[] { "Add:Area2:", "Add:Valve:", "Replace:Pump:Title" }, changes);

            // An item moved to another parent gets the path of its new place, and so do the items under it.
            root.RemoveItem(area2);
            area1.AddItem(area2);
            Assert.AreEqual("Plant\\Area1\\Area2\\Valve", valve.Path);
            CollectionAssert.AreEqual(new[] { "Area1" }, Names(root));
            // The remove is the fourth entry. The add under Area1 happens outside the root's own
            // children.
            Assert.AreEqual("Remove:Area2:", changes[3]);
        }

        [TestMethod]
        public void NavigatingToAnItemAndBackAnnouncesEachNewCurrentItem()
        {
            new App { IsDesignMode = true };
            var pump = Item("Pump");
            var area1 = Item("Area1", pump);
            var model = new NavigationModelInternal("Main", Item("Plant", area1));
            var announced = new List<string>();
            // Each announcement is recorded with the path of the item that has just become
            // current.
            model.PropertyChanged += (s, e) => announced.Add(e.PropertyName + ":" + model.CurrentItem.Path);
            // Nothing is current until some item runs its actions.
            Assert.IsNull(model.CurrentItem);

            pump.ExecuteActions();
            area1.ExecuteActions();
            pump.ExecuteActions();
            // Running the already current item again announces nothing, and an item outside any
            // model changes nothing, so five runs give three announcements.
            pump.ExecuteActions();
            Item("Loose").ExecuteActions();

            CollectionAssert.AreEqual(
                new[] { "CurrentItem:Plant\\Area1\\Pump", "CurrentItem:Plant\\Area1", "CurrentItem:Plant\\Area1\\Pump" },
                announced);
            Assert.AreSame(pump, model.CurrentItem);
        }

        [TestMethod]
        public void AtRuntimeChildrenAreFilteredByTheLoggedInUsersLevelAndRoles()
        {
            // Without design mode, Items is filtered against MyViewApp.Security.
            var app = new App();
            var level3 = Item("Level3");
            level3.SetAccessLevel(3);
            var admin = Item("Admin");
            admin.SetLoggedInUserRoles("Admin");
            var operators = Item("Operators");
            // The role list has spaces around its comma, and the expected lists show them being
            // ignored.
            operators.SetLoggedInUserRoles("Operator , Admin");
            operators.SetAccessLevel(1);
            var unrestricted = Item("Unrestricted");
            // A null role list leaves the item open to every user.
            unrestricted.SetLoggedInUserRoles(null);
            var root = Item("Plant", Item("Open"), level3, admin, operators, unrestricted);

            MyViewApp.Security.LoggedInAccessLevel = 2;
            MyViewApp.Security.LoggedInUserRoles = "admin, Operator";
            // Level 2 with roles "admin, Operator": Level3 needs 3, and Admin's "Admin" is not
            // matched by "admin", so Admin is hidden. Operators needs level 1 and matches
            // "Operator", so it is shown.
            CollectionAssert.AreEqual(new[] { "Open", "Operators", "Unrestricted" }, Names(root));

            MyViewApp.Security.LoggedInUserRoles = "admin";
            // With only "admin", neither Admin nor Operators matches, so only the unrestricted
            // items remain.
            CollectionAssert.AreEqual(new[] { "Open", "Unrestricted" }, Names(root));

            MyViewApp.Security.LoggedInAccessLevel = 5;
            MyViewApp.Security.LoggedInUserRoles = "Admin";
            CollectionAssert.AreEqual(new[] { "Open", "Level3", "Admin", "Operators", "Unrestricted" }, Names(root));

            MyViewApp.Security.LoggedInAccessLevel = 0;
            MyViewApp.Security.LoggedInUserRoles = string.Empty;
            CollectionAssert.AreEqual(new[] { "Open", "Unrestricted" }, Names(root));
            app.IsDesignMode = true;
            // Switching the same App to design mode lists all five children again, so filtering
            // applies only at runtime.
            Assert.AreEqual(5, root.Items.Count);
        }

        [TestMethod]
        public void NamesMustBeGivenUniqueAmongSiblingsAndFreeOfBackslashes()
        {
            new App { IsDesignMode = true };
            var valve = Item("Valve");
            Item("Plant", Item("Pump"), valve);

            // Setting an item's own current name is accepted; only siblings count as duplicates.
            valve.SetName("Valve");
            // "PUMP" clashes with the sibling "Pump", so the uniqueness check ignores case, and
            // the message quotes the rejected name.
            var duplicate = Assert.ThrowsException<NavigationItemInvalidPropertyException>(() => valve.SetName("PUMP"));
            StringAssert.Contains(duplicate.Message, "'PUMP'");
            // A backslash is refused because it is the separator in Path.
            Assert.ThrowsException<NavigationItemInvalidPropertyException>(() => valve.SetName("Pump\\2"));
            Assert.ThrowsException<NavigationItemInvalidPropertyException>(() => valve.SetName(" "));
            // Each rejected name left the old name in place.
            Assert.AreEqual("Valve", valve.Name);
            valve.SetName("Valve2");
            Assert.AreEqual("Valve2", valve.Name);
            // A whitespace-only name in the constructor throws ArgumentNullException, not the
            // property exception.
            Assert.ThrowsException<ArgumentNullException>(() => new NavigationItemInternal(" "));
        }

        [TestMethod]
        public void SavedItemsLoadBackWithTheirPropertiesChildrenAndAutoFillModes()
        {
            new App { IsDesignMode = true };
            var pump = Item("Pump");
            // Only Pump and the root set a mode; Area1 gets its mode from above.
            pump.AutoFillPanesMode = AutoFillPanesMode.Up;
            var area1 = Item("Area1", pump);
            var root = Item("Plant", area1, Item("Area2"));
            root.SetTitle("The plant");
            root.ShortcutKey = "F2";
            root.SetAccessLevel(3);
            root.SetLoggedInUserRoles("Admin");
            root.AutoFillPanesMode = AutoFillPanesMode.Down;

            var stream = new MemoryStream();
            root.Save(new BinaryWriter(stream));
            stream.Position = 0;
            var loaded = new NavigationItemInternal();
            loaded.Load(new BinaryReader(stream), 10);

            // Load reads exactly the bytes Save wrote, leaving nothing behind.
            Assert.AreEqual(stream.Length, stream.Position);
            Assert.AreEqual("Plant", loaded.Name);
            Assert.AreEqual("The plant", loaded.Title);
            Assert.AreEqual("F2", loaded.ShortcutKey);
            Assert.AreEqual(3, loaded.AccessLevel);
            Assert.AreEqual("Admin", loaded.LoggedInUserRoles);
            CollectionAssert.AreEqual(new[] { "Area1", "Area2" }, Names(loaded));
            var loadedArea1 = (NavigationItemInternal)loaded.Items[0];
            var loadedPump = (NavigationItemInternal)loadedArea1.Items[0];
            // The path is rebuilt from the loaded parents.
            Assert.AreEqual("Plant\\Area1\\Pump", loadedPump.Path);
            Assert.AreEqual(AutoFillPanesMode.Down, loadedArea1.AutoFillPanesMode);
            // Area1 shows the root's Down without being an override, while Pump keeps its own Up
            // as an override, so inherited and explicit modes stay distinct after loading.
            Assert.IsFalse(loadedArea1.IsAutoFillModeOverride);
            Assert.AreEqual(AutoFillPanesMode.Up, loadedPump.AutoFillPanesMode);
            Assert.IsTrue(loadedPump.IsAutoFillModeOverride);
        }
    }
}
