/*
 * Edits the weight, dash pattern, start and end caps, and cap sizes of the selected line elements,
 * and optionally previews each change on the drawing. The constructor collects the qualifying
 * lines, creates an undo command for them, suspends property change events, fills the controls
 * from a selected line or from the editor's defaults, and then records those values as the
 * originals. Every later control change marks the dialog dirty and, while preview is checked,
 * writes all six values to the selection; unchecking preview writes the originals back. OK records
 * the undo command and applies the final values. Cancel runs the command when anything changed and
 * then disposes it. Both buttons resume change events, and the dialog's size and position persist
 * in the editor's shared ambient data between opens.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// aaLineOptionsDialog allows the user to edit all of the properties of a selected line.
	/// </summary>
	public class aaLineOptionsDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label m_weightLabel;
		private System.Windows.Forms.Label m_patternLabel;
		private System.Windows.Forms.Label m_lineStartLabel;
		private System.Windows.Forms.Label m_lineStartSizeLabel;
		private System.Windows.Forms.Label m_lineEndLabel;
		private System.Windows.Forms.Label m_lineEndSizeLabel;
		/// <summary>
		/// Designer value is 1; the constructor raises Maximum to 255, and typed text is checked by
		/// ValidateInput before it is used.
		/// </summary>
		private aaNumericUpDown m_lineWeightUpDown;
		private aaLinePatternComboBox m_patternCombo;
		private aaLineCapComboBox m_lineStartCombo;
		/// <summary>
		/// Nine plain string items whose SelectedIndex is cast straight to aaLineCapSize wherever a
		/// size is read, so item order is part of the contract.
		/// </summary>
		private System.Windows.Forms.ComboBox m_lineStartSizeCombo;
		private aaLineCapComboBox m_lineEndCombo;
		private System.Windows.Forms.ComboBox m_lineEndSizeCombo;


		/// <summary>
		/// Also the form's AcceptButton, so Enter runs the same click handler.
		/// </summary>
		private System.Windows.Forms.Button m_OKButton;
		/// <summary>
		/// Also the form's CancelButton, so Escape runs the same click handler.
		/// </summary>
		private System.Windows.Forms.Button m_cancelButton;
		/// <summary>
		/// Checked by the designer, so previews are on by default; disabled when the controls were
		/// loaded from the property bag or the editor is read-only.
		/// </summary>
		private System.Windows.Forms.CheckBox m_previewCheck;

		/// <summary>
		/// Set by the first user edit after construction and never cleared; it decides whether OK
		/// records and applies, and whether Cancel runs the command.
		/// </summary>
		private bool									m_isDirty;
		private bool									m_initializing;
		/// <summary>
		/// May be null; most uses check it first.
		/// </summary>
		private aaGraphicEditorForm						m_editorForm;
		/// <summary>
		/// Editor-wide line defaults, read when no selected line supplies values and written by OK
		/// only for container or edited-group selections.
		/// </summary>
		private aaPrimitivePropertiesBag				m_propertiesBag;
		/// <summary>
		/// Owned by the dialog until the undo manager accepts it; whichever path still holds it
		/// disposes it and sets it to null.
		/// </summary>
		private aaLineOptionsCommand					m_lineOptionsCommand;
		/// <summary>
		/// The constructor uses this without a null check, so callers must pass a live service.
		/// </summary>
		private SelectionService						m_selectionService;
		private ComponentChangeService					m_changeService;
		/// <summary>
		/// Created by the dialog and disposed in Dispose after the form lets go of it.
		/// </summary>
		private Font m_uiFont;

		/// <summary>
		/// Snapshot of the control values at the end of construction; used only to undo the preview
		/// when the preview box is unchecked.
		/// </summary>
		private aaLinePattern m_OriginalLinePattern;
		private aaLineCapType m_OriginalStartCap;
		private aaLineCapType m_OriginalEndCap;
		private aaLineCapSize m_OriginalStartCapSize;
		private aaLineCapSize m_OriginalEndCapSize;
		private Int32 m_OriginalLineWeight;
		/// <summary>
		/// Shared with later instances of the dialog through the ambient data store.
		/// </summary>
		private aaLineOptionDialogPreferences m_preferences;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The constructor for the aaLineOptionsDialog.
		/// </summary>
		public aaLineOptionsDialog(aaGraphicEditorForm graphicEditor, SelectionService selectionService)
		{
			// Stays true until every control is loaded, so the change handlers fired while values
			// are set here neither mark the dialog dirty nor apply a preview. It is cleared just
			// before the originals are captured.
			m_initializing									= true;
			// Becomes true when any qualifying selected line reports line ends; it decides whether
			// the cap combos are filled or disabled.
			bool haveLineEnds = false;
			m_editorForm				= graphicEditor;
			m_selectionService			= selectionService;

			if (m_editorForm != null)
			{
				m_propertiesBag				= m_editorForm.PrimitivePropertiesBag;
				EditorServiceProvider				provider = m_editorForm.ServiceProvider;

				if (provider != null)
				{
					// A direct cast, so the registered change service must be a
					// ComponentChangeService; a null result skips suspension.
					m_changeService				= (ComponentChangeService)provider.GetService(typeof(IComponentChangeService));
	
					bool						selectedLineFound	= false;
					// Scans the selection before any controls exist, because the undo command must
					// be created with the selection as it was before any preview.
					ICollection					selectedElements	= m_selectionService.GetSelectedComponents();

					// Each selected component is cast to aaGraphicElement by the typed foreach.
					// Children of an aaPath are skipped because a path carries its own line style.
					foreach(aaGraphicElement graphicElement in selectedElements)
					{
						// Skips elements owned by a path and elements without line style data, the
						// same filter the apply step uses.
						if (graphicElement.OwningContainer is aaPath == false && null != graphicElement.LineStyleData)
						{
							if (graphicElement.LineStyleData.HasLineEnds)
							{
								haveLineEnds = true;
							}
							selectedLineFound	= true;
						}

						// When had line ends and found line we can move on
						if (selectedLineFound && haveLineEnds) break;
					}

					// With no qualifying line, events are never suspended here, and resuming them
					// on close still runs if a change service exists.
					if (selectedLineFound)
					{
						// The command exists only when at least one non-path line is selected.
						// Otherwise it stays null, and OK and Cancel skip all undo handling.
						m_lineOptionsCommand		= new aaLineOptionsCommand(selectedElements, aaGraphicEditorResource.GetString("LineOptions.Undo"));

						if (m_changeService != null)
						{
							// Resumed in the OK and Cancel click handlers.
							m_changeService.SuspendPropertyChangeEvents();
						}
					}
				}
			}
			// Creating the controls fires their change handlers, which return early while
			// m_initializing is true.
			InitializeComponent();
			// set font
			m_uiFont = new Font("Tahoma", 8.0F);
			// Set after InitializeComponent so it replaces the font loaded from resources.
			Font = m_uiFont;

			// initialize lineWeightNumericUpDown
			m_lineWeightUpDown.Maximum				= 255;
			
			//initialize patternComboBox
			m_patternCombo.ItemHeight				= 14;
			// ItemHeight is set before Initialize so the owner-drawn items use it.
			m_patternCombo.Initialize();

			//init Line Cap combobox
			if (haveLineEnds ||
				m_selectionService.IsContainerSelected ||
				(m_selectionService.PrimarySelection is aaGroup &&
				m_selectionService.PrimarySelection is aaPath == false &&
				m_editorForm != null &&
				m_editorForm.Designer.EditingGroup != null))
			{
				// Filled only when the selection can carry caps: line ends found, a container
				// selected, or a non-path group being edited.
				m_lineStartCombo.Initialize();
				m_lineEndCombo.Initialize();
				// Set after Initialize, marking this combo as the end-cap list.
				m_lineEndCombo.IsStartCap			= false;
			}
			else
			{
				// Disabled combos still hold their designer or loaded caps, and those caps are
				// still written to elements on apply.
				m_lineStartCombo.Enabled				= false;
				m_lineEndCombo.Enabled					= false;
			}

			// initialize controls based on line defaults from selected element, or from preferences object
			bool	initedFromSelection				= false;
			
			// With nothing selected, only the property bag can supply values.
			if (m_selectionService.SelectionCount > 0)
			{
				// Null when the primary selection is not a graphic element, which sends control
				// into the fallback search below.
				aaGraphicElement					graphicElement	= m_selectionService.PrimarySelection as aaGraphicElement;
				ICollection							elements		= m_selectionService.GetSelectedComponents();
				
				// if selection is not a graphic element or graphic element not having a line style
				// find one in selection that has a line style
				if (graphicElement == null || graphicElement.LineStyleData == null)
				{
					// Falls back to the first selected line that is not in a path when the primary
					// selection has no line style.
					foreach(aaGraphicElement element in elements)
					{
						if(element != null)
						{
							// Exclude Path.  In Editing contexts, Path has a line style data.
							if (element.OwningContainer is aaPath == false && null != element.LineStyleData)
							{
								graphicElement = element;
								break;
							}
						}
					}
				}
					
				// first try to init from graphicElement
				if(graphicElement != null && graphicElement.LineStyleData != null)
				{
					// Values come from one element only; with several differing lines, the
					// controls show the first qualifying one.
					aaLineStyleData data = graphicElement.LineStyleData;
					m_lineWeightUpDown.Value				= (int)data.LineWeight;
					m_patternCombo.SelectedLinePattern		= data.LinePattern;
					m_lineStartCombo.SelectedCap			= data.StartCap;
					// Relies on the enum values matching item positions, for example a size of 2
					// selects the third item.
					m_lineStartSizeCombo.SelectedIndex		= (int)data.StartCapSize;
					m_lineEndCombo.SelectedCap				= data.EndCap;
					m_lineEndSizeCombo.SelectedIndex		= (int)data.EndCapSize;
					initedFromSelection						= true;
				}
					
				// Weight and pattern start disabled and are re-enabled below if any selected
				// element does not enforce them. They stay disabled only when every element
				// enforces its style.
				if (elements.Count > 0)
				{
					m_lineWeightUpDown.Enabled = false;
					m_patternCombo.Enabled = false;
				}

				// Unlike the fallback search, this loop does not test for null, so every selected
				// component must be an aaGraphicElement.
				foreach (aaGraphicElement tempElement in elements)
				{
					if (!tempElement.IsElementStyleLineWeightEnforced)
					{
						m_lineWeightUpDown.Enabled = true;
					}
					
					if (!tempElement.IsElementStyleLinePatternEnforced)
					{
						m_patternCombo.Enabled = true;
					}
				}
			}
			
			// Without a property bag, the designer defaults remain: weight 1, solid pattern and
			// flat caps.
			if(initedFromSelection == false)
			{
				// With a selection but no qualifying line, this branch also runs, so the preview
				// box is disabled there too.
				if (m_propertiesBag != null)
				{
					m_lineWeightUpDown.Value				= m_propertiesBag.LineWeight;
					m_patternCombo.SelectedLinePattern		= m_propertiesBag.LinePattern;
					m_lineStartCombo.SelectedCap			= m_propertiesBag.LineStartCap;
					m_lineStartSizeCombo.SelectedIndex		= (int)m_propertiesBag.LineStartCapSize;
					m_lineEndCombo.SelectedCap				= m_propertiesBag.LineEndCap;
					m_lineEndSizeCombo.SelectedIndex		= (int)m_propertiesBag.LineEndCapSize;
					// we have no selection, so selection/preview makes no sense
					m_previewCheck.Enabled					= false;
				}
			}

			// if read only editor, then no can do
			if((m_editorForm != null) && (m_editorForm.m_isReadOnly))
			{
				// Read-only mode overrides every enable decision made above except the size
				// combos, which are recomputed next.
				m_lineWeightUpDown.Enabled				= false;
				m_patternCombo.Enabled					= false;
				m_lineStartCombo.Enabled				= false;
				m_lineStartSizeCombo.Enabled			= false;
				m_lineEndCombo.Enabled					= false;
				m_lineEndSizeCombo.Enabled				= false;
				m_OKButton.Enabled						= false;
				m_previewCheck.Enabled					= false;
			}

			// A size applies only to rectangle caps. The cap change handlers keep this same rule.
			m_lineStartSizeCombo.Enabled			= (m_lineStartCombo.SelectedCap == aaLineCapType.SquareAnchor);			
			// Recomputed after the read-only block, so a size combo can be enabled again when its
			// cap is a rectangle.
			m_lineEndSizeCombo.Enabled				= (m_lineEndCombo.SelectedCap == aaLineCapType.SquareAnchor);


			// Cleared before the originals are read; those reads do not change any control, so no
			// handler fires.
			m_initializing									= false;
			// The originals are read back from the controls, so they reflect the selection, the
			// property bag, or the designer defaults, whichever was loaded.
			m_OriginalLinePattern							= m_patternCombo.SelectedLinePattern;
			m_OriginalStartCap								= m_lineStartCombo.SelectedCap;
			m_OriginalEndCap								= m_lineEndCombo.SelectedCap;
			// SelectedIndex maps directly onto aaLineCapSize, so the nine size items must stay in
			// enum order. With no item selected, -1 becomes 255 in the default unchecked context.
			m_OriginalStartCapSize							= (aaLineCapSize)(byte)m_lineStartSizeCombo.SelectedIndex;
			m_OriginalEndCapSize							= (aaLineCapSize)(byte)m_lineEndSizeCombo.SelectedIndex;
			// Value is a decimal, so the cast drops any fraction.
			m_OriginalLineWeight							= (Int32)m_lineWeightUpDown.Value;
			// Runs last so a saved size and position override the designer placement.
			InitializeLineOptionsDialog();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if(disposing)
			{
				if( components != null )
					components.Dispose();
			}
			// Delete the command if it was never processed.
			if (m_lineOptionsCommand != null)
			{
				// Still non-null only if OK did not hand the command to the undo manager and
				// Cancel did not dispose it.
				m_lineOptionsCommand.Dispose();
				// Cleared so a second Dispose does not dispose the command twice.
				m_lineOptionsCommand						= null;
			}
			base.Dispose( disposing );
			// The form drops its reference to m_uiFont before that font is disposed.
			this.ResetFont();
			if (m_uiFont != null)
			{
				// Disposed only after ResetFont, so the form never paints with a disposed font.
				m_uiFont.Dispose();
				m_uiFont								= null;
			}
			// The finalizer only logs a missed Dispose, so it is suppressed once Dispose has run.
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Destructor.
		/// </summary>
		~aaLineOptionsDialog()
		{
			// Ensure that the dispose method was called.

			aaVisLogger.LogDisposeError(this.GetType());
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(aaLineOptionsDialog));
			this.m_weightLabel = new System.Windows.Forms.Label();
			this.m_patternLabel = new System.Windows.Forms.Label();
			this.m_lineStartLabel = new System.Windows.Forms.Label();
			this.m_lineStartSizeLabel = new System.Windows.Forms.Label();
			this.m_lineEndLabel = new System.Windows.Forms.Label();
			this.m_lineEndSizeLabel = new System.Windows.Forms.Label();
			this.m_lineWeightUpDown = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
			this.m_patternCombo = new aaLinePatternComboBox();
			this.m_lineStartCombo = new aaLineCapComboBox();
			this.m_lineStartSizeCombo = new System.Windows.Forms.ComboBox();
			this.m_lineEndCombo = new aaLineCapComboBox();
			this.m_lineEndSizeCombo = new System.Windows.Forms.ComboBox();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_cancelButton = new System.Windows.Forms.Button();
			this.m_previewCheck = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.m_lineWeightUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// m_weightLabel
			// 
			this.m_weightLabel.AccessibleDescription = resources.GetString("m_weightLabel.AccessibleDescription");
			this.m_weightLabel.AccessibleName = resources.GetString("m_weightLabel.AccessibleName");
			this.m_weightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_weightLabel.Anchor")));
			this.m_weightLabel.AutoSize = ((bool)(resources.GetObject("m_weightLabel.AutoSize")));
			this.m_weightLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_weightLabel.Dock")));
			this.m_weightLabel.Enabled = ((bool)(resources.GetObject("m_weightLabel.Enabled")));
			this.m_weightLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_weightLabel.Font")));
			this.m_weightLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_weightLabel.Image")));
			this.m_weightLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_weightLabel.ImageAlign")));
			this.m_weightLabel.ImageIndex = ((int)(resources.GetObject("m_weightLabel.ImageIndex")));
			this.m_weightLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_weightLabel.ImeMode")));
			this.m_weightLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_weightLabel.Location")));
			this.m_weightLabel.Name = "m_weightLabel";
			this.m_weightLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_weightLabel.RightToLeft")));
			this.m_weightLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_weightLabel.Size")));
			this.m_weightLabel.TabIndex = ((int)(resources.GetObject("m_weightLabel.TabIndex")));
			this.m_weightLabel.Text = resources.GetString("m_weightLabel.Text");
			this.m_weightLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_weightLabel.TextAlign")));
			this.m_weightLabel.Visible = ((bool)(resources.GetObject("m_weightLabel.Visible")));
			// 
			// m_patternLabel
			// 
			this.m_patternLabel.AccessibleDescription = resources.GetString("m_patternLabel.AccessibleDescription");
			this.m_patternLabel.AccessibleName = resources.GetString("m_patternLabel.AccessibleName");
			this.m_patternLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_patternLabel.Anchor")));
			this.m_patternLabel.AutoSize = ((bool)(resources.GetObject("m_patternLabel.AutoSize")));
			this.m_patternLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_patternLabel.Dock")));
			this.m_patternLabel.Enabled = ((bool)(resources.GetObject("m_patternLabel.Enabled")));
			this.m_patternLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_patternLabel.Font")));
			this.m_patternLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_patternLabel.Image")));
			this.m_patternLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_patternLabel.ImageAlign")));
			this.m_patternLabel.ImageIndex = ((int)(resources.GetObject("m_patternLabel.ImageIndex")));
			this.m_patternLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_patternLabel.ImeMode")));
			this.m_patternLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_patternLabel.Location")));
			this.m_patternLabel.Name = "m_patternLabel";
			this.m_patternLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_patternLabel.RightToLeft")));
			this.m_patternLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_patternLabel.Size")));
			this.m_patternLabel.TabIndex = ((int)(resources.GetObject("m_patternLabel.TabIndex")));
			this.m_patternLabel.Text = resources.GetString("m_patternLabel.Text");
			this.m_patternLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_patternLabel.TextAlign")));
			this.m_patternLabel.Visible = ((bool)(resources.GetObject("m_patternLabel.Visible")));
			// 
			// m_lineStartLabel
			// 
			this.m_lineStartLabel.AccessibleDescription = resources.GetString("m_lineStartLabel.AccessibleDescription");
			this.m_lineStartLabel.AccessibleName = resources.GetString("m_lineStartLabel.AccessibleName");
			this.m_lineStartLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineStartLabel.Anchor")));
			this.m_lineStartLabel.AutoSize = ((bool)(resources.GetObject("m_lineStartLabel.AutoSize")));
			this.m_lineStartLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineStartLabel.Dock")));
			this.m_lineStartLabel.Enabled = ((bool)(resources.GetObject("m_lineStartLabel.Enabled")));
			this.m_lineStartLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_lineStartLabel.Font")));
			this.m_lineStartLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_lineStartLabel.Image")));
			this.m_lineStartLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineStartLabel.ImageAlign")));
			this.m_lineStartLabel.ImageIndex = ((int)(resources.GetObject("m_lineStartLabel.ImageIndex")));
			this.m_lineStartLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineStartLabel.ImeMode")));
			this.m_lineStartLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_lineStartLabel.Location")));
			this.m_lineStartLabel.Name = "m_lineStartLabel";
			this.m_lineStartLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineStartLabel.RightToLeft")));
			this.m_lineStartLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_lineStartLabel.Size")));
			this.m_lineStartLabel.TabIndex = ((int)(resources.GetObject("m_lineStartLabel.TabIndex")));
			this.m_lineStartLabel.Text = resources.GetString("m_lineStartLabel.Text");
			this.m_lineStartLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineStartLabel.TextAlign")));
			this.m_lineStartLabel.Visible = ((bool)(resources.GetObject("m_lineStartLabel.Visible")));
			// 
			// m_lineStartSizeLabel
			// 
			this.m_lineStartSizeLabel.AccessibleDescription = resources.GetString("m_lineStartSizeLabel.AccessibleDescription");
			this.m_lineStartSizeLabel.AccessibleName = resources.GetString("m_lineStartSizeLabel.AccessibleName");
			this.m_lineStartSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineStartSizeLabel.Anchor")));
			this.m_lineStartSizeLabel.AutoSize = ((bool)(resources.GetObject("m_lineStartSizeLabel.AutoSize")));
			this.m_lineStartSizeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineStartSizeLabel.Dock")));
			this.m_lineStartSizeLabel.Enabled = ((bool)(resources.GetObject("m_lineStartSizeLabel.Enabled")));
			this.m_lineStartSizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_lineStartSizeLabel.Font")));
			this.m_lineStartSizeLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_lineStartSizeLabel.Image")));
			this.m_lineStartSizeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineStartSizeLabel.ImageAlign")));
			this.m_lineStartSizeLabel.ImageIndex = ((int)(resources.GetObject("m_lineStartSizeLabel.ImageIndex")));
			this.m_lineStartSizeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineStartSizeLabel.ImeMode")));
			this.m_lineStartSizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_lineStartSizeLabel.Location")));
			this.m_lineStartSizeLabel.Name = "m_lineStartSizeLabel";
			this.m_lineStartSizeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineStartSizeLabel.RightToLeft")));
			this.m_lineStartSizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_lineStartSizeLabel.Size")));
			this.m_lineStartSizeLabel.TabIndex = ((int)(resources.GetObject("m_lineStartSizeLabel.TabIndex")));
			this.m_lineStartSizeLabel.Text = resources.GetString("m_lineStartSizeLabel.Text");
			this.m_lineStartSizeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineStartSizeLabel.TextAlign")));
			this.m_lineStartSizeLabel.Visible = ((bool)(resources.GetObject("m_lineStartSizeLabel.Visible")));
			// 
			// m_lineEndLabel
			// 
			this.m_lineEndLabel.AccessibleDescription = resources.GetString("m_lineEndLabel.AccessibleDescription");
			this.m_lineEndLabel.AccessibleName = resources.GetString("m_lineEndLabel.AccessibleName");
			this.m_lineEndLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineEndLabel.Anchor")));
			this.m_lineEndLabel.AutoSize = ((bool)(resources.GetObject("m_lineEndLabel.AutoSize")));
			this.m_lineEndLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineEndLabel.Dock")));
			this.m_lineEndLabel.Enabled = ((bool)(resources.GetObject("m_lineEndLabel.Enabled")));
			this.m_lineEndLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_lineEndLabel.Font")));
			this.m_lineEndLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_lineEndLabel.Image")));
			this.m_lineEndLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineEndLabel.ImageAlign")));
			this.m_lineEndLabel.ImageIndex = ((int)(resources.GetObject("m_lineEndLabel.ImageIndex")));
			this.m_lineEndLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineEndLabel.ImeMode")));
			this.m_lineEndLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_lineEndLabel.Location")));
			this.m_lineEndLabel.Name = "m_lineEndLabel";
			this.m_lineEndLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineEndLabel.RightToLeft")));
			this.m_lineEndLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_lineEndLabel.Size")));
			this.m_lineEndLabel.TabIndex = ((int)(resources.GetObject("m_lineEndLabel.TabIndex")));
			this.m_lineEndLabel.Text = resources.GetString("m_lineEndLabel.Text");
			this.m_lineEndLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineEndLabel.TextAlign")));
			this.m_lineEndLabel.Visible = ((bool)(resources.GetObject("m_lineEndLabel.Visible")));
			// 
			// m_lineEndSizeLabel
			// 
			this.m_lineEndSizeLabel.AccessibleDescription = resources.GetString("m_lineEndSizeLabel.AccessibleDescription");
			this.m_lineEndSizeLabel.AccessibleName = resources.GetString("m_lineEndSizeLabel.AccessibleName");
			this.m_lineEndSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineEndSizeLabel.Anchor")));
			this.m_lineEndSizeLabel.AutoSize = ((bool)(resources.GetObject("m_lineEndSizeLabel.AutoSize")));
			this.m_lineEndSizeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineEndSizeLabel.Dock")));
			this.m_lineEndSizeLabel.Enabled = ((bool)(resources.GetObject("m_lineEndSizeLabel.Enabled")));
			this.m_lineEndSizeLabel.Font = ((System.Drawing.Font)(resources.GetObject("m_lineEndSizeLabel.Font")));
			this.m_lineEndSizeLabel.Image = ((System.Drawing.Image)(resources.GetObject("m_lineEndSizeLabel.Image")));
			this.m_lineEndSizeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineEndSizeLabel.ImageAlign")));
			this.m_lineEndSizeLabel.ImageIndex = ((int)(resources.GetObject("m_lineEndSizeLabel.ImageIndex")));
			this.m_lineEndSizeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineEndSizeLabel.ImeMode")));
			this.m_lineEndSizeLabel.Location = ((System.Drawing.Point)(resources.GetObject("m_lineEndSizeLabel.Location")));
			this.m_lineEndSizeLabel.Name = "m_lineEndSizeLabel";
			this.m_lineEndSizeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineEndSizeLabel.RightToLeft")));
			this.m_lineEndSizeLabel.Size = ((System.Drawing.Size)(resources.GetObject("m_lineEndSizeLabel.Size")));
			this.m_lineEndSizeLabel.TabIndex = ((int)(resources.GetObject("m_lineEndSizeLabel.TabIndex")));
			this.m_lineEndSizeLabel.Text = resources.GetString("m_lineEndSizeLabel.Text");
			this.m_lineEndSizeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lineEndSizeLabel.TextAlign")));
			this.m_lineEndSizeLabel.Visible = ((bool)(resources.GetObject("m_lineEndSizeLabel.Visible")));
			// 
			// m_lineWeightUpDown
			// 
			this.m_lineWeightUpDown.AccessibleDescription = resources.GetString("m_lineWeightUpDown.AccessibleDescription");
			this.m_lineWeightUpDown.AccessibleName = resources.GetString("m_lineWeightUpDown.AccessibleName");
			this.m_lineWeightUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineWeightUpDown.Anchor")));
			this.m_lineWeightUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineWeightUpDown.Dock")));
			this.m_lineWeightUpDown.Enabled = ((bool)(resources.GetObject("m_lineWeightUpDown.Enabled")));
			this.m_lineWeightUpDown.ErrorDialogCaption = resources.GetString("m_lineWeightUpDown.ErrorDialogCaption");
			this.m_lineWeightUpDown.Font = ((System.Drawing.Font)(resources.GetObject("m_lineWeightUpDown.Font")));
			this.m_lineWeightUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineWeightUpDown.ImeMode")));
			this.m_lineWeightUpDown.Location = ((System.Drawing.Point)(resources.GetObject("m_lineWeightUpDown.Location")));
			this.m_lineWeightUpDown.Name = "m_lineWeightUpDown";
			this.m_lineWeightUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineWeightUpDown.RightToLeft")));
			this.m_lineWeightUpDown.Size = ((System.Drawing.Size)(resources.GetObject("m_lineWeightUpDown.Size")));
			this.m_lineWeightUpDown.TabIndex = ((int)(resources.GetObject("m_lineWeightUpDown.TabIndex")));
			this.m_lineWeightUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_lineWeightUpDown.TextAlign")));
			this.m_lineWeightUpDown.ThousandsSeparator = ((bool)(resources.GetObject("m_lineWeightUpDown.ThousandsSeparator")));
			this.m_lineWeightUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_lineWeightUpDown.UpDownAlign")));
			this.m_lineWeightUpDown.Value = new decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.m_lineWeightUpDown.Visible = ((bool)(resources.GetObject("m_lineWeightUpDown.Visible")));
			this.m_lineWeightUpDown.TextChanged += new System.EventHandler(this.m_lineWeightUpDown_TextChanged);
			// 
			// m_patternCombo
			// 
			this.m_patternCombo.AccessibleDescription = resources.GetString("m_patternCombo.AccessibleDescription");
			this.m_patternCombo.AccessibleName = resources.GetString("m_patternCombo.AccessibleName");
			this.m_patternCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_patternCombo.Anchor")));
			this.m_patternCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_patternCombo.BackgroundImage")));
			this.m_patternCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_patternCombo.Dock")));
			this.m_patternCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_patternCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_patternCombo.DropDownWidth = 100;
			this.m_patternCombo.Enabled = ((bool)(resources.GetObject("m_patternCombo.Enabled")));
			this.m_patternCombo.Font = ((System.Drawing.Font)(resources.GetObject("m_patternCombo.Font")));
			this.m_patternCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_patternCombo.ImeMode")));
			this.m_patternCombo.IntegralHeight = ((bool)(resources.GetObject("m_patternCombo.IntegralHeight")));
			this.m_patternCombo.ItemHeight = ((int)(resources.GetObject("m_patternCombo.ItemHeight")));
			this.m_patternCombo.Location = ((System.Drawing.Point)(resources.GetObject("m_patternCombo.Location")));
			this.m_patternCombo.MaxDropDownItems = ((int)(resources.GetObject("m_patternCombo.MaxDropDownItems")));
			this.m_patternCombo.MaxLength = ((int)(resources.GetObject("m_patternCombo.MaxLength")));
			this.m_patternCombo.Name = "m_patternCombo";
			this.m_patternCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_patternCombo.RightToLeft")));
			this.m_patternCombo.SelectedLinePattern = ElleLix.Visualization.GraphicLibrary.aaLinePattern.Solid;
			this.m_patternCombo.Size = ((System.Drawing.Size)(resources.GetObject("m_patternCombo.Size")));
			this.m_patternCombo.TabIndex = ((int)(resources.GetObject("m_patternCombo.TabIndex")));
			this.m_patternCombo.Text = resources.GetString("m_patternCombo.Text");
			this.m_patternCombo.Visible = ((bool)(resources.GetObject("m_patternCombo.Visible")));
			this.m_patternCombo.SelectedIndexChanged += new System.EventHandler(this.m_patternCombo_SelectedIndexChanged);
			// 
			// m_lineStartCombo
			// 
			this.m_lineStartCombo.AccessibleDescription = resources.GetString("m_lineStartCombo.AccessibleDescription");
			this.m_lineStartCombo.AccessibleName = resources.GetString("m_lineStartCombo.AccessibleName");
			this.m_lineStartCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineStartCombo.Anchor")));
			this.m_lineStartCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lineStartCombo.BackgroundImage")));
			this.m_lineStartCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineStartCombo.Dock")));
			this.m_lineStartCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_lineStartCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_lineStartCombo.DropDownWidth = 100;
			this.m_lineStartCombo.Enabled = ((bool)(resources.GetObject("m_lineStartCombo.Enabled")));
			this.m_lineStartCombo.Font = ((System.Drawing.Font)(resources.GetObject("m_lineStartCombo.Font")));
			this.m_lineStartCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineStartCombo.ImeMode")));
			this.m_lineStartCombo.IntegralHeight = ((bool)(resources.GetObject("m_lineStartCombo.IntegralHeight")));
			this.m_lineStartCombo.ItemHeight = ((int)(resources.GetObject("m_lineStartCombo.ItemHeight")));
			this.m_lineStartCombo.Location = ((System.Drawing.Point)(resources.GetObject("m_lineStartCombo.Location")));
			this.m_lineStartCombo.MaxDropDownItems = ((int)(resources.GetObject("m_lineStartCombo.MaxDropDownItems")));
			this.m_lineStartCombo.MaxLength = ((int)(resources.GetObject("m_lineStartCombo.MaxLength")));
			this.m_lineStartCombo.Name = "m_lineStartCombo";
			this.m_lineStartCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineStartCombo.RightToLeft")));
			this.m_lineStartCombo.SelectedCap = ElleLix.Visualization.GraphicLibrary.aaLineCapType.Flat;
			this.m_lineStartCombo.Size = ((System.Drawing.Size)(resources.GetObject("m_lineStartCombo.Size")));
			this.m_lineStartCombo.TabIndex = ((int)(resources.GetObject("m_lineStartCombo.TabIndex")));
			this.m_lineStartCombo.Text = resources.GetString("m_lineStartCombo.Text");
			this.m_lineStartCombo.Visible = ((bool)(resources.GetObject("m_lineStartCombo.Visible")));
			this.m_lineStartCombo.SelectedIndexChanged += new System.EventHandler(this.m_lineStartCombo_SelectedIndexChanged);
			// 
			// m_lineStartSizeCombo
			// 
			this.m_lineStartSizeCombo.AccessibleDescription = resources.GetString("m_lineStartSizeCombo.AccessibleDescription");
			this.m_lineStartSizeCombo.AccessibleName = resources.GetString("m_lineStartSizeCombo.AccessibleName");
			this.m_lineStartSizeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineStartSizeCombo.Anchor")));
			this.m_lineStartSizeCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lineStartSizeCombo.BackgroundImage")));
			this.m_lineStartSizeCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineStartSizeCombo.Dock")));
			this.m_lineStartSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_lineStartSizeCombo.Enabled = ((bool)(resources.GetObject("m_lineStartSizeCombo.Enabled")));
			this.m_lineStartSizeCombo.Font = ((System.Drawing.Font)(resources.GetObject("m_lineStartSizeCombo.Font")));
			this.m_lineStartSizeCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineStartSizeCombo.ImeMode")));
			this.m_lineStartSizeCombo.IntegralHeight = ((bool)(resources.GetObject("m_lineStartSizeCombo.IntegralHeight")));
			this.m_lineStartSizeCombo.ItemHeight = ((int)(resources.GetObject("m_lineStartSizeCombo.ItemHeight")));
			this.m_lineStartSizeCombo.Items.AddRange(new object[] {
																	  resources.GetString("m_lineStartSizeCombo.Items"),
																	  resources.GetString("m_lineStartSizeCombo.Items1"),
																	  resources.GetString("m_lineStartSizeCombo.Items2"),
																	  resources.GetString("m_lineStartSizeCombo.Items3"),
																	  resources.GetString("m_lineStartSizeCombo.Items4"),
																	  resources.GetString("m_lineStartSizeCombo.Items5"),
																	  resources.GetString("m_lineStartSizeCombo.Items6"),
																	  resources.GetString("m_lineStartSizeCombo.Items7"),
																	  resources.GetString("m_lineStartSizeCombo.Items8")});
			this.m_lineStartSizeCombo.Location = ((System.Drawing.Point)(resources.GetObject("m_lineStartSizeCombo.Location")));
			this.m_lineStartSizeCombo.MaxDropDownItems = ((int)(resources.GetObject("m_lineStartSizeCombo.MaxDropDownItems")));
			this.m_lineStartSizeCombo.MaxLength = ((int)(resources.GetObject("m_lineStartSizeCombo.MaxLength")));
			this.m_lineStartSizeCombo.Name = "m_lineStartSizeCombo";
			this.m_lineStartSizeCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineStartSizeCombo.RightToLeft")));
			this.m_lineStartSizeCombo.Size = ((System.Drawing.Size)(resources.GetObject("m_lineStartSizeCombo.Size")));
			this.m_lineStartSizeCombo.TabIndex = ((int)(resources.GetObject("m_lineStartSizeCombo.TabIndex")));
			this.m_lineStartSizeCombo.Text = resources.GetString("m_lineStartSizeCombo.Text");
			this.m_lineStartSizeCombo.Visible = ((bool)(resources.GetObject("m_lineStartSizeCombo.Visible")));
			this.m_lineStartSizeCombo.SelectedIndexChanged += new System.EventHandler(this.m_lineStartSizeCombo_SelectedIndexChanged);
			// 
			// m_lineEndCombo
			// 
			this.m_lineEndCombo.AccessibleDescription = resources.GetString("m_lineEndCombo.AccessibleDescription");
			this.m_lineEndCombo.AccessibleName = resources.GetString("m_lineEndCombo.AccessibleName");
			this.m_lineEndCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineEndCombo.Anchor")));
			this.m_lineEndCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lineEndCombo.BackgroundImage")));
			this.m_lineEndCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineEndCombo.Dock")));
			this.m_lineEndCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.m_lineEndCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_lineEndCombo.DropDownWidth = 100;
			this.m_lineEndCombo.Enabled = ((bool)(resources.GetObject("m_lineEndCombo.Enabled")));
			this.m_lineEndCombo.Font = ((System.Drawing.Font)(resources.GetObject("m_lineEndCombo.Font")));
			this.m_lineEndCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineEndCombo.ImeMode")));
			this.m_lineEndCombo.IntegralHeight = ((bool)(resources.GetObject("m_lineEndCombo.IntegralHeight")));
			this.m_lineEndCombo.ItemHeight = ((int)(resources.GetObject("m_lineEndCombo.ItemHeight")));
			this.m_lineEndCombo.Location = ((System.Drawing.Point)(resources.GetObject("m_lineEndCombo.Location")));
			this.m_lineEndCombo.MaxDropDownItems = ((int)(resources.GetObject("m_lineEndCombo.MaxDropDownItems")));
			this.m_lineEndCombo.MaxLength = ((int)(resources.GetObject("m_lineEndCombo.MaxLength")));
			this.m_lineEndCombo.Name = "m_lineEndCombo";
			this.m_lineEndCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineEndCombo.RightToLeft")));
			this.m_lineEndCombo.SelectedCap = ElleLix.Visualization.GraphicLibrary.aaLineCapType.Flat;
			this.m_lineEndCombo.Size = ((System.Drawing.Size)(resources.GetObject("m_lineEndCombo.Size")));
			this.m_lineEndCombo.TabIndex = ((int)(resources.GetObject("m_lineEndCombo.TabIndex")));
			this.m_lineEndCombo.Text = resources.GetString("m_lineEndCombo.Text");
			this.m_lineEndCombo.Visible = ((bool)(resources.GetObject("m_lineEndCombo.Visible")));
			this.m_lineEndCombo.SelectedIndexChanged += new System.EventHandler(this.m_lineEndCombo_SelectedIndexChanged);
			// 
			// m_lineEndSizeCombo
			// 
			this.m_lineEndSizeCombo.AccessibleDescription = resources.GetString("m_lineEndSizeCombo.AccessibleDescription");
			this.m_lineEndSizeCombo.AccessibleName = resources.GetString("m_lineEndSizeCombo.AccessibleName");
			this.m_lineEndSizeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lineEndSizeCombo.Anchor")));
			this.m_lineEndSizeCombo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_lineEndSizeCombo.BackgroundImage")));
			this.m_lineEndSizeCombo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lineEndSizeCombo.Dock")));
			this.m_lineEndSizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_lineEndSizeCombo.Enabled = ((bool)(resources.GetObject("m_lineEndSizeCombo.Enabled")));
			this.m_lineEndSizeCombo.Font = ((System.Drawing.Font)(resources.GetObject("m_lineEndSizeCombo.Font")));
			this.m_lineEndSizeCombo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lineEndSizeCombo.ImeMode")));
			this.m_lineEndSizeCombo.IntegralHeight = ((bool)(resources.GetObject("m_lineEndSizeCombo.IntegralHeight")));
			this.m_lineEndSizeCombo.ItemHeight = ((int)(resources.GetObject("m_lineEndSizeCombo.ItemHeight")));
			this.m_lineEndSizeCombo.Items.AddRange(new object[] {
																	resources.GetString("m_lineEndSizeCombo.Items"),
																	resources.GetString("m_lineEndSizeCombo.Items1"),
																	resources.GetString("m_lineEndSizeCombo.Items2"),
																	resources.GetString("m_lineEndSizeCombo.Items3"),
																	resources.GetString("m_lineEndSizeCombo.Items4"),
																	resources.GetString("m_lineEndSizeCombo.Items5"),
																	resources.GetString("m_lineEndSizeCombo.Items6"),
																	resources.GetString("m_lineEndSizeCombo.Items7"),
																	resources.GetString("m_lineEndSizeCombo.Items8")});
			this.m_lineEndSizeCombo.Location = ((System.Drawing.Point)(resources.GetObject("m_lineEndSizeCombo.Location")));
			this.m_lineEndSizeCombo.MaxDropDownItems = ((int)(resources.GetObject("m_lineEndSizeCombo.MaxDropDownItems")));
			this.m_lineEndSizeCombo.MaxLength = ((int)(resources.GetObject("m_lineEndSizeCombo.MaxLength")));
			this.m_lineEndSizeCombo.Name = "m_lineEndSizeCombo";
			this.m_lineEndSizeCombo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lineEndSizeCombo.RightToLeft")));
			this.m_lineEndSizeCombo.Size = ((System.Drawing.Size)(resources.GetObject("m_lineEndSizeCombo.Size")));
			this.m_lineEndSizeCombo.TabIndex = ((int)(resources.GetObject("m_lineEndSizeCombo.TabIndex")));
			this.m_lineEndSizeCombo.Text = resources.GetString("m_lineEndSizeCombo.Text");
			this.m_lineEndSizeCombo.Visible = ((bool)(resources.GetObject("m_lineEndSizeCombo.Visible")));
			this.m_lineEndSizeCombo.SelectedIndexChanged += new System.EventHandler(this.m_lineEndSizeCombo_SelectedIndexChanged);
			// 
			// m_OKButton
			// 
			this.m_OKButton.AccessibleDescription = resources.GetString("m_OKButton.AccessibleDescription");
			this.m_OKButton.AccessibleName = resources.GetString("m_OKButton.AccessibleName");
			this.m_OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_OKButton.Anchor")));
			this.m_OKButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_OKButton.BackgroundImage")));
			this.m_OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_OKButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_OKButton.Dock")));
			this.m_OKButton.Enabled = ((bool)(resources.GetObject("m_OKButton.Enabled")));
			this.m_OKButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_OKButton.FlatStyle")));
			this.m_OKButton.Font = ((System.Drawing.Font)(resources.GetObject("m_OKButton.Font")));
			this.m_OKButton.Image = ((System.Drawing.Image)(resources.GetObject("m_OKButton.Image")));
			this.m_OKButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_OKButton.ImageAlign")));
			this.m_OKButton.ImageIndex = ((int)(resources.GetObject("m_OKButton.ImageIndex")));
			this.m_OKButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_OKButton.ImeMode")));
			this.m_OKButton.Location = ((System.Drawing.Point)(resources.GetObject("m_OKButton.Location")));
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_OKButton.RightToLeft")));
			this.m_OKButton.Size = ((System.Drawing.Size)(resources.GetObject("m_OKButton.Size")));
			this.m_OKButton.TabIndex = ((int)(resources.GetObject("m_OKButton.TabIndex")));
			this.m_OKButton.Text = resources.GetString("m_OKButton.Text");
			this.m_OKButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_OKButton.TextAlign")));
			this.m_OKButton.Visible = ((bool)(resources.GetObject("m_OKButton.Visible")));
			this.m_OKButton.Click += new System.EventHandler(this.m_OKButton_Click);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.AccessibleDescription = resources.GetString("m_cancelButton.AccessibleDescription");
			this.m_cancelButton.AccessibleName = resources.GetString("m_cancelButton.AccessibleName");
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cancelButton.Anchor")));
			this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cancelButton.Dock")));
			this.m_cancelButton.Enabled = ((bool)(resources.GetObject("m_cancelButton.Enabled")));
			this.m_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_cancelButton.FlatStyle")));
			this.m_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("m_cancelButton.Font")));
			this.m_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.Image")));
			this.m_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.ImageAlign")));
			this.m_cancelButton.ImageIndex = ((int)(resources.GetObject("m_cancelButton.ImageIndex")));
			this.m_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cancelButton.ImeMode")));
			this.m_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("m_cancelButton.Location")));
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cancelButton.RightToLeft")));
			this.m_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("m_cancelButton.Size")));
			this.m_cancelButton.TabIndex = ((int)(resources.GetObject("m_cancelButton.TabIndex")));
			this.m_cancelButton.Text = resources.GetString("m_cancelButton.Text");
			this.m_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_cancelButton.TextAlign")));
			this.m_cancelButton.Visible = ((bool)(resources.GetObject("m_cancelButton.Visible")));
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			// 
			// m_previewCheck
			// 
			this.m_previewCheck.AccessibleDescription = resources.GetString("m_previewCheck.AccessibleDescription");
			this.m_previewCheck.AccessibleName = resources.GetString("m_previewCheck.AccessibleName");
			this.m_previewCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_previewCheck.Anchor")));
			this.m_previewCheck.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_previewCheck.Appearance")));
			this.m_previewCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_previewCheck.BackgroundImage")));
			this.m_previewCheck.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_previewCheck.CheckAlign")));
			this.m_previewCheck.Checked = true;
			this.m_previewCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_previewCheck.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_previewCheck.Dock")));
			this.m_previewCheck.Enabled = ((bool)(resources.GetObject("m_previewCheck.Enabled")));
			this.m_previewCheck.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_previewCheck.FlatStyle")));
			this.m_previewCheck.Font = ((System.Drawing.Font)(resources.GetObject("m_previewCheck.Font")));
			this.m_previewCheck.Image = ((System.Drawing.Image)(resources.GetObject("m_previewCheck.Image")));
			this.m_previewCheck.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_previewCheck.ImageAlign")));
			this.m_previewCheck.ImageIndex = ((int)(resources.GetObject("m_previewCheck.ImageIndex")));
			this.m_previewCheck.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_previewCheck.ImeMode")));
			this.m_previewCheck.Location = ((System.Drawing.Point)(resources.GetObject("m_previewCheck.Location")));
			this.m_previewCheck.Name = "m_previewCheck";
			this.m_previewCheck.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_previewCheck.RightToLeft")));
			this.m_previewCheck.Size = ((System.Drawing.Size)(resources.GetObject("m_previewCheck.Size")));
			this.m_previewCheck.TabIndex = ((int)(resources.GetObject("m_previewCheck.TabIndex")));
			this.m_previewCheck.Text = resources.GetString("m_previewCheck.Text");
			this.m_previewCheck.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_previewCheck.TextAlign")));
			this.m_previewCheck.Visible = ((bool)(resources.GetObject("m_previewCheck.Visible")));
			this.m_previewCheck.Click += new System.EventHandler(this.m_previewCheck_Click);
			// 
			// aaLineOptionsDialog
			// 
			this.AcceptButton = this.m_OKButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.m_previewCheck);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_patternCombo);
			this.Controls.Add(this.m_lineStartCombo);
			this.Controls.Add(this.m_lineEndCombo);
			this.Controls.Add(this.m_lineWeightUpDown);
			this.Controls.Add(this.m_lineStartLabel);
			this.Controls.Add(this.m_patternLabel);
			this.Controls.Add(this.m_weightLabel);
			this.Controls.Add(this.m_lineStartSizeLabel);
			this.Controls.Add(this.m_lineEndLabel);
			this.Controls.Add(this.m_lineEndSizeLabel);
			this.Controls.Add(this.m_lineStartSizeCombo);
			this.Controls.Add(this.m_lineEndSizeCombo);
			this.Controls.Add(this.m_cancelButton);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "aaLineOptionsDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			((System.ComponentModel.ISupportInitialize)(this.m_lineWeightUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Preference methods to persist between opens
		/// <summary>
		/// Preferences live in the editor's shared ambient data, so every instance of this dialog
		/// in the session shares them. Any failure is logged, and the dialog keeps its designer
		/// placement.
		/// </summary>
		internal void InitializeLineOptionsDialog()
		{
			// Any exception, including one from the ambient data store, is logged and the dialog
			// opens at its default place.
			try
			{
				if((null != m_editorForm) && (null != m_editorForm.SharedAmbientData))
				{
					// Get dialog specific preferences
					m_preferences						= m_editorForm.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.keLineOptions) as aaLineOptionDialogPreferences;
				
					// If not found, then create new
					if(null == m_preferences)
					{
						// The first open in a session has no stored preferences, so DlgWidth
						// starts at 0 and no placement is restored.
						m_preferences					= new aaLineOptionDialogPreferences();
					}
					if(null != m_preferences)
					{
						// Stored again even when it was found, so later instances get the same
						// object.
						m_editorForm.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.keLineOptions, m_preferences);

						// Check if Width/Height are set => the are once the user has closed
						// the dialog once.
						Size	mySize				= new Size(m_preferences.DlgWidth, m_preferences.DlgHeight);

						// DlgWidth stays 0 until SavePreferences has run once. Only after that are
						// the size and location restored.
						if(0 < m_preferences.DlgWidth)
						{
							// Override last saved size with new size
							this.StartPosition		= FormStartPosition.Manual;
							// Size is set before the location so the restored bounds match what
							// was saved.
							this.Size				= mySize;
							// EditorBounds holds the dialog's last desktop location, not the
							// editor's.
							this.DesktopLocation	= m_preferences.EditorBounds;
						}
					}
				}
			}
			catch(Exception exp)
			{
				string				warning				= String.Format("Error: Line Options dialog session variable settings failed for the following reason: '{0}'", exp.ToString());

				ElleLix.Diagnostics.Logger.LogError(warning);
			}
		}

		/// <summary>
		/// Records the dialog's size and location into the shared preferences; called on every
		/// close.
		/// </summary>
		private void SavePreferences()
		{
			// Save preferences
			try
			{
				// Both empty branches mean nothing is saved without an editor or an ambient data
				// store.
				if(null == m_editorForm)
				{
				}
				else if(null == m_editorForm.SharedAmbientData)
				{
				}
				else
				{
					// Get dialog specific preferences
					if(null == m_preferences)
					{
						// Reached only when loading failed or was skipped; the new object is
						// stored so the next open finds it.
						m_preferences					= new aaLineOptionDialogPreferences();

						m_editorForm.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.keLineOptions, m_preferences);
					}
					if(null != m_preferences)
					{
						// No error so save preferences
						m_preferences.EditorBounds		= this.DesktopLocation;
						// Once saved, the nonzero width tells the next open to restore this size
						// and location.
						m_preferences.DlgHeight			= this.Size.Height;
						m_preferences.DlgWidth			= this.Size.Width;
					}
				}
			}
			catch(Exception exp)
			{
				string				warning				= String.Format("Error: Line Options dialog session variable saving failed for the following reason: '{0}'", exp.ToString());

				ElleLix.Diagnostics.Logger.LogError(warning);
			}
		}

		/// <summary>
		/// Preferences are saved on every close, whether through OK or Cancel.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// OK we're closing => save current setting
			SavePreferences();

			// Preferences are saved before the base close runs.
			base.OnClosed (e);
		}
		#endregion

		/// <summary>
		/// Uses the control's committed Value as the weight; the text handler uses the overload
		/// below instead.
		/// </summary>
		private void ApplyCurrentValuesToSelectedElements()
		{
			ApplyValuesToSelectedElements(m_patternCombo.SelectedLinePattern, m_lineStartCombo.SelectedCap, m_lineEndCombo.SelectedCap, 
				(aaLineCapSize)(byte)m_lineStartSizeCombo.SelectedIndex, (aaLineCapSize)(byte)m_lineEndSizeCombo.SelectedIndex, (int)m_lineWeightUpDown.Value );
		}

		/// <summary>
		/// The weight comes from the parsed text because the control's Value can lag behind what
		/// the user is still typing.
		/// </summary>
		private void ApplyCurrentValuesToSelectedElements(int val)
		{
			ApplyValuesToSelectedElements(m_patternCombo.SelectedLinePattern, m_lineStartCombo.SelectedCap, m_lineEndCombo.SelectedCap, 
				(aaLineCapSize)(byte)m_lineStartSizeCombo.SelectedIndex, (aaLineCapSize)(byte)m_lineEndSizeCombo.SelectedIndex, val );
		}

		/// <summary>
		/// Each selected non-path element with a line style receives all six values. Nothing
		/// happens when the selection is empty.
		/// </summary>
		private void ApplyValuesToSelectedElements(aaLinePattern LinePattern, aaLineCapType StartCap, aaLineCapType EndCap, 
													aaLineCapSize StartCapSize, aaLineCapSize EndCapSize, int LineWeight)
		{
			// Don't process zero selected element case
			if(null != m_selectionService && 0 < m_selectionService.SelectionCount)
			{
				// Reads the live selection each time, so a preview reaches whatever is selected
				// now.
				ICollection					selectedElements	= m_selectionService.GetSelectedComponents();

				// The typed foreach casts each component, so a non-graphic component would throw.
				foreach(aaGraphicElement graphicElement in selectedElements)
				{
					// Skip Path and those not having line style
					if(graphicElement != null && graphicElement.OwningContainer is aaPath == false && null != graphicElement.LineStyleData)
					{
						aaLineStyleData			lineData		= graphicElement.LineStyleData;
					
						// The empty catch swallows any setter failure, so one bad weight does not
						// stop the other five values.
						try
						{
							// A rejected weight leaves the old weight in place, while the pattern,
							// caps and sizes below are still set.
							lineData.LineWeight				= LineWeight;
						}
						catch (Exception)
						{
						}
						// These five setters are not guarded, so a failure here ends the loop for
						// the remaining elements.
						lineData.LinePattern			= LinePattern;
						lineData.StartCap				= StartCap;
						lineData.StartCapSize			= StartCapSize;
						lineData.EndCap					= EndCap;
						lineData.EndCapSize				= EndCapSize;
					}
				}
			}
		}
		/// <summary>
		/// Marks the dialog dirty even with preview off, so OK still knows to apply and record the
		/// change.
		/// </summary>
		private void PreviewChanges()
		{
			// Blocks the handler calls caused by loading values in the constructor.
			if (m_initializing)
				return;

			m_isDirty									= true;
			
			if (m_previewCheck.Checked)
			{
				// Sends all six current values, not only the one that changed.
				ApplyCurrentValuesToSelectedElements();
			}
		}
		/// <summary>
		/// On valid input, writes defaults for container or edited-group selections, records undo,
		/// applies values and resumes change events.
		/// </summary>
		private void m_OKButton_Click(object sender, System.EventArgs e)
		{
			// Validate Line Weight, and abort if can't
			if (false == m_lineWeightUpDown.ValidateInput())
			{
				// Overrides the button's OK result so the dialog stays open; returning here also
				// leaves change events suspended until the user retries or cancels.
				DialogResult = DialogResult.None;
				return;
			}
			else
			{
				if (m_propertiesBag != null)
				{
					// SmartLine does not apply to multiselection or containers, because it is specified in degrees.
					if (m_selectionService.IsContainerSelected || 
					    (m_selectionService.PrimarySelection is aaGroup &&
					    m_selectionService.PrimarySelection is aaPath == false &&
					    m_editorForm != null &&
					    m_editorForm.Designer.EditingGroup != null))
					{
						// The weight comes from Value, which ValidateInput has just accepted.
						m_propertiesBag.SetLineOptions((int)m_lineWeightUpDown.Value,
							m_patternCombo.SelectedLinePattern,
							m_lineStartCombo.SelectedCap, (aaLineCapSize)(byte)m_lineStartSizeCombo.SelectedIndex,
							m_lineEndCombo.SelectedCap, (aaLineCapSize)(byte)m_lineEndSizeCombo.SelectedIndex);
					}
				}
				
				// Undo command
				if(m_isDirty && 0 < m_selectionService.SelectionCount)
				{
					// The command is handed to the undo manager before the final values are
					// applied. If Add returns false, the command is kept and disposed later by
					// Dispose.
					if((m_lineOptionsCommand != null) && (m_editorForm != null) && (m_editorForm.RootContainer != null)
						&& m_editorForm.RootContainer.UndoManager.Add(m_lineOptionsCommand))
						{
							// Command is added to undo manager, don't delete it when this object is destructed.
							m_lineOptionsCommand			= null;
						}

					// Runs even when the preview already applied the values, because with preview
					// unchecked the elements still hold the originals.
					ApplyCurrentValuesToSelectedElements();
					// Update toolbar/menu state after OK (otherwise "undo" et al. state updates are lost !)
					m_editorForm.UpdateToolbarState();
				}
			}
			// Turn component change events back on.
			if (m_changeService != null)
			{
				// Runs on every successful OK, even when nothing changed.
				m_changeService.ResumePropertyChangeEvents();
			}
		}

		/// <summary>
		/// With nothing previewed, the command is disposed without calling Do.
		/// </summary>
		private void m_cancelButton_Click(object sender, System.EventArgs e)
		{
			// Null when no qualifying line was selected, in which case only change events are
			// resumed.
			if (m_lineOptionsCommand != null)
			{
				// When nothing changed, the elements were never touched, so the command is not
				// run.
				if (m_isDirty)
				{
					// Cancel current preview, so that the command matches the stored state.
					m_lineOptionsCommand.Do(null);
				}
				// Delete the command since it was not stored in the undo manager
				m_lineOptionsCommand.Dispose();
				// Cleared so Dispose does not dispose the command again.
				m_lineOptionsCommand					= null;
			}

			// Turn component change events back on.
			if (m_changeService != null)
			{
				// Resumed last, after any restoring change has been made.
				m_changeService.ResumePropertyChangeEvents();
			}
		}

		/// <summary>
		/// Handles weight edits separately because text changes arrive before the control commits
		/// Value.
		/// </summary>
		private void m_lineWeightUpDown_TextChanged(object sender, System.EventArgs e)
		{
			if (m_initializing)
				return;

			m_isDirty					= true;
			// Filled by ValidateInput with the parsed weight when the text is valid.
			int				lineWeight	= 0;
			
			// Invalid text leaves the dialog dirty but skips the preview, so elements keep the
			// last valid weight.
			if (false == m_lineWeightUpDown.ValidateInput(ref lineWeight))
				return;

			if (m_previewCheck.Checked)
			{
				// Passes the parsed weight so the preview follows the text as it is typed.
				ApplyCurrentValuesToSelectedElements(lineWeight);
			}
		}

		private void m_patternCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Pattern changes need no extra control updates before the preview.
			PreviewChanges();
		}

		/// <summary>
		/// Runs during construction too; the enable update happens but the preview call returns
		/// early.
		/// </summary>
		private void m_lineStartCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the cap also changes whether a size can be picked before the preview is
			// applied.
			m_lineStartSizeCombo.Enabled				= (m_lineStartCombo.SelectedCap == aaLineCapType.SquareAnchor);

			PreviewChanges();
		}

		private void m_lineStartSizeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PreviewChanges();
		}

		private void m_lineEndCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Mirrors the start-cap rule for the end size combo.
			m_lineEndSizeCombo.Enabled					= (m_lineEndCombo.SelectedCap == aaLineCapType.SquareAnchor);

			PreviewChanges();
		}

		private void m_lineEndSizeCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			PreviewChanges();
		}

		/// <summary>
		/// Uses Click rather than CheckedChanged, so Checked already holds the new state here.
		/// </summary>
		private void m_previewCheck_Click(object sender, System.EventArgs e)
		{
			if (m_initializing)
				return;

			if (m_previewCheck.Checked)
			{
				// Rechecking sends the current control values again, so the drawing matches the
				// dialog.
				ApplyCurrentValuesToSelectedElements();
			}
			else
			{
				// Restores the values captured at the end of the constructor. m_isDirty stays set,
				// so OK still applies the current control values.
				ApplyValuesToSelectedElements(m_OriginalLinePattern, m_OriginalStartCap, m_OriginalEndCap, m_OriginalStartCapSize, m_OriginalEndCapSize, m_OriginalLineWeight );

			}
		}

	}
}
