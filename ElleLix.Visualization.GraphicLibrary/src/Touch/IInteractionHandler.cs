namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Takes what an interaction context recognized.
    /// </summary>
    internal interface IInteractionHandler
    {
        void ProcessEvent(InteractionOutput output);
    }
}
