// 棒読みちゃん本体の代わり(スタブ): 横の Plugin_*.dll を読み込んで動かすだけの起動部分
using FNF.BouyomiChanApp;
using FNF.XmlSerializerSetting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FNF.BouyomiChanApp
{
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Form form = new Form { Text = "棒読みちゃん (スタブ)", Width = 480, Height = 120 };
      List<IPlugin> plugins = new List<IPlugin>();
      ToolStripButton settings = new ToolStripButton("設定");
      settings.Click += (s, e) => plugins.ForEach(p => ShowSettings(form, p.SettingFormData));
      Pub.ToolStrip.Items.Add(settings);
      form.Controls.Add(Pub.ToolStrip);

      foreach (string dll in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Plugin_*.dll"))
        foreach (Type type in Assembly.LoadFrom(dll).GetTypes())
          if (typeof(IPlugin).IsAssignableFrom(type) && !type.IsAbstract)
            plugins.Add((IPlugin)Activator.CreateInstance(type));
      plugins.ForEach(p => p.Begin());
      form.FormClosed += (s, e) => plugins.ForEach(p => p.End());
      Application.Run(form);
    }

    /// <summary>
    /// プラグインの ISettingPropertyGrid ごとにプロパティグリッドを出し、閉じたら設定を反映させる
    /// </summary>
    static void ShowSettings(Form owner, ISettingFormData data)
    {
      if (data == null)
        return;
      Form dialog = new Form { Text = data.Title, Width = 480, Height = 600 };
      TabControl tabs = new TabControl { Dock = DockStyle.Fill };
      foreach (FieldInfo field in data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
      {
        ISettingPropertyGrid grid = field.GetValue(data) as ISettingPropertyGrid;
        if (grid == null)
          continue;
        PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = grid };
        if (data.ExpandAll)
          propertyGrid.ExpandAllGridItems();
        TabPage page = new TabPage(grid.GetName());
        page.Controls.Add(propertyGrid);
        tabs.TabPages.Add(page);
      }
      dialog.Controls.Add(tabs);
      dialog.ShowDialog(owner);
      data.Setting.WriteSettings();
    }
  }
}
