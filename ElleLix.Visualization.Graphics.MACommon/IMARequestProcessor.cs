namespace ElleLix.Visualization.Graphics.MACommon
{
    /// <summary>
    /// A handler of customized requests of the mobile-access runtime, registered by name.
    /// </summary>
    public interface IMARequestProcessor
    {
        string CustomizedRequest(string action, string parameters);
    }
}
