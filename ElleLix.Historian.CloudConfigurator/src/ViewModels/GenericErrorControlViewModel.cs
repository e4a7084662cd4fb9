using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ElleLix.Historian.CloudConfigurator.ViewModels
{
    /// <summary>
    /// ViewModel of the Generic Error Control.
    /// </summary>
    public class GenericErrorControlViewModel : BaseViewModel
    {
        /// <summary>
        /// The control starts hidden, with no buttons, null actions and empty texts.
        /// </summary>
        private bool isShown = false;
        private bool showCommandButtons = false;
        private IEnumerable<KeyValuePair<string, ICommand>> errorActions = null;
        private string errorMessage = string.Empty;
        private string additionalErrorMessage = string.Empty;
        private string errorTitle = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether this control is shown.
        /// </summary>
        public bool IsShown
        {
            get { return isShown; }
            set
            {
                // Every setter raises its notification even when the value is unchanged.
                isShown = value;
                NotifyPropertyChange("IsShown");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the buttons are shown.
        /// </summary>
        public bool AreButtonsShown
        {
            get { return showCommandButtons; }
            set
            {
                showCommandButtons = value;
                NotifyPropertyChange("AreButtonsShown");
            }
        }

        /// <summary>
        ///  Gets or sets the Error message.
        /// </summary>
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                errorMessage = value;
                NotifyPropertyChange("ErrorMessage");
            }
        }

        /// <summary>
        /// Gets or sets the Additional Error message.
        /// </summary>
        public string AdditionalErrorMessage
        {
            get { return additionalErrorMessage; }
            set
            {
                additionalErrorMessage = value;
                NotifyPropertyChange("AdditionalErrorMessage");
            }
        }
        
        /// <summary>
        ///  Gets or sets the error title.
        /// </summary>
        public string ErrorTitle
        {
            get { return errorTitle; }
            set 
            { 
                errorTitle = value;
                NotifyPropertyChange("ErrorTitle");
            }
        }

        /// <summary>
        /// Gets or sets the error actions.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "We want to be able to set it")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Choice of design")]
        public IEnumerable<KeyValuePair<string, ICommand>> ErrorActions
        {
            get { return errorActions; }
            set 
            { 
                errorActions = value;
                NotifyPropertyChange("ErrorActions");
            }
        }

        /// <summary>
        /// Shows the specified title.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <param name="actions">The actions.</param>
        /// <param name="additionalMessage"> Additional error messaage, important info that we want to see even after clicking on retry or continue (it will anyways appear in the log)</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Choice of design")]
        public void Show(string title, string message, IEnumerable<KeyValuePair<string, ICommand>> actions, string additionalMessage)
        {
            this.ErrorTitle = title;
            this.ErrorMessage = message;
            this.ErrorActions = actions;
            // Buttons are shown only for a non-null, non-empty action list. Count() enumerates the
            // sequence, so a lazily built sequence is walked here and again by any binding.
            this.AreButtonsShown = actions != null && actions.Count() > 0;
            // IsShown is set before AdditionalErrorMessage, so an observer reacting to IsShown
            // still sees the previous additional message.
            this.IsShown = true;
            this.AdditionalErrorMessage = additionalMessage;
        }

        /// <summary>
        /// Shows the specified title.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <param name="actions">The actions.</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Choice of design")]
        public void Show(string title, string message, IEnumerable<KeyValuePair<string, ICommand>> actions)
        {
            // This overload resets the additional message to empty rather than keeping the earlier
            // one.
            this.Show(title, message, actions, string.Empty);
        }

        /// <summary>
        /// Hide the Error Control.
        /// </summary>
        public void Hide()
        {
            // Only IsShown is cleared. Title, message and actions stay as they were until the next
            // Show.
            this.IsShown = false;
        }
    }
}
