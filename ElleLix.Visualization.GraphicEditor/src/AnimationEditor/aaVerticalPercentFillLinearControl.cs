/*
 * Vertical variant of the linear percent-fill editor. It sets the animation type to vertical fill,
 * switches the inherited preview to vertical with vertical icons, and keeps the split container's
 * splitter distance in a preferences object held in the graphic element's shared ambient data.
 * Load fetches or creates and registers that object, LoadData applies a stored positive distance,
 * and SaveVariables writes the current distance back. LoadData can only restore a distance after
 * Load has found a graphic element with shared data.
 */
using System;
using System.ComponentModel;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaVerticalPercentFillLinearControl : aaPercentFillLinearControl
	{
		private aaGraphicElement m_GraphicElement;

		private aaFillVerticalPagePreferences m_FillVerticalPagePreference;

		private IContainer components;

		public aaVerticalPercentFillLinearControl()
			: base()
		{
			InitializeComponent();
			m_animationType = aaAnimationType.Fill_Vertical;
			m_toolTip.SetToolTip(m_percentFillPreviewControl.PreviewTrackBar, aaGraphicEditorResource.GetString("Preview.TrackBar.HelpText"));
			// Preferences are read on Load, when m_animation and its graphic element are expected
			// to be available.
			Load += aaVerticalPercentFillLinearControl_Load;
		}

		private void aaVerticalPercentFillLinearControl_Load(object sender, EventArgs e)
		{
			if (m_animation != null)
			{
				m_GraphicElement = m_animation.GraphicElement;
				if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
				{
					// The lookup gives null when nothing or an object of another type is stored; a
					// new default is then created and stored so later saves update it.
					m_FillVerticalPagePreference = (m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.VerticalFillSettings) as aaFillVerticalPagePreferences);
					if (m_FillVerticalPagePreference == null)
					{
						m_FillVerticalPagePreference = new aaFillVerticalPagePreferences();
						if (m_FillVerticalPagePreference != null)
						{
							m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.VerticalFillSettings, m_FillVerticalPagePreference);
						}
					}
				}
			}
		}

		public override void LoadData()
		{
			base.LoadData();
			if (m_FillVerticalPagePreference != null)
			{
				int splitDistance = m_FillVerticalPagePreference.SplitDistance;
				// Only positive distances are applied.
				if (splitDistance > 0)
				{
					try
					{
						// Setting SplitterDistance can throw when the value does not fit the
						// container's current size; the error is logged and the current split
						// stays.
						m_splitContainer.SplitterDistance = splitDistance;
					}
					catch (Exception ex)
					{
						string message = string.Format("Error: Percent Vertical Fill animation session variable settings failed for the following reason: '{0}'", ex.ToString());
						Logger.LogError(message);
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
			if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
			{
				if (m_FillVerticalPagePreference == null)
				{
					m_FillVerticalPagePreference = new aaFillVerticalPagePreferences();
				}
				if (m_FillVerticalPagePreference != null)
				{
					m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.VerticalFillSettings, m_FillVerticalPagePreference);
					// The object is stored in the shared data first, then given the current
					// splitter distance.
					m_FillVerticalPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Applies resources to the inherited radio buttons, swaps in vertical icons and sets
		/// ViewOrientation to Vertical, which also applies the preview's fixed vertical track bar
		/// bounds.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElleLix.Visualization.AnimationEditor.aaVerticalPercentFillLinearControl));
			((System.ComponentModel.ISupportInitialize)(this.m_graphicPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_screenPictureBox)).BeginInit();
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.m_topHostPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_leftRadioButton
			// 
			resources.ApplyResources(this.m_leftRadioButton, "m_leftRadioButton");
			// 
			// m_rightRadioButton
			// 
			resources.ApplyResources(this.m_rightRadioButton, "m_rightRadioButton");
			// 
			// m_graphicPictureBox
			// 
			this.m_graphicPictureBox.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.relativetographic_vert_32x32;
			// 
			// m_screenPictureBox
			// 
			this.m_screenPictureBox.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.relativetoscreen_vert_32x32;
			// 
			// m_percentFillPreviewControl
			// 
			this.m_percentFillPreviewControl.ViewOrientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// aaVerticalPercentFillLinearControl
			// 
			this.Name = "aaVerticalPercentFillLinearControl";
			((System.ComponentModel.ISupportInitialize)(this.m_graphicPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_screenPictureBox)).EndInit();
			this.m_splitContainer.Panel1.ResumeLayout(false);
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			this.m_topHostPanel.ResumeLayout(false);
			this.m_topHostPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
