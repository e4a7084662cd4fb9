namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    /// <summary>
    /// Class that provides methods and properties to display a progress control.
    /// </summary>
    public class ProgressControlViewModel : BaseViewModel 
    {
        #region Private Variables
            /// <summary>
            /// The control starts hidden with empty texts.
            /// </summary>
            private bool isShown = false;
            private string message = string.Empty;
            private string messageDetail = string.Empty;
        #endregion

        #region Public Properties and methods

            /// <summary>
            /// Gets or sets whether the progress control is shown.
            /// </summary>
            public bool IsShown
            {
                get
                {
                    return this.isShown;
                }

                set
                {
                    this.isShown = value;
                    this.NotifyPropertyChange("IsShown");
                }
            }

            /// <summary>
            /// Gets or sets the message in the control
            /// </summary>
            public string Message
            {
                get
                {
                    return this.message;
                }
                set
                {
                    // This is also set while the control is shown, for example when the
                    // connectivity check switches to its diagnosing message.
                    this.message = value;
                    this.NotifyPropertyChange("Message");
                }
            }

            /// <summary>
            /// Gets or sets the detail message in the control
            /// </summary>
            public string MessageDetail
            {
                get
                {
                    return this.messageDetail;
                }
                set
                {
                    // The diagnosis steps overwrite this once per step, so only the current step
                    // is visible.
                    this.messageDetail = value;
                    this.NotifyPropertyChange("MessageDetail");
                }
            }

            /// <summary>
            /// Shows the progress control with a particular message.
            /// </summary>
            /// <param name="messageToDisplay">The message to display.</param>
            public void Show(string messageToDisplay)
            {
                // IsShown is raised before Message, so an observer reacting to it still sees the
                // previous message. The detail is cleared so step text from an earlier run does
                // not linger under the new message.
                this.IsShown = true;
                this.Message = messageToDisplay;
                this.MessageDetail = string.Empty;
            }

            /// <summary>
            /// Hides the progress control.
            /// </summary>
            public void Hide()
            {
                // Message and MessageDetail are left as they are, and the next Show replaces both.
                this.IsShown = false;
            }

            #endregion
    }
}
