using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using XiAPI;

namespace Studio.Libraries
{
    /// <summary>
    /// The Xi server files of a configuration folder: one "&lt;server&gt;.xis" file per server,
    /// holding its StudioServerInfo as XML.
    /// </summary>
    public static class StudioXiEng
    {
        private const string Extension = ".xis";

        /// <summary>
        /// Opens the configuration window of server serv, filled from its file when there is one;
        /// OK writes the file. True if it was written.
        /// </summary>
        public static bool ConfigServer(string configPath, string serv)
        {
            StudioServerInfo info = GetServerInfo(configPath, serv);
            if (info == null)
                info = new StudioServerInfo { ServerName = serv };

            using (Form form = new Form())
            {
                PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = info, ToolbarVisible = false };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
                buttons.Controls.Add(ok);
                buttons.Controls.Add(cancel);
                form.Controls.Add(grid);
                form.Controls.Add(buttons);
                form.Text = serv;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
            }
            return WriteServerInfo(Path.Combine(configPath, serv + Extension), info);
        }

        /// <summary>Deletes the file of server serv; true if there was one.</summary>
        public static bool DeleteServer(string configPath, string serv)
        {
            string file = Path.Combine(configPath, serv + Extension);
            if (!File.Exists(file))
                return false;
            File.Delete(file);
            return true;
        }

        /// <summary>The server info of server serv in the folder; null when it has no readable file.</summary>
        public static StudioServerInfo GetServerInfo(string configPath, string serv)
        {
            if (configPath == null || String.IsNullOrEmpty(serv))
                return null;
            return ReadServerInfo(Path.Combine(configPath, serv + Extension));
        }

        /// <summary>The server info an .xis file holds; null when it is missing or not a server info.</summary>
        public static StudioServerInfo ReadServerInfo(string file_path)
        {
            if (!File.Exists(file_path))
                return null;
            try
            {
                using (StreamReader reader = new StreamReader(file_path))
                    return (StudioServerInfo)new XmlSerializer(typeof(StudioServerInfo)).Deserialize(reader);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public static bool WriteServerInfo(string file_path, StudioServerInfo info)
        {
            using (StreamWriter writer = new StreamWriter(file_path))
                new XmlSerializer(typeof(StudioServerInfo)).Serialize(writer, info);
            return true;
        }

        /// <summary>The names of the servers that have a file in the folder, sorted.</summary>
        public static string[] GetServerList(string path)
        {
            if (!Directory.Exists(path))
                return new string[0];
            string[] files = Directory.GetFiles(path, "*" + Extension);
            string[] names = new string[files.Length];
            for (int i = 0; i < files.Length; i++)
                names[i] = Path.GetFileNameWithoutExtension(files[i]);
            Array.Sort(names, StringComparer.OrdinalIgnoreCase);
            return names;
        }
    }
}
