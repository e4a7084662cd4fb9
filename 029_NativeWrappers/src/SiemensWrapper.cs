using System.Windows.Forms;


namespace NativeWrappers
{
	/// <summary>
	/// No members, so an instance carries no state or behaviour.
	/// </summary>
	public class SiemensWrapper
	{
	}

}
