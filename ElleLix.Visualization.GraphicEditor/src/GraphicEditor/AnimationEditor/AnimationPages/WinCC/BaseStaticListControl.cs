// Contains the code that is shared between the list box and combo box static controls since they are so similar
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Diagnostics;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;


namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
	/// <summary>
	/// Shared base of the static list box and combo box pages. It holds a StaticListControl for the
	/// items and an empty m_panelControl that derived pages fill with their own controls.
	/// </summary>
	public class BaseStaticListControl : WinCCControlTemplate
	{
        private aaGraphicElement m_GraphicElement;
        private aaListBoxStaticControlPagePreferences m_ListBoxStaticControlPagePreference;
		private IContainer components;
		private StaticListControl m_ctrlList;
		protected Panel m_panelControl;

		public BaseStaticListControl() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Retreived stored control preferences
            Load +=new EventHandler(BaseStaticListControl_Load);
		}

        /// <summary>
        /// Looks up this page's preferences object on the graphic element, creating and registering
        /// one on first use so later loads and saves share it. If m_animation or the shared data is
        /// null here, the field stays null and the splitter position is neither restored nor saved.
        /// </summary>
        private void BaseStaticListControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    m_ListBoxStaticControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ListBoxStaticControlPageData) as aaListBoxStaticControlPagePreferences;
                    if (m_ListBoxStaticControlPagePreference == null)
                    {
                        m_ListBoxStaticControlPagePreference = new aaListBoxStaticControlPagePreferences();
                        
                        if (m_ListBoxStaticControlPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ListBoxStaticControlPageData, m_ListBoxStaticControlPagePreference);
                        }
                    }
                }
            }
        }

		// provide access to the base class value which is different for derived controls
		public string ItemBaseName
		{
			get
			{
				return m_ctrlList.ItemBaseName;
			}

			set
			{
				m_ctrlList.ItemBaseName = value;
			}
		}

		// provide access to the child cotrols Init method -
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			base.Initialize (animationEditor, animation);

			m_ctrlList.Initialize(animationEditor, animation);
		}

		public override void LoadData()
		{
			base.LoadData ();

			m_ctrlList.LoadData ();

            // This only has an effect once the Load handler has set the preferences field. A
            // stored distance of zero or less leaves the designer layout unchanged.
            if (m_ListBoxStaticControlPagePreference != null)
            {
                // load animation instance's session state
                int nSplitDistance = m_ListBoxStaticControlPagePreference.SplitDistance;

                if (nSplitDistance > 0)
                {
                    // The stored distance may not fit the current container size, and then the
                    // setter throws. The error is logged and the current split is kept.
                    try
                    {
                        m_splitContainer.SplitterDistance = nSplitDistance;
                    }
                    catch (Exception ex)
                    {
                        string sMessage = string.Format("Error: ListBox Static Control animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                        Logger.LogError(sMessage);
                    }
                }
            }
		}

		public override void SaveData()
		{
			base.SaveData ();

			m_ctrlList.SaveData ();
		}


        /// <summary>
        /// Nothing is stored when the Load handler never got a graphic element. A missing
        /// preferences object is created and registered under the list box key before the splitter
        /// distance is written into it.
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

                if (m_ListBoxStaticControlPagePreference == null)
                {
                    m_ListBoxStaticControlPagePreference = new aaListBoxStaticControlPagePreferences();
                }

                if (m_ListBoxStaticControlPagePreference != null)
                {
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ListBoxStaticControlPageData, m_ListBoxStaticControlPagePreference);

                    m_ListBoxStaticControlPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }



        public override void UpdateErrorStatus()
		{
			base.UpdateErrorStatus();
			
			// update errors display for underlying controls
			m_ctrlList.UpdateErrorStatus();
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


		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseStaticListControl));
			this.m_ctrlList = new ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC.StaticListControl();
			this.m_panelControl = new System.Windows.Forms.Panel();
			this.m_panelHost.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_panelHost
			// 
			this.m_panelHost.Controls.Add(this.m_ctrlList);
			this.m_panelHost.Controls.Add(this.m_panelControl);
			// 
			// m_ctrlList
			// 
			resources.ApplyResources(this.m_ctrlList, "m_ctrlList");
			this.m_ctrlList.ItemBaseName = "Item";
			this.m_ctrlList.Name = "m_ctrlList";
			// 
			// m_panelControl
			// 
			resources.ApplyResources(this.m_panelControl, "m_panelControl");
			this.m_panelControl.Name = "m_panelControl";
			// 
			// HeaderCaption
			// 
			this.HeaderCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ComboBox.SelectedItem");

			this.Name = "BaseStaticListControl";
			// 
			// ValueCaption
			// 
			this.ValueCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("CommonWinCC.Reference");
			this.m_panelHost.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		#endregion
	}
}
