// 棒読みちゃん本体の代わり(スタブ): プラグインが呼ぶ FNF.XmlSerializerSetting の型だけを持つ
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace FNF.XmlSerializerSetting
{
  /// <summary>
  /// 公開フィールドを XmlSerializer で保存・読み込みする設定
  /// </summary>
  public abstract class SettingsBase
  {
    /// <summary>
    /// 保存の前に呼ばれる
    /// </summary>
    public abstract void ReadSettings();

    /// <summary>
    /// 設定を反映させる
    /// </summary>
    public abstract void WriteSettings();

    /// <summary>
    /// ファイルがあれば公開フィールドを読み込み、設定を反映させる
    /// </summary>
    public void Load(string file)
    {
      if (File.Exists(file))
      {
        object loaded;
        using (FileStream fs = File.OpenRead(file))
          loaded = new XmlSerializer(GetType()).Deserialize(fs);
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
          field.SetValue(this, field.GetValue(loaded));
      }
      WriteSettings();
    }

    /// <summary>
    /// 公開フィールドをファイルに保存する
    /// </summary>
    public void Save(string file)
    {
      ReadSettings();
      using (FileStream fs = File.Create(file))
        new XmlSerializer(GetType()).Serialize(fs, this);
    }
  }

  /// <summary>
  /// 設定画面に出す内容
  /// </summary>
  public interface ISettingFormData
  {
    string Title { get; }
    bool ExpandAll { get; }
    SettingsBase Setting { get; }
  }

  /// <summary>
  /// 設定画面のプロパティグリッド 1 つ分
  /// </summary>
  public interface ISettingPropertyGrid
  {
    string GetName();
  }

  public interface ISettingBase
  {
  }
}
