/*
 * Hosts the editor for vertical location animations and keeps its splitter position in the graphic
 * element's shared ambient data. On Load, the control looks up a vertical-location preferences
 * object under LocationVertical_1, or creates and registers one if none exists. SaveVariables
 * writes the current splitter distance into that object, and LoadData reads it back. SaveData
 * forces the location type to Vertical_1 after the base save. Load must run before LoadData, or no
 * saved position is restored.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Diagnostics;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaLocationVerticalLinearControl : aaLocationLinearControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set only on Load; while it is null, SaveVariables does nothing.
		/// </summary>
		private aaGraphicElement m_GraphicElement = null;
		/// <summary>
		/// This is the same instance registered under LocationVertical_1: SaveVariables writes into
		/// it and LoadData reads from it.
		/// </summary>
		private aaLocationVerticalPagePreferences m_LocationVerticalPagePreference = null;

		public aaLocationVerticalLinearControl() : base()
		{
			InitializeComponent();

			// Preferences are resolved only when the control loads, not in the constructor.
			Load += new EventHandler(aaLocationVerticalLinearControl_Load);
		}

		private void aaLocationVerticalLinearControl_Load(object sender, EventArgs e)
		{
			if(m_animation != null)
			{
				m_GraphicElement = m_animation.GraphicElement;
				if(m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
				{
					m_LocationVerticalPagePreference = 
						m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.LocationVertical_1) as aaLocationVerticalPagePreferences;

					// With nothing stored under the key, a default object is created and
					// registered so that later saves update that same object.
					if(m_LocationVerticalPagePreference == null)
					{
						m_LocationVerticalPagePreference = new aaLocationVerticalPagePreferences();
						if(m_LocationVerticalPagePreference != null)
						{
							m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.LocationVertical_1, m_LocationVerticalPagePreference);
						}
					}
				}
			}
		}

		/// <summary>
		/// Saves the data.
		/// </summary>
		public override void SaveData()
		{
			base.SaveData();

			aaLocationAnimationBase locationAnimation =
				m_animation as aaLocationAnimationBase;

			if (locationAnimation == null)
				return;

			// Must Reset Location Type to the Right value since
			// it might be toggled by SaveData
			locationAnimation.LocationType = aaLocationType.Vertical_1;
		}


		public override void SaveVariables()
		{
			if(m_GraphicElement != null)
			{
				if(m_GraphicElement.SharedAmbientData != null)
				{
					if(m_LocationVerticalPagePreference == null)
					{
						m_LocationVerticalPagePreference = new aaLocationVerticalPagePreferences();
					}
					if(m_LocationVerticalPagePreference != null)
					{
						m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.LocationVertical_1, m_LocationVerticalPagePreference);
						// Records the current splitter position; for example, a splitter at 150 is
						// stored as 150 and reapplied by the next LoadData.
						m_LocationVerticalPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
					}
				}
			}
		}


		public override void LoadData()
		{
			base.LoadData();

			aaLocationAnimationBase locationAnimation =
				m_animation as aaLocationAnimationBase;

			if (locationAnimation == null)
				return;
				
			if(m_LocationVerticalPagePreference != null)
			{
				int splitDistance = m_LocationVerticalPagePreference.SplitDistance;
				// A value of zero or less counts as no saved position, so the designer layout
				// stays.
				if(splitDistance > 0)
				{
					// Setting SplitterDistance throws when the value does not fit the container's
					// current size; the error is logged and loading continues.
					try
					{
						this.m_splitContainer.SplitterDistance = splitDistance;
					}
					catch(Exception ex)
					{
						string message = string.Format("Error: Location Vertical animation session variable settings failed for the following reason: '{0}'", ex.ToString());
						Logger.LogError(message);
					}
				}
			}
		}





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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaLocationVerticalLinearControl));
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.m_topHostPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_labelControl1
			// 
			resources.ApplyResources(this.m_labelControl1, "m_labelControl1");
			// 
			// m_labelControl2
			// 
			resources.ApplyResources(this.m_labelControl2, "m_labelControl2");
			// 
			// m_labelControl3
			// 
			resources.ApplyResources(this.m_labelControl3, "m_labelControl3");
			// 
			// m_labelControl4
			// 
			resources.ApplyResources(this.m_labelControl4, "m_labelControl4");
			// 
			// aaLocationVerticalLinearControl
			// 
			this.Name = "aaLocationVerticalLinearControl";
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
