/*
 * Reference list with types that returns an int from AddReference, reads entries by index as
 * string, string, bool tuples, and saves to a file.
 */
namespace ElleLix.Client.CommonTypes
{
  public interface IVisualElementReferenceList
  {
    int AddReference(string reference, string referenceType);
    System.Tuple<string, string, bool> GetReference(int index);
    string[] ToArray();
    void Save(string filePath);
  }
}
