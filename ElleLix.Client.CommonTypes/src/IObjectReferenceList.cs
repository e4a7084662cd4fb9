/*
 * Collects string references together with their sources and returns them as an array.
 */
namespace ElleLix.Client.CommonTypes
{
  public interface IObjectReferenceList
  {
    void AddReference(string reference, string refereneSource);
    string[] ToArray();
  }
}
