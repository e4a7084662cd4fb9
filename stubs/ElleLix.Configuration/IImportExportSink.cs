// Stand-in for the configuration side (ElleLix.Configuration), which is not part of this repository: the receiver of an export's progress.
namespace ElleLix.Configuration
{
    public interface IImportExportSink
    {
        /// <summary>
        /// One object was exported. False stops the export.
        /// </summary>
        bool OnObjectExportProcessed(int numberOfObjectsProcessedSoFar, int totalNumberOfObjectsBeingProcessed, string tagname, E_OBJECT_EXPORT_RESULT objectExportResult, string objectprocessing_msg);

        void OnExportComplete(int result);
    }
}
