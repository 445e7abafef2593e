/*
 * Runs the plugin as the stub host does and checks what it reads aloud, which the stub AddTalkTask
 * prints to the console. Each test gets a fresh temporary log folder and starts with no saved
 * settings file, and Console.Out is swapped for a TalkWriter so printed talks can be inspected.
 * Start configures group 1 through the settings grid and applies it. Append and WaitTalk pace the
 * test against the plugin's reading.
 */
using FNF.BouyomiChanApp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using LogFile = Plugin_LogFile.Plugin_LogFile;

namespace Plugin_LogFile.Tests
{
  /// <summary>
  /// 棒読みちゃん(スタブ)と同じ手順でプラグインを動かし、標準出力に出た読み上げを確かめる
  /// </summary>
  public class PluginTests : IDisposable
  {
    /// <summary>
    /// AddTalkTask が書いた行を集める
    /// </summary>
    class TalkWriter : TextWriter
    {
      readonly StringBuilder _Line = new StringBuilder();
      public readonly List<string> Lines = new List<string>();
      public override Encoding Encoding { get { return Encoding.UTF8; } }
      /// <summary>
      /// Only Write(char) is overridden, and the base TextWriter sends its other Write and
      /// WriteLine overloads through it one character at a time. The lock lets Talks copy Lines
      /// while writes go on.
      /// </summary>
      public override void Write(char c)
      {
        lock (Lines)
        {
          if (c == '\n')
          {
            // Trimming '\r' makes a CRLF line ending give the same entry as LF.
            Lines.Add(_Line.ToString().TrimEnd('\r'));
            _Line.Clear();
          }
          else
            _Line.Append(c);
        }
      }
      /// <summary>
      /// A snapshot array lets callers enumerate it without holding the lock.
      /// </summary>
      public string[] Talks { get { lock (Lines) return Lines.ToArray(); } }
    }

    readonly TalkWriter _Out = new TalkWriter();
    readonly TextWriter _OldOut = Console.Out;
    /// <summary>
    /// The GUID in "N" format (32 hex digits) gives each test instance its own folder.
    /// </summary>
    readonly string _Dir = Path.Combine(Path.GetTempPath(), "logfile-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The settings file sits next to the plugin assembly. It is deleted here and in Dispose so
    /// every test starts from defaults and leaves none behind.
    /// </summary>
    readonly string _SettingFile = Path.Combine(Path.GetDirectoryName(typeof(LogFile).Assembly.Location), "Plugin_LogFile.setting");
    LogFile _Plugin;

    public PluginTests()
    {
      Directory.CreateDirectory(_Dir);
      File.Delete(_SettingFile);
      Console.SetOut(_Out);
    }

    public void Dispose()
    {
      // Tests that end the plugin themselves set _Plugin to null, or replace it with a new running
      // instance that is ended here.
      if (_Plugin != null)
        _Plugin.End();
      Console.SetOut(_OldOut);
      Directory.Delete(_Dir, true);
      File.Delete(_SettingFile);
    }

    /// <summary>
    /// Setting properties here only stores values; they take effect once Setting.WriteSettings is
    /// called.
    /// </summary>
    LogFile.SettingFormData_LogFile.SBase Grid
    {
      get { return ((LogFile.SettingFormData_LogFile)_Plugin.SettingFormData).PBase; }
    }

    /// <summary>
    /// プラグインを作って Begin し、ログフォルダー・マスク・グループ 1 を設定して反映させる
    /// </summary>
    void Start(string search, string replace = "", int speed = 100, int volume = 50, int type = 2)
    {
      _Plugin = new LogFile();
      _Plugin.Begin();
      Grid.LogPath = _Dir;
      Grid.Mask = "*.log";
      Grid.Search0 = search;
      Grid.Replace0 = replace;
      Grid.Speed0 = speed;
      Grid.Volume0 = volume;
      Grid.Type0 = type;
      // Applying the settings also corrects them: out-of-range values are reset, as the next test
      // checks.
      _Plugin.SettingFormData.Setting.WriteSettings();
    }

    string Log(string name) { return Path.Combine(_Dir, name); }

    void Append(string file, string line)
    {
      File.AppendAllText(file, line + "\n");
      // Negative checks with Spoken rely on these pauses, because Spoken does not wait.
      Thread.Sleep(200);
    }

    /// <summary>
    /// text を読み上げた行が出るまで待つ(最大 10 秒)
    /// </summary>
    string WaitTalk(string text)
    {
      // Polls at most 200 times with 50 ms between tries, about 10 s. The match needs the text at
      // the start of the talk followed by a space. For example, "taro" matches "AddTalkTask: taro
      // さん hello speed=…".
      for (int i = 0; i < 200; ++i)
      {
        string talk = _Out.Talks.FirstOrDefault(t => t.StartsWith("AddTalkTask: " + text + " "));
        if (talk != null)
          return talk;
        Thread.Sleep(50);
      }
      throw new Xunit.Sdk.XunitException("not spoken: " + text + "\n" + string.Join("\n", _Out.Talks));
    }

    /// <summary>
    /// Matches anywhere in a line and checks only once.
    /// </summary>
    bool Spoken(string text) { return _Out.Talks.Any(t => t.Contains(text)); }

    /// <summary>
    /// Pub.ToolStrip is static and shared by all tests, so the most recently added button is taken
    /// as the plugin's.
    /// </summary>
    ToolStripButton Button { get { return Pub.ToolStrip.Items.OfType<ToolStripButton>().Last(); } }

    [Fact]
    public void BeginAddsButtonAndEndRemovesItAndSaves()
    {
      int before = Pub.ToolStrip.Items.Count;
      _Plugin = new LogFile();
      _Plugin.Begin();
      // Begin adds a separator at index before, then the button; End removes both and saves the
      // settings file.
      Assert.Equal(before + 2, Pub.ToolStrip.Items.Count);
      Assert.IsType<ToolStripSeparator>(Pub.ToolStrip.Items[before]);
      Assert.Equal("ログファイル読み上げ", Button.ToolTipText);
      Assert.NotNull(Button.Image);
      Assert.Equal("ログファイル読み上げ", _Plugin.SettingFormData.Title);
      Assert.Equal("設定", Grid.GetName());

      _Plugin.End();
      _Plugin = null;
      Assert.Equal(before, Pub.ToolStrip.Items.Count);
      Assert.True(File.Exists(_SettingFile));
    }

    [Fact]
    public void ApplyingSettingsResetsOutOfRangeValuesAndOpensFilesAtTheirEnd()
    {
      File.WriteAllText(Log("a.log"), "old line\n");
      File.WriteAllText(Log("a.txt"), "");
      // a.log already holds "old line" and a.txt does not fit the mask. Speed 600, volume 101 and
      // type -3 are reset to -1, -1 and 0.
      Start("line", "", 600, 101, -3);
      Assert.Equal(-1, Grid.Speed0);
      Assert.Equal(-1, Grid.Volume0);
      Assert.Equal(0, Grid.Type0);

      Append(Log("a.txt"), "txt line");
      Append(Log("a.log"), "new line");
      Assert.Equal("AddTalkTask: new line speed=-1 volume=-1 voice=0", WaitTalk("new line"));
      Assert.False(Spoken("old line"));
      Assert.False(Spoken("txt line"));

      // 正しくない正規表現・文字コード名は使わずに、ほかの設定を反映させる
      Grid.Search1 = "taro: (";
      Grid.Encoding = "utf8";
      _Plugin.SettingFormData.Setting.WriteSettings();
      Assert.Equal("", Grid.Search1);
      Assert.Equal("utf-8", Grid.Encoding);
      Append(Log("a.log"), "line after bad settings");
      WaitTalk("line after bad settings");

      Grid.LogPath = Log("missing");
      _Plugin.SettingFormData.Setting.WriteSettings();
      Append(Log("a.log"), "missing folder line");

      Grid.Speed0 = 50;
      Grid.Volume0 = 0;
      // An empty LogPath stops reading. Speed 50 and volume 0 are in range, so they are kept,
      // unlike 600 and 101 above.
      Grid.LogPath = "";
      _Plugin.SettingFormData.Setting.WriteSettings();
      Assert.Equal(50, Grid.Speed0);
      Assert.Equal(0, Grid.Volume0);
      Append(Log("a.log"), "after stop");
      Thread.Sleep(500);
      Assert.False(Spoken("after stop"));
      Assert.False(Spoken("missing folder line"));
    }

    [Fact]
    public void NewLinesAreReadAloudByTheFirstMatchingGroup()
    {
      File.WriteAllText(Log("chat.log"), "");
      // Group 1 turns "taro: hello" into "taro さん hello". Group 2's pattern "hello" also fits that
      // line, but the first matching group wins. "say hello" has no colon, so it falls to group 2,
      // whose empty Replace keeps the line as is and whose unset volume and voice stay -1 and 0.
      Start("^(\\w+): (.*)$", "$1 さん $2", 150, 80, 3);
      Grid.Search1 = "hello";
      Grid.Speed1 = 200;
      Grid.Search2 = "skip";
      Grid.Speed2 = 300;
      _Plugin.SettingFormData.Setting.WriteSettings();

      Append(Log("chat.log"), "no group matches this");
      Append(Log("chat.log"), "taro: hello");
      Assert.Equal("AddTalkTask: taro さん hello speed=150 volume=80 voice=3", WaitTalk("taro"));
      Append(Log("chat.log"), "say hello");
      Assert.Equal("AddTalkTask: say hello speed=200 volume=-1 voice=0", WaitTalk("say hello"));
      Append(Log("chat.log"), "do skip it");
      Assert.Equal("AddTalkTask: do skip it speed=300 volume=-1 voice=0", WaitTalk("do skip it"));
      Assert.DoesNotContain(_Out.Talks, t => t.StartsWith("AddTalkTask:  "));
    }

    [Fact]
    public void CreatedDeletedRenamedAndShrunkFilesAreFollowed()
    {
      File.WriteAllText(Log("a.log"), "");
      Start("line");
      // Mono は名前の変更を作成として知らせるので、中身のあるファイルが作られたことになる
      File.WriteAllText(Log("b.txt"), "created line\n");
      // Unlike a.log, which was opened at its end, this file's existing line is expected to be
      // read too.
      File.Move(Log("b.txt"), Log("b.log"));
      Thread.Sleep(300);
      Append(Log("b.log"), "second line");
      WaitTalk("second line");
      WaitTalk("created line");

      // Reading follows the file under its new name, and again after it is deleted and recreated.
      File.Move(Log("b.log"), Log("c.log"));
      Thread.Sleep(300);
      Append(Log("c.log"), "renamed line");
      WaitTalk("renamed line");

      File.Delete(Log("c.log"));
      Thread.Sleep(300);
      File.WriteAllText(Log("c.log"), "");
      Thread.Sleep(300);
      Append(Log("c.log"), "recreated line");
      WaitTalk("recreated line");

      Append(Log("a.log"), "long line that the shorter file will not reach");
      WaitTalk("long line");
      // The new content is shorter than the position already read, so the file is expected to be
      // read again from its start, which speaks "shrunk line".
      File.WriteAllText(Log("a.log"), "shrunk line\n");
      Thread.Sleep(300);
      Append(Log("a.log"), "line after shrink");
      WaitTalk("line after shrink");
      WaitTalk("shrunk line");
    }

    [Fact]
    public void ButtonTurnsReadingOffAndOn()
    {
      File.WriteAllText(Log("a.log"), "");
      Start("line");
      var colour = Button.Image;

      Button.PerformClick();
      var grey = Button.Image;
      // NotSame only proves a new image object was set on each toggle.
      Assert.NotSame(colour, grey);
      Append(Log("a.log"), "off line");
      Thread.Sleep(300);

      Button.PerformClick();
      Assert.NotSame(grey, Button.Image);
      Append(Log("a.log"), "on line");
      WaitTalk("on line");
      // Lines written while reading was off are skipped, not spoken once it is back on.
      Assert.False(Spoken("off line"));
    }

    [Fact]
    public void SettingsAreKeptAcrossEndAndBegin()
    {
      File.WriteAllText(Log("a.log"), "");
      // "$&" inserts the whole match, so "kept line" becomes "kept です line". The Encoding change
      // is never applied before End, yet the new plugin instance still has it.
      Start("kept", "$& です", 120, 30, 4);
      Grid.Encoding = "shift_jis";
      _Plugin.End();
      Append(Log("a.log"), "kept after end");
      Thread.Sleep(300);
      Assert.False(Spoken("kept after end"));

      _Plugin = new LogFile();
      _Plugin.Begin();
      Assert.Equal(_Dir, Grid.LogPath);
      Assert.Equal("*.log", Grid.Mask);
      Assert.Equal("shift_jis", Grid.Encoding);
      File.AppendAllText(Log("a.log"), "kept line\n", Encoding.GetEncoding("shift_jis"));
      // WaitTalk returns the first talk starting with "kept ", so this also shows that "kept after
      // end", written before the restart, is never read.
      Assert.Equal("AddTalkTask: kept です line speed=120 volume=30 voice=4", WaitTalk("kept"));
    }
  }
}
