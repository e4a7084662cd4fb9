/*
 * Builds an in-memory GalaxyRepository with a template, an instance, symbols and a client control,
 * and registers it under both the graphics and the configuration interfaces. It then drives
 * aaGraphicContainerHost through that repository. The host resolves a visual element reference,
 * whether relative through Me., absolute or by ID, to a stream plus embedded references and symbol
 * info. It keeps what it fetched, so later lookups of the same symbol do not reach the repository
 * again. It also reads client-control descriptions, maps instance symbols to template names and
 * checks embeds for cycles.
 */
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ElleLix.Configuration.ObjectWizard;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using GalaxyProxy;

namespace ElleLix.Visualization.GraphicLibrary.Tests
{
    /// <summary>
    /// The graphic container host fetching the symbols and client controls a graphic embeds
    /// from the configuration repository, as a hosting program hands it its services.
    /// </summary>
    [TestClass]
    public class GraphicContainerHostTests
    {
        /// <summary>
        /// The instance and the template store the same XML, so matching the returned stream
        /// against this string shows what content came back but not which object owned it.
        /// </summary>
        internal const string FaceplateXml = "<Symbol Width=\"200\" Height=\"100\"><Rectangle Name=\"Body\" X=\"0\" Y=\"0\" Width=\"200\" Height=\"100\" /><TextBox Name=\"Label\" X=\"10\" Y=\"10\" Width=\"80\" Height=\"20\" /></Symbol>";

        internal static GalaxyRepository NewRepository(out GalaxyServices services)
        {
            var repository = new GalaxyRepository();
            // The template has no parent; Pump1 derives from it and has the hierarchical name
            // Area1.Pump1.
            GalaxyObject template = repository.AddObject("$Pump", "$Pump", null);
            GalaxyObject pump = repository.AddObject("Pump1", "Area1.Pump1", template);
            repository.AddVisualElement("Symbol", "Valve", null, Encoding.UTF8.GetBytes("<Symbol Width=\"20\" Height=\"20\" />"));
            // The instance's Faceplate lists Symbol:Valve as an embedded reference, which
            // GetGraphic hands back.
            repository.AddVisualElement("Symbol", "Faceplate", pump, Encoding.UTF8.GetBytes(FaceplateXml), "Symbol:Valve");
            repository.AddVisualElement("Symbol", "Faceplate", template, Encoding.UTF8.GetBytes(FaceplateXml));
            var control = new MemoryStream();
            // The client control is three length-prefixed strings written in the order assembly,
            // type, vendor, and GetClientControl reads them back in that order. Disposing the
            // writer closes the stream, but ToArray still works on a closed MemoryStream.
            using (var writer = new BinaryWriter(control))
            {
                writer.Write("Trends.dll");
                writer.Write("Trends.TrendControl");
                writer.Write("Acme");
            }
            repository.AddVisualElement("ClientControl", "Trend", pump, control.ToArray());
            services = new GalaxyServices();
            // One repository serves both interfaces, so graphics and configuration lookups see the
            // same data.
            services.Add(typeof(IaaGalaxyGraphics), repository);
            services.Add(typeof(IaaGalaxyConfiguration), repository);
            return repository;
        }

        [TestMethod]
        public void HostFetchesSymbolsAndClientControlsAndKeepsThem()
        {
            GalaxyServices services;
            GalaxyRepository repository = NewRepository(out services);
            var host = new aaGraphicContainerHost(services);

            aaVisualElementReference[] embedded;
            aaSymbolInfo info;
            // ID 0 means not yet resolved, and Me. is read relative to the context object Pump1.
            // After the call the reference carries the ID that the repository gives this element,
            // 101.
            var relative = new aaVisualElementReference(0, "Symbol:Me.Faceplate", "Pump1");
            Stream stream = host.GetGraphic(relative, out embedded, out info);
            Assert.AreEqual(FaceplateXml, new StreamReader(stream).ReadToEnd());
            Assert.AreEqual(101, relative.VisualElementId);
            Assert.AreEqual("Symbol:Valve", embedded[0].VisualElementReference);
            Assert.AreEqual("Pump1", embedded[0].ContextGObject);
            Assert.AreEqual("Pump1", info.OwningAutomationObjectName);
            Assert.AreEqual("Area1.Pump1", info.HierarchicalName);
            Assert.AreEqual(1, repository.FetchCount);

            // The same symbol by its absolute name and by its ID comes from what the host keeps.
            Assert.AreSame(stream, host.GetGraphic(new aaVisualElementReference(0, "Symbol:Pump1.Faceplate", "Area1"), out embedded, out info));
            Assert.AreSame(stream, host.GetGraphic(new aaVisualElementReference(101, string.Empty, string.Empty), out embedded, out info));
            Assert.AreEqual(1, repository.FetchCount);

            string assembly, type, vendor;
            Assert.IsTrue(host.GetClientControl(new aaVisualElementReference(0, "ClientControl:Pump1.Trend", "Pump1"), out assembly, out type, out vendor));
            Assert.AreEqual("Trends.dll|Trends.TrendControl|Acme", assembly + "|" + type + "|" + vendor);
            // A symbol reference is not a client control, so this returns false.
            Assert.IsFalse(host.GetClientControl(relative, out assembly, out type, out vendor));

            // Symbol:Faceplate in Pump1's context maps to the template's symbol name,
            // $Pump.Faceplate.
            Assert.AreEqual("$Pump.Faceplate", host.GetTemplateGraphicName(new aaVisualElementReference(0, "Symbol:Faceplate", "Pump1")));

            repository.AddSymbolOverride("Pump1", "Faceplate", 42);
            // The override added for Pump1's Faceplate with hash 42 comes back under the bare
            // symbol name, without the Symbol: prefix.
            SymbolOverride symbolOverride = host.GetSymbolOverride("Pump1", "Symbol:Faceplate", 42);
            Assert.AreEqual("Faceplate", symbolOverride.Name);
            Assert.AreEqual(42, symbolOverride.HashCode);
        }

        [TestMethod]
        public void UnknownAndCircularReferencesAreRefused()
        {
            GalaxyServices services;
            NewRepository(out services);
            var host = new aaGraphicContainerHost(services);

            aaVisualElementReference[] embedded;
            aaSymbolInfo info;
            // An unknown name returns null and also leaves embedded null.
            Assert.IsNull(host.GetGraphic(new aaVisualElementReference(0, "Symbol:Pump1.Missing", "Pump1"), out embedded, out info));
            Assert.IsNull(embedded);
            // Without the Symbol: prefix the reference does not resolve, even though the name
            // exists.
            Assert.IsNull(host.GetGraphic(new aaVisualElementReference(0, "Pump1.Faceplate", "Pump1"), out embedded, out info));
            // An unknown context object gives an empty template name rather than null.
            Assert.AreEqual(string.Empty, host.GetTemplateGraphicName(new aaVisualElementReference(0, "Symbol:Valve", "Nobody")));

            string message;
            // With Valve and Pump1.Faceplate in these positions the check finds a cycle, because
            // Faceplate already embeds Valve, and the message names that link; with the two
            // swapped it finds none.
            Assert.IsTrue(host.WillEmbedCauseCircularReference("", "Symbol:Valve", "Pump1", "Symbol:Pump1.Faceplate", out message));
            StringAssert.Contains(message, "Pump1.Faceplate embeds Valve");
            Assert.IsFalse(host.WillEmbedCauseCircularReference("Pump1", "Symbol:Pump1.Faceplate", "", "Symbol:Valve", out message));
        }
    }
}
