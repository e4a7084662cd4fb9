/*
 * Indexes an Xi connection file (.xis) for search. It reads the file's server information, then
 * records the connection name and each endpoint URL, each under its own label, in a search
 * document for that path, which it then saves.
 */
using System;
using Studio.Libraries;

namespace XiAPI
{
  /// <summary>
  /// Search tool to work with the Start Menu search for Xi connection files.
  /// </summary>
  public class StudioXiSearch
  {

    public static bool SaveSearchParts(string file_path)
    {
      // The check ignores case, so "plant.Xis" passes; any other extension returns false before
      // the file is read.
      if (!file_path.ToUpper().EndsWith(".XIS"))
      {
        return false;
      }

      StudioServerInfo newInfo = StudioXiEng.ReadServerInfo(file_path);

      // If the file cannot be read into server information, the method returns false and nothing
      // is saved.
      return ((newInfo != null) ? SaveSearchParts(newInfo, file_path) : false);
    }

		public static bool SaveSearchParts(StudioServerInfo info, string file_path)
		{

			studio_search.SearchDocument xiSearch = new studio_search.SearchDocument(file_path);
			xiSearch.AddText( info.ServerName, Strings.ConnectionName );
			xiSearch.AddText( info.DiscoveryUrl, Strings.DiscoveryServer );
			xiSearch.AddText( info.ServerUrl, Strings.Server );
			xiSearch.AddText( info.ReadUrl, Strings.ReadEndpoint );
			xiSearch.AddText( info.WriteUrl, Strings.WriteEndpoint );
			xiSearch.AddText( info.CallbackUrl, Strings.CallbackEndpoint );
			xiSearch.AddText( info.PollUrl, Strings.PollEndpoint );
			xiSearch.AddText( info.ResourceUrl, Strings.ConnectionEndpoint );

			// The method returns whatever Save reports.
			return xiSearch.Save();
		}

  }
}
