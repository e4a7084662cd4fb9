/*
 * Shows one named script in its fields and writes them back: setting NamedScript loads every
 * field, SaveCurrentData and UpdateScriptText copy the fields into the same object, and
 * ValidateScript saves before it compiles. Initialize supplies the editor whose compiler and
 * element the check uses; without it a new compiler and no element are used. While ReadOnly is
 * set, nothing is written back. The trigger combo and s_triggers share their order, so a combo
 * index is read as a script type through that array.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using EllelixEditorFramework;

namespace ElleLix.Visualization.GraphicEditor.ContainerScript
{
    /// <summary>
    /// Edits one named script of a container: the expression it runs on and how (trigger, period,
    /// dead band), above the script's text; the error of the last check at its place.
    /// </summary>
    [ToolboxItem(false)]
    public class aaNamedScriptEditorControl : UserControl
    {
        /// <summary>
        /// The position in this array is the combo item's index, so index 4 means DataChange. A
        /// script type not listed here is shown as OnTrue.
        /// </summary>
        private static readonly aaScriptType[] s_triggers =
        {
            aaScriptType.WhileTrue, aaScriptType.WhileFalse, aaScriptType.OnTrue, aaScriptType.OnFalse,
            aaScriptType.DataChange, aaScriptType.Period
        };

        /// <summary>
        /// Height 92 holds the three rows of labels, placed at y 9, 39 and 67.
        /// </summary>
        private readonly Panel m_detailsPanel = new Panel { Name = "m_detailsPanel", Dock = DockStyle.Top, Height = 92 };
        private readonly aaExpressionEdit m_expressionEdit = new aaExpressionEdit { Name = "m_expressionEdit" };
        private readonly ComboBox m_triggerCombo = new ComboBox { Name = "m_triggerCombo", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox m_periodBox = new TextBox { Name = "m_periodBox" };
        private readonly TextBox m_deadBandBox = new TextBox { Name = "m_deadBandBox" };
        private readonly Label m_statusLabel = new Label { Name = "m_statusLabel", Dock = DockStyle.Top, Height = 22, BackColor = SystemColors.Info, TextAlign = ContentAlignment.MiddleLeft };
        private readonly QuickEditTextEditor m_scriptText = new QuickEditTextEditor { Name = "m_scriptText", Dock = DockStyle.Fill, AcceptsTab = true, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9f) };
        private readonly QuickEditStatusStrip m_statusStrip = new QuickEditStatusStrip { Name = "m_statusStrip" };
        private IAnimationEditor m_editor;
        private aaNamedScript m_namedScript;
        private bool m_readOnly;
        private bool m_detailsVisible = true;

        public aaNamedScriptEditorControl()
        {
            Label expressionLabel = new Label { Text = aaGraphicEditorResource.GetString("NamedScript.Expression"), AutoSize = true, Location = new Point(6, 9) };
            Label triggerLabel = new Label { Text = aaGraphicEditorResource.GetString("NamedScript.Trigger"), AutoSize = true, Location = new Point(6, 39) };
            Label periodLabel = new Label { Text = aaGraphicEditorResource.GetString("NamedScript.Period"), AutoSize = true, Location = new Point(300, 39) };
            Label deadBandLabel = new Label { Text = aaGraphicEditorResource.GetString("NamedScript.DeadBand"), AutoSize = true, Location = new Point(6, 67) };
            m_expressionEdit.SetBounds(110, 6, 480, 24);
            m_expressionEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_triggerCombo.SetBounds(110, 36, 170, 21);
            foreach (aaScriptType trigger in s_triggers)
                m_triggerCombo.Items.Add(aaScript.GetDisplayName(trigger));
            // This also runs when the setter or Clear changes SelectedIndex, so the period and
            // dead band boxes follow every loaded trigger.
            m_triggerCombo.SelectedIndexChanged += (sender, e) => UpdatePeriodState();
            m_periodBox.SetBounds(400, 36, 80, 20);
            m_deadBandBox.SetBounds(110, 64, 80, 20);
            m_detailsPanel.Controls.AddRange(new Control[] { expressionLabel, m_expressionEdit, triggerLabel, m_triggerCombo, periodLabel, m_periodBox, deadBandLabel, m_deadBandBox });
            m_statusStrip.LineLabel = aaGraphicEditorResource.GetString("Editor.LineLabel");
            m_statusStrip.ColumnLabel = aaGraphicEditorResource.GetString("Editor.ColumnLabel");
            m_statusStrip.ScriptEditor = m_scriptText;
            // The Fill control is added first so that it takes only the space the top-docked label
            // and details panel leave. The details panel, added last, sits at the very top.
            Controls.Add(m_scriptText);
            Controls.Add(m_statusStrip);
            Controls.Add(m_statusLabel);
            Controls.Add(m_detailsPanel);
            Size = new Size(600, 373);
            // Clear moves the combo from -1 to OnTrue, which raises SelectedIndexChanged and so
            // sets the enabled state of the boxes at start.
            Clear();
        }

        /// <summary>The expression's text, as shown.</summary>
        [DefaultValue("")]
        public string Expression
        {
            get { return m_expressionEdit.Expression; }
            set { m_expressionEdit.Expression = value; }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                m_readOnly = value;
                // Only the inner text box is made read-only, so the expression can still be
                // selected and copied.
                m_expressionEdit.InlineTextBox.ReadOnly = value;
                // A drop-down list has no read-only state, so the combo is disabled instead.
                m_triggerCombo.Enabled = !value;
                m_periodBox.ReadOnly = value;
                m_deadBandBox.ReadOnly = value;
                m_scriptText.ReadOnly = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IaaServices Services { get; set; }

        /// <summary>True while the expression and trigger settings are shown.</summary>
        public bool PGetvisibleNamepanelState
        {
            get { return m_detailsVisible; }
        }

        /// <summary>
        /// The named script edited; null shows none.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public aaNamedScript NamedScript
        {
            get { return m_namedScript; }
            set
            {
                m_namedScript = value;
                // Clear empties the fields but does not change Enabled.
                if (value == null)
                {
                    Clear();
                    return;
                }
                Enabled = true;
                m_expressionEdit.LoadData(value.Expression);
                int index = Array.IndexOf(s_triggers, value.Script.ScriptType);
                // Array.IndexOf returns -1 for a type missing from s_triggers, and that case falls
                // back to OnTrue, which is index 2.
                m_triggerCombo.SelectedIndex = index >= 0 ? index : Array.IndexOf(s_triggers, aaScriptType.OnTrue);
                m_periodBox.Text = value.Script.TriggerPeriod.ToString(CultureInfo.CurrentCulture);
                m_deadBandBox.Text = value.DeadBand.ToString(CultureInfo.CurrentCulture);
                // Line breaks become "\n" before formatting. UpdateScriptText later writes the
                // box's text back as it stands.
                m_scriptText.Text = value.Script.ScriptText.Replace("\r\n", "\n");
                m_scriptText.FormatAll();
                m_statusLabel.Text = value.ErrorString;
            }
        }

        /// <summary>
        /// The editor the script belongs to (its element, compiler and galaxy browser).
        /// </summary>
        public void Initialize(IAnimationEditor editor, bool readOnly)
        {
            m_editor = editor;
            m_expressionEdit.Initialize(editor, null);
            ReadOnly = readOnly;
        }

        /// <summary>
        /// Writes the fields into the named script (numbers that do not read keep the old value).
        /// </summary>
        public void SaveCurrentData()
        {
            // With no script, or while read-only, the fields are not written back at all.
            if (m_namedScript == null || m_readOnly)
                return;
            m_expressionEdit.SaveData(m_namedScript.Expression);
            if (m_triggerCombo.SelectedIndex >= 0)
                m_namedScript.Script.ScriptType = s_triggers[m_triggerCombo.SelectedIndex];
            int period;
            // Text that does not parse, such as "abc" or "2.5", or a negative number such as "-5",
            // leaves the stored period unchanged.
            if (int.TryParse(m_periodBox.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out period) && period >= 0)
                m_namedScript.Script.TriggerPeriod = period;
            double deadBand;
            // The dead band is read as a decimal in the current culture. In en-US, "1.5" gives
            // 1.5, while "-1" leaves the old value.
            if (double.TryParse(m_deadBandBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out deadBand) && deadBand >= 0)
                m_namedScript.DeadBand = deadBand;
            UpdateScriptText();
        }

        /// <summary>
        /// Puts the text of the script box into the named script.
        /// </summary>
        public void UpdateScriptText()
        {
            if (m_namedScript != null && !m_readOnly)
                m_namedScript.Script.ScriptText = m_scriptText.Text;
        }

        /// <summary>
        /// Checks the named script as it stands in the fields; its error is shown, and an error of
        /// its text at its place.
        /// </summary>
        public void ValidateScript()
        {
            if (m_namedScript == null)
                return;
            // Saving first makes the compile see the fields as edited. While read-only, the stored
            // script is checked as it was.
            SaveCurrentData();
            // Without Initialize, m_editor is null, so a fresh compiler and no graphic element are
            // used.
            aaExpressionClientScriptCompiler compiler = m_editor != null ? m_editor.Compiler : new aaExpressionClientScriptCompiler();
            m_namedScript.Compile(compiler, m_editor != null ? m_editor.GraphicElement : null, null);
            m_statusLabel.Text = m_namedScript.ErrorString;
            aaScriptErrorInfo place = m_namedScript.Script.ScriptErrorInfo;
            // The caret moves only for an error with a known, positive line. The general error
            // text is already shown in the status label.
            if (m_namedScript.Script.HasError && place != null && place.Line > 0)
            {
                m_scriptText.Focus();
                m_scriptText.GoToLineAndColumn(place.Line, place.Column);
            }
        }

        /// <summary>
        /// Hiding the panel lets the Fill-docked script box grow into the space it frees.
        /// </summary>
        public void SetDetailedPanelCollaseState(bool visible)
        {
            m_detailsVisible = visible;
            m_detailsPanel.Visible = visible;
        }

        public bool GetDetailedPanelCollaseState()
        {
            return m_detailsVisible;
        }

        /// <summary>
        /// Only the fields are reset. The NamedScript reference is left to its caller.
        /// </summary>
        private void Clear()
        {
            m_expressionEdit.Expression = string.Empty;
            m_triggerCombo.SelectedIndex = Array.IndexOf(s_triggers, aaScriptType.OnTrue);
            m_periodBox.Text = "0";
            m_deadBandBox.Text = "0";
            m_scriptText.Text = string.Empty;
            m_statusLabel.Text = string.Empty;
        }

        /// <summary>
        /// The period is given for the triggers that run repeatedly.
        /// </summary>
        private void UpdatePeriodState()
        {
            int index = m_triggerCombo.SelectedIndex;
            // With no selection (-1), the trigger is taken as OnTrue, which disables both boxes.
            aaScriptType trigger = index >= 0 ? s_triggers[index] : aaScriptType.OnTrue;
            // The period box is enabled only for WhileTrue, WhileFalse and Period, and the dead
            // band box only for DataChange.
            m_periodBox.Enabled = trigger == aaScriptType.WhileTrue || trigger == aaScriptType.WhileFalse || trigger == aaScriptType.Period;
            m_deadBandBox.Enabled = trigger == aaScriptType.DataChange;
        }
    }
}
