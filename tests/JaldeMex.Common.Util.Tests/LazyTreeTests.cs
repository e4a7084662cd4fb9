/*
 * Tests a tree node that loads its children only when it is first expanded. Before expansion the
 * node holds a single placeholder child whose type is HierarchicalViewModel; setting IsExpanded
 * true calls LoadChildrenAsync, and a successful load replaces the placeholder with the loaded
 * children. The Folder subclass controls each load: Pending holds it open until a test calls
 * SetResult, ReportBusy raises OnBusy so the base shows a working node with BusyMessage, and Loads
 * counts the calls. The tests read state straight after the setter or SetResult without waiting,
 * so they depend on the continuation of the await running inline.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Common.Util;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace JaldeMex.Common.Util.Tests
{
    /// <summary>
    /// A tree node whose children come from a loader, as a tree of folders loads them on expansion.
    /// </summary>
    [TestClass]
    public class LazyTreeTests
    {
        /// <summary>A folder node; each load names its children and can report itself busy first.</summary>
        private sealed class Folder : AsyncLazyHierarchicalViewModel
        {
            /// <summary>
            /// Null lets the load finish at once with success; otherwise the load waits for this
            /// task and returns its value.
            /// </summary>
            public TaskCompletionSource<bool> Pending;
            public bool ReportBusy;
            public int Loads;

            public Folder()
                : base(null, true)
            {
            }

            /// <summary>
            /// Working nodes show as "working: " plus their message and every other child as its
            /// runtime type name, so the placeholder reads "HierarchicalViewModel".
            /// </summary>
            public string[] Names => Children.Select(c => c is WorkingHierarchicalViewModel w ? "working: " + w.Message : c.GetType().Name).ToArray();

            protected override string BusyMessage => "Loading...";

            /// <summary>
            /// Adds its two children even when it reports failure, so the failure test shows the
            /// base discarding them rather than the loader skipping them.
            /// </summary>
            protected override async Task<bool> LoadChildrenAsync(IList<HierarchicalViewModel> children, CancellationToken cancelToken)
            {
                Loads++;
                if (ReportBusy)
                {
                    // Raised before the await so the working node is visible while Pending is
                    // still open.
                    OnBusy(this, System.EventArgs.Empty);
                }
                // With Pending null nothing is awaited, so the whole load completes inside the
                // IsExpanded setter.
                bool loaded = Pending == null || await Pending.Task;
                children.Add(new WorkingHierarchicalViewModel(this, "a"));
                children.Add(new WorkingHierarchicalViewModel(this, "b"));
                return loaded;
            }
        }

        [TestMethod]
        public void ExpandingLoadsTheChildrenOnce()
        {
            var folder = new Folder();
            Assert.AreEqual(1, folder.Children.Count);
            Assert.AreEqual("HierarchicalViewModel", folder.Names[0]);

            folder.IsExpanded = true;
            CollectionAssert.AreEqual(new[] { "working: a", "working: b" }, folder.Names);
            Assert.IsTrue(folder.IsExpanded);
            Assert.IsFalse(folder.IsExpanding);

            // Collapsing and expanding again reuses the children: Loads stays 1 and the two
            // children remain.
            folder.IsExpanded = false;
            folder.IsExpanded = true;
            Assert.AreEqual(1, folder.Loads);
            Assert.AreEqual(2, folder.Children.Count);
        }

        [TestMethod]
        public void ABusyLoadShowsTheWorkingNodeUntilTheChildrenCome()
        {
            var folder = new Folder { Pending = new TaskCompletionSource<bool>(), ReportBusy = true };
            var changed = new List<string>();
            // Records property names in the order they are raised.
            folder.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            folder.IsExpanded = true;
            Assert.IsTrue(folder.IsExpanding);
            CollectionAssert.AreEqual(new[] { "working: Loading..." }, folder.Names);

            // SetResult resumes the awaiting load inline, so the children are in place when the
            // next line runs.
            folder.Pending.SetResult(true);
            CollectionAssert.AreEqual(new[] { "working: a", "working: b" }, folder.Names);
            Assert.IsFalse(folder.IsExpanding);
            // IsExpanded is raised once and IsExpanding twice, for its rise and its fall; the
            // changes to the child list raise no property change here.
            CollectionAssert.AreEqual(new[] { "IsExpanded", "IsExpanding", "IsExpanding" }, changed);
        }

        [TestMethod]
        public void AFailedOrCollapsedLoadLeavesTheNodeCollapsed()
        {
            // A load that returns false leaves the node collapsed with only the placeholder.
            var failed = new Folder { Pending = new TaskCompletionSource<bool>() };
            failed.IsExpanded = true;
            failed.Pending.SetResult(false);
            Assert.IsFalse(failed.IsExpanded);
            Assert.IsFalse(failed.IsExpanding);
            Assert.AreEqual("HierarchicalViewModel", failed.Names.Single());

            var collapsed = new Folder { Pending = new TaskCompletionSource<bool>() };
            // Collapsing while the load is pending ends IsExpanding at once, and the later
            // successful result neither expands the node nor replaces the placeholder.
            collapsed.IsExpanded = true;
            collapsed.IsExpanded = false;
            Assert.IsFalse(collapsed.IsExpanding);
            collapsed.Pending.SetResult(true);
            Assert.IsFalse(collapsed.IsExpanded);
            Assert.AreEqual("HierarchicalViewModel", collapsed.Names.Single());
        }
    }
}
