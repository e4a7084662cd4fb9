using System;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor.CommonControls;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class is the aaNumericTextBox subclass providing both value that is formatted for an integer value.  
    /// This edit controller will only validate when the integer is valid.
    /// </summary>
    public class aaIntegerValueTextBox : ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericTextBox
    {
        #region constructor
        /// <summary>
        /// This method defines the constructor for the aaIntegerValueTextBox class define at the top.
        /// </summary>
        public aaIntegerValueTextBox()
        { 
        }

        /// <summary>
        /// This method is used to destroy this instance of this class.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            // Suppression keeps the logging finalizer from running for instances that were
            // disposed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~aaIntegerValueTextBox()
        {
            // Runs only for instances that were never disposed, and logs their type.
            aaVisLogger.LogDisposeError(this.GetType());
        }
        #endregion

        #region properties
        /// <summary>
        /// Get/Set for the ResetMax property which defines whether this control will reset the
        /// max value to allow only certain value sizes.
        /// </summary>
        public bool ResetMax
        {
            get{ return m_resetMax; }
            // When true, empty text is replaced by the last good value and accepted. A value above
            // MaxCount has its text replaced by MaxCount but is still rejected once.
            set{ m_resetMax = value; }
        }

        /// <summary>
        /// Get/Set for the Count property which reflects the last known integer value for this control
        /// </summary>
        public int Count
        {
            get
            {
                return m_lastGoodValue;
            }
            set
            {
                // No range check is done here. Setting Text raises OnTextChanged, which marks the
                // text as changed just like a user edit.
                m_lastGoodValue = value;
                Text = value.ToString();
            }
        }

        /// <summary>
        /// Get/Set for the MaxCount property which defines the max value for this control
        /// </summary>
        public int MaxCount
        {
            get
            {
                return m_maxCount;
            }
            set
            {
                m_maxCount = value;
            }
        }
 
        /// <summary>
        /// Get/Set for the property which defines the mimimum value for this control
        /// </summary>
        public int MinCount
        {
            get
            {
                return m_minCount;
            }
            set
            {
                m_minCount = value;
                // A negative minimum turns AllowNegativeNumber on. Raising the minimum again later
                // does not turn it back off.
                if (m_minCount < 0)
                    AllowNegativeNumber = true;
            }
        }
        
        /// <summary>
        /// Get for the HasError property which reflects whether or not
        /// the value is valid.
        /// </summary>
        public virtual bool HasError{ get{ return m_hasError; } }
        #endregion

        #region Overridden methods
        /// <summary>
        /// This method determines if the key pressed is an input key or not.
        /// <para>
        /// This method is used to determine if the key pressed is an input key this controllers
        /// cares about.
        /// </para>
        /// </summary>
        /// <param name="keyData">the input key pressed.</param>
        /// <returns>bool: validity of the input key.</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            //if we have text to process or the Enter key was pressed, do it now.
            if ((keyData == Keys.Return && m_textChanged ) || keyData == (Keys.C | Keys.Control))
                return true;

            //otherwise, let the Esc key just override the base processing and continue.
            if (keyData == Keys.Escape)
                m_escPressed = true;

            // Escape sets m_escPressed, which makes OnValidating return without checking the
            // value. Return is claimed as an input key only after an edit, and Ctrl+C always is.
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// This method responds when a key is pressed and this controller has the focus.
        /// <para>
        /// This method is used when a key is pressed and this controller has the focus.  In 
        /// this context, we only care about the Enter key which will check validity and then
        /// call out (through an event) if the value is valid, otherwise allow for editing to
        /// continue.
        /// </para>
        /// </summary>
        /// <param name="e">the key pressed event args.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Return validates with messages shown. A result of -1 means failure unless the text
            // is an in-range -1, and the key is consumed either way.
            if (e.KeyData == Keys.Return)
            {
                int tempCount = ValidateCount(true);
                // An in-range entry of -1 (possible when MinCount is -1 or lower) is accepted.
                // The changed flag is cleared only when a listener is attached.
                if (IsValidResult(tempCount) && null != IntegerValueChanged)
                {
                    m_textChanged = false;
                    IntegerValueChanged(this, new ValueChangedEventArgs(tempCount));
                }
                return;
            }

            if (e.KeyData == (Keys.C | Keys.Control))
            {
                // Passing true keeps the copied text on the clipboard after the application exits.
                Clipboard.SetDataObject(this.SelectedText, true);
                return;
            }

            if (e.KeyData == (Keys.V | Keys.Control))
            {
                // Only text data is pasted, replacing the selection. Any other clipboard content
                // is ignored.
                IDataObject data = Clipboard.GetDataObject();
                if (data.GetDataPresent(DataFormats.Text))
                   this.SelectedText = (string)data.GetData(DataFormats.Text);
                return;
            }

            //if we didn't process the event, let the standard procesing logic in
            base.OnKeyDown(e);
        }

        /// <summary>
        /// This method is called when the controller has lost focus
        /// <para>
        /// This method validates the integer when this controller loses focus, it if is
        /// valid, it sets off the value changed callback, otherwise it continues to have
        /// focus with the invalid data.
        /// </para>
        /// </summary>
        /// <param name="e">the cancel event args</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            // After Escape, focus may leave with invalid text and no message is shown.
            if (m_escPressed)
            {
                m_escPressed = false;
                return;
            }

            // A valid value raises IntegerValueChanged and clears the error. An invalid one
            // cancels validation so focus stays in the box.
            int tempCount = ValidateCount(true);
            if (IsValidResult(tempCount))
            {
                if (null != IntegerValueChanged)
                    IntegerValueChanged(this, new ValueChangedEventArgs(tempCount));
                m_hasError = false;
            }
            else
            {
                e.Cancel = true;
                m_hasError = true;
            }
            // The base is called on both paths, so Validating subscribers see the Cancel state set
            // here.
            base.OnValidating(e);
        }

        /// <summary>
        /// This method is called when the user clicks in the editable portion of this contorl
        /// or navigates with the keyboard into the portion.
        /// <para>This method will select all of the text in the editable portion and reset the
        /// text changed so that we can pay attention to any end user modifications in the Return
        /// key processing.</para>
        /// </summary>
        /// <param name="e">the event arguments.</param>
        protected override void OnEnter(EventArgs e)
        {
            // All text is selected so that typing replaces it. The flag is cleared so Return
            // commits only after a user edit since entering.
            SelectionStart = 0;
            SelectionLength = Text.Length;
            m_textChanged = false;
            base.OnEnter(e);
        }

        /// <summary>
        /// This method is called through the UI event framework when text has been modified in the
        /// editable portion of the control.
        /// <para>As we have acknowledged that we manipulate the Text property as part of checking valid
        /// state and such, we need to know which changes are the result of user edits versus our processing.</para>
        /// </summary>
        /// <param name="e">system supplied event arguments.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            // Any change to Text sets this flag, including changes made by Count or by
            // ValidateCount.
            m_textChanged = true;
            m_escPressed = false;
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Tells whether a ValidateCount result is a valid value. A -1 is valid only when the
        /// text itself is an in-range -1, so a text clamped to a larger MaxCount is still rejected.
        /// </summary>
        /// <param name="count">the result of ValidateCount.</param>
        /// <returns>bool: true if the result is valid.</returns>
        private bool IsValidResult(int count)
        {
            if (-1 != count)
                return true;
            int parsed;
            return int.TryParse(Text, out parsed) && parsed == -1 && parsed >= m_minCount && parsed <= m_maxCount;
        }
        #endregion

        #region IsInteger method
        /// <summary>
        /// Checks whether the text is a valid integer
        /// </summary>
        /// <param name="showErrorMsg">whether error message is to be shown</param>
        /// <returns>-1 if not valid</returns>
        internal int ValidateCount(bool showErrorMsg)
        {
            int returnValue = -1;
            // Empty text is always an error unless ResetMax restores the last good value.
            if (Text.Length < 1)
            {
                m_hasError = true;
                // The restored value is returned as valid while m_hasError stays true until
                // OnValidating clears it.
                if (m_resetMax)
                {
                    Text = m_lastGoodValue.ToString();
                    return m_lastGoodValue;
                }

                if (showErrorMsg)
                {
                    // display the message
                    string caption = FindForm().Text;
                    // The range message is formatted with MinCount as argument 0 and MaxCount as
                    // argument 1.
                    MessageBox.Show(string.Format(GraphicEditor.aaGraphicEditorResource.GetString("ValidRangeMessage"), 
                        MinCount, MaxCount), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // Select from the left up to the number of characters in the counter, last time known valid
                    Select(0, Text.Length);
                    Focus();
                }

                return -1;
            }

            try
            {
                // Parsing follows the current culture. For example, "12a" throws FormatException
                // and "99999999999" throws OverflowException, and both end in the catch below.
                returnValue = int.Parse(Text);
                // Both bounds are inclusive. With the defaults of 1 to 100, the values 1 and 100
                // pass while 0 and 101 fail.
                if (returnValue < m_minCount || returnValue > m_maxCount)
                {
                    m_hasError = true;

                    if (showErrorMsg)
                    {
                        // display the message
                        string caption = FindForm().Text;
                        MessageBox.Show(string.Format(GraphicEditor.aaGraphicEditorResource.GetString("ValidRangeMessage"), 
                            m_minCount, m_maxCount), caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Only values above the maximum are clamped, and the call still returns
                        // -1. For example, with a maximum of 100, entering 250 makes the text
                        // "100", which passes on the next check. Values below the minimum are left
                        // as typed.
                        if (m_resetMax && returnValue > m_maxCount)
                            Text = m_maxCount.ToString();

                        // Select from the left up to the number of characters in the counter, last time known valid
                        Select(0, Text.Length);
                        Focus();
                    }
                    else
                    {
                        // The same clamp applies when no message is shown.
                        if (m_resetMax && returnValue > m_maxCount)
                            Text = m_maxCount.ToString();
                    }

                    return -1;
                }
            }
            catch (Exception ex)
            {
                m_hasError = true;

                if (showErrorMsg)
                {
                    string caption = FindForm().Text;
                    MessageBox.Show(ex.Message, caption);
                    Select(0, Text.Length);
                    Focus();
                }
                // Any parse failure shows the exception text and reports -1.
                return -1;
            }

            // Only an in-range parse updates the last good value used by ResetMax and Count.
            m_lastGoodValue = returnValue;
            return returnValue;

        }
        #endregion    
    
        #region fields

        /// <summary>
        /// Event fired when the user has made a valid selection of an integer value
        /// </summary>
        public IntegerValueChangedEventHandler IntegerValueChanged;

        /// <summary>
        /// Defines what the min value may be for this control
        /// </summary>
        protected int m_minCount = 1;
        /// <summary>
        /// Defines what the max value may be for this control
        /// </summary>
        protected int m_maxCount = 100;
        /// <summary>
        /// Indicates whether the user has changed the value through keystroke entry.
        /// </summary>
        protected bool m_textChanged;
        /// <summary>
        /// Defines what the last good value this control emitted contained
        /// </summary>
        protected int m_lastGoodValue;
        /// <summary>
        /// Indicates whether the Esc key was pressed during the validation process
        /// </summary>
        protected bool m_escPressed;
        /// <summary>
        /// Indicates whether the control has an error.
        /// </summary>
        protected bool m_hasError;
        /// <summary>
        /// Indicates whether this control will reset the max value to allow only certain value sizes
        /// even at the cost of entered text.
        /// </summary>
        protected bool m_resetMax;
        /// <summary>
        /// Flag to enable/disable validation.
        /// </summary>
        protected bool m_enableValidation = true;

        #endregion
    }

    /// <summary>
    /// This class is used as the event arguments for the value changed events on this control.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// This method defines the constructor for the ValueChangedEventArgs class.
        /// </summary>
        /// <param name="count">the count value reflected in the value changed event.</param>
        public ValueChangedEventArgs(int count)
        {
            m_count = count;
        }

        /// <summary>
        /// Get for the Count property reflected in this event.
        /// </summary>
        public int Count { get { return m_count; } }

        /// <summary>
        /// Defines the value referenced by the Count property on this class 
        /// </summary>
        private int m_count;
    }
}
