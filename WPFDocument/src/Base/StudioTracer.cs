/*
 * Static tracing entry points; both overloads currently return without doing anything.
 */
namespace WPFDocument.Base
{
  public static class StudioTracer
  {
    public static void Trace(string message)
    {
    }

    public static void Trace(string module, string message)
    {
    }

  }
}
