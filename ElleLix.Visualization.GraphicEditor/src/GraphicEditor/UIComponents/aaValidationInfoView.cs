/*
 * Shows the results of validating a graphic's scripts and animations in a virtual-mode grid.
 * ValidateReferences stores the configuration, context, compiler, root container and extension
 * name, which every later validation reuses, so it must be called before the button or a double
 * click can validate. StartValidation checks the validate toggle: when it is on, CompileAll
 * collects per-item results, then FindAllInvalidReferences drops resolved references and entries
 * with nothing left to report; when it is off, the results are cleared. ShowValidationInfo then
 * sets the row count, and the grid pulls each cell's text from m_compiledData through
 * CellValueNeeded.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicLibrary;
using System.Drawing;


using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Core;
using ElleLix.CommonUI;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// A control to show results of validation
	/// </summary>
    public partial class aaValidationInfoView : UserControl
    {
        /// <summary>
        /// The double-click handler and ValidateExternalReference both go through this form, so it
        /// must be set before either can run.
        /// </summary>
        internal aaGraphicEditorForm GraphicEditorForm
        {
            get
            {
                return m_graphicEditorForm;
            }
            set
            {
                m_graphicEditorForm = value;
            }
        }

        //Construct an instance of aaValidationInfoView
		public aaValidationInfoView()
        {
            // This must run first, because every following line configures controls that it
            // creates.
            InitializeComponent();

            m_validationShadePanel.PanelBorderStyle = aaBorderStyle.HorizontalLine;

            this.m_validationInfoPanel.BackColor1 = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.GalaxyBrowserToolbarBackground); 
            this.m_validationInfoPanel.BackColor2 = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.GalaxyBrowserToolbarBackgroundGradient);
            this.m_validationInfoPanel.BackgroundStyle = aaBackgroundStyle.VerticalGradient;

            // Set warning picture box image
            m_pictureBox.Image = aaGraphicEditorResource.GetLocaleIndependentImage("Warning.png");

            m_validateButton.ImageOnly = true;
			m_validateButton.HoverOverOnFocus = false;
			m_validateButton.SelectionChangeOnFocus = false;
			m_validateButton.PushButton = false;
            // A toggle whose Selected state decides whether StartValidation compiles or only
            // clears the results; it starts selected, so validation begins on.
            m_validateButton.ToggleButton = true;
			m_validateButton.Selected = true;	// validation is on by default
            m_validateButton.Image = aaGraphicEditorResource.GetLocaleIndependentImage("AnimationEditor_Validate_16x16.png");

		}

		/// <summary>
		/// set the label font
		/// </summary>
		/// <param name="labelFont"></param>
		internal void SetLableFont(System.Drawing.Font labelFont)
		{
			m_validationLabel.Font = labelFont;
		}

		/// <summary>
		/// Updates editor colors from the current theme
		/// </summary>
		internal void UpdateThemeColors()
		{
			// Only the shade panel's border and the button are re-themed here; the header gradient
			// colors are read once, in the constructor.
			m_validationShadePanel.BorderColor = ThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.GalaxyBrowserWindowBorder);
			m_validateButton.UpdateThemeColors();
		}

        /// <summary>
        /// update the view
        /// </summary>
		internal void ShowValidationInfo()
		{
			// In virtual mode the grid stores no data, so setting RowCount is what makes it ask
			// CellValueNeeded for each visible cell; Refresh repaints so that cells on rows that
			// already existed fetch fresh values.
			if (m_compiledData != null && m_compiledData.IndividualCompiledInfos != null)
			{
				m_validationInfoGrid.RowCount = m_compiledData.IndividualCompiledInfos.Count;
			}
			else
			{
				m_validationInfoGrid.RowCount = 0;
			}
			m_validationInfoGrid.Refresh();
			// Only entries with errors or unresolved references survive FindAllInvalidReferences,
			// so the warning icon appears exactly when there is something to report.
			m_pictureBox.Visible = m_validationInfoGrid.RowCount > 0;
		}

        /// <summary>
        /// Validate all references in the scripts
        /// </summary>
        /// <param name="galaxyConfiguration"></param>
        /// <param name="context"></param>
        /// <param name="compiler"></param>
		/// <param name="rootContainer"></param>
		internal void ValidateReferences(IaaGalaxyConfiguration galaxyConfiguration,
			string context, aaExpressionClientScriptCompiler compiler, aaSymbolDisplayContainerBase rootContainer, string graphicExtension)
		{
			// These fields are kept because the button and the double-click handler start
			// validation again later without being passed these values.
			m_galaxyConfiguration = galaxyConfiguration;
			m_context = context;
			m_compiler = compiler;
			m_rootContainer = rootContainer;
			m_graphicExtensionName = graphicExtension;

			StartValidation();
		}

		private void m_validationInfoGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Copies each cell's shown text into its tooltip so that long errors can still be read
			// in the fixed-width columns.
			DataGridViewCell dataGridViewCell = m_validationInfoGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
			if (e.Value != null && dataGridViewCell != null)
			{
				dataGridViewCell.ToolTipText = e.Value.ToString();
			}
		}

		private void m_validateButton_Click(object sender, EventArgs e)
		{
			// StartValidation reads the button's Selected state to choose between compiling and
			// clearing.
			StartValidation();
		}

        /// <summary>
        /// Set Grid Cells to Read only to preventing the editing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void m_validationInfoGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// The columns are not marked read-only, so a user can still open a cell's editor;
			// making that text box read-only stops the text from being changed.
			if (e.Control is TextBox)
			{
				TextBox tb = e.Control as TextBox;
				tb.ReadOnly = true;
			}
		}

        /// <summary>
        /// Supply the cell values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void m_validationInfoGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			// Any row index past the end of the list gets an empty string rather than an indexing
			// error.
			if (m_compiledData == null || m_compiledData.IndividualCompiledInfos == null || m_compiledData.IndividualCompiledInfos.Count <= e.RowIndex)
			{
				e.Value = string.Empty;
				return;
			}

			aaIndividualCompiledInfo individualCompiledInfo = (aaIndividualCompiledInfo)m_compiledData.IndividualCompiledInfos[e.RowIndex];

			// The column indexes follow the designer's order: element name, type, then errors or
			// references.
			switch (e.ColumnIndex)
			{
				case 0:	// Name
					e.Value = individualCompiledInfo.Name;
					break;

				case 1:	// type
					// Additional type info takes precedence, then the script type's display name,
					// and only if the script type is Unknown the animation type.
					if (!string.IsNullOrEmpty(individualCompiledInfo.AddionalTypeInfo))
					{
						e.Value = individualCompiledInfo.AddionalTypeInfo;
					}
					else if (individualCompiledInfo.ScriptType != aaScriptType.Unknown)
					{
						e.Value = aaScript.GetDisplayName(individualCompiledInfo.ScriptType);
					}
					else
					{
						e.Value = individualCompiledInfo.AnimationType;
					}
					break;

				case 2:	// error, reference...
					// Errors are shown first; only an entry with no errors shows its remaining
					// invalid references, which FindAllInvalidReferences has already reduced to
					// the unresolved ones.
					e.Value = GetErrorMessages(individualCompiledInfo.Errors);
					if (string.IsNullOrEmpty((string)e.Value))
					{
						e.Value = GetInvalidReferences(individualCompiledInfo.Attributes);
					}
					break;
			}
		}


		/// <summary>
		/// A double click in a row will open display the appropriate dialog to fix the error
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_validationInfoGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double click on the column header arrives with RowIndex -1 and is ignored.
			if (m_compiledData == null || m_compiledData.IndividualCompiledInfos == null || m_compiledData.IndividualCompiledInfos.Count <= e.RowIndex || e.RowIndex == -1)
			{
				return;
			}

			aaIndividualCompiledInfo individualCompiledInfo = (aaIndividualCompiledInfo)m_compiledData.IndividualCompiledInfos[e.RowIndex];

			// Container scripts open the script editor, custom properties open the custom
			// properties editor, and everything else opens the animation manager for that element.
			if (individualCompiledInfo.IsContainerScript) // Display script editor
			{
				m_graphicEditorForm.CommandManager[aaCommandType.ScriptEditor].OnCommand(sender, null);
			}
			else if (individualCompiledInfo.IsCustomProperty)
			{
				aaGraphicElement graphicElement = null;
				// The element path is the part of the name before the last aaText.Dot; when that
				// separator is missing or at index 0, the root container is used instead.
				int nIndex = individualCompiledInfo.Name.LastIndexOf(aaText.Dot);
				if (nIndex > 0)
				{
					graphicElement = m_graphicEditorForm.RootContainer.GetElement(individualCompiledInfo.Name.Substring(0, nIndex));
				}
				if (graphicElement == null)
				{
					graphicElement = GraphicEditorForm.RootContainer;
				}
				m_graphicEditorForm.CommandManager[aaCommandType.CustomPropertiesEditor].OnCommand(sender, new CustomPropertyEditorEventArgs(graphicElement));
			}
			else
			{
				m_graphicEditorForm.ShowAnimationManager(individualCompiledInfo.GraphicElement, individualCompiledInfo.AnimationType);
			}

			// Re-validate once the editor has been handled
			this.BeginInvoke(new Action(() =>
			{
				StartValidation();
			}));
		}

		/// <summary>
		/// re-validate
		/// </summary>
		private void StartValidation()
		{
            // Start a fresh validation

			if (m_validateButton.Selected == false)
			{
				m_compiledData = null;
			}
			else
			{
				// The order matters: FindAllInvalidReferences prunes the list that CompileAll has
				// just built.
				CompileAll();
				FindAllInvalidReferences(); 
			}

			ShowValidationInfo();
		}

		private void CompileAll()
		{
			// The flag is static, so it is shared by all containers; it is set only for the length
			// of this compile.
			aaGraphicContainer.IsPreviewValidation = true;
			
			// A new aaCompiledData is made on each run, so results from an earlier run never mix
			// with the new ones.
			m_compiledData = new aaCompiledData(true);
			m_compiledData.ShowIndividualCompiledInfo = true;
            m_rootContainer.CompileAll(m_compiler, m_graphicExtensionName, m_compiledData);

            aaGraphicContainer.IsPreviewValidation = false;
		}

		/// <summary>
		/// get all the errors formatted in a string
		/// </summary>
		/// <param name="errors"></param>
		/// <returns></returns>
	    private static string GetErrorMessages(ArrayList errors)
	    {
			// Joins the errors with "; ", for example ["A", "B"] gives "A; B"; a null or empty
			// list gives an empty string, which makes column 2 fall back to references.
			string message = string.Empty;
			if (errors != null)
			{
				int nCount = errors.Count;
				for (int i = 0; i < nCount; i++)
				{
					if (i > 0)
					{
						message += "; ";
					}
					message += errors[i];
				}
			}

			return message;
	    }

		/// <summary>
		/// get the references formatted in a string
		/// </summary>
		/// <param name="attributes"></param>
		/// <returns></returns>
	    private static string GetInvalidReferences(ArrayList attributes)
	    {
			// Joins the references with ", ", for example ["X", "Y"] gives "X, Y"; each element is
			// cast to string by the foreach.
			string message = string.Empty;
			if (attributes!= null && attributes.Count > 0)
			{
				foreach (string att in attributes)
				{
					if (message.Length > 0)
					{
						message += ", ";
					}
					message += att;
				}
			}

		    return message;
	    }

		/// <summary>
		/// Maps each reference string to its validity; within one run each distinct reference is
		/// checked only once, and it is cleared per run so stale results are not reused.
		/// </summary>
		private Dictionary<string, bool> m_referencesDict;
		/// <summary>
		/// Find the External references that are not valid
		/// </summary>
		private void FindAllInvalidReferences()
		{
			if (m_referencesDict == null)
			{
				m_referencesDict = new Dictionary<string, bool>();
			}
			m_referencesDict.Clear();

			if (m_compiledData != null && m_compiledData.IndividualCompiledInfos != null)
			{
				int nCount = m_compiledData.IndividualCompiledInfos.Count;
				for (int nRow = 0; nRow < nCount; nRow++)
				{
					aaIndividualCompiledInfo individualCompiledInfo = (aaIndividualCompiledInfo)m_compiledData.IndividualCompiledInfos[nRow];
					if (individualCompiledInfo != null && individualCompiledInfo.Attributes != null)
					{
						int nAttCount = individualCompiledInfo.Attributes.Count;
						// Valid references are removed in place; after each RemoveAt, both the
						// index and the count are decremented so that the element shifted into the
						// slot is checked next. For example, with [A, B] and A valid, A is
						// removed, nAttRow goes from 0 to -1 and back to 0, and B is checked.
						for (int nAttRow = 0; nAttRow < nAttCount; nAttRow++)
						{
							string strReference = (string)individualCompiledInfo.Attributes[nAttRow];
							bool bIsValidReference;
							if (!m_referencesDict.ContainsKey(strReference))
							{
								bIsValidReference = ValidateExternalReference(strReference); // check it out
								m_referencesDict.Add(strReference, bIsValidReference); // remember the result
							}
							else
							{
								bIsValidReference = m_referencesDict[strReference];
							}

							if (bIsValidReference)	// reference was found
							{
								individualCompiledInfo.Attributes.RemoveAt(nAttRow);
								// adjust counters
								nAttRow--;
								nAttCount--;
							}
						}
					}

					// An entry that is null, or has no errors and no unresolved references left,
					// is removed with the same counter adjustment, so only rows with a problem
					// remain.
					if (individualCompiledInfo == null || ((individualCompiledInfo.Errors == null || individualCompiledInfo.Errors.Count == 0) && (individualCompiledInfo.Attributes == null || individualCompiledInfo.Attributes.Count == 0)) )
					{
						m_compiledData.IndividualCompiledInfos.RemoveAt(nRow);
						// adjust counters
						nRow--;
						nCount--;
					}
				}
			}
		}

		/// <summary>
		/// check an external reference for validity
		/// </summary>
		/// <param name="strReference"></param>
		/// <returns></returns>
		private bool ValidateExternalReference(string strReference)
		{
            // The checks run from cheapest to most expensive, and the first one that succeeds
            // returns true; a reference containing aaText.Colon is accepted without resolving it.
            if (strReference.IndexOf(aaText.Colon) >= 0)
			{
				// this most likely is a view/page/instance/... reference
				// which is treated as valid
				return true;
			}

            // First try to resolve PackageReference
			if (aaPackageSupport.IsRelativeReference(strReference))
			{
				return true;
			}

            // Then try to check whether the reference point to building blocks
            using (aaGalaxyBrowserInitialization galaxyBrowserInitialization = m_graphicEditorForm.GalaxyBrowserInitialization.Clone())
            {
                // InitialSelection is set on the clone obtained here, which the using block
                // disposes of when the check is done.
                galaxyBrowserInitialization.InitialSelection = strReference;
                if (ITVAppWrapper.IsValidITVAppReference(galaxyBrowserInitialization))
                {
                    return true;
                }
            }

            // Finally try to use configuration to resolve the reference
            IMxReference mxReference = m_galaxyConfiguration.ResolveReference(strReference, m_context);
            // A reference counts as valid only when both its attribute and its automation object
            // resolve; a null result or an unresolved attribute falls through to false.
            if (mxReference != null && mxReference.AttributeResolutionStatus == MxResolutionStatus.Resolved)
            {
				return (mxReference.AutomationObjectResolutionStatus == MxResolutionStatus.Resolved);
            }

            return false;
        } //ValidateExternalReference
	} // aaValidationInfoView

	/// <summary>
	/// Carries the element whose custom properties are to be edited; the double-click handler
	/// passes either the element named by the entry or the root container.
	/// </summary>
	public class CustomPropertyEditorEventArgs : EventArgs
	{
		public aaGraphicElement GraphicElement
		{
			get; set;
		}
		public CustomPropertyEditorEventArgs(aaGraphicElement graphicElement)
		{
			GraphicElement = graphicElement;
		}
	}


} // namespace ElleLix.Visualization.GraphicEditor.UIComponents
