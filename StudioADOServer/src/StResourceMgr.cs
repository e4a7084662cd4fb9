/*
 * Looks up localized strings by key from an embedded resource set. When the resources cannot be
 * loaded or the lookup throws, it returns the key itself.
 */
#region Using Directives

using System;
using System.Reflection;
using System.Resources;

#endregion

namespace Studio.ADOServer
{
#pragma warning disable CA1001
    public class StResourceMgr
	{
		private StResourceMgr()
		{
		}
		//--------------------------------------------------------------------
		private static ResourceManager m_ResMan = null;
		private static bool m_loadResource = true;

		//--------------------------------------------------------------------
		static public String GetString(String key)
		{
			if (m_ResMan == null)
			{
				if (m_loadResource)
				{
					// Cleared before the attempt, so a failed load is tried only once and every
					// later call returns the key unchanged.
					m_loadResource = false;
					try
					{
						m_ResMan = new ResourceManager("Studio.ADOServer.StResourceMgrNT", Assembly.GetExecutingAssembly());
					}
					catch
					{ }
				}
			}
			try
			{
				if (m_ResMan != null)
					return m_ResMan.GetString(key);
				else
					return key;
			}
			catch
			{
				return key;
			}
		}

	}
#pragma warning restore CA1001
}
