/*
 * Tests two parts of CommonData. CommonAssemblies finds the common folder from the RootPath
 * registry value and checks its assembly list against a schema. ScriptImports loads script
 * libraries into a domain per galaxy. Since CommonAssemblies is read once per application domain,
 * each list test reads it through a Reader created in a fresh domain, which it unloads afterwards.
 * The ScriptImports tests compile a small host program from HostSource beside a copy of
 * CommonData.dll, run it under mono and compare the lines it prints; CommonFolder and Libraries
 * lay out the registry value and folders first.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using CommonData;
using ElleLix.Scripting;
using Microsoft.CSharp;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Microsoft.Win32;

namespace CommonData.Tests
{
    /// <summary>
    /// Does the host's part: the install root in the registry, the common folder with its XML and 069's schema, and
    /// a script library built here, loaded through ScriptImports as the COM host loads it.
    /// </summary>
    [TestClass]
    public class CommonDataTests
    {
        /// <summary>
        /// Machine-wide key whose RootPath value CommonFolder sets and Cleanup removes together
        /// with its subkeys.
        /// </summary>
        private const string KeyPath = @"SOFTWARE\Ellelix\Framework";
        /// <summary>
        /// Test XML files for the common folder, taken from the Common folder beside the test
        /// assembly.
        /// </summary>
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Common");
        private string root;

        [TestInitialize]
        public void Init()
        {
            // Each test gets its own folder under a shared CommonDataTests temp folder; the N
            // format gives 32 hex digits without hyphens.
            root = Path.Combine(Path.GetTempPath(), "CommonDataTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [TestCleanup]
        public void Cleanup()
        {
            // Passing false makes a missing key no error, so cleanup also works after tests that
            // never wrote it.
            Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
            Directory.Delete(root, true);
        }

        /// <summary>Points the registry at root/name/Framework, so the common folder is root/name/SEditorsCommon.</summary>
        private string CommonFolder(string name, string xml)
        {
            string common = Path.Combine(root, name, "SEditorsCommon");
            Directory.CreateDirectory(common);
            // The schema comes from the test output folder; deleting this copy is how the
            // missing-schema case is set up.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommonAssemblies.xsd"), Path.Combine(common, "CommonAssemblies.xsd"));
            File.Copy(Path.Combine(Data, xml), Path.Combine(common, "CommonAssembliesInfo.xml"));
            using (var key = Registry.LocalMachine.CreateSubKey(KeyPath))
            {
                // CreateSubKey opens the key if it already exists, so a later call in the same
                // test repoints RootPath, as the missing-schema case does.
                key.SetValue("RootPath", Path.Combine(root, name, "Framework") + "/");
            }
            return common;
        }

        /// <summary>The list as a new host process sees it: CommonAssemblies is read once per domain.</summary>
        private static Reader InNewDomain(out AppDomain domain)
        {
            // The new domain copies this domain's setup, so it probes the same folder for
            // CommonData and the test assembly.
            domain = AppDomain.CreateDomain("host", null, AppDomain.CurrentDomain.SetupInformation);
            // Reader derives from MarshalByRefObject, so this returns a proxy, and every property
            // runs in the new domain against that domain's own CommonAssemblies.Instance.
            return (Reader)domain.CreateInstanceAndUnwrap(typeof(Reader).Assembly.FullName, typeof(Reader).FullName);
        }

        [TestMethod]
        public void ListsTheCommonAssemblies()
        {
            string common = CommonFolder("good", "CommonAssembliesInfo.xml");
            AppDomain domain;
            Reader reader = InNewDomain(out domain);
            try
            {
                // The error list becomes the assert message, so a failure shows why the XML was
                // refused.
                Assert.IsFalse(reader.HasErrors, string.Join("\n", reader.Errors));
                // customPath is expected to equal the SEditorsCommon folder beside the Framework
                // path in the registry, with no trailing separator.
                Assert.AreEqual(common, reader.CustomPath);
                CollectionAssert.AreEqual(new[] { "ElleLix.Diagnostics", "ElleLix.QuickScript.Library" }, reader.Assemblies);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [TestMethod]
        public void RefusesXmlThatFailsTheSchemaOrAMissingSchema()
        {
            CommonFolder("bad", "BadAssembliesInfo.xml");
            AppDomain domain;
            Reader reader = InNewDomain(out domain);
            try
            {
                Assert.IsTrue(reader.HasErrors);
                // A refused list leaves AssembliesList null, which Reader passes on as null, and
                // exactly one error is recorded.
                Assert.IsNull(reader.Assemblies);
                Assert.AreEqual(1, reader.Errors.Length);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            // A fresh folder with valid XML but no schema. The registry now points there, and a
            // new domain is needed because the first read in a domain is kept.
            File.Delete(Path.Combine(CommonFolder("noschema", "CommonAssembliesInfo.xml"), "CommonAssemblies.xsd"));
            reader = InNewDomain(out domain);
            try
            {
                Assert.IsTrue(reader.HasErrors);
                StringAssert.StartsWith(reader.Errors[0], "AssembliesInfo schema file can't be found.");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Library folder with Pumps (built here, in repository/Acme) and Valves (no dll).</summary>
        private void Libraries(out string libraryPath, out string repositoryPath)
        {
            libraryPath = Path.Combine(root, "lib");
            repositoryPath = Path.Combine(root, "repo");
            Directory.CreateDirectory(libraryPath);
            // Pumps.dll is built under a folder named after the vendor given in the library XML.
            Directory.CreateDirectory(Path.Combine(repositoryPath, "Acme"));
            using (var provider = new CSharpCodeProvider())
            {
                var parameters = new CompilerParameters { OutputAssembly = Path.Combine(repositoryPath, "Acme", "Pumps.dll") };
                // A one-method library is enough; the host only asks for library names and
                // versions.
                CompilerResults built = provider.CompileAssemblyFromSource(parameters,
                    "namespace Pumps { public static class Curve { public static double Flow(double head) { return 2 * head; } } }");
                Assert.AreEqual(0, built.Errors.Count);
            }
            // Valves gets the same XML and .aaslib but no dll, so its full name in the host ends
            // with an empty version after the comma.
            foreach (string name in new[] { "Pumps", "Valves" })
            {
                File.WriteAllText(Path.Combine(libraryPath, name + ".xml"),
                    "<scriptLibrary><name>" + name + "</name><vendor>Acme</vendor></scriptLibrary>");
                string aaslib = Path.Combine(libraryPath, name + ".aaslib");
                File.WriteAllText(aaslib, name);
                // This fixed UTC write time, printed to the second under the invariant culture, is
                // the version the host expects after the comma in Pumps' full name; a time one
                // second later must not match.
                File.SetLastWriteTimeUtc(aaslib, new DateTime(2024, 3, 5, 14, 7, 9, DateTimeKind.Utc));
            }
        }

        /// <summary>
        /// The host's part, as a COM host does it: a program beside CommonData.dll creates ScriptImports, uses it and
        /// unloads the galaxy. (A galaxy domain takes the process's application base, so it runs as its own program.)
        /// </summary>
        private const string HostSource = @"
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using ElleLix.Scripting;

public static class ScriptHost
{
    public static void Main(string[] args)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        string galaxy = args[0], libraryPath = args[1], repositoryPath = args[2];
        var imports = new ScriptImports();
        imports.Initialize(galaxy, libraryPath, repositoryPath);
        AppDomain first = imports.AppDomain;
        Console.WriteLine(first.FriendlyName);
        if (args[3] == ""load"")
        {
            Console.WriteLine(imports.GetFullLibraryName(""Pumps""));
            Console.WriteLine(imports.DoesLibraryVersionExist(""Pumps,3/5/2024 14:07:09""));
            Console.WriteLine(imports.DoesLibraryVersionExist(""Pumps,3/5/2024 14:07:10""));
            Console.WriteLine(imports.GetFullLibraryName(""Valves""));
            Console.WriteLine(imports.DoesLibraryVersionExist(""Valves,""));
            var second = new ScriptImports();
            second.Initialize(galaxy, libraryPath, repositoryPath);
            Console.WriteLine(second.AppDomain == first);
            second.Dispose();
        }
        else if (args[3] == ""again"")
        {
            for (int i = 0; i < 10; i++)
            {
                imports.InitializeAndBumpResetCount(galaxy, libraryPath, repositoryPath);
            }
            imports.Initialize(galaxy, libraryPath, repositoryPath);
            Console.WriteLine(imports.AppDomain == first);
        }
        else
        {
            imports.Dispose();
            imports.Initialize(galaxy, libraryPath, repositoryPath);
            Console.WriteLine(imports.AppDomain == first);
            imports.Dispose();
            Directory.SetLastWriteTimeUtc(libraryPath, DateTime.UtcNow.AddMinutes(1));
            imports.Initialize(galaxy, libraryPath, repositoryPath);
            AppDomain second = imports.AppDomain;
            Console.WriteLine(second == first);
            for (int i = 0; i < 10; i++)
            {
                imports.Dispose();
                imports.InitializeAndBumpResetCount(galaxy, libraryPath, repositoryPath);
                Console.Write(imports.AppDomain == second ? ""s"" : ""n"");
            }
            imports.Dispose();
            imports.Initialize(galaxy, libraryPath, repositoryPath);
            Console.WriteLine();
            Console.WriteLine(imports.AppDomain == second);
        }
        imports.Dispose();
        AppDomain last = imports.AppDomain;
        imports.Unload(galaxy);
        try { Console.WriteLine(last.FriendlyName); } catch (AppDomainUnloadedException) { Console.WriteLine(""unloaded""); }
    }
}";

        /// <summary>Builds the host beside a copy of CommonData.dll and runs it on the library folder.</summary>
        private string[] RunHost(string galaxy, string mode)
        {
            string libraryPath, repositoryPath;
            Libraries(out libraryPath, out repositoryPath);
            string host = Path.Combine(root, "host");
            Directory.CreateDirectory(host);
            string commonData = typeof(ScriptImports).Assembly.Location;
            // Without this copy, the galaxy domain, which takes the host process's application
            // base, could not resolve CommonData from the host folder.
            File.Copy(commonData, Path.Combine(host, "CommonData.dll"));
            using (var provider = new CSharpCodeProvider())
            {
                // The host is compiled as an executable that references the CommonData.dll the
                // tests loaded; the first compile error becomes the assert message.
                var parameters = new CompilerParameters(new[] { commonData }, Path.Combine(host, "ScriptHost.exe")) { GenerateExecutable = true };
                CompilerResults built = provider.CompileAssemblyFromSource(parameters, HostSource);
                Assert.AreEqual(0, built.Errors.Count, built.Errors.Count > 0 ? built.Errors[0].ToString() : "");
            }
            // Arguments are galaxy, library path, repository path and mode, joined by spaces in
            // the order HostSource reads args.
            var start = new ProcessStartInfo("mono", string.Join(" ", "ScriptHost.exe", galaxy, libraryPath, repositoryPath, mode))
            {
                WorkingDirectory = host,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(start))
            {
                // Standard output is read to its end, then standard error, then the exit is
                // awaited; a nonzero exit fails with the error text.
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.AreEqual(0, process.ExitCode, error);
                // Empty entries are dropped, so the trailing newline adds no line.
                return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [TestMethod]
        public void LoadsAScriptLibraryInTheGalaxyDomain()
        {
            CommonFolder("good", "CommonAssembliesInfo.xml");
            // Traced through the load branch: the galaxy domain is named after the galaxy, and
            // Pumps' version matches only the exact write time. Valves' empty version is not
            // found, a second ScriptImports on the same galaxy shares the domain, and after Unload
            // the domain's name can no longer be read.
            CollectionAssert.AreEqual(
                new[] { "Plant", "Pumps,3/5/2024 14:07:09", "True", "False", "Valves,", "False", "True", "unloaded" },
                RunHost("Plant", "load"));
        }

        [TestMethod]
        public void ANewerLibraryFolderOrTheTenthResetGivesAFreshDomain()
        {
            CommonFolder("good", "CommonAssembliesInfo.xml");
            // Traced through the last branch: Initialize after Dispose reuses the domain, and a
            // library folder written a minute later gives a new one. Ten
            // InitializeAndBumpResetCount calls each keep that new domain (ten s marks), and the
            // Initialize after the tenth gives another.
            CollectionAssert.AreEqual(
                new[] { "Reload", "True", "False", "ssssssssss", "False", "unloaded" },
                RunHost("Reload", "reload"));
        }

        /// <summary>
        /// The two-minute timeout ends the test if the host stalls.
        /// </summary>
        [TestMethod, Timeout(120000)]
        public void InitializingAgainWithoutDisposingReleasesTheFormerHold()
        {
            CommonFolder("good", "CommonAssembliesInfo.xml");
            // Ten InitializeAndBumpResetCount calls with no Dispose between them, followed by
            // Initialize, are expected to end with a domain other than the first.
            CollectionAssert.AreEqual(new[] { "Again", "False", "unloaded" }, RunHost("Again", "again"));
        }
    }

    /// <summary>Reads CommonAssemblies inside the domain it is created in.</summary>
    public class Reader : MarshalByRefObject
    {
        /// <summary>
        /// Each property reads CommonAssemblies.Instance on every call, so all of them reflect the
        /// domain the Reader lives in.
        /// </summary>
        public bool HasErrors => CommonAssemblies.Instance.HasErrors;

        public string CustomPath => CommonAssemblies.Instance.customPath;

        /// <summary>
        /// The null-conditional passes a refused list on as null instead of throwing.
        /// </summary>
        public string[] Assemblies => CommonAssemblies.Instance.AssembliesList?.ToArray();

        /// <summary>
        /// ErrorList is copied by ToArray(Type) into a string array, which can cross back to the
        /// calling domain.
        /// </summary>
        public string[] Errors => (string[])CommonAssemblies.Instance.ErrorList.ToArray(typeof(string));
    }
}
