namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// The outcome of checking a new name for a navigation item.
    /// </summary>
    public enum ValidateNameResult
    {
        Success,
        NameIsNotChanged,
        NameIsEmpty,
        NameHasInvalidCharacters,
        NameAlreadyExists
    }
}
