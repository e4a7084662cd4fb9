/*
 * Passes SourceConfig the caller's path and source name, plus a fixed ini file name and
 * "SourceFile".
 */
using TagSourceLibrary.Config;

namespace Logix5000TagProvider
{
    public class Logix5000Config : SourceConfig
	{
		public Logix5000Config(string configPath, string sourceName) : base(configPath, "RSLogix 5000 Family.ini",sourceName,"SourceFile")
		{
		}
	}
}
