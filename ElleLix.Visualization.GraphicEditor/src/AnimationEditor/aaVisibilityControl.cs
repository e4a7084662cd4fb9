/*
 * Edits a visibility animation: an expression through m_expressionEdit and a true or false visible
 * state through two radio buttons, both read in LoadData and written in SaveData. The splitter
 * position is kept in a preference object under the VisibilityAnimation key of the element's
 * shared ambient data. That object is found or created at Load, applied in LoadData, and updated
 * in SaveVariables.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
	[ToolboxItem(false)]
	public partial class aaVisibilityControl : ElleLix.Visualization.AnimationEditor.aaBinaryControl
	{

		/// <summary>
		/// Null when Initialize receives an animation of another type; LoadData and SaveData then
		/// return without doing anything.
		/// </summary>
		aaVisibilityAnimation m_visibilityAnimation;
      aaGraphicElement         m_GraphicElement;
      aaVisibilityPagePreferences m_VisibilityPagePreference;

		public aaVisibilityControl()
		{
			InitializeComponent();
			Load += new EventHandler(aaVisibilityControl_Load);
		}

      private void aaVisibilityControl_Load(object sender, EventArgs e)
      {
         // The lookup depends on m_visibilityAnimation, so it runs only if Initialize happened
         // before the Load event.
         if (m_visibilityAnimation != null)
         {
            m_GraphicElement = m_visibilityAnimation.GraphicElement;
            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
               m_VisibilityPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.VisibilityAnimation) as aaVisibilityPagePreferences;
               if (m_VisibilityPagePreference == null)
               {
                  m_VisibilityPagePreference = new aaVisibilityPagePreferences();
                  if (m_VisibilityPagePreference != null)
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.VisibilityAnimation, m_VisibilityPagePreference);
               }
            }
         }
      }

		/// <summary>
		/// Initializes the control.
		/// </summary>
		/// <param name="animationEditor">The animation editor.</param>
		/// <param name="animation">The animation.</param>
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			base.Initialize(animationEditor, animation);
			m_visibilityAnimation = animation as aaVisibilityAnimation;
			m_expressionEdit.Initialize(animationEditor, animation);

			// Read-only editors get both radio buttons disabled, so the visible state cannot be
			// changed.
			if( m_animationEditor != null && m_animationEditor.IsReadOnly)
			{
				VisibleTrue_radioButton.Enabled = false;
				VisibleFalse_radioButton.Enabled = false;
			}
		}
        

		/// <summary>
		/// Load data from the animation.
		/// </summary>
		public override void LoadData()
		{
			if (m_visibilityAnimation == null)
				return;

			m_expressionEdit.LoadData(m_visibilityAnimation.Expression);
			// Both buttons sit in panel2, so checking one clears the other.
			if (m_visibilityAnimation.VisibleState)
				VisibleTrue_radioButton.Checked = true;
			else
				VisibleFalse_radioButton.Checked = true;

         if(m_VisibilityPagePreference != null)
         {
            int splitDistance = m_VisibilityPagePreference.SplitDistance;
            // Zero or less means no stored position. A distance that does not fit the current size
            // makes the setter throw, and that is logged instead of stopping the load.
            if(splitDistance > 0)
            {
               try
               {
                  m_splitContainer.SplitterDistance = splitDistance;
               }
               catch(Exception ex)
               {
                  string msg = string.Format( "Error: Visibility animation session variable settings failed for the following reason: '{0}'", ex.ToString() );
			         Diagnostics.Logger.LogError(msg);
               }
            }
         }
		}

		/// <summary>
		/// Save data to the animation.
		/// </summary>
		public override void SaveData()
		{
			if (m_visibilityAnimation == null)
				return;

			m_expressionEdit.SaveData(m_visibilityAnimation.Expression);

			// Any case other than the True button being checked, including neither being checked,
			// saves false.
			if (VisibleTrue_radioButton.Checked)
				m_visibilityAnimation.VisibleState = true;
			else
				m_visibilityAnimation.VisibleState = false;
		}

      public override void SaveVariables()
      {
         if (m_GraphicElement != null)
         {
            if (m_GraphicElement.SharedAmbientData == null)
               return;

            if (m_VisibilityPagePreference == null)
               m_VisibilityPagePreference = new aaVisibilityPagePreferences();

            if (m_VisibilityPagePreference != null)
            {
               // The object is stored before its SplitDistance is set; since the stored entry is
               // the same instance, it still receives the new value.
               m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.VisibilityAnimation, m_VisibilityPagePreference);
               m_VisibilityPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
            }
         }
      }

      /// <summary>
      /// Update the page's error status.
      /// </summary>
      public override void UpdateErrorStatus()
      {
         m_expressionEdit.UpdateErrorStatus();
      }
	}
}
