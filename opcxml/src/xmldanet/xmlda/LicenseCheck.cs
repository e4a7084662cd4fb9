using System;

namespace xmldanet.xmlda
{
	/// <summary>
	/// The toolkit's licence check, which every server call passes first. No licence for the
	/// toolkit is installed here, so it refuses.
	/// </summary>
	internal static class LicenseCheck
	{
		internal static bool IsValid()
		{
			return false;
		}

		internal static string ErrorMessage
		{
			get { return "No licence for the OPC XML-DA toolkit is installed on this computer."; }
		}
	}
}
