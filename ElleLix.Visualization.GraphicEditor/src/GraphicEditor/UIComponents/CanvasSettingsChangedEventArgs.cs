using System;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	#region CanvasSettingsChangedEventArgs

	/// <summary>
	/// Event argument for a canvas setting change event happenning.
	/// </summary>
	public class CanvasSettingsChangedEventArgs : EventArgs, IDisposable
	{
		private aaCanvasSetting settings;

		/// <summary>
		/// Constructor for the event args to create an event argument
		/// with the new canvas settings.
		/// </summary>
		/// <param name="var">New canvas setting</param>
		public CanvasSettingsChangedEventArgs(aaCanvasSetting var)
		{
			settings = var;
		}
		/// <summary>
		/// Gets the canvas setting object.
		/// </summary>
		public aaCanvasSetting CanvasSettings
		{
			get
			{
				return settings;
			}
		}

        #region IDisposable Members
        /// <summary>
        /// Destructor for the object to log a detial message if dispose is not called.
        /// </summary>
        ~CanvasSettingsChangedEventArgs()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization; it
            // just logs the type.
            GraphicLibrary.aaVisLogger.LogDisposeError(this.GetType());
        }

        /// <summary>
        /// disposes the object, clears all the references so the garbage collector will kill
        /// this class.
        /// </summary>
        public void Dispose()
        {
            // The args own the setting object, so disposing them disposes it too and handlers must
            // not keep CanvasSettings past the event. Nulling it makes a second call do nothing.
            if (settings != null)
            {
                settings.Dispose();
                settings = null;
            }

            // Skip finalization step
            GC.SuppressFinalize(this);
        }

		#endregion
    }
	#endregion
}
