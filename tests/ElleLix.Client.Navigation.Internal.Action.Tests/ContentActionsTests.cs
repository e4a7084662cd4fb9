/*
 * Tests the show and hide content navigation actions against HostExample, which records what each
 * pane shows. Items built by Item run their actions in order through ExecuteActions. A show adds
 * content to a pane: a pane listed in MultiContentPanes keeps several contents, and any other pane
 * shows one at a time. Failures come back as NavigationActionException, with a message naming the
 * content and the screen. The save test writes two actions with a BinaryWriter and a
 * ReferenceList, loads them into fresh actions and checks that every field and the content come
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElleLix.Client.CommonTypes;
using ElleLix.Client.ContentManager;
using ElleLix.Client.Navigation.Action;
using ElleLix.Client.ViewApp;
using ElleLix.Client.ViewApp.CommonTypes;
using ElleLix.Visualization.Client.Application;
using ElleLix.Visualization.Client.Application.Service.Support;
using ElleLix.Visualization.SymbolsMetadata;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Client.Navigation.Internal.Action.Tests
{
    [TestClass]
    public class ContentActionsTests
    {
        /// <summary>
        /// Actions are added in the order given, which is the order ExecuteActions runs them in.
        /// </summary>
        private static NavigationItemInternal Item(string name, params NavigationAction[] actions)
        {
            var item = new NavigationItemInternal(name);
            foreach (var action in actions)
            {
                item.AddAction(action);
            }
            return item;
        }

        /// <summary>
        /// Every show made by this helper targets screen Screen1 with category Symbol; only the
        /// content and the pane vary.
        /// </summary>
        private static ShowContentActionInternal Show(string content, string pane) =>
            new ShowContentActionInternal { Value = content, PaneName = pane, ScreenName = "Screen1", ContentCategory = "Symbol" };

        [TestMethod]
        public void ShowAndHideContentActionsRunAgainstTheHostAsItemsAreNavigatedTo()
        {
            // The strings are the content names this host knows.
            var host = new HostExample("ScreenLayout", "Symbol1", "Trend", "Faceplate");
            // Main keeps several contents, while Side does not, so a later show there replaces
            // what it held.
            host.MultiContentPanes.Add("Main");
            var symbol = new SymbolContent();
            var showSymbol = Show("Symbol1", "Main");
            showSymbol.Content = symbol;
            var overview = Item("Overview", showSymbol, Show("Trend", "Main"), Show("Trend", "Side"));
            var pump = Item("Pump", Show("Faceplate", "Side"));
            var trendOff = Item("TrendOff", new HideContentActionInternal { PaneName = "Main", MultiContentNames = new List<string> { "Trend" } });
            var clear = Item("Clear", new HideContentActionInternal { PaneName = "Main" });
            var root = new NavigationItemInternal("Plant");
            root.AddItem(overview);
            root.AddItem(trendOff);
            root.AddItem(clear);
            root.AddItem(pump);
            host.Run(new NavigationModelInternal("Main", root));

            overview.ExecuteActions();
            CollectionAssert.AreEqual(new[] { "Symbol1", "Trend" }, host.Shown("Main").ToArray());
            // The pane entry keeps the action that showed it, the action knows its item, and the
            // symbol content gets the element shown in the pane.
            Assert.AreSame(showSymbol, host.Panes["Main"][0].NavigationActionContext);
            Assert.AreSame(overview, showSymbol.ParentItem);
            Assert.AreSame(host.Panes["Main"][0].FrameworkElement, symbol.ContentControl);
            pump.ExecuteActions();
            // Side held Trend from the overview, and Pump's show replaced it, leaving only
            // Faceplate.
            CollectionAssert.AreEqual(new[] { "Faceplate" }, host.Shown("Side").ToArray());

            // A hide with MultiContentNames removes just those names, while one without them
            // removes every content in the pane.
            trendOff.ExecuteActions();
            CollectionAssert.AreEqual(new[] { "Symbol1" }, host.Shown("Main").ToArray());
            clear.ExecuteActions();
            Assert.IsFalse(host.Shown("Main").Any());
            // Running the overview again shows both contents again, so a hide does not use up the
            // show actions.
            overview.ExecuteActions();
            CollectionAssert.AreEqual(new[] { "Symbol1", "Trend" }, host.Shown("Main").ToArray());
        }

        [TestMethod]
        public void ShowFailuresAreReportedWithTheirReason()
        {
            // The host is built for its effect on the application; the instance itself is not
            // kept.
            new HostExample("ScreenLayout", "Symbol1");
            var action = Show(null, "Main");
            // A null content name fails before the parameters are used, so null parameters are
            // accepted here.
            var noContent = Assert.ThrowsException<NavigationActionException>(() => action.Execute(null));
            Assert.AreEqual("No content is named to show.", noContent.Message);

            action.Value = "ScreenLayout";
            var recursive = Assert.ThrowsException<NavigationActionException>(() => action.Execute(new ActionParameters()));
            // ScreenLayout is the host's own layout, so showing it inside itself is refused.
            Assert.AreEqual("The layout 'ScreenLayout' cannot be shown on screen 'Screen1' because it would show itself.", recursive.Message);

            action.Value = "Unknown";
            var notFound = Assert.ThrowsException<NavigationActionException>(() => action.Execute(new ActionParameters()));
            Assert.AreEqual("The content 'Unknown' was not found for screen 'Screen1'.", notFound.Message);

            // A show service passed in the parameters (a designer's) is used instead of the application's, and
            // the content does not keep the designer's element.
            var designer = new HostExample("DesignLayout", "Symbol1");
            // A second host for the application, so the designer passed in is the one that has to
            // receive the show.
            new HostExample("ScreenLayout");
            var designed = Show("Symbol1", "Main");
            designed.Content = new SymbolContent();
            designed.Execute(new ActionParameters { { "IShowContent", designer } });
            CollectionAssert.AreEqual(new[] { "Symbol1" }, designer.Shown("Main").ToArray());
            // The content's ContentControl stays null when it is shown through a designer.
            Assert.IsNull(designed.Content.ContentControl);

            // Without the service a show fails and a hide does nothing.
            new ViewApplication(null);
            Assert.ThrowsException<ServiceNotFoundException>(() => Show("Symbol1", "Main").Execute(null));
            new HideContentActionInternal { PaneName = "Main" }.Execute(null);
        }

        [TestMethod]
        public void SavedShowActionsLoadBackThroughTheReferenceListAndContentTable()
        {
            new HostExample("ScreenLayout");
            var table = new EditableContentTable();
            // The first call names the content for the empty table; once that content is in the
            // table, the same request returns "Layout11".
            var content = new SymbolContent { ContentName = table.GetUniqueContentName("Layout1") };
            table.AddContent(content);
            Assert.AreEqual("Layout11", table.GetUniqueContentName("Layout1"));
            var saved = new NavigationItemInternal("Saved");
            var loaded = new NavigationItemInternal("Loaded");
            var root = new NavigationItemInternal("Plant");
            root.AddItem(saved);
            root.AddItem(loaded);
            // The model is not kept in a variable; it is created around the items together with
            // the content table it is given.
            new NavigationModelInternal("Main", root) { EditableContent = table };
            // The loaded layout's OwningObject comes from this metadata entry, which is keyed by
            // the layout's Value.
            SymbolMetadataCache.AddSymbolMetadata("Lib.Layout1", new SymbolMetadata { OwningObjectTagname = "Pump_001" });

            var layout = new ShowContentActionInternal { Value = "Lib.Layout1", ContentCategory = "Layout", PaneName = "Main", ScreenName = "Screen1" };
            layout.Content = content;
            var module = new ShowContentActionInternal { Value = "App1:Ns.Display1", ContentCategory = "DisplayModule", PaneName = "Side" };
            saved.AddAction(layout);
            saved.AddAction(module);
            var references = new ReferenceList();
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // Both actions write to one stream with one reference list, in order, so they must be
            // loaded in the same order.
            layout.Save(writer, references);
            module.Save(writer, references);

            // A layout with a dot is listed as a symbol, a display module by its parent; the stream keeps the rest.
            CollectionAssert.AreEqual(new[] { "Symbol|Lib.Layout1", "DisplayModule|App1" }, references.ToArray());
            // Rewinds the stream so the loads read from the start.
            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var loadedLayout = new ShowContentActionInternal();
            var loadedModule = new ShowContentActionInternal();
            loaded.AddAction(loadedLayout);
            loaded.AddAction(loadedModule);
            loadedLayout.Load(reader, 10, references);
            loadedModule.Load(reader, 10, references);

            // Loading consumes exactly what saving wrote.
            Assert.AreEqual(stream.Length, stream.Position);
            Assert.AreEqual("Lib.Layout1", loadedLayout.Value);
            Assert.AreEqual("Layout", loadedLayout.ContentCategory);
            Assert.AreEqual("Main", loadedLayout.PaneName);
            Assert.AreEqual("Screen1", loadedLayout.ScreenName);
            // The loaded layout finds the same content object the saved one held, not a copy.
            Assert.AreSame(content, loadedLayout.Content);
            Assert.AreEqual("Pump_001", loadedLayout.OwningObject);
            Assert.AreEqual("App1:Ns.Display1", loadedModule.Value);
            Assert.AreEqual("DisplayModule", loadedModule.ContentCategory);
            // A display module gets no content object.
            Assert.IsNull(loadedModule.Content);
        }

        /// <summary>
        /// A minimal IVisualElementReferenceList backed by a list. AddReference returns the
        /// position of the new entry, so the first reference is 0 and the second is 1.
        /// </summary>
        private sealed class ReferenceList : IVisualElementReferenceList
        {
            private readonly List<Tuple<string, string, bool>> references = new List<Tuple<string, string, bool>>();

            public int AddReference(string reference, string referenceType)
            {
                // Stored as type, reference and flag; ToArray reads the type first and then the
                // reference.
                this.references.Add(Tuple.Create(referenceType, reference, true));
                return this.references.Count - 1;
            }

            /// <summary>
            /// An index outside the list throws ArgumentOutOfRangeException from the List indexer.
            /// </summary>
            public Tuple<string, string, bool> GetReference(int index) => this.references[index];

            public string[] ToArray() => this.references.Select(r => r.Item1 + "|" + r.Item2).ToArray();

            /// <summary>
            /// Writes one "type|reference" line per reference.
            /// </summary>
            public void Save(string filePath) => File.WriteAllLines(filePath, this.ToArray());
        }
    }
}
