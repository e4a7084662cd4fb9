namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Describes an error shown by an <see cref="ErrorHierarchicalViewModel" />.
    /// </summary>
    public class ErrorContext
    {
    }
}
