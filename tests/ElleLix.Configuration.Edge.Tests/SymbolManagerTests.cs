/*
 * Exercises the SymbolManager singleton over a temporary copy of a test repository. Because
 * Instance is shared between tests, each test initializes its own fresh folder, and cleanup calls
 * Terminate before deleting that folder. Calls begin with Initialize, followed by listing,
 * creating, renaming, deleting, exporting or importing. Show flattens the tree from GetSymbolList
 * into a compact string, so one assert can compare a whole layout. Progress from export and import
 * comes back through a delegate passed as a native function pointer and is recorded as text in
 * events. Refused calls return false and put their reason in an out error string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ElleLix.Configuration.Edge;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ElleLix.Configuration.Edge.Tests
{
    /// <summary>
    /// SymbolManager as the Edge configurator calls it, over a repository folder copied from
    /// repository/ (folder Pumps with symbol Pump, symbol Valve without a definition file).
    /// </summary>
    [TestClass]
    public class SymbolManagerTests
    {
        /// <summary>
        /// Each progress callback appends "event progress status" here, so a test can compare the
        /// order and content of the reports as plain strings.
        /// </summary>
        private readonly List<string> events = new List<string>();
        /// <summary>
        /// Kept in a field so the delegate stays referenced while its native function pointer is in
        /// use; the pointer alone does not keep the delegate alive.
        /// </summary>
        private ProgressCallback callback;
        private IntPtr pointer;
        private string root;
        private string repository;

        [TestInitialize]
        public void Init()
        {
            // A new GUID-named folder under the temp path for each test, so tests never share
            // repository files.
            root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            repository = Path.Combine(root, "repo");
            Directory.CreateDirectory(repository);
            // Copies only the top-level files of the repository folder beside the test binaries;
            // subfolders are not copied.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "repository")))
            {
                File.Copy(file, Path.Combine(repository, Path.GetFileName(file)));
            }
            // The app folder with its Screen subfolder is what imports are given as the
            // application path, where screen files named like symbols are looked for.
            Directory.CreateDirectory(Path.Combine(root, "app", "Screen"));
            // The host's callback, handed over as a native function pointer.
            callback = (iEvent, iProgress, status) => events.Add(iEvent + " " + iProgress + " " + status);
            pointer = Marshal.GetFunctionPointerForDelegate(callback);
        }

        [TestCleanup]
        public void Cleanup()
        {
            string error;
            // Terminate runs on the shared instance even after a failed test, so the next
            // Initialize starts with no repository open; its result is ignored here.
            Manager.Terminate(out error);
            Directory.Delete(root, true);
        }

        private static SymbolManager Manager => SymbolManager.Instance;

        /// <summary>
        /// Lists the open repository and fails the test with the returned error text if listing is
        /// refused.
        /// </summary>
        private SymbolManager.TreeElement List()
        {
            SymbolManager.TreeElement tree;
            string error;
            Assert.IsTrue(Manager.GetSymbolList(out tree, out error), error);
            return tree;
        }

        /// <summary>
        /// Writes a node's name followed, when it has children, by their Show results joined with
        /// commas in parentheses; root Symbols holding folder Pumps (with Pump) and symbol Valve
        /// gives "Symbols(Pumps(Pump),Valve)".
        /// </summary>
        private static string Show(SymbolManager.TreeElement element)
        {
            return element.Name + (element.Children.Count > 0 ? "(" + string.Join(",", element.Children.Select(Show)) + ")" : string.Empty);
        }

        [TestMethod]
        public void InitializeListsFoldersBeforeSymbolsWithTheFilesTheyHave()
        {
            string error;
            Assert.IsTrue(Manager.Initialize(repository, out error), error);

            SymbolManager.TreeElement tree = List();
            Assert.AreEqual("Symbols(Pumps(Pump),Valve)", Show(tree));
            // Children[0] is the folder Pumps, listed ahead of the symbol Valve, and its first
            // child is the symbol Pump.
            SymbolManager.TreeElement pump = tree.Children[0].Children[0];
            Assert.AreEqual("Symbol", pump.Type);
            Assert.AreEqual(Path.Combine(repository, "Pump.aaDisp"), pump.Path);
            Assert.IsNull(pump.ImagePath);
            // Valve has no definition file, so it is listed with a null Path.
            Assert.IsNull(tree.Children[1].Path);
            // Initialize leaves a WizardOverrides.metadata file in the repository folder.
            Assert.IsTrue(File.Exists(Path.Combine(repository, "WizardOverrides.metadata")));
        }

        [TestMethod]
        public void SymbolsAndFoldersAreCreatedRenamedAndDeleted()
        {
            string error;
            int folderId, symbolId;
            Assert.IsTrue(Manager.Initialize(repository, out error), error);

            // Parent id 0 is the root; the new folder's id comes back in folderId for the later
            // calls.
            Assert.IsTrue(Manager.CreateFolder("Valves", 0, out folderId, out error), error);
            Assert.IsTrue(Manager.CreateSymbol("Gate", folderId, out symbolId, out error), error);
            // Symbol files lie flat in the repository folder whatever folder they are listed
            // under.
            Assert.IsTrue(File.Exists(Path.Combine(repository, "Gate.aaDisp")));
            Assert.IsTrue(Manager.RenameSymbol("GateValve", symbolId, out error), error);
            Assert.IsTrue(Manager.RenameFolder("AllValves", folderId, out error), error);
            Assert.IsTrue(File.Exists(Path.Combine(repository, "GateValve.aaDisp")));
            Assert.IsFalse(File.Exists(Path.Combine(repository, "Gate.aaDisp")));
            // AllValves is listed ahead of Pumps, and both folders ahead of the root symbol Valve.
            Assert.AreEqual("Symbols(AllValves(GateValve),Pumps(Pump),Valve)", Show(List()));

            // A folder that still holds a symbol is not deleted.
            Assert.IsFalse(Manager.DeleteFolder(folderId, out error));
            // The refusal text carries the folder's id.
            Assert.AreEqual(string.Format("Folder {0} could not be deleted", folderId), error);
            Assert.IsTrue(Manager.DeleteSymbol(symbolId, out error), error);
            Assert.IsTrue(Manager.DeleteFolder(folderId, out error), error);
            Assert.IsFalse(File.Exists(Path.Combine(repository, "GateValve.aaDisp")));

            // The repository folder keeps the changes.
            Assert.IsTrue(Manager.Terminate(out error));
            // Initializing again reads the state back from the folder, so the created and then
            // deleted items are gone and the tree matches the starting layout.
            Assert.IsTrue(Manager.Initialize(repository, out error), error);
            Assert.AreEqual("Symbols(Pumps(Pump),Valve)", Show(List()));
            int found;
            // The lookup ignores case: "pump" finds Pump, whose id is 2.
            Assert.IsTrue(Manager.FindSymbolByName("pump", out found, out error));
            Assert.AreEqual(2, found);
        }

        [TestMethod]
        public void LibraryIsExportedAndImportedWithProgressThroughTheCallback()
        {
            string error;
            string package = Path.Combine(root, "Pumps.aaPKG");
            Assert.IsTrue(Manager.Initialize(repository, out error), error);

            // Exports only the symbol with id 2, Pump; one per-symbol report at progress 99 is
            // followed by a final report at 100 with an empty status.
            Assert.IsTrue(Manager.ExportLibrary(package, out error, pointer, new[] { 2 }), error);
            CollectionAssert.AreEqual(new[] { "1 99 Pump exported", "2 100 " }, events);

            // Into a new repository: a folder that is not there yet, whose parent is.
            events.Clear();
            string other = Path.Combine(root, "other");
            Assert.IsTrue(Manager.Initialize(other, out error), error);
            Assert.IsTrue(Manager.ImportLibrary(package, out error, pointer, false, Path.Combine(root, "app"), "Used:"), error);
            CollectionAssert.AreEqual(new[] { "0 100 Pump imported", "1 100 1 of 1 symbols imported." }, events);
            // The root of the listing takes the repository folder's own name, "other".
            Assert.AreEqual("other(Pump)", Show(List()));
            // The imported definition has the same text as the exported one.
            Assert.AreEqual(File.ReadAllText(Path.Combine(repository, "Pump.aaDisp")), File.ReadAllText(Path.Combine(other, "Pump.aaDisp")));
        }

        [TestMethod]
        public void OverwritingImportStopsAtScreensNamedLikeTheLibrarysSymbols()
        {
            string error;
            string package = Path.Combine(root, "Pumps.aaPKG");
            Assert.IsTrue(Manager.Initialize(repository, out error), error);
            Assert.IsTrue(Manager.ExportLibrary(package, out error, pointer, new[] { 2 }), error);
            // An empty screen file named PUMP, differing from Pump only in case, is enough to
            // block an overwriting import.
            File.WriteAllText(Path.Combine(root, "app", "Screen", "PUMP.sca"), string.Empty);

            // The app path may end in a backslash; the import fails and the error lists each
            // conflicting symbol on its own line after the given prefix, each line ending in "\n".
            Assert.IsFalse(Manager.ImportLibrary(package, out error, pointer, true, Path.Combine(root, "app") + "\\", "Used:"));
            Assert.AreEqual("Used:\nPump\n", error);
            // Without overwrite the symbol that is there is kept.
            events.Clear();
            Assert.IsTrue(Manager.ImportLibrary(package, out error, pointer, false, Path.Combine(root, "app"), "Used:"), error);
            Assert.AreEqual("0 100 Pump kept, it is already there", events[0]);
        }

        [TestMethod]
        public void RefusedOperationsReturnTheCodesError()
        {
            string error;
            int id;
            // An empty directory is refused before any file access.
            Assert.IsFalse(Manager.Initialize("", out error));
            Assert.AreEqual("Industrial Graphics Symbol directory was not informed", error);
            string lost = Path.Combine(root, "none", "repo");
            Assert.IsFalse(Manager.Initialize(lost, out error));
            Assert.AreEqual(string.Format("Industrial Graphics Symbol directory '{0}' was not found", lost), error);

            Assert.IsTrue(Manager.Initialize(repository, out error), error);
            // Id 99 names no folder or symbol in this repository.
            Assert.IsFalse(Manager.CreateSymbol("Gate", 99, out id, out error));
            Assert.AreEqual("Folder does not exist", error);
            Assert.IsFalse(Manager.RenameSymbol("Gate", 99, out error));
            Assert.AreEqual("Symbol does not exist", error);
            Assert.IsTrue(Manager.CreateFolder("Valves", 0, out id, out error), error);
            // PUMPS clashes with the existing Pumps, so folder names are compared without regard
            // to case.
            Assert.IsFalse(Manager.RenameFolder("PUMPS", id, out error));
            Assert.AreEqual(string.Format("Folder {0} could not be renamed. An object with this name already exists.", id), error);
            // A taken symbol name only fails; the code gives no text for it.
            Assert.IsFalse(Manager.CreateSymbol("pump", 0, out id, out error));
            // On refusal the out id is -1.
            Assert.AreEqual(-1, id);
            string notAPackage = Path.Combine(root, "x.aaPKG");
            File.WriteAllText(notAPackage, "x");
            Assert.IsFalse(Manager.ImportLibrary(notAPackage, out error, pointer, false, Path.Combine(root, "app"), "Used:"));
            // Only the start of the text is checked; more detail may follow it.
            StringAssert.StartsWith(error, "Error: package " + notAPackage + " could not be opened.");

            // A folder whose repository list cannot be read is no repository.
            File.WriteAllText(Path.Combine(root, "app", "GraphicRepository.meta"), "<GraphicRepository");
            // Initialize accepts a folder whose GraphicRepository.meta holds broken XML; only
            // listing reports the folder as invalid.
            Assert.IsTrue(Manager.Initialize(Path.Combine(root, "app"), out error), error);
            SymbolManager.TreeElement tree;
            Assert.IsFalse(Manager.GetSymbolList(out tree, out error));
            Assert.AreEqual(string.Format("Industrial Graphics Symbol directory '{0}' is invalid", Path.Combine(root, "app")), error);
        }
    }
}
