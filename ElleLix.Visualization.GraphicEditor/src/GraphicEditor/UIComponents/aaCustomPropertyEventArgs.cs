/*
 * Event data for a custom property action on a graphic attribute. The constructor sets the
 * attribute, the CPAction and the name. OldName and GraphicAttributeArray start as null and are
 * filled only through their setters, and every property can be replaced after construction.
 */
using System;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	public class aaCustomPropertyEventArgs : EventArgs
	{
		private string m_name = null;
		private string m_oldName = null;
		private CPAction m_cpAction;
		private aaGraphicAttribute m_attribute = null;
		private aaGraphicAttributeArray m_graphicAttributeArray = null;
		

		#region CustomProperty EventArgs

		public aaCustomPropertyEventArgs(aaGraphicAttribute attribute, CPAction action, String name)
		{
			this.m_attribute = attribute;
			this.m_cpAction = action;
			this.m_name = name;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				this.m_name= value;
			}

		}

		public CPAction Action
		{
			get
			{
				return m_cpAction;
			}
			set
			{
				this.m_cpAction = value;
			}

		}

		public string OldName
		{
			get
			{
				return m_oldName;
			}
			set
			{
				this.m_oldName = value;
			}
	

		}

		public aaGraphicAttribute GraphicAttribute
		{
			get
			{
				return m_attribute;
			}
			set
			{
				this.m_attribute = value;
			}

		}

		public aaGraphicAttributeArray GraphicAttributeArray
		{
			get
			{
 				return m_graphicAttributeArray;
			}
			set
			{
				m_graphicAttributeArray = value;
			}
		}
		#endregion	
		
	}

}
