/*
 * Edits a Boolean element-style animation by letting the user pick one named style for the
 * expression's true value and one for its false value, while showing the element's own style in a
 * disabled combo. Initialize stores the animation, reads the named-style table through the
 * element's container host, fills the three searchable combos and turns stored style IDs into
 * names. LoadData then applies the stored use-default flags and restores a saved splitter
 * position, and SaveData turns the chosen names back into IDs. The splitter position lives in a
 * preferences object kept in the element's shared ambient data; the Load handler fetches it and
 * SaveVariables writes it back. A checked true or false checkbox means a specific style is used
 * and enables that value's combo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.PropertyEditors;
using System.Windows.Forms.Integration;
using System.Globalization;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaNamedStyleBinaryControl : aaBinaryControl
	{
		private aaNamedStyleAnimation m_namedAnimation = null;
		private aaGraphicElement m_GraphicElement = null;
		private aaNamedStyleBooleanPagePreferences m_NamedStyleBooleanPagePreference = null;

		private string trueNamedStyle = string.Empty;
		private string falseNamedStyle = string.Empty;
		/// <summary>
		/// Set by LoadDefaultValues to whatever the true combo shows right after its items are set;
		/// used as the fallback name whenever a stored style ID is zero or missing from the table.
		/// </summary>
		private string defaultElementStyleName = string.Empty;
		private aaGlobalNamedStyleCollectionInfo namedStyleCollection = null;
        /// <summary>
        /// Stops MouseMove from re-showing the tooltip on every move while the pointer stays over
        /// the disabled default combo; cleared when the pointer is over the panel background.
        /// </summary>
        bool toolTipShown = false;

		public aaNamedStyleBinaryControl()
		{
			InitializeComponent();
			// The host is disabled, so this attached tooltip is backed up by
			// DefaultNamedcomboBox_MouseMove, which shows the same help text by hand.
			m_toolTip.SetToolTip(this.m_defaultNamedcomboBoxHost, string.Format(aaGraphicEditorResource.GetString("NamedStyle.Boolean.HelpText"), this.m_defaultNamedcomboBox.Text));

			Load += aaNamedStyleBinaryControl_Load;
		}

		/// <summary>
		/// Load the default value for the true and false named style combo box
		/// </summary>
		private void LoadDefaultValues()
		{
			if (m_namedAnimation != null)
			{
				m_GraphicElement = m_namedAnimation.GraphicElement;
				// The table is read only when element, container and host are all present;
				// otherwise namedStyleCollection keeps its previous value and the combos may
				// receive null items.
				if (m_GraphicElement != null && m_GraphicElement.m_container != null && m_GraphicElement.m_container.GraphicContainerHost4 != null)
				{
					namedStyleCollection = m_GraphicElement.m_container.GraphicContainerHost4.GetNamedStyleCollectionTable();
				}

				m_trueNamedcomboBox.SetItems(namedStyleCollection?.NamedStyles());
				m_falseNamedcomboBox.SetItems(namedStyleCollection?.NamedStyles());
				m_defaultNamedcomboBox.SetItems(namedStyleCollection?.NamedStyles());

				defaultElementStyleName = m_trueNamedcomboBox.Text;
			}
		}

		private int ComboBoxDropDownWidth(ComboBox.ObjectCollection items)
		{
			int vertScrollBarWidth = SystemInformation.VerticalScrollBarWidth;
			int dropDownWidth = 0;

			return dropDownWidth ;
		}

		private void aaNamedStyleBinaryControl_Load(object sender, EventArgs e)
		{
			// m_GraphicElement is set only in LoadDefaultValues, so preferences are fetched here
			// only if Initialize ran before the control's Load event.
			if (m_namedAnimation != null && m_GraphicElement != null)
			{
				if (m_GraphicElement.SharedAmbientData != null)
				{
					// Reuses the preferences already stored under this key, so pages for the same
					// element share one object; otherwise a new one is created and stored.
					m_NamedStyleBooleanPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.NamedStyleBooleanPreferences) as aaNamedStyleBooleanPagePreferences;
					if (m_NamedStyleBooleanPagePreference == null)
					{
						m_NamedStyleBooleanPagePreference = new aaNamedStyleBooleanPagePreferences();
						if (m_NamedStyleBooleanPagePreference != null)
						{
							m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.NamedStyleBooleanPreferences, m_NamedStyleBooleanPagePreference);
						}
					}
				}
			}
		}

		/// <summary>
		/// Initialize the animation data.
		/// </summary>
		/// <param name="animationEditor"></param>
		/// <param name="animation"> animation data</param>
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			m_animationEditor = animationEditor;
			// An animation of another type leaves m_namedAnimation unchanged, so on a first call
			// the later blocks are skipped.
			if (animation != null && animation is aaNamedStyleAnimation)
			{
				m_namedAnimation = animation as aaNamedStyleAnimation;
				LoadDefaultValues();
			}

			if (m_expressionEdit != null)
			{
				m_expressionEdit.Initialize(animationEditor, animation);
			}

			// In a read-only editor both checkboxes are disabled, so the user cannot enable either
			// style combo.
			if ((animationEditor != null) && (animationEditor.IsReadOnly))
			{
				if (m_falseNamedDefaultCheckBox != null)
				{
					m_falseNamedDefaultCheckBox.Enabled = false;
				}

				if(m_trueNamedDefaultCheckBox != null)
				{
					m_trueNamedDefaultCheckBox.Enabled = false;
				}
			}

			if (m_namedAnimation != null)
			{
				// Shows the element's own style name, or the default named-style constant when the
				// element's ID is not in the table.
				if (namedStyleCollection.IsNamedStyleIdExists(m_GraphicElement.NamedStyleID) == true)
                {
					m_defaultNamedcomboBox.Text = namedStyleCollection.GetNamedStyleById(m_GraphicElement.NamedStyleID).Name;

				}
				else
                {
					m_defaultNamedcomboBox.Text = aaNamedStyleInfo.DEFAULT_NAMEDSTYLE_NAME;
				}

				// Set the comboboxes only if there is no previous references
				var trueNamedStyleID = m_namedAnimation.TrueNamedStyle;
				// An ID of 0 counts as no stored style. For example, TrueNamedStyle 0 puts
				// defaultElementStyleName in the combo and checks the box.
				if ((trueNamedStyleID != 0) && (namedStyleCollection.IsNamedStyleIdExists(trueNamedStyleID) == true))
				{
					m_trueNamedcomboBox.Text = namedStyleCollection.GetNamedStyleById(trueNamedStyleID).Name;

				}
				else
				{
					m_trueNamedcomboBox.Text = defaultElementStyleName;
					m_trueNamedDefaultCheckBox.Checked = true;
				}

				var falseNamedStyleID = m_namedAnimation.FalseNamedStyle;
				if ((falseNamedStyleID != 0) && (namedStyleCollection.IsNamedStyleIdExists(falseNamedStyleID) == true))
				{
					m_falseNamedcomboBox.Text = namedStyleCollection.GetNamedStyleById(falseNamedStyleID).Name;
				}
				else
				{
					m_falseNamedcomboBox.Text = defaultElementStyleName;
					m_falseNamedDefaultCheckBox.Checked = true;
				}
			}
		}

		/// <summary>
		/// Load the graphic element information
		/// </summary>
		/// <param name="graphicElement">Graphic element</param>
		public override void LoadGraphicElementData(aaGraphicElement graphicElement)
		{
			if (m_namedAnimation != null)
			{
				// An unchecked box means the default style is used, so its combo is reset to
				// defaultElementStyleName. Checked (specific) choices are kept.
				if (!m_trueNamedDefaultCheckBox.Checked)
				{
					m_trueNamedcomboBox.Text = defaultElementStyleName;
				}

				if (!m_falseNamedDefaultCheckBox.Checked)
				{
					m_falseNamedcomboBox.Text = defaultElementStyleName;
				}
			}
		}

		/// <summary>
		/// Load the animation data.
		/// </summary>
		public override void LoadData()
		{
			if (m_namedAnimation == null)
			{
				return;
			}

			// Set the attribute edit control
			if (m_expressionEdit != null)
			{
				m_expressionEdit.LoadData(m_namedAnimation.Expression);
			}

			// The checkbox is the inverse of the UseDefault flag. TrueNamedUseDefault false checks
			// the box, and the next lines enable the combo.
			m_trueNamedDefaultCheckBox.Checked = !m_namedAnimation.TrueNamedUseDefault;
			m_falseNamedDefaultCheckBox.Checked = !m_namedAnimation.FalseNamedUseDefault;

			m_trueNamedcomboBoxHost.Enabled = m_trueNamedDefaultCheckBox.Checked;
			m_falseNamedcomboBoxHost.Enabled = m_falseNamedDefaultCheckBox.Checked;

			// A stored ID missing from the table overrides the flag: the combo shows the fallback
			// name and the box is cleared. That raises CheckedChanged, which disables the combo
			// host again.
			if (namedStyleCollection.IsNamedStyleIdExists(m_namedAnimation.TrueNamedStyle) == false)
			{
				m_trueNamedcomboBox.Text = defaultElementStyleName;
				m_trueNamedDefaultCheckBox.Checked = false;
			}
			else if (m_namedAnimation.TrueNamedUseDefault == false)
			{
				m_trueNamedcomboBox.Text = namedStyleCollection.GetNamedStyleById(m_namedAnimation.TrueNamedStyle).Name;
				this.trueNamedStyle = m_trueNamedcomboBox.Text;
			}

			if (namedStyleCollection.IsNamedStyleIdExists(m_namedAnimation.FalseNamedStyle) == false)
			{
				m_falseNamedcomboBox.Text = defaultElementStyleName;
				m_falseNamedDefaultCheckBox.Checked = false;
			}
			else if (m_namedAnimation.FalseNamedUseDefault == false)
			{
				m_falseNamedcomboBox.Text = namedStyleCollection.GetNamedStyleById(m_namedAnimation.FalseNamedStyle).Name;
				this.falseNamedStyle = m_falseNamedcomboBox.Text;
			}

			// Restore the splitter position
			if (m_NamedStyleBooleanPagePreference != null)
			{
				int splitDistance = m_NamedStyleBooleanPagePreference.SplitDistance;
				// Only positive distances are applied. The SplitterDistance setter can throw when
				// the value does not fit the current panel sizes; that is logged rather than
				// passed to the caller.
				if (splitDistance > 0)
				{
					try
					{
						m_splitContainer.SplitterDistance = splitDistance;
					}
					catch (Exception ex) when (ex is ArgumentException || ex is InvalidOperationException)
					{
						string logMessage = string.Format(
							CultureInfo.InvariantCulture,
							"Error: Element Style Boolean animation session variable settings failed for the following reason: '{0}'", ex.ToString());
							Logger.LogError (logMessage);	
					}
				}
			}

		}

		public override void SaveData()
		{
			if (m_namedAnimation == null)
			{
				return;
			}

			// Always saved as ApplySpecificNamedStyle; whether each value falls back to the
			// default is carried by the UseDefault flags below.
			m_namedAnimation.NamedStyleChangeType = aaNamedStyleChangeType.ApplySpecificNamedStyle; ;

			if (m_expressionEdit != null)
			{
				m_expressionEdit.SaveData(m_namedAnimation.Expression);
			}

			//NamedStyle false combo and true combo
			if ((this.m_trueNamedcomboBox != null) && (this.m_falseNamedcomboBox != null))
			{
				// Check for empty text in the true combo box
				if (!string.IsNullOrEmpty(m_trueNamedcomboBox.Text))
				{
					// Converts the shown name back to an ID. Empty text keeps the previous ID, and
					// the name is saved even when the checkbox is unchecked.
					m_namedAnimation.TrueNamedStyle = namedStyleCollection.GetNamedStyleByName(m_trueNamedcomboBox.Text).Id;
				}
				m_namedAnimation.TrueNamedUseDefault = !m_trueNamedDefaultCheckBox.Checked;

				// Check for empty text in the false combo box
				if (!string.IsNullOrEmpty(m_falseNamedcomboBox.Text))
				{
					m_namedAnimation.FalseNamedStyle = namedStyleCollection.GetNamedStyleByName(m_falseNamedcomboBox.Text).Id;
				}
				m_namedAnimation.FalseNamedUseDefault = !m_falseNamedDefaultCheckBox.Checked;
			}
		}

		/// <summary>
		/// Stores the current splitter distance for the next time this page opens. If the Load
		/// handler found no preferences, it creates and registers them here.
		/// </summary>
		public override void SaveVariables()
		{
			if (m_GraphicElement != null)
			{
				if (m_GraphicElement.SharedAmbientData != null)
				{
					if (m_NamedStyleBooleanPagePreference == null)
					{
						m_NamedStyleBooleanPagePreference = new aaNamedStyleBooleanPagePreferences();
					}

					if (m_NamedStyleBooleanPagePreference != null)
					{
						m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.NamedStyleBooleanPreferences, m_NamedStyleBooleanPagePreference);

						m_NamedStyleBooleanPagePreference.SplitDistance = this.m_splitContainer.SplitterDistance;
					}
				}
			}
		}

		public override void UpdateErrorStatus()
		{
			if (m_expressionEdit != null)
			{
				m_expressionEdit.UpdateErrorStatus();
			}
		}

		private void m_trueNamedcomboBox_ItemSelectedionChanged(GroupNamedStyle groupNamedStyle)
		{
			// Records the picked name only while the matching checkbox is checked, that is, while
			// the combo is meant to be editable.
			if ((groupNamedStyle != null) && (m_trueNamedDefaultCheckBox.Checked == true))
			{
                trueNamedStyle = groupNamedStyle.Name;
			}
		}

		private void m_falseNamedcomboBox_ItemSelectedionChanged(GroupNamedStyle groupNamedStyle)
		{
			if ((groupNamedStyle != null) && (m_falseNamedDefaultCheckBox.Checked == true))
			{
                falseNamedStyle = groupNamedStyle.Name;
			}
		}

		private void TrueNamedDefaultCheckBox_Checked(object sender, EventArgs e)
		{
			// Keeps the combo host's enabled state equal to the checkbox. It does nothing until an
			// animation has been initialized.
			if (m_namedAnimation != null)
			{
				m_trueNamedcomboBoxHost.Enabled = m_trueNamedDefaultCheckBox.Checked;
			}
		}

		private void FalseNamedDefaultCheckBox_CheckChanged(object sender, EventArgs e)
		{
			if (m_namedAnimation != null)
			{
				m_falseNamedcomboBoxHost.Enabled = m_falseNamedDefaultCheckBox.Checked;
			}
		}

		private void DefaultNamedcomboBox_MouseMove(object sender, MouseEventArgs e)
		{
			// Disabled WinForms controls get no mouse events, so panel9 receives them and
			// GetChildAtPoint finds whether the pointer is over the disabled host. The tip is
			// placed at a tenth of the combo's width and 5 px below its height; for example, 100
			// by 21 gives (10, 26). It is shown for 2000 ms.
			if (m_defaultNamedcomboBoxHost.Enabled == false)
			{
				Control child = panel9.GetChildAtPoint(e.Location);
				if (child != null)
				{
					if (child == m_defaultNamedcomboBoxHost && toolTipShown == false)
					{
						string helpText = string.Format(aaGraphicEditorResource.GetString("NamedStyle.Boolean.HelpText"), this.m_defaultNamedcomboBox.Text);

						m_toolTip.Show(helpText, m_defaultNamedcomboBoxHost, (int)m_defaultNamedcomboBox.ActualWidth / 10, (int)m_defaultNamedcomboBox.ActualHeight + 5, 2000);

						toolTipShown = true;
					}
				}
				else
				{
					// Over the panel background the tip is hidden and the flag reset. Over another
					// child, such as a label, nothing changes.
					m_toolTip.Hide(m_defaultNamedcomboBoxHost);

					toolTipShown = false;
				}
			}
		}

		#region Dispose and components declarations

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Hides the tooltip and detaches the panel9 handler before disposing components,
				// so no MouseMove can reach a disposed tooltip.
				if (this.components != null)
				{
					m_toolTip.Hide(m_defaultNamedcomboBoxHost);
					this.panel9.MouseMove -= new MouseEventHandler(this.DefaultNamedcomboBox_MouseMove);
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.panel1 = new Panel();
			this.m_valuesLabel = new Label();
			this.panel2 = new Panel();
			this.m_trueNamedDefaultCheckBox = new CheckBox();
			this.m_trueNamedcomboBox = new GraphicEditor.UIComponents.SearchableComboBox();
			this.m_trueNamedcomboBoxHost = new ElementHost();
			this.m_trueLabel = new Label();
			this.panel3 = new Panel();
			this.m_falseNamedDefaultCheckBox = new CheckBox();
			this.m_falseNamedcomboBox = new GraphicEditor.UIComponents.SearchableComboBox();
			this.m_falseNamedcomboBoxHost = new ElementHost();
			this.m_falseLabel = new Label();
			this.panel9 = new Panel();
			this.m_defaultNamedcomboBox = new GraphicEditor.UIComponents.SearchableComboBox();
			this.m_defaultNamedcomboBoxHost = new ElementHost();
			this.namedStyleLabel = new Label();
			this.m_elementNamedStyleLabel = new Label();
			this.pictureBox1 = new PictureBox();
			this.m_bottomHostPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.m_topHostPanel.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_bottomHostPanel
			// 
			this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
			this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 73F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel3, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel9, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 3, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 95F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(600, 271);
			this.tableLayoutPanel1.TabIndex = 38;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_valuesLabel);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(67, 265);
			this.panel1.TabIndex = 0;
			// 
			// m_valuesLabel
			// 
			this.m_valuesLabel.AutoSize = true;
			this.m_valuesLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.m_valuesLabel.ImeMode = ImeMode.NoControl;
			this.m_valuesLabel.Location = new System.Drawing.Point(4, 12);
			this.m_valuesLabel.Name = "m_valuesLabel";
			this.m_valuesLabel.Size = new System.Drawing.Size(44, 13);
			this.m_valuesLabel.TabIndex = 29;
			this.m_valuesLabel.Text = aaGraphicEditorResource.GetString("ElementStyle.Values");
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.m_trueNamedDefaultCheckBox);
			this.panel2.Controls.Add(this.m_trueNamedcomboBoxHost);
			this.panel2.Controls.Add(this.m_trueLabel);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(76, 3);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(167, 265);
			this.panel2.TabIndex = 1;
			// 
			// m_trueNamedDefaultCheckBox
			// 
			this.m_trueNamedDefaultCheckBox.AutoSize = true;
			this.m_trueNamedDefaultCheckBox.Checked = true;
			this.m_trueNamedDefaultCheckBox.CheckState = CheckState.Checked;
			this.m_trueNamedDefaultCheckBox.Location = new System.Drawing.Point(3, 38);
			this.m_trueNamedDefaultCheckBox.Name = "m_trueNamedDefaultCheckBox";
			this.m_trueNamedDefaultCheckBox.Size = new System.Drawing.Size(83, 17);
			this.m_trueNamedDefaultCheckBox.TabIndex = 1;
			this.m_trueNamedDefaultCheckBox.Text = aaGraphicEditorResource.GetString("ElementStyle.TrueCheckBoxText");
			this.m_trueNamedDefaultCheckBox.UseVisualStyleBackColor = true;
			this.m_trueNamedDefaultCheckBox.CheckedChanged += new EventHandler(this.TrueNamedDefaultCheckBox_Checked);
			//
			// m_trueNamedcomboBox
			//
			this.m_trueNamedcomboBox.ItemSelectedionChanged += m_trueNamedcomboBox_ItemSelectedionChanged;
			// 
			// m_trueNamedcomboBoxHost
			// 
			this.m_trueNamedcomboBoxHost.Location = new System.Drawing.Point(3, 63);
			this.m_trueNamedcomboBoxHost.Name = "m_trueNamedcomboBox";
			this.m_trueNamedcomboBoxHost.AccessibleDescription = "m_trueNamedcomboBox";
			this.m_trueNamedcomboBoxHost.AccessibleName = "m_trueNamedcomboBox";
			this.m_trueNamedcomboBoxHost.Size = new System.Drawing.Size(128, 21);
			this.m_trueNamedcomboBoxHost.Child = this.m_trueNamedcomboBox;
			
			System.Windows.Controls.ToolTipService.SetShowOnDisabled(this.m_trueNamedcomboBox, true);
			
			this.m_trueNamedcomboBoxHost.TabIndex = 2;
			this.m_trueNamedcomboBoxHost.Width = 100;
			// 
			// m_trueLabel
			// 
			this.m_trueLabel.AutoSize = true;
			this.m_trueLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.m_trueLabel.ImeMode = ImeMode.NoControl;
			this.m_trueLabel.Location = new System.Drawing.Point(4, 12);
			this.m_trueLabel.Name = "m_trueLabel";
			this.m_trueLabel.Size = new System.Drawing.Size(67, 13);
			this.m_trueLabel.TabIndex = 0;
			this.m_trueLabel.Text = aaGraphicEditorResource.GetString("ElementStyle.True");
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.m_falseNamedDefaultCheckBox);
			this.panel3.Controls.Add(this.m_falseNamedcomboBoxHost);
			this.panel3.Controls.Add(this.m_falseLabel);
			this.panel3.Dock = DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(249, 3);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(167, 265);
			this.panel3.TabIndex = 2;
			// 
			// m_falseNamedDefaultCheckBox
			// 
			this.m_falseNamedDefaultCheckBox.AutoSize = true;
			this.m_falseNamedDefaultCheckBox.Checked = true;
			this.m_falseNamedDefaultCheckBox.CheckState = CheckState.Checked;
			this.m_falseNamedDefaultCheckBox.Location = new System.Drawing.Point(3, 38);
			this.m_falseNamedDefaultCheckBox.Name = "m_falseNamedDefaultCheckBox";
			this.m_falseNamedDefaultCheckBox.Size = new System.Drawing.Size(83, 17);
			this.m_falseNamedDefaultCheckBox.TabIndex = 2;
			this.m_falseNamedDefaultCheckBox.Text = aaGraphicEditorResource.GetString("ElementStyle.FalseCheckBoxText");
			this.m_falseNamedDefaultCheckBox.UseVisualStyleBackColor = true;
			this.m_falseNamedDefaultCheckBox.CheckedChanged += new EventHandler(this.FalseNamedDefaultCheckBox_CheckChanged);
			//
			//m_falseNamedcomboBox
			//
			this.m_falseNamedcomboBox.ItemSelectedionChanged += m_falseNamedcomboBox_ItemSelectedionChanged;
			// 
			// m_falseNamedcomboBoxHost
			// 
			this.m_falseNamedcomboBoxHost.Location = new System.Drawing.Point(3, 63);
			this.m_falseNamedcomboBoxHost.Name = "m_falseNamedcomboBox";
			this.m_falseNamedcomboBoxHost.AccessibleDescription = "m_falseNamedcomboBox";
			this.m_falseNamedcomboBoxHost.AccessibleName = "m_falseNamedcomboBox";
			this.m_falseNamedcomboBoxHost.Size = new System.Drawing.Size(128, 21);
			this.m_falseNamedcomboBoxHost.Child = this.m_falseNamedcomboBox;
			
			System.Windows.Controls.ToolTipService.SetShowOnDisabled(this.m_falseNamedcomboBox, true);
			
			this.m_falseNamedcomboBoxHost.TabIndex = 3;
			this.m_falseNamedcomboBoxHost.Width = 100;
			// 
			// m_falseLabel
			// 
			this.m_falseLabel.AutoSize = true;
			this.m_falseLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.m_falseLabel.ImeMode = ImeMode.NoControl;
			this.m_falseLabel.Location = new System.Drawing.Point(7, 12);
			this.m_falseLabel.Name = "m_falseLabel";
			this.m_falseLabel.Size = new System.Drawing.Size(71, 13);
			this.m_falseLabel.TabIndex = 0;
			this.m_falseLabel.Text = aaGraphicEditorResource.GetString("ElementStyle.False");
			// 
			// panel9
			// 
			this.panel9.Controls.Add(this.m_defaultNamedcomboBoxHost);
			this.panel9.Controls.Add(this.namedStyleLabel);
			this.panel9.Controls.Add(this.m_elementNamedStyleLabel);
			this.panel9.Dock = DockStyle.Fill;
			this.panel9.Location = new System.Drawing.Point(430, 3);
			this.panel9.Name = "panel9";
			this.panel9.Size = new System.Drawing.Size(167, 265);
			this.panel9.TabIndex = 8;
			this.panel9.MouseMove += new MouseEventHandler(this.DefaultNamedcomboBox_MouseMove);
			// 
			// m_defaultNamedcomboBoxHost
			// 
			this.m_defaultNamedcomboBoxHost.Location = new System.Drawing.Point(21, 63);
			this.m_defaultNamedcomboBoxHost.Name = "m_defaultNamedcomboBox";
			this.m_defaultNamedcomboBoxHost.AccessibleDescription = "m_defaultNamedcomboBox";
			this.m_defaultNamedcomboBoxHost.AccessibleName = "m_defaultNamedcomboBox";
			this.m_defaultNamedcomboBoxHost.Size = new System.Drawing.Size(128, 21);
			this.m_defaultNamedcomboBoxHost.Child = this.m_defaultNamedcomboBox;
			
			System.Windows.Controls.ToolTipService.SetShowOnDisabled(this.m_defaultNamedcomboBox, true);
			
			this.m_defaultNamedcomboBoxHost.TabIndex = 3;
			this.m_defaultNamedcomboBoxHost.Width = 100;
			this.m_defaultNamedcomboBoxHost.Enabled = false;
			// 
			// namedStyleLabel
			// 
			this.namedStyleLabel.AutoSize = true;
			this.namedStyleLabel.ImeMode = ImeMode.NoControl;
			this.namedStyleLabel.Location = new System.Drawing.Point(21, 39);
			this.namedStyleLabel.Name = "namedStyleLabel";
			this.namedStyleLabel.Size = new System.Drawing.Size(64, 13);
			this.namedStyleLabel.TabIndex = 0;
			this.namedStyleLabel.Text = aaGraphicEditorResource.GetString("ElementStyle.ElementStyle");
			// 
			// m_elementNamedStyleLabel
			// 
			this.m_elementNamedStyleLabel.AutoSize = true;
			this.m_elementNamedStyleLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
			this.m_elementNamedStyleLabel.ImeMode = ImeMode.NoControl;
			this.m_elementNamedStyleLabel.Location = new System.Drawing.Point(29, 12);
			this.m_elementNamedStyleLabel.Name = "m_elementNamedStyleLabel";
			this.m_elementNamedStyleLabel.Size = new System.Drawing.Size(127, 13);
			this.m_elementNamedStyleLabel.TabIndex = 0;
			this.m_elementNamedStyleLabel.Text = aaGraphicEditorResource.GetString("ElementStyle.NamedStyleLabel");
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlText;
			this.pictureBox1.ImeMode = ImeMode.NoControl;
			this.pictureBox1.Location = new System.Drawing.Point(422, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(2, 97);
			this.pictureBox1.TabIndex = 37;
			this.pictureBox1.TabStop = false;
			// 
			// aaNamedStyleBinaryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Name = "aaNamedStyleBinaryControl";
			this.m_bottomHostPanel.ResumeLayout(false);
			this.m_splitContainer.Panel1.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
			this.m_splitContainer.ResumeLayout(false);
			this.m_topHostPanel.ResumeLayout(false);
			this.m_topHostPanel.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel9.ResumeLayout(false);
			this.panel9.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			
		}

		private IContainer components = null;
		private TableLayoutPanel tableLayoutPanel1;
		private Panel panel1;
		private Label m_valuesLabel;
		private Panel panel2;
		private Label m_trueLabel;
		private Panel panel3;
		private Label m_falseLabel;
		private Panel panel9;
		private Label namedStyleLabel;
		private Label m_elementNamedStyleLabel;
		private PictureBox pictureBox1;
		private CheckBox m_trueNamedDefaultCheckBox;
		private CheckBox m_falseNamedDefaultCheckBox;
		private GraphicEditor.UIComponents.SearchableComboBox m_trueNamedcomboBox;
		private GraphicEditor.UIComponents.SearchableComboBox m_falseNamedcomboBox;
		private GraphicEditor.UIComponents.SearchableComboBox m_defaultNamedcomboBox;
		/// <summary>
		/// The hosts embed the WPF SearchableComboBox controls in the WinForms layout. Enabled is
		/// switched on the host, not on the combo.
		/// </summary>
		private ElementHost m_defaultNamedcomboBoxHost;
		private ElementHost m_trueNamedcomboBoxHost;
		private ElementHost m_falseNamedcomboBoxHost;

        #endregion
    }
}
