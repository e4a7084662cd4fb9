namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Checks and converts the option names that a rule expression refers to.
    /// </summary>
    public interface ITokenValidator
    {
        /// <summary>
        /// Returns whether the rule may refer to the named option.
        /// </summary>
        bool ValidateToken(string key);

        /// <summary>
        /// Returns the C# code that stands for the named option in a compiled rule.
        /// </summary>
        string ConvertToken(string key, InternalNameConverter nameConverter);
    }
}
