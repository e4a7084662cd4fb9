/*
 * Holds a whole mobile access configuration: a tree of areas under one root, global settings and
 * OpenID settings, each created with defaults on first read. Changes in these parts are raised
 * again on the configuration, the root's under the name "Areas", so one subscriber can follow
 * edits anywhere. Save writes the object as XML with the data-contract serializer plus a JSON copy
 * beside it. Load reads the XML back from a file or from bytes. Search indexing and replacement
 * are handed to the root area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows;
using System.Runtime.Serialization;
using System.Xml;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class Configuration : INotifyPropertyChanged
    {
        private AreaNode _rootArea;
        [DataMember]
        public AreaNode RootArea
        {
            // A missing root becomes a node named and labelled "Main", expanded and selected.
            // Those two flags are not serialized, so a root read from a file keeps them false.
            get
            {
                if (_rootArea == null)
                {
                    _rootArea = new AreaNode();
                    _rootArea.Name = "Main";
                    _rootArea.Label = "Main";
                    _rootArea.IsExpanded = true;
                    _rootArea.IsSelected = true;
                    _rootArea.PropertyChanged += new PropertyChangedEventHandler(_area_PropertyChanged);
                }
                return _rootArea;
            }
            // Hooks the assigned root so that its changes raise Areas; a null value is
            // dereferenced and throws.
            set
            {
                _rootArea = value;
                _rootArea.PropertyChanged += new PropertyChangedEventHandler(_area_PropertyChanged);
            }
        }

        private GlobalSettings _globalSettings;
        [DataMember]
        public GlobalSettings GlobalSettings
        {
            // Created and hooked on first read so callers never see null, and any change inside it
            // is raised again as GlobalSettings.
            get 
            {
                if (_globalSettings == null)
                {
                    _globalSettings = new GlobalSettings();
                    _globalSettings.PropertyChanged += new PropertyChangedEventHandler(_globalSettings_PropertyChanged);
                }
                return _globalSettings; 
            }
            set 
            { 
                _globalSettings = value;
                _globalSettings.PropertyChanged += new PropertyChangedEventHandler(_globalSettings_PropertyChanged);
            }
        }

        void _globalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("GlobalSettings");
        }

        private OpenID _openID;
        [DataMember]
        public OpenID OpenID
        {
            // Same lazy creation and relaying as GlobalSettings, raised as OpenID.
            get
            {
                if (_openID == null)
                {
                    _openID = new OpenID();
                    _openID.PropertyChanged += new PropertyChangedEventHandler(_openID_PropertyChanged);
                }
                return _openID;
            }
            set
            {
                _openID = value;
                _openID.PropertyChanged += new PropertyChangedEventHandler(_openID_PropertyChanged);
            }
        }

        void _openID_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("OpenID");
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
        }

        void _areas_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (object i in e.NewItems)
                {
                    var npc = i as INotifyPropertyChanged;
                    if (npc != null)
                    {
                        npc.PropertyChanged += new PropertyChangedEventHandler(_area_PropertyChanged);
                    }
                }
            }
            SetChanged("Areas");
        }

        /// <summary>
        /// Raised for every root notification whatever property it names, so subscribers always
        /// receive the name Areas.
        /// </summary>
        void _area_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Areas");
        }
        public Configuration()
        {
        }
        /// <summary>
        /// Writes the XML to path, replacing any existing file, then writes JSON to the same path
        /// with its extension changed: "plant.xml" gives "plant.jsma". The XML is written first.
        /// </summary>
        public static void Save(string path, Configuration config)
        {
            XmlDictionaryWriter wr = null;
            FileStream fs = null;
            MemoryStream st = null;
            StreamWriter sw = null;
            try
            {
                //Save xml data
                fs = new FileStream(path, FileMode.Create);
                wr = XmlDictionaryWriter.CreateTextWriter(fs);
                var s = new DataContractSerializer(typeof(Configuration));
                s.WriteObject(wr, config);

                //Save json data
                string jsma = Path.ChangeExtension(path, "jsma");
                // The JSON serializer writes UTF-8 bytes into memory, which are decoded to a
                // string and written out as UTF-16 (Encoding.Unicode), overwriting any earlier
                // .jsma file.
                sw = new StreamWriter(jsma, false, Encoding.Unicode);
                var ss = new DataContractJsonSerializer(typeof(Configuration));
                st = new MemoryStream();
                ss.WriteObject(st, config);
                string json = Encoding.UTF8.GetString(st.ToArray());
                sw.Write(json);
            }
            finally
            {
                if (wr != null)
                {
                    wr.Close();
                }
                if (st != null)
                {
                    st.Flush();
                }
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// A missing file is not an error: it returns a new default configuration, whose root and
        /// settings are then created on first read. Otherwise the file must hold XML in the form
        /// Save writes, and any read or parse failure reaches the caller.
        /// </summary>
        public static Configuration Load(string path)
        {
            XmlDictionaryReader reader = null;
            FileStream fs = null;
            try
            {
                if (!File.Exists(path))
                {
                    return new Configuration();
                }
                fs = new FileStream(path, FileMode.Open);
                reader = XmlDictionaryReader.CreateTextReader(fs, new XmlDictionaryReaderQuotas());
                var ser = new DataContractSerializer(typeof(Configuration));
                return (Configuration)ser.ReadObject(reader);
            }
            catch (Exception x)
            {
                throw x;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Reads the same XML format from a byte buffer; failures reach the caller.
        /// </summary>
        public static Configuration Load(byte[] config)
        {
            XmlDictionaryReader reader = null;
            try
            {
                reader = XmlDictionaryReader.CreateTextReader(config, new XmlDictionaryReaderQuotas());
                var ser = new DataContractSerializer(typeof(Configuration));
                return (Configuration)ser.ReadObject(reader);
            }
            catch (Exception x)
            {
                throw x;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Uses the property, so a root that was never loaded or read is created as "Main" first.
        /// Returns the result of saving the search document.
        /// </summary>
        public static bool AddSearchParts(string path, Configuration config)
        {
            var doc = new studio_search.SearchDocument(path);
            config.RootArea.AddSearchParts(doc);
            return doc.Save();
        }

        /// <summary>
        /// Returns the replacements recorded across the whole area tree, in the order the nodes are
        /// visited.
        /// </summary>
        public static List<KeyValuePair<String, String>> ReplaceAll(
            String find_text, String replace_text, Configuration config)
        {
            // Same rule: the root is created on first access if needed.
            return config.RootArea.ReplaceAll(find_text, replace_text);
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies only when there are subscribers, and every relay handler above goes through it.
        /// </summary>
        private void SetChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

        #endregion

        /// <summary>
        /// Not serialized, so both start false on every configuration, whether new or loaded.
        /// </summary>
        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }
    }
}
