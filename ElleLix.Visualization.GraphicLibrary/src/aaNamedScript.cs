namespace ElleLix.Visualization.GraphicLibrary
{
    using System;

    /// <summary>
    /// A script of a symbol that has a name of its own: its script, the expression it runs on and
    /// how (while it is true or false, when it turns true or false, on a change of its value by
    /// more than the dead band, or on a period), and whether its last compile found an error.
    /// </summary>
    public class aaNamedScript : IDisposable, ICloneable
    {
        public aaNamedScript(string name)
        {
            Name = name;
            Script = new aaScript(aaScriptType.OnTrue);
            Expression = new aaExpression();
            NamedScriptID = Guid.NewGuid();
        }

        public string Name { get; set; }

        public aaScript Script { get; set; }

        /// <summary>The expression the script runs on.</summary>
        public aaExpression Expression { get; set; }

        /// <summary>How far the expression's value must move to count as a change.</summary>
        public double DeadBand { get; set; }

        public Guid NamedScriptID { get; set; }

        /// <summary>True for the editor's copy of a script the symbol already has.</summary>
        public bool isOriginal { get; set; }

        /// <summary>True when the last compile found an error (in the expression or the script).</summary>
        public bool hasError { get; private set; }

        public bool HasError
        {
            get { return hasError; }
        }

        /// <summary>
        /// The error the last compile found, or empty.
        /// </summary>
        public string ErrorString { get; private set; } = string.Empty;

        /// <summary>
        /// Compiles the expression (which the script needs) and the script; false, with the error
        /// kept, when one of them has an error.
        /// </summary>
        public bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, aaCompiledData compiledData)
        {
            string error = string.Empty;
            if (Expression == null || Expression.ExpressionString.Trim().Length == 0)
                error = aaGraphicLibraryResource.GetString("NamedScript.NoExpression");
            else if (!Expression.Compile(compiler, hostingElement, aaCompileContext.ClientScript, null))
                error = Expression.ErrorString;
            string scriptError;
            if (!Script.Compile(compiler, hostingElement, null, null, out scriptError) && error.Length == 0)
                error = scriptError;
            ErrorString = error;
            hasError = error.Length > 0;
            if (hasError && compiledData != null && compiledData.Errors != null)
                compiledData.Errors.Add(Name + ": " + error);
            return !hasError;
        }

        /// <summary>
        /// Back to a new script's settings: no expression, no text, run when the expression turns
        /// true.
        /// </summary>
        public void ResetDefaultValues()
        {
            Expression.ExpressionString = string.Empty;
            Script.ScriptText = string.Empty;
            Script.ScriptType = aaScriptType.OnTrue;
            Script.TriggerPeriod = 0;
            DeadBand = 0;
            ErrorString = string.Empty;
            hasError = false;
        }

        /// <summary>
        /// A copy with its own expression and script.
        /// </summary>
        public object Clone()
        {
            aaNamedScript copy = (aaNamedScript)MemberwiseClone();
            copy.Script = Script != null ? (aaScript)Script.Clone() : null;
            copy.Expression = Expression != null ? (aaExpression)Expression.Clone() : null;
            return copy;
        }

        public void Dispose()
        {
            if (Script != null)
                Script.Dispose();
            if (Expression != null)
                Expression.Dispose();
        }
    }
}
