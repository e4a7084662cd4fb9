/*
 * Provides the horizontal percent-fill editing tab, whose only addition over its base control is
 * remembering the position of the split container's splitter. When the control loads, it finds the
 * animation's graphic element and looks up a preferences object in that element's shared ambient
 * data under the FillHorizontalPagePreference key, creating and storing one if none is there.
 * LoadData applies the stored splitter distance after the base data load. SaveVariables copies the
 * current splitter distance back into the stored object. LoadData only restores the splitter once
 * the Load handler or an earlier SaveVariables has set the preferences field.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Summary description for aaHorizontalPercentFillControl.
	/// </summary>
	public class aaHorizontalPercentFillLinearControl : aaPercentFillLinearControl
	{
      /// <summary>
      /// Set in the Load handler. It stays null when there is no animation or the animation's
      /// element is not an aaGraphicElement, and SaveVariables then does nothing.
      /// </summary>
      private aaGraphicElement                               m_GraphicElement;
      /// <summary>
      /// Holds the object registered under the FillHorizontalPagePreference key of the element's
      /// shared ambient data. It stays null until the Load handler or SaveVariables supplies it.
      /// </summary>
      private aaFillHorizontalPagePreferences                m_FillHorizontalPagePreference;
      private System.ComponentModel.IContainer               components;
      public aaHorizontalPercentFillLinearControl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();
         // Identifies this control to the base class as the horizontal percent-fill animation
         // editor.
         this.m_animationType = aaAnimationType.HorizontalPercentFill;
         m_toolTip.SetToolTip(this.m_percentFillPreviewControl.PreviewTrackBar, 
            aaGraphicEditorResource.GetString("Preview.TrackBar.HelpText"));
         // The preferences lookup needs m_animation, so it is deferred to the Load event instead
         // of running in the constructor.
         this.Load += new EventHandler(aaHorizontalPercentFillLinearControl_Load);
      }
 
      void aaHorizontalPercentFillLinearControl_Load(object sender, EventArgs e)
      {
         if (m_animation != null)
         {
            m_GraphicElement = m_animation.GraphicElement as aaGraphicElement;
            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
               // The as cast turns a missing entry, or one of another type, into null, which the
               // next step replaces.
               m_FillHorizontalPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.FillHorizontalPagePreference) as aaFillHorizontalPagePreferences;
               if (m_FillHorizontalPagePreference == null)
               {
                  m_FillHorizontalPagePreference = new aaFillHorizontalPagePreferences();
                  if (m_FillHorizontalPagePreference != null)
                  {
                     // Registering the new object means later lookups under this key find it
                     // instead of creating another.
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.FillHorizontalPagePreference, m_FillHorizontalPagePreference);
                  }
               }
            }
         }
      }

      public override void LoadData()
      {
          base.LoadData();

          if (null != m_FillHorizontalPagePreference)
          {
              int iSplitDistance = m_FillHorizontalPagePreference.SplitDistance;
              // Only a positive stored distance is applied. Zero or less leaves the splitter where
              // the layout put it.
              if (iSplitDistance > 0)
              {
                  // SplitterDistance throws for values its container cannot accept, for example
                  // one larger than the current width. The error is logged and swallowed so the
                  // rest of loading goes on with the default splitter position.
                  try
                  {
                      m_splitContainer.SplitterDistance = iSplitDistance;
                  }
                  catch (Exception exc)
                  {
                      string errorMessage = string.Format("Error: Percent Horizontal Fill animation session variable settings failed for the following reason: '{0}'", exc.ToString());
                      Diagnostics.Logger.LogError(errorMessage);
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
            // Without a graphic element or its ambient data there is nowhere to keep the
            // preference, so nothing is saved.
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }
                if (null == m_FillHorizontalPagePreference)
                {
                    m_FillHorizontalPagePreference = new aaFillHorizontalPagePreferences();
                }
                if (null != m_FillHorizontalPagePreference)
                {
                   m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.FillHorizontalPagePreference, m_FillHorizontalPagePreference);

                   // The splitter distance is written into the object after it has been
                   // registered, so the saved value is whatever the splitter shows at the time of
                   // this call.
                   m_FillHorizontalPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }


      }
      #region Component Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
		
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null) 
            {
               components.Dispose();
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
          ((System.ComponentModel.ISupportInitialize)(this.m_graphicPictureBox)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.m_screenPictureBox)).BeginInit();
          this.m_splitContainer.Panel1.SuspendLayout();
          this.m_splitContainer.Panel2.SuspendLayout();
          this.m_splitContainer.SuspendLayout();
          this.m_topHostPanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // aaHorizontalPercentFillLinearControl
          // 
          this.Name = "aaHorizontalPercentFillLinearControl";
          ((System.ComponentModel.ISupportInitialize)(this.m_graphicPictureBox)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.m_screenPictureBox)).EndInit();
          this.m_splitContainer.Panel1.ResumeLayout(false);
          this.m_splitContainer.Panel2.ResumeLayout(false);
          this.m_splitContainer.ResumeLayout(false);
          this.m_topHostPanel.ResumeLayout(false);
          this.m_topHostPanel.PerformLayout();
          this.ResumeLayout(false);

      }
      #endregion
   }
}
