// 棒読みちゃん本体の代わり(スタブ): プラグインが呼ぶ FNF.BouyomiChanApp の型だけを持つ
using FNF.XmlSerializerSetting;
using System;
using System.Windows.Forms;

namespace FNF.BouyomiChanApp
{
  /// <summary>
  /// 棒読みちゃんが読み込むプラグイン
  /// </summary>
  public interface IPlugin
  {
    string Name { get; }
    string Version { get; }
    string Caption { get; }
    ISettingFormData SettingFormData { get; }
    void Begin();
    void End();
  }

  /// <summary>
  /// 声質(0 はデフォルト)
  /// </summary>
  public enum VoiceType
  {
    Default = 0
  }

  public static class Pub
  {
    /// <summary>
    /// メイン画面のツールバー
    /// </summary>
    public static ToolStrip ToolStrip { get; } = new ToolStrip();

    /// <summary>
    /// 読み上げの代わりに、文字列・速度・音量・声質を標準出力に 1 行で書く
    /// </summary>
    public static void AddTalkTask(string text, int speed, int volume, VoiceType type)
    {
      Console.WriteLine("AddTalkTask: {0} speed={1} volume={2} voice={3}", text, speed, volume, (int)type);
    }
  }
}
