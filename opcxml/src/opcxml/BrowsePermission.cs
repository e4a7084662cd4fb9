/*
 * Browse filter whose ItemAllowed returns true for every element.
 */
namespace opcxml
{
	internal class BrowsePermission
	{

		internal bool ItemAllowed(xmldanet.xmlda.BrowseElement be)
		{
			return true;
		}
	}
}
