/*
 * Plain holder pairing a property name with a value of any type.
 */
namespace CustomWidgetLib
{
	public class Data
	{
		public string PropName { get; set; }
		public object Value { get; set; }
	}
}
