/*
 * A command-line tool for widget packages. With mode "e" it zips a directory into cwpackage.cwp
 * inside an output directory. With mode "i" it extracts a package into a directory and adds the
 * widget's name to the CustomWidgets.cwf JSON index in that directory. Main passes both paths to
 * the constructor and also the full args array; the methods check args[1] and args[2], which hold
 * the same paths as the fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Web.Script.Serialization;

namespace CWImportExport
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            // Fewer than three arguments, or a mode other than "i" or "e", ends the program
            // without doing anything.
            if (args.Length < 3)
            {
                return;
            }
            if ((args[0] != "i") && (args[0] != "e"))
            {
                return;
            }

            var cwImportExport = new global::CWImportExport.CWImportExport(args[1], args[2]);
            if (args[0] == "e")
            {
                cwImportExport.ExportCWPackage(args);
            }
            if (args[0] == "i")
            {
                cwImportExport.ImportCWPackage(args);
            }
        }
    }

    [Serializable]
    internal class Widget
    {


    }

    /// <summary>
    /// Shape of CustomWidgets.cwf; widgets maps each widget name to an empty Widget, so only the
    /// keys carry data.
    /// </summary>
    [Serializable]
    internal class CWF
    {
        public string version { get; set; }
        public Dictionary<string, Widget> widgets { get; set; }
    }

    public class CWImportExport
    {
        private string _in = "";
        private string _out = "";
        /// <summary>
        /// For export, input is the source directory; for import, it is the package file. Output is
        /// the destination directory in both cases.
        /// </summary>
        public CWImportExport(string input, string output)
        {
            _in = input;
            _out = output;
        }

        public void ExportCWPackage(string[] args)
        {

            try
            {
                if (!Directory.Exists(args[1]))
                {
                    return;
                }

                if (!Directory.Exists(args[2]))
                {
                    return;
                }


                // The archive name is joined with a backslash, and CreateFromDirectory throws if
                // that file already exists.
                ZipFile.CreateFromDirectory(_in, _out + @"\cwpackage.cwp");
            }
            catch (Exception ex)
            {

            }
        }

        public void ImportCWPackage(string[] args)
        {
            StreamReader sr = null;
            StreamWriter sw = null;
            try
            {
                if (!File.Exists(args[1]))
                {
                    return;
                }

                if (!Directory.Exists(args[2]))
                {
                    return;
                }

                // Import requires an existing index in the target directory; without one, nothing
                // is extracted.
                if (!File.Exists(Path.Combine(args[2], "CustomWidgets.cwf")))
                {
                    return;
                }

                // UTF-16 is assumed, but the true flag lets a byte-order mark select another
                // encoding.
                sr = new StreamReader(Path.Combine(args[2], "CustomWidgets.cwf"), System.Text.Encoding.Unicode, true);
                string jsonText = sr.ReadToEnd();
                sr.Dispose();
                sr = null;


                var cwf = new JavaScriptSerializer().Deserialize<CWF>(jsonText);
                if (cwf == null)
                {
                    return;
                }

                var zip = ZipFile.OpenRead(_in);
                string widgetName = "";
                bool isDir = false;
                // The trailing separator makes the prefix test match whole folder names: with root
                // C:\out\, a path C:\outx\a.txt is rejected, which a bare C:\out would accept.
                string outRoot = Path.GetFullPath(_out);
                if (!outRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    outRoot += Path.DirectorySeparatorChar;
                }
                foreach (ZipArchiveEntry entry in zip.Entries)
                {

                    // Folder entries end in a separator, so their Name is empty.
                    isDir = entry.Name.Length == 0;

                    // The name is the text before the first dot of the last .wjson entry, e.g.
                    // clock.v2.wjson gives clock.
                    if (entry.Name.IndexOf(".wjson") > 0)
                    {
                        widgetName = entry.Name.Split('.')[0];
                    }

                    // Entries that resolve outside the output root, for example through ..\
                    // segments, are skipped.
                    var unzipPath = Path.GetFullPath(Path.Combine(_out, entry.FullName));
                    if (!unzipPath.StartsWith(outRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    if (!isDir)
                    {
                        if (!File.Exists(unzipPath))
                        {


                            if (!Directory.Exists(Path.GetDirectoryName(unzipPath)))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(unzipPath));
                            }
                            File.Create(unzipPath).Close();
                        }

                        entry.ExtractToFile(unzipPath, true);
                    }
                    else
                    {
                        if (!Directory.Exists(Path.GetDirectoryName(unzipPath)))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(unzipPath));
                        }                    
                    }
                    
                }

                // The index is rewritten whole as UTF-16 with the new key added.
                cwf.widgets.Add(widgetName, new Widget());

                jsonText = new JavaScriptSerializer().Serialize(cwf);

                sw = new StreamWriter(Path.Combine(args[2], "CustomWidgets.cwf"), false, System.Text.Encoding.Unicode);
                sw.Write(jsonText);
                sw.Dispose();
                sw = null;

            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Disposes a reader or writer left open by an exception; after success, both are
                // already null.
                if (sw != null)
                {
                    sw.Dispose();
                }
                if (sr != null)
                {
                    sr.Dispose();
                }
            }
        }
    }
}
