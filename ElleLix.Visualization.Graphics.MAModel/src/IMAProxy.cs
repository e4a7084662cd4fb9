namespace ElleLix.Visualization.Graphics.MAModel
{
    using System.Collections;

    /// <summary>
    /// The model proxy a session holds for its client, as the containers see it.
    /// </summary>
    public interface IMAProxy
    {
        ArrayList GetCredentials(ArrayList keyList);
    }
}
