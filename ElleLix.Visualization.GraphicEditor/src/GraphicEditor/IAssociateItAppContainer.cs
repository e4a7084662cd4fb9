using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The wizard dialog as its pages see it: the choices made on the other pages, the buttons and
    /// the end of the operation.
    /// </summary>
    public interface IAssociateItAppContainer
    {
        IITViewAppObjectInfo ITViewAppObjectInfo { get; set; }

        Operations OperationStatus { get; set; }

        bool CancelButtonEnabled { get; set; }

        bool NextButtonEnabled { get; set; }

        Options SelectedOption { get; }

        string ApplicationName { get; }

        string ApplicationDescription { get; }

        bool IsInTouchViewApplication { get; }

        /// <summary>
        /// The folder of the application to import.
        /// </summary>
        string ApplicationPath { get; }

        DialogResult DialogResult { get; set; }

        void AdjustButtonsProperties();

        void Close();
    }
}
