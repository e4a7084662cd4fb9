/*
 * Array-type combo box animation page: it extends the array list page with a ComboBoxCommonControl
 * placed in the inherited control panel and set to the Array list type. Initialize and the graphic
 * element load and save calls run the base class first and then the combo control, so both see the
 * same animation and element. The Load event caches the graphic element and its combo-box-array
 * preference object from shared ambient data, creating one if none exists. LoadData later applies
 * the saved splitter distance from that object, and SaveVariables writes the current distance
 * back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Diagnostics;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
	public class ComboArrayControl : BaseArrayListControl
	{
        /// <summary>
        /// Set only by the Load handler; stays null when the page has no animation or the animation
        /// has no graphic element, and then SaveVariables stores nothing.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        private aaComboBoxArrayControlPagePreferences m_ComboBoxArrayControlPagePreference;
		private IContainer components;
		private ComboBoxCommonControl m_ctrlCombo;

		public ComboArrayControl() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Restore settings
            Load += new EventHandler(ComboArrayControl_Load);
		}

        /// <summary>
        /// Looks up the combo-box-array preference object for the element and, on the first visit,
        /// creates and registers one so later loads and SaveVariables share it. Without an
        /// animation, element or shared data the field stays null and the splitter is left alone.
        /// </summary>
        private void ComboArrayControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    m_ComboBoxArrayControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ComboBoxArrayControlPageData) as aaComboBoxArrayControlPagePreferences;
                    if (m_ComboBoxArrayControlPagePreference == null)
                    {
                        m_ComboBoxArrayControlPagePreference = new aaComboBoxArrayControlPagePreferences();
                        if (m_ComboBoxArrayControlPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ComboBoxArrayControlPageData, m_ComboBoxArrayControlPagePreference);
                        }
                    }
                }
            }
        }

		// Initialize
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			base.Initialize (animationEditor, animation);

			// The combo control is initialized after the base page, with the same editor and
			// animation.
			m_ctrlCombo.Initialize(animationEditor, animation);
		}



        // Load a graphic element's config data into these controls
        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            base.LoadGraphicElementData(graphicElement);
            // The combo control reads its settings from the same element once the base page has
            // loaded its part.
            m_ctrlCombo.LoadGraphicElementData(graphicElement);
        }


        // Get data back
        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            base.SaveGraphicElementData(graphicElement);
            // Mirrors LoadGraphicElementData: base page first, then the combo control writes its
            // settings into the same element.
            m_ctrlCombo.SaveGraphicElementData(graphicElement);
        }


		public override void LoadData()
		{
			base.LoadData ();
	
            // Null when the Load handler has not yet run or found no shared data, so no splitter
            // position is restored.
            if (m_ComboBoxArrayControlPagePreference != null)
            {
                // load animation instance's session state
                int nSplitDistance = m_ComboBoxArrayControlPagePreference.SplitDistance;

                // Zero or less means nothing usable was saved, so the layout position is kept.
                if (nSplitDistance > 0)
                {
                    // SplitContainer throws when the distance falls outside its current panel
                    // limits, for example a saved 400 on a control now 300 wide; the error is
                    // logged and loading continues.
                    try
                    {
                        m_splitContainer.SplitterDistance = nSplitDistance;
                    }
                    catch (Exception ex)
                    {
                        string sMessage = string.Format("Error: ComboBox Array Control animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                        Logger.LogError(sMessage);
                    }
                }
            }
		}

		public override void SaveData()
		{
			base.SaveData();

            // No longer serialized to animation.SetConfigText method.  We dump it into a session state dictionary instead
		}


        /// <summary>
        /// Copies the current splitter distance into the preference object kept in the element's
        /// shared ambient data.
        /// </summary>
        public override void SaveVariables()
        {
            // Store control preferences
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    // This occurs if the user maps class attributes and then doesn't navigate away from the animation edit page before clicking OK
                    //  or before using "Remove all animations..." wizard command.  
                    //  m_GraphicElement is actually stale in that case but m_animation.GraphicElement 
                    //  provides them a valid reference to the graphic element they are using.
                    return;
                }


                // Covers the Load handler having run while shared data was absent, leaving no
                // preference object.
                if (m_ComboBoxArrayControlPagePreference == null)
                {
                    m_ComboBoxArrayControlPagePreference = new aaComboBoxArrayControlPagePreferences();
                }

                if (m_ComboBoxArrayControlPagePreference != null)
                {
                    // The object is registered first and its SplitDistance set afterwards; both
                    // steps use the instance held in this field.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ComboBoxArrayControlPageData, m_ComboBoxArrayControlPagePreference);

                    m_ComboBoxArrayControlPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

		#region Windows Form Designer generated code

		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}


		/// <summary>
		/// Setting ListType to Array is the only difference from the enum and static combo pages,
		/// which build the same layout with another list type.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComboArrayControl));
			this.m_ctrlCombo = new ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC.ComboBoxCommonControl();
			this.m_panelControl.SuspendLayout();
			this.m_panelHost.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelControl
			// 
			this.m_panelControl.Controls.Add(this.m_ctrlCombo);
			resources.ApplyResources(this.m_panelControl, "m_panelControl");
			// 
			// m_ctrlCombo
			// 
			resources.ApplyResources(this.m_ctrlCombo, "m_ctrlCombo");
			this.m_ctrlCombo.ListType = ElleLix.Visualization.GraphicLibrary.aaAnimationDataType.Array;
			this.m_ctrlCombo.Name = "m_ctrlCombo";
			// 
			// ComboArrayControl
			// 
			this.Name = "ComboArrayControl";
			this.m_panelControl.ResumeLayout(false);
			this.m_panelHost.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion
	}
}
