/*
 * Lets the user build a keyboard shortcut from a drop-down list of base keys plus Shift, Control
 * and Alt check boxes, and reports edits through the ShortcutChanged event. Initialize must run
 * before the control is useful, because the list starts empty and the ShortcutKey setter returns
 * without effect while the list has no items. The ShortcutKey getter combines the selected base
 * key with the checked modifier flags. The setter splits a value back into a list selection and
 * the three check box states. Listeners hear of a change both when the list selection changes and
 * when any modifier check box is clicked.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class provides a custom control for getting keyboard shortcut inputs.
    /// </summary>
    public class aaShortcutControl : UserControl
    {

        #region fields
        /// <summary>
        /// hash table to store the keys
        /// </summary>
        private Hashtable m_keyMap = new Hashtable();

        /// <summary>
        /// Each modifier check box adds its flag to ShortcutKey when checked, and its Click is
        /// wired to ShortcutEdited.
        /// </summary>
        private CheckBox m_shiftCheckBox;
        /// <summary>
        /// Holds ShortcutData items; index 0 is the None entry once Initialize has run, and the
        /// ShortcutKey setter relies on that.
        /// </summary>
        private ComboBox m_shortcutComboBox;
        private Label m_shortcutLabel;
        private CheckBox m_controlCheckBox;
        private System.Windows.Forms.CheckBox m_altCheckBox;
        private System.Windows.Forms.Label m_labelKey;
        private System.ComponentModel.IContainer components;

        #endregion fields

        /// <summary>
        /// This event is fired when new shortcut is selected by the user
        /// </summary>
        public event ShortcutChangedEventHandler ShortcutChanged;

        #region Constructor
        /// <summary>
        /// constructor: creates a new shortcut control object
        /// </summary>
        public aaShortcutControl()
        {
            // Creates the child controls, but the key list stays empty until Initialize is called.
            InitializeComponent();
        }
        #endregion 
        
        #region Dispose method
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources.
        /// </summary>
        /// <param name="disposing">set to true if managed resources are
        /// to be disposed also. Set to false if managed resources are not to be disposed </param>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit dispose, not from a finalizer
            // path.
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base call runs in both cases so the control's own handle and children are
            // released.
            base.Dispose(disposing);
        }
        #endregion

        #region Wizard Generated code
        /// <summary>
        /// This method wizard generates code to initialize this control.
        /// </summary>
        private void  InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources= new System.ComponentModel.ComponentResourceManager(typeof(aaShortcutControl)); 
            this.m_shiftCheckBox = new System.Windows.Forms.CheckBox();
            this.m_shortcutComboBox = new System.Windows.Forms.ComboBox();
            this.m_shortcutLabel = new System.Windows.Forms.Label();
            this.m_controlCheckBox = new System.Windows.Forms.CheckBox();
            this.m_altCheckBox = new System.Windows.Forms.CheckBox();
            this.m_labelKey = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_shiftCheckBox
            // 
            resources.ApplyResources(this.m_shiftCheckBox, "m_shiftCheckBox");
            this.m_shiftCheckBox.Name = "m_shiftCheckBox";
            this.m_shiftCheckBox.Click += new System.EventHandler(this.ShortcutEdited);
            // 
            // m_shortcutComboBox
            // 
            this.m_shortcutComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_shortcutComboBox, "m_shortcutComboBox");
            this.m_shortcutComboBox.Name = "m_shortcutComboBox";
            this.m_shortcutComboBox.SelectedIndexChanged += new System.EventHandler(this.m_shortcutComboBox_SelectedIndexChanged);
            // 
            // m_shortcutLabel
            // 
            resources.ApplyResources(this.m_shortcutLabel, "m_shortcutLabel");
            this.m_shortcutLabel.Name = "m_shortcutLabel";
            // 
            // m_controlCheckBox
            // 
            resources.ApplyResources(this.m_controlCheckBox, "m_controlCheckBox");
            this.m_controlCheckBox.Name = "m_controlCheckBox";
            this.m_controlCheckBox.Click += new System.EventHandler(this.ShortcutEdited);
            // 
            // m_altCheckBox
            // 
            resources.ApplyResources(this.m_altCheckBox, "m_altCheckBox");
            this.m_altCheckBox.Name = "m_altCheckBox";
            this.m_altCheckBox.Click += new System.EventHandler(this.ShortcutEdited);
            // 
            // m_labelKey
            // 
            resources.ApplyResources(this.m_labelKey, "m_labelKey");
            this.m_labelKey.Name = "m_labelKey";
            // 
            // aaShortcutControl
            // 
            this.Controls.Add(this.m_labelKey);
            this.Controls.Add(this.m_shiftCheckBox);
            this.Controls.Add(this.m_shortcutComboBox);
            this.Controls.Add(this.m_shortcutLabel);
            this.Controls.Add(this.m_controlCheckBox);
            this.Controls.Add(this.m_altCheckBox);
            resources.ApplyResources(this, "$this");
            this.Name = "aaShortcutControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Wizard Generated code

        #region ShortcutKey property
        /// <summary>
        /// Get/Set the current shortcut key
        /// </summary>
        public Keys ShortcutKey
        {
            get
            {
                // With no selection the base key stays None, so only modifier flags can appear in
                // the result.
                Keys currentShortcut = Keys.None;

                if (m_shortcutComboBox.SelectedIndex >= 0)
                {
                    // Every item is added by Initialize as ShortcutData, so the cast yields the
                    // stored key.
                    ShortcutData shortcutData = m_shortcutComboBox.Items[m_shortcutComboBox.SelectedIndex] as ShortcutData;
                    currentShortcut = shortcutData.ShortcutKey;
                }

                // Modifiers are ORed onto the base key; for example, item A with Shift and Control
                // checked returns Keys.A | Keys.Shift | Keys.Control.
                if (m_shiftCheckBox.Checked)
                    currentShortcut |= Keys.Shift;

                if (m_controlCheckBox.Checked)
                    currentShortcut |= Keys.Control;

                if (m_altCheckBox.Checked)
                    currentShortcut |= Keys.Alt;

                return currentShortcut;
            }
            set
            {
                // An empty list means Initialize has not run, so the value is ignored rather than
                // setting an index that does not exist.
                if (m_shortcutComboBox.Items.Count < 1)
                {
                    return;
                }


                // The modifier bits are cleared so the remaining key code can be compared with the
                // list items, which hold plain keys only.
                Keys keyCodeNoModifiers = value;
                keyCodeNoModifiers &= ~Keys.Shift;
                keyCodeNoModifiers &= ~Keys.Control;
                keyCodeNoModifiers &= ~Keys.Alt;

                // Defaults to index 0, the None entry, so a key code that is not in the list
                // selects None while the modifiers are still applied.
                int shortcutIndex = 0;
                // The search starts at 1 because index 0 is the fallback; for Control | F5 the
                // stripped value F5 matches the F5 item and that index is selected.
                for (int i = 1; i < m_shortcutComboBox.Items.Count; i++)
                {
                    ShortcutData shortcutData = m_shortcutComboBox.Items[i] as ShortcutData;
                    if (shortcutData.ShortcutKey == keyCodeNoModifiers)
                    {
                        shortcutIndex = i;
                        break;
                    }
                }

                // A changed index raises SelectedIndexChanged and so ShortcutChanged. Setting
                // Checked does not raise Click, so the modifier updates below
                // raise no event.
                m_shortcutComboBox.SelectedIndex = shortcutIndex;
                // Each box is checked only if its own flag bit is set in the full incoming value,
                // not in the stripped one.
                m_shiftCheckBox.Checked = ((value & Keys.Shift) == Keys.Shift);
                m_controlCheckBox.Checked = ((value & Keys.Control) == Keys.Control);
                m_altCheckBox.Checked = ((value & Keys.Alt) == Keys.Alt);

                UpdateModifierKeysEnableState();
             
            }
        }
        #endregion

        #region ShortCutText property

        /// <summary>
        /// Get/Set the current shortcut text
        /// </summary>
        [Browsable(true)]
        public string ShortCutText
        {
            get
            {
                // Reads and writes the caption label directly; nothing else in the control depends
                // on this text.
                return m_shortcutLabel.Text;
            }
            set {
                m_shortcutLabel.Text = value;
             }
        
        } 
        #endregion 

        #region Initialize method
        /// <summary>
        /// This method populates all edit controls with data that they will display.
        /// </summary>
        public void Initialize()
        {
            // Must be added first so it lands at index 0, the fallback the ShortcutKey setter uses
            // for unmatched keys.
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.None));

            // Letter key codes are consecutive, so incrementing the enum walks all 26 letters from
            // A to Z.
            for (Keys ch = Keys.A; ch <= Keys.Z; ch++)
                m_shortcutComboBox.Items.Add( new ShortcutData(ch));

            // The top-row digits D0 to D9, ten consecutive codes; ShortcutData shows each as its
            // single digit.
            for (Keys ch = Keys.D0; ch <= Keys.D9; ch++)
                m_shortcutComboBox.Items.Add( new ShortcutData(ch));

            // Function keys F1 through F24 are consecutive codes, giving 24 items.
            for (Keys ch = Keys.F1; ch <= Keys.F24; ch++)
                m_shortcutComboBox.Items.Add(new ShortcutData(ch));

            // Numeric keypad digits 0 to 9, ten consecutive codes.
            for (Keys ch = Keys.NumPad0; ch <= Keys.NumPad9; ch++)
                m_shortcutComboBox.Items.Add(new ShortcutData(ch));

            // The remaining navigation, editing and keypad operator keys are added one by one
            // because their codes are not consecutive.
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Back));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Tab));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Clear));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Return));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Escape));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Space));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Prior));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Next));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.End));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Home));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Left));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Up));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Right));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Down));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Select));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Print));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Execute));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Insert));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Delete));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Help));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Multiply));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Add));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Separator));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Subtract));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Decimal));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.Divide));
            m_shortcutComboBox.Items.Add(new ShortcutData(Keys.NumLock));
        }
        #endregion


        #region private methods
        /// <summary>
        /// Update current modifier key states
        /// </summary>
        private void UpdateModifierKeysEnableState()
        {
            
        }

        /// <summary>
        /// This method handles the seleced item changed event
        /// </summary>
        private void m_shortcutComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Fires on every selection change, including changes made by the ShortcutKey setter.
            UpdateModifierKeysEnableState();

            // Every selection, including None, notifies listeners.
            if (ShortcutChanged != null) 
                ShortcutChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// This methdo check if the shortcut is altered
        /// </summary>
        private void ShortcutEdited(object sender, System.EventArgs e)
        {
            // Shared Click handler of all three modifier check boxes; clicking any one of them
            // notifies listeners.
            if (ShortcutChanged != null) 
                ShortcutChanged(this, EventArgs.Empty);
        } 
        #endregion 

        #region ShortcutData class
        /// <summary>
        /// storage for the shortcut key
        /// </summary>
        internal class ShortcutData
        {
            /// <summary>
            /// The key code without modifier flags that this list item stands for.
            /// </summary>
            public Keys ShortcutKey;
            public ShortcutData(Keys k)
            {
                ShortcutKey = k;
            }
            /// <summary>
            /// Produces the text the combo box shows for this item: the enum name by default, with
            /// a few keys replaced by shorter or localized labels.
            /// </summary>
            public override string ToString()
            {
                string label = ShortcutKey.ToString();

                // The names of D0 to D9 are the letter D followed by the digit, so taking the
                // second character turns D7 into 7.
                if (ShortcutKey >= Keys.D0 && ShortcutKey <= Keys.D9)
                {
                    label = label[1].ToString();
                }
                else if (ShortcutKey == Keys.Back)
                {
                    // Backspace, PageDown, None, Space and Escape take their display text from the
                    // editor's resource strings instead of the enum name.
                    label = aaGraphicEditorResource.GetString("Keys.Backspace"); 
                }
                else if (ShortcutKey == Keys.Next)
                {
                    label = aaGraphicEditorResource.GetString("Keys.PageDown"); 
                }
                else if (ShortcutKey == Keys.None)
                {
                    label = aaGraphicEditorResource.GetString("Keys.None"); 
                }
                else if (ShortcutKey == Keys.Space)
                {
                    label = aaGraphicEditorResource.GetString("Keys.Space"); 
                }
                else if (ShortcutKey == Keys.Escape)
                {
                    label = aaGraphicEditorResource.GetString("Keys.Escape"); 
                }

                // Any key not handled above, such as F5 or NumPad3, is shown by its enum name
                // unchanged.
                return label;
            }
        }
        #endregion
    
    }
}
