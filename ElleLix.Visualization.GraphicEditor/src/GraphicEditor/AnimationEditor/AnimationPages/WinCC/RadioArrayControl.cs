/*
 * Adds a radio-button-group control to an array list animation page and keeps the page's splitter
 * position for the session in the graphic element's shared ambient data. The Load handler fetches
 * or creates the preferences object under its key, LoadData applies its stored split distance, and
 * SaveVariables writes the current distance back. Initialize and the graphic-element load and save
 * calls go first to the base page and then to m_ctrlRadio.
 */
namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.AnimationEditor;
    using ElleLix.Visualization.GraphicLibrary;

    public class RadioArrayControl : BaseArrayListControl
    {
        /// <summary>
        /// Set by the Load handler; SaveVariables stores nothing while it is null.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Kept in the element's ambient data, so a later instance of this page gets the same
        /// object back.
        /// </summary>
        private aaRadioButtonGroupArrayControlPagePreferences m_RadioButtonGroupArrayControlPagePreference;

        public RadioArrayControl()
        {
            InitializeComponent();
            this.Load += new System.EventHandler(this.RadioArrayControl_Load);
        }
        /// <summary>
        /// Fetches the stored preferences or stores a new object under the radio-array key, so
        /// later SaveVariables calls update that instance.
        /// </summary>
        void RadioArrayControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null)
                {
                    if (m_GraphicElement.SharedAmbientData != null)
                    {
                        // Get the animations page specific preferences
                        m_RadioButtonGroupArrayControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.aaRadioButtonGroupArrayControlPagePreference) as aaRadioButtonGroupArrayControlPagePreferences;
                        if (m_RadioButtonGroupArrayControlPagePreference == null)
                        {
                            m_RadioButtonGroupArrayControlPagePreference = new aaRadioButtonGroupArrayControlPagePreferences();
                            if (m_RadioButtonGroupArrayControlPagePreference != null)
                            {
                                m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.aaRadioButtonGroupArrayControlPagePreference, m_RadioButtonGroupArrayControlPagePreference);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// The embedded radio control is initialized after the base page, with the same editor and
        /// animation.
        /// </summary>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            this.m_ctrlRadio.Initialize(animationEditor, animation);
        }

        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            base.LoadGraphicElementData(graphicElement);
            this.m_ctrlRadio.LoadGraphicElementData(graphicElement);
        }

        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            base.SaveGraphicElementData(graphicElement);
            this.m_ctrlRadio.SaveGraphicElementData(graphicElement);
        }

        /// <summary>
        /// The split distance is restored only once the preference exists, that is after the Load
        /// handler or SaveVariables has run; zero or a negative value means nothing was stored.
        /// </summary>
        public override void LoadData()
        {
            base.LoadData();


            // Load session based animation page preferences
            if (m_RadioButtonGroupArrayControlPagePreference != null)
            {
                // Restore split distance
                int splitDistance = m_RadioButtonGroupArrayControlPagePreference.SplitDistance;
                if (splitDistance > 0)
                {
                    // The setter can throw when the value does not fit the container's current
                    // size; the error is logged and the splitter keeps its position.
                    try
                    {
                        m_splitContainer.SplitterDistance = splitDistance;
                    }
                    catch (Exception ex)
                    {
                        string reason = String.Format("Error: RadioButton Group Array Control animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                        Logger.LogError(reason);
                    }
                }
            }
            
        }


        public override void SaveData()
        {
            base.SaveData();
        }

        /// <summary>
        /// Records the current splitter position; without a graphic element or ambient data nothing
        /// is stored.
        /// </summary>
        public override void SaveVariables()
        {
            // Save the session preferences

            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                    return;

                if (m_RadioButtonGroupArrayControlPagePreference == null)
                {
                    m_RadioButtonGroupArrayControlPagePreference = new aaRadioButtonGroupArrayControlPagePreferences();
                }
                if (m_RadioButtonGroupArrayControlPagePreference != null)
                {
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.aaRadioButtonGroupArrayControlPagePreference, m_RadioButtonGroupArrayControlPagePreference);
                    m_RadioButtonGroupArrayControlPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC.RadioButtonGroupCommonControl m_ctrlRadio;

        /// <summary>
        /// Places m_ctrlRadio inside the base page's control panel and takes the header text from
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadioArrayControl));
            this.m_ctrlRadio = new ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC.RadioButtonGroupCommonControl();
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
            // RadioArrayControl
            //
            this.HeaderCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("RadioControl.HeaderText");
            this.Name = "RadioArrayControl";
            this.m_panelControl.ResumeLayout(false);
            this.m_panelHost.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
