namespace JaldeMex.Common.Util
{
    /// <summary>
    /// A message shown to the user, such as the caption of a <see cref="RecoveryOptionInfo" />.
    /// </summary>
    public class LocalizedMessage
    {
    }
}
