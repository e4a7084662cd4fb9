// Stand-in for the native screen-task compiler's ScreenWrapper: collects what it is handed and SaveScreen writes it as an XML task file.
using System;
using System.Collections.Generic;
using System.Xml;

namespace ScreenTaskWrapper
{
    public class ScreenWrapper : IDisposable
    {
        private readonly string _name;
        private string _script;
        private readonly List<Action<XmlWriter>> _items = new List<Action<XmlWriter>>();

        public ScreenWrapper(string name)
        {
            _name = name;
        }

        public ScreenAttributes Attributes { get; set; }

        /// <summary>
        /// Built-in language is kept as it is written.
        /// </summary>
        public static string BuiltInToCode(string builtIn)
        {
            return builtIn;
        }

        public void SetScript(string script)
        {
            _script = script;
        }

        public void AddCommand(int id, uint security, string context, string command, object owner)
        {
            _items.Add(w =>
            {
                w.WriteStartElement("Command");
                w.WriteAttributeString("Id", id.ToString());
                w.WriteAttributeString("Security", security.ToString());
                w.WriteAttributeString("Context", context ?? "");
                w.WriteString(command ?? "");
                w.WriteEndElement();
            });
        }

        public void AddExpression(ExpressionInfo info)
        {
            _items.Add(w => WriteExpression(w, "Expression", info));
        }

        public void AddStringExpression(ExpressionInfo info)
        {
            _items.Add(w => WriteExpression(w, "StringExpression", info));
        }

        public void AddDataSource(int id, int type, string config, string reload, List<string> columns)
        {
            List<string> copy = new List<string>(columns ?? new List<string>());
            _items.Add(w =>
            {
                w.WriteStartElement("DataSource");
                w.WriteAttributeString("Id", id.ToString());
                w.WriteAttributeString("Type", type.ToString());
                w.WriteAttributeString("Config", config ?? "");
                w.WriteAttributeString("Reload", reload ?? "");
                foreach (string column in copy)
                    w.WriteElementString("Column", column);
                w.WriteEndElement();
            });
        }

        public void SetLogicOnOpen(List<Tuple<string, string>> lines)
        {
            AddLogic("LogicOnOpen", lines, null);
        }

        public void SetLogicOnWhile(List<Tuple<string, string>> lines, string trigger)
        {
            AddLogic("LogicOnWhile", lines, trigger);
        }

        public void SetLogicOnClose(List<Tuple<string, string>> lines)
        {
            AddLogic("LogicOnClose", lines, null);
        }

        public void SaveScreen(string path, bool obfuscate)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                w.WriteStartElement("ScreenTask");
                w.WriteAttributeString("Name", _name);
                w.WriteAttributeString("Engine", ScreenTaskWrapper.Engine.ToString());
                w.WriteAttributeString("Security", (Attributes != null ? Attributes.Security : 0).ToString());
                w.WriteAttributeString("Obfuscate", obfuscate ? "true" : "false");
                w.WriteElementString("Script", _script ?? "");
                foreach (Action<XmlWriter> item in _items)
                    item(w);
                w.WriteEndElement();
            }
        }

        public void Dispose()
        {
            _items.Clear();
        }

        private void AddLogic(string element, List<Tuple<string, string>> lines, string trigger)
        {
            List<Tuple<string, string>> copy = new List<Tuple<string, string>>(lines ?? new List<Tuple<string, string>>());
            _items.Add(w =>
            {
                w.WriteStartElement(element);
                if (trigger != null)
                    w.WriteAttributeString("Trigger", trigger);
                foreach (Tuple<string, string> line in copy)
                {
                    w.WriteStartElement("Line");
                    w.WriteAttributeString("Tag", line.Item1 ?? "");
                    w.WriteString(line.Item2 ?? "");
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            });
        }

        private static void WriteExpression(XmlWriter w, string element, ExpressionInfo info)
        {
            w.WriteStartElement(element);
            w.WriteAttributeString("Id", info.Id.ToString());
            w.WriteAttributeString("Security", info.Security.ToString());
            w.WriteAttributeString("Writable", info.Writable ? "true" : "false");
            w.WriteAttributeString("Context", info.Context ?? "");
            if (info.MinExpression != null)
                w.WriteAttributeString("Min", info.MinExpression);
            if (info.MaxExpression != null)
                w.WriteAttributeString("Max", info.MaxExpression);
            w.WriteString(info.Expression ?? "");
            w.WriteEndElement();
        }
    }
}
