/*
 * Adapts two progress-notification interfaces to one ProgressCallback delegate, and defines an
 * argument holder for symbol changes. Each adapter keeps an optional callback and skips calling it
 * when none was given. The first callback argument tells the source apart: 0 for package progress,
 * 1 for package completion or per-object export progress, and 2 for export completion.
 */
using System;
using ElleLix.Core;
using ElleLix.Visualization.GraphicLibrary;

using ElleLix.Configuration;
using ElleLix.Configuration.Internal;

namespace ElleLix.Configuration.Edge
{
    internal class ProgressExportLogger : IImportExportSink
    {
        ProgressCallback cb;

        public ProgressExportLogger()
        {
            // With no callback, every notification here does nothing beyond returning its fixed
            // value.
            cb = null;
        }

        public ProgressExportLogger(ProgressCallback cb)
        {
            this.cb = cb;
        }

        public void OnExportComplete(int result)
        {
            // The result code is not forwarded; completion is always reported as 100 with an empty
            // message.
            if (cb != null)
            {
                cb(2, 100, "");
            }
        }

        public void OnImportComplete(int result)
        {
        }

        public bool OnObjectExportProcessed(int numberOfObjectsProcessedSoFar, int totalNumberOfObjectsBeingProcessed, string tagname, E_OBJECT_EXPORT_RESULT objectExportResult, string objectprocessing_msg)
        {
            // Float division gives the percentage, e.g. 3 of 4 objects gives 75; the int cast
            // below truncates, so 2 of 3 reports 66.
            float progress = (float)numberOfObjectsProcessedSoFar / (float)totalNumberOfObjectsBeingProcessed * 100.0f;
            // The cap keeps 100 for OnExportComplete alone: 4 of 4 would otherwise report 100
            // before the export has finished.
            if (progress > 99.0f)
            {
                progress = 99.0f;
            }
            if (cb != null)
            {
                cb(1, (int)progress, objectprocessing_msg);
            }
            // Returns true after every object, whatever objectExportResult holds.
            return true;
        }

        public bool OnObjectImportProcessed(int gObjecID, bool isTemplate, int numberOfObjectsProcessedSoFar,
            int totalNumberOfObjectsBeingProcessed, string tagnameInImportFile, string tagnameAsImported, E_OBJECT_IMPORT_RESULT objectImportResult, string objectprocessing_msg)
        {
            // Import notifications are not forwarded, and every call returns false.
            return false;
        }
    }

    internal class ProgressLogger : IGalaxyManagerProgressNotify
    {
        ProgressCallback cb;

        public ProgressLogger()
        {
            // With no callback, only the console output remains.
            cb = null;
        }

        public ProgressLogger(ProgressCallback cb)
        {
            this.cb = cb;
        }

        public void OnProgress(int percentComplete, string statusMessage)
        {
            if (cb != null)
            {
                cb( 0, percentComplete, statusMessage);
            }
            // Console output happens whether or not a callback is set.
            Console.WriteLine(string.Format("Progress {0}%: {1}", percentComplete, statusMessage));
        }

        public void OnComplete(EPACKAGEOPERATIONSTATUS operationStatus, string operationStatusMessage)
        {
            if (cb != null)
            {
                cb( 1, 100, operationStatusMessage);
            }
            Console.WriteLine(string.Format("Completed \r\nStatus:{0} \r\nMessage:{1} ", operationStatus, operationStatusMessage));
        }
    }

    public class SymbolChangedArgs
    {
        private int _width;

        /// <summary>
        /// Gets the width for the window.
        /// </summary>
        public int Width
        {
            get { return _width; }
        }

        private int _height;

        /// <summary>
        /// Gets the height for the window.
        /// </summary>
        public int Height
        {
            get { return _height; }
        }

        private string _sizeMode;

        /// <summary>
        /// Gets a string that indicates whether resizeProps or stretchProps needs to be applied or neither.
        /// </summary>
        public string SizeMode
        {
            get { return _sizeMode; }
        }

        private string _symbolName;

        /// <summary>
        /// Gets the name for the symbol which is to be created as a part of symbol change event.
        /// </summary>
        public string SymbolName
        {
            get { return _symbolName; }
        }

        /// <summary>
        /// Values are set only here and exposed through getters alone, so an instance keeps them
        /// for its whole life.
        /// </summary>
        public SymbolChangedArgs(string symbolName, string sizeMode, int width, int height)
        {
            _width = width;
            _height = height;
            _sizeMode = sizeMode;
            _symbolName = symbolName;
        }
    }
}
