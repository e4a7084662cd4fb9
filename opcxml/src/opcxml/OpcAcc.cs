namespace opcxml
{
	/// <summary>
	/// Helpers for accessing the OPC server.
	/// </summary>
	/// 
	class OpcAcc
	{
		/// <summary>
		/// Moves the server's browse position and does not restore it. GetItemID is tried only when
		/// browsing to the full path fails and the path minus its last character succeeds.
		/// Otherwise the result is path + name.
		/// </summary>
		internal static string getItemName(OPCDA.NET.OpcServer Srv, string path, string name)
		{
			string	itemName = null;
			if (path != null)
			{
				int hr = Srv.ChangeBrowsePosition(OPCDA.OPCBROWSEDIRECTION.OPC_BROWSE_TO, path);
				if (!OPC.HRESULTS.Succeeded(hr))
				{
					//Try to back off 1 level
					if (path.Length > 0)
					{
						// Drops the final character, e.g. "Area1." becomes "Area1".
						string trimmedPath = path.Remove(path.Length - 1, 1);
						hr = Srv.ChangeBrowsePosition(OPCDA.OPCBROWSEDIRECTION.OPC_BROWSE_TO, trimmedPath);
						if (OPC.HRESULTS.Succeeded(hr))
						{
							try
							{
								itemName = Srv.GetItemID(trimmedPath, name);
							}
							catch {;}	//do nothing
						}
					}
				}
			}
			else
				path = "";

			//See if we mamage to retrieve the fully qualified ItemName
			if (itemName == null)
				itemName = path + name;
			return itemName;
		}
	}
}
