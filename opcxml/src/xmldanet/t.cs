using System;

namespace xmldanet
{
	/// <summary>
	/// The licence check the gateway repeats while it holds a classic server: the same check as
	/// LicenseCheck, under its short name.
	/// </summary>
	internal static class t
	{
		internal static bool ok()
		{
			return xmlda.LicenseCheck.IsValid();
		}

		internal static string m
		{
			get { return xmlda.LicenseCheck.ErrorMessage; }
		}
	}
}
