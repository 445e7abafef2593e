// 棒読みちゃん本体の代わり(スタブ): プラグインが呼ぶ FNF.Utility の型だけを持つ
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace FNF.Utility
{
  public static class Base
  {
    /// <summary>
    /// 呼び出し元アセンブリのフォルダー(末尾に区切り文字付き)
    /// </summary>
    public static string CallAsmPath
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return Path.GetDirectoryName(Assembly.GetCallingAssembly().Location) + Path.DirectorySeparatorChar; }
    }

    /// <summary>
    /// 呼び出し元アセンブリの名前(拡張子なし)
    /// </summary>
    public static string CallAsmName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return Assembly.GetCallingAssembly().GetName().Name; }
    }
  }

  public static class BitmapGrayScale
  {
    /// <summary>
    /// 画像のグレースケールの複製を作る
    /// </summary>
    public static Bitmap Convert(Bitmap source)
    {
      Bitmap gray = new Bitmap(source.Width, source.Height);
      for (int y = 0; y < source.Height; ++y)
      {
        for (int x = 0; x < source.Width; ++x)
        {
          Color c = source.GetPixel(x, y);
          int l = (c.R * 299 + c.G * 587 + c.B * 114) / 1000;
          gray.SetPixel(x, y, Color.FromArgb(c.A, l, l, l));
        }
      }
      return gray;
    }
  }
}
