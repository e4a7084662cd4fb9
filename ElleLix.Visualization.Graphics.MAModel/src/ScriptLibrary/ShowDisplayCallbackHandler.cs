namespace ElleLix.Visualization.Graphics.ScriptLibrary
{
    using ElleLix.Client.Scripting;
    using ElleLix.Visualization.Graphics.Model;

    /// <summary>
    /// Shows the symbol <paramref name="displayInfo"/> names, asked for by an element of a graphic.
    /// </summary>
    public delegate void ShowDisplayCallbackHandler(GraphicContainer graphicContainer, GraphicElement graphicElement, string displayInfo, bool validateParameters, TriggerType triggerType);
}
