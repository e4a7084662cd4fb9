/*
 * Edits a value-display animation shown as a time. The expression is loaded from and saved to the
 * animation through m_expressionEdit, and SaveData marks the animation's data type as Time. A
 * separate text format box is copied to and from the graphic element itself, with the format type
 * forced to plain text on save. The splitter position lives in a preference object in the
 * element's shared ambient data: the Load handler finds or registers it, LoadData applies its
 * distance, and SaveVariables writes the current distance back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.TextFormatter;

namespace ElleLix.Visualization.AnimationEditor
{
	[ToolboxItem(false)]
   public partial class aaValueDisplayTimeControl : ElleLix.Visualization.AnimationEditor.aaTimeControl
	{
		ElleLix.Visualization.GraphicLibrary.aaGraphicElement m_GraphicElement;
      /// <summary>
      /// Preference object kept in the element's ambient data under the ValueDisplayTimeAnimation
      /// key, so another instance reading the same ambient data sees the stored splitter position.
      /// </summary>
      ElleLix.Visualization.GraphicEditor.aaValueDisplayTimePagePreferences m_ValueDisplayTimePagePreference;

		public aaValueDisplayTimeControl()
		{
			InitializeComponent();
			// The constructor has no animation yet, so the preference lookup waits for the Load
			// event.
			Load += new EventHandler( aaValueDisplayTimeControl_Load);
		}

      private void aaValueDisplayTimeControl_Load(object sender, EventArgs e)
      {
         // If m_animation is still null when Load fires, no preferences are found and LoadData
         // leaves the splitter where it is.
         if(m_animation != null)
         {
            m_GraphicElement = m_animation.GraphicElement;
            if(m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
               m_ValueDisplayTimePagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ValueDisplayTimeAnimation) as aaValueDisplayTimePagePreferences;
               // A missing entry, or one of another type, yields null; a new object is then
               // registered so that SaveVariables later updates that same instance.
               if(m_ValueDisplayTimePagePreference == null)
               {
                  m_ValueDisplayTimePagePreference = new aaValueDisplayTimePagePreferences();
                  if(m_ValueDisplayTimePagePreference != null)
                     m_GraphicElement.SharedAmbientData.SetData( aaSharedAmbientData.aaSharedDataKey.ValueDisplayTimeAnimation, m_ValueDisplayTimePagePreference );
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
			base.Initialize (animationEditor, animation);
			m_expressionEdit.Initialize (animationEditor, animation);
		}

		/// <summary>
		/// Load data from the graphic element.
		/// </summary>
		/// <param name="graphicElement">The graphic element.</param>
		public override void LoadGraphicElementData(aaGraphicElement graphicElement)
		{
         // An aaText supplies its Text, while an aaTextBox or a group supplies TextFormat; an
         // aaPath is kept out of the group branch, and any other element leaves m_text unchanged.
         if(graphicElement is aaText)
		   {
            aaText aaText = graphicElement as aaText;
            if(aaText != null)
            {
               m_text.Text  = aaText.Text; 
            }
         }
         else if(graphicElement is aaTextBox)
         {
            aaTextBox aaTextBox = graphicElement as aaTextBox;
            if(aaTextBox != null)
            {
               m_text.Text = aaTextBox.TextFormat;   
            }
         }
         else if(graphicElement is aaGroup && !(graphicElement is aaPath))
         {
            aaGroup aaGroup = graphicElement as aaGroup;
            if(aaGroup != null)
            {
               m_text.Text = aaGroup.TextFormat;   
            }
         }

		}

		/// <summary>
		/// Save the data to the graphic element.
		/// </summary>
		/// <param name="graphicElement">The graphic element.</param>
		public override void SaveGraphicElementData(aaGraphicElement graphicElement)
		{
         if(graphicElement is aaText)
         {
            aaText aaText = graphicElement as aaText;
            if(aaText != null)
            {   
               // Each branch sets the format type to PlainText before storing the box content,
               // which goes into Text for aaText and into TextFormat for the other two, mirroring
               // LoadGraphicElementData.
               aaText.TextFormatInfo.FormatType  = ETextFormatType.PlainText;
               aaText.TextFormat                 = aaText.TextFormat;
               aaText.Text                       = m_text.Text;
            }
         }
         else if(graphicElement is aaTextBox)
         {
            aaTextBox aaTextBox = graphicElement as aaTextBox;
            if(aaTextBox != null)
            {
               aaTextBox.TextFormatInfo.FormatType = ETextFormatType.PlainText;
               aaTextBox.TextFormat                = m_text.Text; 
            }
         }
         else if(graphicElement is aaGroup && !(graphicElement is aaPath))
         {
            aaGroup aaGroup = graphicElement as aaGroup;
            if(aaGroup != null)
            {
               aaGroup.TextFormatInfo.FormatType = ETextFormatType.PlainText;
               aaGroup.TextFormat                = m_text.Text; 
            }
         }
		}

		/// <summary>
		/// Load data from the animation.
		/// </summary>
		public override void LoadData()
		{
			aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
			m_expressionEdit.LoadData(vdAnimation.Expression);

         if(m_animationEditor != null && m_animationEditor.IsReadOnly)
         {
            m_text.Enabled = false;
         }

          if(m_ValueDisplayTimePagePreference != null)
          {
            int splitDistance = m_ValueDisplayTimePagePreference.SplitDistance;
            // Zero or less counts as unset. The SplitterDistance setter throws when the value does
            // not fit the container's current size, for example a stored 500 in a narrower
            // container; the error is logged and loading continues.
            if(splitDistance > 0)
            {
               try
               {
                  m_splitContainer.SplitterDistance = splitDistance;
               }
               catch(Exception ex)
               {
                  string msg = string.Format( "Error: Value Display Time animation session variable settings failed for the following reason: '{0}'", ex.ToString() );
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
			aaValueDisplayAnimation vdAnimation = m_animation as aaValueDisplayAnimation;
			m_expressionEdit.SaveData(vdAnimation.Expression);
			
			// Marks the animation as a time display, matching the Time tab that the value
			// display page maps to this control.
			vdAnimation.AnimationDataType = aaAnimationDataType.Time;
		}
		
		/// <summary>
		/// The object is registered before SplitDistance is updated; because the stored entry is
		/// that same instance, the new value still reaches it. Without an element or ambient data,
		/// nothing is saved.
		/// </summary>
		public override void SaveVariables()
      {
         if(m_GraphicElement != null)
         {
            if(m_GraphicElement.SharedAmbientData == null)
               return;

            if(m_ValueDisplayTimePagePreference == null)
               m_ValueDisplayTimePagePreference = new aaValueDisplayTimePagePreferences();

            if(m_ValueDisplayTimePagePreference != null)
            {
               m_GraphicElement.SharedAmbientData.SetData( aaSharedAmbientData.aaSharedDataKey.ValueDisplayTimeAnimation, m_ValueDisplayTimePagePreference );
               m_ValueDisplayTimePagePreference.SplitDistance = m_splitContainer.SplitterDistance;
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

		private void m_text_Enter(object sender, EventArgs e)
		{
			// Selecting all the text on entry lets typing replace the existing format instead of
			// adding to it.
			m_text.SelectionStart = 0;
			m_text.SelectionLength = m_text.Text.Length;
		}
      
	}
}
