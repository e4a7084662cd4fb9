/*
 * Static-type combo box page built on BaseStaticListControl, so it shows the base class's static
 * list plus a ComboBoxCommonControl, set to the Static list type, in the protected m_panelControl.
 * The base constructor subscribes its Load handler first, so on Load the list-box preference
 * object is fetched or created before this class's combo-box-static one, each under its own
 * shared-data key. In LoadData the base applies the list-box distance first and this class then
 * applies the combo-box distance when it is positive, so the combo value wins. SaveVariables here
 * does not call the base version, so only the combo-box entry receives the current splitter
 * distance.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Diagnostics;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
	public class ComboStaticControl : BaseStaticListControl
	{
        /// <summary>
        /// Separate from the base class's private element field; only this class's Load handler
        /// fills it.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        private aaComboBoxStaticControlPagePreferences m_ComboBoxStaticControlPagePreference;
		private IContainer components;
		private ComboBoxCommonControl m_ctrlCombo;

		public ComboStaticControl() : base()
		{
			InitializeComponent();
            Load += new EventHandler(ComboStaticControl_Load);
		}

        /// <summary>
        /// Runs after the base class's Load handler and does the same for the combo-box-static key,
        /// creating and registering a preference object if none exists.
        /// </summary>
        private void ComboStaticControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    m_ComboBoxStaticControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ComboBoxStaticControlPageData) as aaComboBoxStaticControlPagePreferences;
                    if (m_ComboBoxStaticControlPagePreference == null)
                    {
                        m_ComboBoxStaticControlPagePreference = new aaComboBoxStaticControlPagePreferences();
                        if (m_ComboBoxStaticControlPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ComboBoxStaticControlPageData, m_ComboBoxStaticControlPagePreference);
                        }
                    }
                }
            }
        }

		// provide access to the child controls Init method - which page will call...
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			// The base Initialize sets up the static list; the combo control is initialized
			// afterwards with the same arguments.
			base.Initialize (animationEditor, animation);

			m_ctrlCombo.Initialize(animationEditor, animation);
		}



        // Load a graphic element's config data into these controls
        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            base.LoadGraphicElementData(graphicElement);
            // The combo control reads its settings from the element after the base page has
            // loaded.
            m_ctrlCombo.LoadGraphicElementData(graphicElement);
        }


        // Get data back
        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            base.SaveGraphicElementData(graphicElement);
            // Saved in the same order as loaded: base page, then combo control.
            m_ctrlCombo.SaveGraphicElementData(graphicElement);
        }


		public override void LoadData()
		{
			// The base call loads the list and may already set the splitter from the list-box
			// preference.
			base.LoadData();
    
            if (m_ComboBoxStaticControlPagePreference != null)
            {
                // load animation instance's session state
                int nSplitDistance = m_ComboBoxStaticControlPagePreference.SplitDistance;

                // Example: list-box distance 150 and combo distance 0 leave the splitter at 150,
                // while a combo distance of 220 moves it to 220.
                if (nSplitDistance > 0)
                {
                    // SplitContainer throws for a distance outside its current limits; the error
                    // is logged and loading continues.
                    try
                    {
                        m_splitContainer.SplitterDistance = nSplitDistance;
                    }
                    catch (Exception ex)
                    {
                        string sMessage = string.Format("Error: ComboBox Static Control animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                        Logger.LogError(sMessage);
                    }
                }
            }
		}

		public override void SaveData()
		{
			// The base call also saves the embedded static list's data.
			base.SaveData();

            // No longer serialized to animation.SetConfigText method.  We dump it into a session state dictionary instead
		}


        /// <summary>
        /// Writes the current splitter distance only to the combo-box-static preference object; the
        /// base list-box entry keeps whatever value it had.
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

                // Reached when the Load handler found no shared data, so no object was created
                // there.
                if (m_ComboBoxStaticControlPagePreference == null)
                {
                    m_ComboBoxStaticControlPagePreference = new aaComboBoxStaticControlPagePreferences();
                }

                if (m_ComboBoxStaticControlPagePreference != null)
                {
                    // Registered before SplitDistance is set; both steps use the same instance
                    // held in this field.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ComboBoxStaticControlPageData, m_ComboBoxStaticControlPagePreference);

                    m_ComboBoxStaticControlPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }



		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		

		/// <summary>
		/// The combo control joins the protected panel that the base layout already placed beside
		/// the static list; ListType Static is the only difference from the array and enum pages.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComboStaticControl));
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
			this.m_ctrlCombo.ListType = ElleLix.Visualization.GraphicLibrary.aaAnimationDataType.Static;
			this.m_ctrlCombo.Name = "m_ctrlCombo";
			// 
			// ComboStaticControl
			// 
			this.Name = "ComboStaticControl";
			this.m_panelControl.ResumeLayout(false);
			this.m_panelHost.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		#endregion
	}
}
