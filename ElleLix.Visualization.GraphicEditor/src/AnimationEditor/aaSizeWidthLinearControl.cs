/*
 * Adapts the linear size-animation editor to width. Its three position radio buttons get
 * horizontal labels and map to left, center, right or origin directions when saved. On Load it
 * looks up a preferences object in the graphic element's shared ambient data, creating and
 * registering one if none is there. That object carries the splitter position between sessions:
 * SaveVariables writes it and LoadData restores it, so Load must run before LoadData.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    using ElleLix.Visualization.GraphicEditor;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class aaSizeWidthLinearControl : aaSizeLinearControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Both stay null until the Load handler finds an animation with a graphic element and
        /// shared ambient data.
        /// </summary>
        private GraphicLibrary.aaGraphicElement m_GraphicElement = null;
        private aaWidthPagePreferences m_WidthPagePreference = null;
        public aaSizeWidthLinearControl()
        {
            this.InitializeComponent();
            this.m_radioButtonTop.Text = aaGraphicEditorResource.GetString("SizeAnimation.Left");
            this.m_radioButtonMiddle.Text = aaGraphicEditorResource.GetString("SizeAnimation.Center");
            this.m_radioButtonBottom.Text = aaGraphicEditorResource.GetString("SizeAnimation.Right");
            // Top, labelled left, is the default selection, which SaveData turns into LeftToRight.
            this.m_radioButtonTop.Checked = true;
            this.Load += new EventHandler(this.aaSizeWidthLinearControl_Load);
        }

        private void aaSizeWidthLinearControl_Load(object sender, EventArgs e)
        {
            if (this.m_animation != null)
            {
                this.m_GraphicElement = this.m_animation.GraphicElement;
                if (this.m_GraphicElement != null && this.m_GraphicElement.SharedAmbientData != null)
                {
                    // The as cast yields null when the entry is missing or of another type, and
                    // either way a fresh preferences object replaces it below.
                    this.m_WidthPagePreference = this.m_GraphicElement.SharedAmbientData.GetData(GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.StackLayoutPreferences) as aaWidthPagePreferences;
                    if (this.m_WidthPagePreference == null)
                    {
                        this.m_WidthPagePreference = new aaWidthPagePreferences();
                        if (this.m_WidthPagePreference != null)
                        {
                            this.m_GraphicElement.SharedAmbientData.SetData(GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.StackLayoutPreferences, this.m_WidthPagePreference);
                        }
                    }
                }
            }
        }


        public override void SaveData()
        {
            base.SaveData();
            // Animations that are not size animations get only the base class save and keep their
            // direction.
            GraphicLibrary.aaSizeAnimationBase sizeAnimation = m_animation as GraphicLibrary.aaSizeAnimationBase;
            if (sizeAnimation == null)
                return;

            // The order of checks fixes the mapping: middle gives CenterOutward, bottom gives
            // RightToLeft, origin gives FromOrigin, and anything else gives LeftToRight.
            if (this.m_radioButtonMiddle.Checked)
            {
                sizeAnimation.Direction = GraphicLibrary.aaSizeDirectionType.CenterOutward;
            }
            else if (this.m_radioButtonBottom.Checked)
            {
                sizeAnimation.Direction = GraphicLibrary.aaSizeDirectionType.RightToLeft;
            }
            else if (this.m_radioButtonOrigin.Checked)
            {
                sizeAnimation.Direction = GraphicLibrary.aaSizeDirectionType.FromOrigin;
            }
            else
            {
                // default top
                sizeAnimation.Direction = GraphicLibrary.aaSizeDirectionType.LeftToRight;
            }
        }

        public override void SaveVariables()
        {
            if (this.m_GraphicElement != null)
            {
                // Without shared ambient data there is nowhere to keep the splitter position, so
                // nothing is saved.
                if (this.m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }
                if (this.m_WidthPagePreference == null)
                {
                    this.m_WidthPagePreference = new aaWidthPagePreferences();

                }
                if (this.m_WidthPagePreference != null)
                {
                    this.m_GraphicElement.SharedAmbientData.SetData(GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.StackLayoutPreferences, this.m_WidthPagePreference);
                    // Records the current splitter position in the shared preferences object,
                    // where LoadData reads it back.
                    this.m_WidthPagePreference.SplitDistance = this.m_splitContainer.SplitterDistance;
                }
            }
        }


        public override void LoadData()
        {
            base.LoadData();
            int SplitDist;
            if (this.m_WidthPagePreference != null)
            {
                SplitDist = this.m_WidthPagePreference.SplitDistance;
                // A distance of zero or less counts as not yet recorded and leaves the splitter at
                // its layout default.
                if (SplitDist > 0)
                {
                    try
                    {
                        // SplitContainer throws on a distance that does not fit its current size,
                        // so the failure is logged and the default position is kept.
                        this.m_splitContainer.SplitterDistance = SplitDist;
                    }
                    catch (Exception ex)
                    {
                        string str=string.Format("Error: Width animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                        ElleLix.Diagnostics.Logger.LogError(str);

                    }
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

        private void InitializeComponent()
        {
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.SuspendLayout();
            this.m_labelHeader2.Size = new System.Drawing.Size(40, 13);
            this.m_labelHeader2.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("SizeAnimation.Width");
            this.Name = "aaSizeWidthLinearControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
