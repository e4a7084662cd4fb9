using System;

namespace ElleLix.Visualization.GraphicEditor
{
	/// <summary>
	/// Carries the trimmed text of the edit box at the time the event was raised.
	/// </summary>
	public class AttributeChangedEventArgs : EventArgs
	{
		private string m_attribute;

		public AttributeChangedEventArgs(string attribute)
		{
			m_attribute = attribute;
		}

		public string Attribute
		{
			get
			{
				return m_attribute;
			}
		}
	}
}
