namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections;

    /// <summary>
    /// Collects the error texts of a compile. With no error list the errors go to the compiled
    /// objects themselves.
    /// </summary>
    public class aaCompiledData
    {
        public aaCompiledData(bool collectErrors)
        {
            if (collectErrors)
                Errors = new ArrayList();
        }

        public ArrayList Errors { get; set; }
    }
}
