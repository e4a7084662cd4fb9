/*
 * Keeps the action scripts of one graphic element, keyed by trigger type. Construction seeds an
 * empty script for every standard trigger, and SetScriptText replaces a script's text, period,
 * timeout and references, adding the trigger if it is missing. Binary and XML persistence write
 * only scripts whose text is not empty; loading goes back through SetScriptText, which also marks
 * the container as modified. Compile passes every script in the list to the compiler and records
 * whether any of them failed.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The action script animation: scripts an element runs on mouse and key triggers, by
    /// trigger. Each trigger the element offers has its script (empty until written); the
    /// scripts with text are saved.
    /// </summary>
    public class aaActionScript : aaAnimation
    {
        /// <summary>
        /// These are the triggers seeded at construction. Values come back in the SortedList's key
        /// order, not in the order of this array.
        /// </summary>
        private static readonly aaScriptType[] s_triggers =
        {
            aaScriptType.MouseDown, aaScriptType.Period, aaScriptType.MouseUp, aaScriptType.MouseDblClick,
            aaScriptType.MouseEnter, aaScriptType.MouseLeave
        };

        /// <summary>
        /// A SortedList keyed by aaScriptType. Add throws on a duplicate key, so the seeding relies
        /// on s_triggers listing each trigger once.
        /// </summary>
        private readonly SortedList m_scripts = new SortedList();

        internal aaActionScript(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            foreach (aaScriptType trigger in s_triggers)
                m_scripts.Add(trigger, new aaScript(trigger));
        }

        /// <summary>
        /// Clone fills the new instance through a binary Save and Load of this one.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaActionScript(m_graphicElement);
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.ActionScript; }
        }

        public override string DisplayName
        {
            get { return "Action Scripts"; }
        }

        public SortedList Scripts
        {
            get { return m_scripts; }
        }

        /// <summary>
        /// The script of the trigger, or null.
        /// </summary>
        public aaScript this[aaScriptType trigger]
        {
            // The as cast gives null for a trigger that has no entry.
            get { return m_scripts[trigger] as aaScript; }
        }

        public void SetScriptText(aaScriptType trigger, string text, ArrayList references)
        {
            // This overload leaves the trigger period and the data timeout at zero.
            SetScriptText(trigger, text, 0, 0, references);
        }

        /// <summary>
        /// Sets the script of the trigger: its text, period, data timeout and references.
        /// </summary>
        public void SetScriptText(aaScriptType trigger, string text, int triggerPeriod, int dataTimeout, ArrayList references)
        {
            aaScript script = this[trigger];
            // A trigger outside s_triggers, for example one read from a file, gets its own entry
            // on first use.
            if (script == null)
            {
                script = new aaScript(trigger);
                m_scripts.Add(trigger, script);
            }
            // Null is stored as empty text, so the Length test in WrittenScripts never meets a
            // null.
            script.ScriptText = text ?? string.Empty;
            script.TriggerPeriod = triggerPeriod;
            script.DataTimeout = dataTimeout;
            script.SetReferenceList(references);
            MarkContainerAsModified();
        }

        /// <summary>
        /// Checks each script with text; the errors are added with the element's and trigger's
        /// name.
        /// </summary>
        public override bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, bool ignoreConstants, aaCompiledData compiledData)
        {
            bool success = true;
            // Empty scripts are compiled too.
            foreach (aaScript script in m_scripts.Values)
            {
                string error;
                if (!script.Compile(compiler, hostingElement, null, null, out error))
                {
                    success = false;
                    if (compiledData != null && compiledData.Errors != null)
                        compiledData.Errors.Add(FormatErrorMessage(script + ": " + error));
                }
            }
            // Set whether or not the compile is a preview validation.
            m_hasErrors = !success;
            return success;
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            // Only the text is cleared; each entry keeps its trigger, period and timeout.
            foreach (aaScript script in m_scripts.Values)
                script.ScriptText = string.Empty;
        }

        private IEnumerable WrittenScripts()
        {
            ArrayList written = new ArrayList();
            foreach (aaScript script in m_scripts.Values)
            {
                if (script.ScriptText.Length > 0)
                    written.Add(script);
            }
            // Returned as an ArrayList, which Save casts back.
            return written;
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            ArrayList written = (ArrayList)WrittenScripts();
            // The layout is the count, then (int type, string text, int period, int timeout) for
            // each script, then the shortcut. With two written scripts, that is 2 followed by two
            // such groups. Load reads in the same order.
            w.Write(written.Count);
            foreach (aaScript script in written)
            {
                w.Write((int)script.ScriptType);
                w.Write(script.ScriptText);
                w.Write(script.TriggerPeriod);
                w.Write(script.DataTimeout);
            }
            w.Write((int)m_shortcutKey);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            // Scripts absent from the stream keep their current text.
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
                SetScriptText((aaScriptType)r.ReadInt32(), r.ReadString(), r.ReadInt32(), r.ReadInt32(), null);
            m_shortcutKey = (System.Windows.Forms.Keys)r.ReadInt32();
        }

        /// <summary>
        /// Writes each script with text as a child node of its trigger's name.
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // XML scripts are written only when the format includes NonLocalizable.
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            foreach (aaScript script in WrittenScripts())
            {
                // The node is named by the enum name, which Load parses back.
                XmlElement scriptNode = (XmlElement)node.AppendChild(doc.CreateElement(script.ScriptType.ToString()));
                scriptNode.SetAttribute("TriggerPeriod", XmlConvert.ToString(script.TriggerPeriod));
                scriptNode.SetAttribute("DataTimeout", XmlConvert.ToString(script.DataTimeout));
                // CDATA keeps the script text as written, without escaping.
                scriptNode.AppendChild(doc.CreateCDataSection(script.ScriptText));
            }
            SaveShortcut(doc, node);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            foreach (XmlNode child in node.ChildNodes)
            {
                aaScriptType trigger;
                XmlElement scriptNode = child as XmlElement;
                // Children whose names do not parse as aaScriptType are skipped.
                if (scriptNode != null && Enum.TryParse(scriptNode.Name, out trigger))
                    SetScriptText(trigger, scriptNode.InnerText, XmlConvert.ToInt32(scriptNode.GetAttribute("TriggerPeriod")),
                                  XmlConvert.ToInt32(scriptNode.GetAttribute("DataTimeout")), null);
            }
            // Read after the script nodes; the position of the Shortcut node among them does not
            // matter.
            LoadShortcut(node, graphicVersion);
        }
    }
}
