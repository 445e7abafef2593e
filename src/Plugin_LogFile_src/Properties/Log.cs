/*
 * Reads the embedded toolbar icon PNG from the assembly's manifest resources and builds a new
 * Bitmap on every read.
 */
using System.Drawing;

namespace Plugin_LogFile.Properties
{
  /// <summary>
  /// アセンブリに埋め込んだ画像
  /// </summary>
  internal static class Log
  {
    /// <summary>
    /// ツールバーのボタンのアイコン(元の絵が無いため空白の仮の画像)
    /// </summary>
    internal static Bitmap ImgLog
    {
      get { return new Bitmap(typeof(Log).Assembly.GetManifestResourceStream("Plugin_LogFile.Properties.ImgLog.png")); }
    }
  }
}
