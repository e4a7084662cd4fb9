/*
 * Carries an option event to its handlers: the option name, its name state, a result flag, and
 * whether the change came from the undo manager. It also holds a list that handlers can fill with
 * option references.
 */
using System;
using System.Collections;

namespace ElleLix.Visualization.WizardOptions
{
    /// <summary>
    /// Summary description for OptionEventArgs.
    /// </summary>
    public class WizardOptionEventArgs : EventArgs
    {
        string wizardOption;
        bool optionResult;
        WizardOptionCommon.OptionNameState optionNameState;
        ArrayList optionReferences;

        /// <summary>
        /// The first constructor leaves this false; only the second constructor sets it.
        /// </summary>
        bool fromUndoManager;
        /// <summary>
        /// Result defaults to true when it is not given.
        /// </summary>
        public WizardOptionEventArgs(string wizardOption, WizardOptionCommon.OptionNameState nameState, bool result = true)
            : base()
        {
            this.wizardOption = wizardOption;
            this.optionResult = result;
            optionNameState = nameState;
        }

        public WizardOptionEventArgs(bool fromUndo, string wizardOption, WizardOptionCommon.OptionNameState nameState, bool result = true)
            : base()
        {
            this.wizardOption = wizardOption;
            optionNameState = nameState;
            this.optionResult = result;
            fromUndoManager = fromUndo;
        }
        public string WizardOption
        {
            get { return wizardOption; }
        }
        public bool Result
        {
            get { return optionResult; }
        }
        public bool FromUndoManagerCall
        {
            get { return fromUndoManager; }
        }
        /// <summary>
        /// This is settable, so a handler can change the state that the code raising the event
        /// reads back afterwards.
        /// </summary>
        public WizardOptionCommon.OptionNameState OptionNameState
        {
            get { return optionNameState; }
            set { optionNameState = value; }
        }
        /// <summary>
        /// The list is created on first access, so it is never null, and the same instance is
        /// returned every time so that handlers can add to it.
        /// </summary>
        public ArrayList OptionReferences
        {
            get
            {
                if (optionReferences == null)
                {
                    optionReferences = new ArrayList();
                }
                return optionReferences;
            }
        }
    }
}
