namespace Plugin_LogFile
{
  /// <summary>
  /// グループ 1 つ分の読み上げ設定
  /// </summary>
  public struct Voice
  {
    /// <summary>
    /// 検索文字列(正規表現)
    /// </summary>
    public string Search;
    /// <summary>
    /// 置換文字列(正規表現)
    /// </summary>
    public string Replace;
    /// <summary>
    /// 速度(-1 はデフォルト)
    /// </summary>
    public int Speed;
    /// <summary>
    /// 音量(-1 はデフォルト)
    /// </summary>
    public int Volume;
    /// <summary>
    /// 声質(0 はデフォルト)
    /// </summary>
    public int Type;
  }
}
