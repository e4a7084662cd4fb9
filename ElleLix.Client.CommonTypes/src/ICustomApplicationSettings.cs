/*
 * Exposes a flag for using customized paths plus the styles, app config and symbol metadata paths.
 */
namespace ElleLix.Client.CommonTypes
{
  public interface ICustomApplicationSettings
  {
    bool IsUseCustomizedPath { get; }
    string StylesPath { get; }
    string AppConfigPath { get; }
    string SymbolMetadataPath { get; }
  }
}
