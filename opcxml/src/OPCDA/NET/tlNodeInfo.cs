using System.Windows.Forms;
using OPC;

namespace OPCDA.NET
{
	//very-very simple class to store info on expanded tlNode
	public  class tlNodeInfo
	{
		public string					path;
		public ListViewItem[]			itemNames;
		/// <summary>
		/// len sets the array size only. Every slot starts null for the caller to fill.
		/// </summary>
		public tlNodeInfo(string pName, int len)
		{
			path = pName;
			itemNames = new ListViewItem[len];
		}
	}
}
