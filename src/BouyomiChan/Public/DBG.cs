/// <summary>
/// Accepts a format string and arguments for debug output and discards them.
/// </summary>
public static class DBG
{
  public static void X(string format, params object[] data)
  {
  }
}
