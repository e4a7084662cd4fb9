/*
 * Selects one of the three customizable application file paths by kind.
 */
namespace ElleLix.Client.CommonTypes
{
  public enum CustomApplicationFilePath
  {
    StylesPath,
    AppConfigPath,
    SymbolMetadataPath,
  }
}
