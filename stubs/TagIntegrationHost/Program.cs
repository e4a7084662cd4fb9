// Stand-in for the configuration tool that hosts the tag import: it loads one provider into
// TagSourceLibrary, browses it, imports its tags, lists the differences and opens its dialog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TagSourceLibrary;
using TagSourceLibrary.Comparison;
using TagSourceLibrary.Data;
using TagSourceLibrary.Factories;

namespace TagIntegrationHost
{
    public static class Program
    {
        const string Usage = "usage: TagIntegrationHost <project folder> <source> <provider assembly> browse|import|diff|accept|config|remove";

        /// <summary>
        /// The project folder holds Config/ (the providers' ini files and the imported tags of
        /// each source), Database/ (the tag caches) and Web/Dump/ (the trace).
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            string configPath = Path.GetFullPath(Path.Combine(args[0], "Config")) + Path.DirectorySeparatorChar;
            string source = args[1], provider = args[2], command = args[3];
            string importedFile = configPath + source + ".imported";
            foreach (string folder in new[] { "Config", "Database", Path.Combine("Web", "Dump") })
                Directory.CreateDirectory(Path.Combine(args[0], folder));

            if (command == "config")
            {
                Type formType = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, provider + ".dll")).GetType(provider + ".FormConfig");
                Form form = (Form)Activator.CreateInstance(formType, configPath, source, "en", false);
                Console.WriteLine(form.ShowDialog());
                return 0;
            }

            ITagIntegrationManager manager = new TagIntegrationFactory().CreateManager();
            manager.SetConfigPath(configPath);
            if (!manager.AddSource(source, provider))
            {
                Console.Error.WriteLine("cannot load " + provider);
                return 1;
            }
            try
            {
                if (command == "remove")
                    return manager.RemoveSource(source) ? 0 : 1;

                ConnectionState state = WaitForSync(manager, source);
                Console.WriteLine("state: " + state + ", last error: " + manager.GetLastError(source));
                if (state != ConnectionState.Connected)
                    return 1;

                if (command == "browse")
                {
                    foreach (BrowseNode node in BrowseAll(manager, source, ""))
                    {
                        Tag tag = node.Type == NodeType.Tag ? manager.GetTagDetails(source, node.Tag.SourceName) : null;
                        Console.WriteLine("{0} {1}{2}", node.Type, node.BrowseName, tag == null ? "" : string.Format(" = {0} {1}[{2}] {3}", tag.SourceName, tag.Type, tag.Size, tag.CommUrl));
                        if (tag != null && tag.Type == TagType.Structure)
                            // A structure whose members the source no longer gives (its file went missing
                            // after a read) is listed with no members, as the configuration tool shows it.
                            foreach (Member member in manager.GetMembers(source, tag.StructureName) ?? new Member[0])
                                Console.WriteLine("    .{0} {1} {2}", member.TargetName, member.Type, member.CommUrl);
                    }
                }
                else if (command == "import")
                {
                    List<string> imported = new List<string>();
                    foreach (BrowseNode node in BrowseAll(manager, source, "").Where(n => n.Type == NodeType.Tag))
                    {
                        // The first element of each array placeholder is taken.
                        Tag tag = node.Tag;
                        string studioName = Regex.Replace(tag.TargetName, @"%%\d+%%", "0");
                        string uniqueName = TagNameConverter.UniqueNameFromProviderNames(tag.SourceName, tag.TargetName, studioName);
                        manager.AddImportedTag(source, studioName, uniqueName, tag.Size, (int)tag.Type, tag.CommUrl, tag.StructureName);
                        imported.Add(string.Join("\t", studioName, uniqueName, tag.Size, (int)tag.Type, tag.CommUrl, tag.StructureName));
                        Console.WriteLine("imported {0} ({1} {2}[{3}])", studioName, uniqueName, tag.Type, tag.Size);
                    }
                    File.WriteAllLines(importedFile, imported);
                }
                else if (command == "diff" || command == "accept")
                {
                    List<string[]> imported = File.ReadAllLines(importedFile).Select(l => l.Split('\t')).ToList();
                    foreach (string[] t in imported)
                        manager.AddImportedTag(source, t[0], t[1], int.Parse(t[2]), int.Parse(t[3]), t[4], t[5] == "" ? null : t[5]);
                    manager.RefreshSource(source);
                    WaitForSync(manager, source);

                    foreach (SyncDifference difference in manager.GetDifferencesList())
                    {
                        Console.WriteLine("{0} {1}: {2} -> {3}", difference.Difference, difference.StudioTagName, difference.OldValue, string.Join(" | ", difference.NewValue));
                        if (command == "accept")
                            Accept(manager, difference, imported);
                    }
                    if (command == "accept")
                        File.WriteAllLines(importedFile, imported.Select(t => string.Join("\t", t)));
                }
                else
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
                return 0;
            }
            finally
            {
                // The configuration tool stays open while the source's first read ends with its cache saved: the
                // stand-in waits for a refresh, which runs only after that read.
                if (manager.GetState(source) == ConnectionState.Connected)
                {
                    manager.RefreshSource(source);
                    WaitForSync(manager, source);
                }
                manager.Reset();
            }
        }

        /// <summary>
        /// Takes the provider's value into the studio tag, or drops a deleted tag.
        /// </summary>
        static void Accept(ITagIntegrationManager manager, SyncDifference difference, List<string[]> imported)
        {
            string[] studioTag = imported.First(t => t[0] == difference.StudioTagName);
            SyncUpdate update = new SyncUpdate { Source = difference.ProviderSourceName, StudioTagName = difference.StudioTagName, SyncType = difference.Difference };

            if (difference.Difference == DifferenceType.Size)
                studioTag[2] = (update.UpdatedSize = int.Parse(difference.NewValue[0])).ToString();
            else if (difference.Difference == DifferenceType.Type)
                studioTag[3] = ((int)(update.UpdatedType = (TagType)Enum.Parse(typeof(TagType), difference.NewValue[0]))).ToString();
            else if (difference.Difference == DifferenceType.Structure)
                studioTag[5] = update.UpdatedStructureName = difference.NewValue[0];
            else if (difference.Difference == DifferenceType.Delete)
                imported.Remove(studioTag);

            Console.WriteLine("  accepted: " + manager.UpdateImportedTag(update));
        }

        /// <summary>
        /// Waits while the source reads its provider (at most a minute).
        /// </summary>
        static ConnectionState WaitForSync(ITagIntegrationManager manager, string source)
        {
            for (int i = 0; i < 600 && manager.GetState(source) == ConnectionState.Connecting; i++)
                Thread.Sleep(100);
            return manager.GetState(source);
        }

        /// <summary>
        /// Every node under path, depth first, read in pages.
        /// </summary>
        static IEnumerable<BrowseNode> BrowseAll(ITagIntegrationManager manager, string source, string path)
        {
            List<BrowseNode> nodes = new List<BrowseNode>();
            if (!manager.Browse(source, path, "*", NodeType.Folder | NodeType.TagArray | NodeType.Structure | NodeType.Tag))
                return nodes;
            for (BrowseNode[] page; (page = manager.GetBrowseNodes(source, nodes.Count)).Length > 0; )
                nodes.AddRange(page);

            return nodes.SelectMany(n => new[] { n }.Concat(n.Type == NodeType.Tag ? new BrowseNode[0] : BrowseAll(manager, source, n.BrowseName)));
        }
    }
}
