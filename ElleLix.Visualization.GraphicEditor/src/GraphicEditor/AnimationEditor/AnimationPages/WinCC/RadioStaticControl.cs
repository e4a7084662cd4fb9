/*
 * Hosts a radio button group editor inside the split layout of BaseStaticListControl and keeps the
 * splitter position between openings of the page. The Load event finds or creates a preferences
 * object in the graphic element's shared ambient data; LoadData applies its split distance, and
 * SaveVariables records the current distance. Initialize and the graphic-element load and save
 * calls go both to the base class and to the embedded radio control.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.AnimationEditor;

using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public class RadioStaticControl : BaseStaticListControl
    {
        aaGraphicElement m_GraphicElement;
        aaRadioButtonGroupStaticControlPagePreferences m_RadioButtonGroupStaticControlPagePreference;
        private System.ComponentModel.IContainer components = null;
        private RadioButtonGroupCommonControl m_ctrlRadio;

        public RadioStaticControl()
        {
            InitializeComponent();
            this.Load += new EventHandler(RadioStaticControl_Load);
        }

        void RadioStaticControl_Load(object sender, EventArgs e)
        {
            // The preferences object is found only once this handler runs; if LoadData is called
            // before Load, the reference is still null and the splitter keeps its current
            // position. A missing object is created and stored under the radio-group key so later
            // openings find it.
            if (null != m_animation)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (null != m_GraphicElement && null != m_GraphicElement.SharedAmbientData)
                {
                    m_RadioButtonGroupStaticControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.RadioButtonGroupStaticControlPagePreferencesKey) as aaRadioButtonGroupStaticControlPagePreferences;
                    if (null == m_RadioButtonGroupStaticControlPagePreference)
                    {
                        m_RadioButtonGroupStaticControlPagePreference = new aaRadioButtonGroupStaticControlPagePreferences();
                        if (null != m_RadioButtonGroupStaticControlPagePreference)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.RadioButtonGroupStaticControlPagePreferencesKey, m_RadioButtonGroupStaticControlPagePreference);
                        }
                    }
                }
            }
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);

            m_ctrlRadio.Initialize(animationEditor, animation);
        }

        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            base.LoadGraphicElementData(graphicElement);
            m_ctrlRadio.LoadGraphicElementData(graphicElement);
        }

        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            base.SaveGraphicElementData(graphicElement);
            m_ctrlRadio.SaveGraphicElementData(graphicElement);
        }

        public override void LoadData()
        {
            base.LoadData();
            if (null != m_RadioButtonGroupStaticControlPagePreference)
            {
                //Split Distance
                int nSplitDistance = m_RadioButtonGroupStaticControlPagePreference.SplitDistance;
                // A stored distance of 0 or less counts as unset. Assigning an out-of-range
                // SplitterDistance throws, and that is logged instead of stopping the load.
                if (nSplitDistance > 0)
                {
                    try
                    {
                        m_splitContainer.SplitterDistance = nSplitDistance;
                    }
                    catch (Exception exc)
                    {
                        String errorMessage = String.Format("Error: RadioButton Group Static Control animation session variable settings failed for the following reason: '{0}'", exc.ToString());
                        Logger.LogError(errorMessage);
                    }
                }
            }
        }

        public override void SaveData()
        {
            base.SaveData();
        }

        public override void SaveVariables()
        {
            // Does nothing unless Load found a graphic element, or if that element has no shared
            // ambient data; a missing preferences object is created here, stored under the same
            // key, and given the current splitter distance.
            if (null != m_GraphicElement)
            {
                if (null == m_GraphicElement.SharedAmbientData) return;
                if (null == m_RadioButtonGroupStaticControlPagePreference)
                {
                    m_RadioButtonGroupStaticControlPagePreference = new aaRadioButtonGroupStaticControlPagePreferences();
                }

                if (null != m_RadioButtonGroupStaticControlPagePreference)
                {
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.RadioButtonGroupStaticControlPagePreferencesKey, m_RadioButtonGroupStaticControlPagePreference);

                    m_RadioButtonGroupStaticControlPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The base-class panels are suspended because the radio control is added into
        /// m_panelControl; the header caption comes from the "RadioControl.HeaderText" resource.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadioStaticControl));
            this.m_ctrlRadio = new RadioButtonGroupCommonControl();
            this.m_panelControl.SuspendLayout();
            this.m_panelHost.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelControl
            // 
            this.m_panelControl.Controls.Add(this.m_ctrlRadio);
            resources.ApplyResources(this.m_panelControl, "m_panelControl");
            // 
            // m_ctrlRadio
            // 
            resources.ApplyResources(this.m_ctrlRadio, "m_ctrlRadio");
            this.m_ctrlRadio.Name = "m_ctrlRadio";
            // 
            // RadioStaticControl
            // 
            this.HeaderCaption = aaGraphicEditorResource.GetString("RadioControl.HeaderText");
            this.ItemBaseName = "RadioButton";
            this.Name = "RadioStaticControl";
            this.m_panelControl.ResumeLayout(false);
            this.m_panelHost.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
