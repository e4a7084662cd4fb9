namespace ElleLix.Client.Navigation.Internal.Action
{
    /// <summary>
    /// The versions of the navigation stream that the actions read differently.
    /// </summary>
    internal static class Version
    {
        /// <summary>
        /// The first version: the action's own fields only.
        /// </summary>
        internal const int LeastVersion = 1;

        /// <summary>
        /// The property overrides follow the fields.
        /// </summary>
        internal const int Version2 = 2;

        /// <summary>
        /// The content category marker follows the overrides.
        /// </summary>
        internal const int Version9 = 9;
    }
}
