namespace ElleLix.Visualization.Graphics.MAInTouchSupport
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Finds the assemblies the scripts of the graphics reference in the view application's folder
    /// and the product's bin folders.
    /// </summary>
    public static class ScriptReferencesResolver
    {
        /// <summary>
        /// Resolves assemblies the process cannot find from "&lt;name&gt;.dll" in
        /// <paramref name="viewAppPath"/> or one of <paramref name="binFolders"/> (null entries skipped).
        /// </summary>
        public static void RegisterScriptResolver(string viewAppPath, string[] binFolders)
        {
            string[] folders = new[] { viewAppPath }.Concat(binFolders).Where(folder => !string.IsNullOrEmpty(folder)).ToArray();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string fileName = new AssemblyName(args.Name).Name + ".dll";
                string path = folders.Select(folder => Path.Combine(folder, fileName)).FirstOrDefault(File.Exists);
                return path != null ? Assembly.LoadFrom(path) : null;
            };
        }
    }
}
