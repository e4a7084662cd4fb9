using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Holds one compiled rule assembly as raw bytes. It loads the bytes into the process only when
    /// Assembly is first read.
    /// </summary>
    public class AssemblyData
    {
        /// <summary>
        /// Just saves compiled assembly as bytes.
        /// </summary>
        private byte[] assemblyBytes;
        /// <summary>
        /// The byte count of assemblyBytes. Zero means no assembly, and Save then writes only the
        /// size.
        /// </summary>
        private int assemblySize;
        private Assembly assembly;
        /// <summary>
        /// Set this to true when size is loaded elsewhere, otherwise we'll read here
        /// </summary>
        private bool sizeLoaded;

        /// <summary>
        /// Cache for the loaded symbol wizard dynamic assemblies.
        /// Note:
        /// Could have instead used AppDomain.CurrentDomain.AssemblyLoad event to cache assemblies, however
        /// we are not sure if the event is fired when we load using the Assembly.Load(byte[]), so we manage
        /// the cache explicitly.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Assembly> LoadedAssemblies = new ConcurrentDictionary<string, Assembly>();

        public AssemblyData()
        {
        }

        /// <summary>
        /// For callers that have already read the size prefix from the stream, so LoadLatestVersion
        /// does not read it a second time.
        /// </summary>
        public AssemblyData(int size)
            : this()
        {
            assemblySize = size;
            sizeLoaded = true;
        }

        public Assembly Assembly
        {
            get
            {
                // Returns null while there are no bytes or the size is zero.
                if ((assembly == null) && (assemblySize > 0) && (assemblyBytes != null))
                {
                    var hashKey = GetHashValue(assemblyBytes);
                    LoadedAssemblies.TryGetValue(hashKey, out assembly);
                    if (assembly == null)
                    {
                        assembly = Assembly.Load(assemblyBytes);
                        // If two threads both miss, each loads its own copy. Only the first is
                        // cached, and the other keeps its own instance.
                        LoadedAssemblies.TryAdd(hashKey, assembly); //TryAdd anyway to cover the race condition.
                        Logger.LogTrace($"Loaded symbol wizard dynamic assembly. Assembly hash: {hashKey}. Total symbol wizard dynamic assemblies loaded: {LoadedAssemblies.Count}");
                    }
                }
                return assembly;
            }
        }

        private static string GetHashValue(byte[] byteArray)
        {
            using (var hasher = new MD5CryptoServiceProvider())
            {
                return BitConverter.ToString(hasher.ComputeHash(byteArray));
            }
        }

        public virtual void Load(BinaryReader reader, int version)
        {
            // Always reload the assembly if new byte code sent from the WizardEditor.
            assembly = null;
            // Streams older than version 208 hold no assembly data, so nothing is read and the
            // previous bytes are kept.
            if (version >= 208)
                LoadLatestVersion(reader, version);
        }
        private void LoadLatestVersion(BinaryReader reader, int version)
        {
            // The layout is an Int32 size followed by that many bytes. For example, 4096 is
            // followed by 4096 bytes.
            if (!sizeLoaded)
                assemblySize = reader.ReadInt32();

            assemblyBytes = null; //Start from a blank slate, buffer may or may not have something.
            if (assemblySize > 0)
            {
                assemblyBytes = new byte[assemblySize];
                assemblyBytes = reader.ReadBytes(assemblySize);
            }
        }

        public virtual void Save(BinaryWriter writer)
        {
            if (writer != null)
            {
                // The size prefix is always written, even when this instance was built with the
                // size already known. The reader must therefore handle the prefix.
                writer.Write(assemblySize);
                if (assemblySize > 0)
                {
                    writer.Write(assemblyBytes);
                }
            }
        }

        /// <summary>
        /// The temp assembly file was loaded by the wizard editor.
        /// Caller is responsible for deleting the temporary file.
        /// </summary>
        /// <param name="assemblyFile"></param>
        public void LoadAssemblyBinary(string assemblyFile)
        {
            using (FileStream fs = File.OpenRead(assemblyFile))
            {
                assemblyBytes = new byte[fs.Length];
                // The length is cast to Int32, so the file must fit in an int-sized buffer.
                assemblySize = (Int32)fs.Length;
                fs.Read(assemblyBytes, 0, assemblySize);
            }
            // Drops any loaded instance so the next Assembly read picks up the new bytes.
            assembly = null;
        }
    }
}
