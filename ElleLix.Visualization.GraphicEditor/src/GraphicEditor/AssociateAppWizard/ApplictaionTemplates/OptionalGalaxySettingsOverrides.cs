namespace ElleLix.Visualization.GraphicEditor.AssociateAppWizard.ApplictaionTemplates
{
    /// <summary>
    /// Which of the galaxy's runtime settings an application made from a template overrides.
    /// </summary>
    public enum OptionalGalaxySettingsOverrides
    {
        None = 0
    }
}
