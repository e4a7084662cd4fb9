namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A script of an element or a graphic: its trigger, its text, the period or time it runs
    /// at, how long it waits for its data, and the references it reads. Compiling it checks its
    /// text as far as it can be checked without the script engine (strings closed, brackets
    /// paired) and keeps the first error and where it is. It is an expression of the data it
    /// reads (its references).
    /// </summary>
    public class aaScript : aaExpression, IDisposable
    {
        private readonly string m_triggerName;

        internal object m_ClientScript;

        internal bool m_scriptRunning;

        public aaScript(string triggerName)
        {
            m_triggerName = triggerName ?? string.Empty;
        }

        public aaScript(aaScriptType scriptType)
            : this(scriptType.ToString())
        {
            ScriptType = scriptType;
        }

        /// <summary>
        /// The name a script trigger is shown under.
        /// </summary>
        public static string GetDisplayName(aaScriptType scriptType)
        {
            return aaGraphicLibraryResource.GetString("ScriptType." + scriptType);
        }

        public bool IsClientScript { get; set; }

        public aaScriptType ScriptType { get; set; }

        public string ScriptText { get; set; } = string.Empty;

        /// <summary>
        /// The period (or, for a clock script, the time of day) in milliseconds.
        /// </summary>
        public int TriggerPeriod { get; set; }

        /// <summary>
        /// How long the script waits for its data, in milliseconds.
        /// </summary>
        public int DataTimeout { get; set; }

        /// <summary>
        /// True for a script that runs on a period or at a time of day.
        /// </summary>
        public bool isFrequencyEnabled
        {
            get { return ScriptType == aaScriptType.Period || ScriptType == aaScriptType.Clock; }
        }

        /// <summary>
        /// True for a script that waits for the data of its references before it runs.
        /// </summary>
        public bool IsDelayedDataBinding
        {
            get { return DataTimeout > 0 && !isFrequencyEnabled; }
        }

        /// <summary>
        /// The references the script reads.
        /// </summary>
        public new ArrayList ReferenceDataList
        {
            get { return m_dataSourceList ?? (m_dataSourceList = new ArrayList()); }
        }

        /// <summary>
        /// The error the last compile found; empty when there was none.
        /// </summary>
        public string ScriptSyntaxError { get; private set; } = string.Empty;

        /// <summary>
        /// Where the error the last compile found is (line and column, from 1).
        /// </summary>
        public aaScriptErrorInfo ScriptErrorInfo { get; private set; } = new aaScriptErrorInfo();

        /// <summary>
        /// Checks the script's text: each string must be closed on its line and each bracket
        /// closed by its kind. The first error is kept with its place and handed out; false then.
        /// </summary>
        public bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, aaCompiledData compiledData, object context, out string errorMessage)
        {
            ScriptSyntaxError = errorMessage = string.Empty;
            ScriptErrorInfo = new aaScriptErrorInfo();
            Stack<char> open = new Stack<char>();
            string[] lines = (ScriptText ?? string.Empty).Replace("\r\n", "\n").Split('\n');
            for (int line = 0; line < lines.Length && errorMessage.Length == 0; line++)
            {
                string text = lines[line];
                bool inString = false;
                for (int column = 0; column < text.Length; column++)
                {
                    char c = text[column];
                    if (c == '"')
                        inString = !inString;
                    else if (!inString && (c == '(' || c == '['))
                        open.Push(c);
                    else if (!inString && (c == ')' || c == ']'))
                    {
                        if (open.Count == 0 || open.Pop() != (c == ')' ? '(' : '['))
                        {
                            errorMessage = string.Format(aaGraphicLibraryResource.GetString("Script.Unpaired"), c);
                            ScriptErrorInfo = new aaScriptErrorInfo { Line = line + 1, Column = column + 1 };
                            break;
                        }
                    }
                }
                if (errorMessage.Length == 0 && inString)
                {
                    errorMessage = aaGraphicLibraryResource.GetString("Script.OpenString");
                    ScriptErrorInfo = new aaScriptErrorInfo { Line = line + 1, Column = text.Length };
                }
            }
            if (errorMessage.Length == 0 && open.Count > 0)
            {
                errorMessage = string.Format(aaGraphicLibraryResource.GetString("Script.Unclosed"), open.Peek());
                ScriptErrorInfo = new aaScriptErrorInfo { Line = lines.Length, Column = lines[lines.Length - 1].Length };
            }
            ScriptSyntaxError = ErrorString = errorMessage;
            if (errorMessage.Length > 0 && compiledData != null && compiledData.Errors != null)
                compiledData.Errors.Add(errorMessage);
            return errorMessage.Length == 0;
        }

        public new void Dispose()
        {
            m_ClientScript = null;
            base.Dispose();
        }

        public override string ToString()
        {
            return m_triggerName;
        }
    }
}
