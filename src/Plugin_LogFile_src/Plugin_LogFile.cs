/*
 * Reads lines appended to log files in a chosen folder and hands matching lines to Pub's speech
 * queue. The settings hold a folder, a file mask, an encoding and eight search/replace groups,
 * each with its own speed, volume and voice type. SetNextAlart checks these values, builds the
 * regexes, opens one reader per matching file and starts a FileSystemWatcher. Watcher events add,
 * drop or reopen readers in _FileReader, and a size change reads new lines from the stored
 * position and passes each one to Talk, where the first matching group rewrites it and queues it.
 * A toolbar button stops and resumes all of this, and End saves the settings and releases every
 * reader.
 */
using FNF.BouyomiChanApp;
using FNF.Utility;
using FNF.XmlSerializerSetting;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.IO;
using Plugin_LogFile.Properties;

namespace Plugin_LogFile
{
  /// <summary>
  /// Begin builds the settings and toolbar controls and End saves and tears them down; all file and
  /// watcher state in between lives in the fields below.
  /// </summary>
  public class Plugin_LogFile : IPlugin
  {
    /// <summary>
    /// Settings file path; Begin loads it and End writes it.
    /// </summary>
    string _SettingFile = Base.CallAsmPath + Base.CallAsmName + ".setting";
    /// <summary>
    /// Persisted settings; their WriteSettings calls back into SetNextAlart to apply changes.
    /// </summary>
    Settings_LogFile _Settings = null;
    SettingFormData_LogFile _SettingFormData = null;

    /// <summary>
    /// Toggled by the toolbar button; starts true, so the first click turns reading off.
    /// </summary>
    private bool _Enable = true;
    /// <summary>
    /// Working copies of folder, mask and encoding read by OpenFiles, OpenFile and StartWatch;
    /// SetNextAlart copies them from _Settings, so edits take effect only after it runs.
    /// </summary>
    string _Path = "";
    string _Mask = "*.*";
    string _Encoding = "utf-8";
    /// <summary>
    /// One reader per open log file, keyed by path and positioned after the last line read; the
    /// watcher handlers look up the event's FullPath, so keys must match that string exactly. The
    /// handlers lock on this dictionary.
    /// </summary>
    Dictionary<string, TextReader> _FileReader = new Dictionary<string, TextReader>();

    /// <summary>
    /// Number of search/replace groups, matching the eight Chat entries and the Search0..Search7
    /// property groups in SBase.
    /// </summary>
    const int CHAT_MAX = 8;
    // グループごとの正規表現を保持する配列
    public Regex[] RegSearch = new Regex[CHAT_MAX];
    // グループごとの置換フォーマットを保持する配列
    public string[] RegReplace = new string[CHAT_MAX];

    /// <summary>
    /// Toolbar controls added in Begin and removed and disposed in End.
    /// </summary>
    ToolStripButton _Button = null;
    ToolStripSeparator _Separator = null;

    /// <summary>
    /// Enabled icon and a grayscale copy shown while reading is off.
    /// </summary>
    Bitmap _IconEnable;
    Bitmap _IconDisable;

    /// <summary>
    /// Null while not watching; StartWatch and StopWatch keep at most one instance alive.
    /// </summary>
    FileSystemWatcher _Watcher;


    public string Name      { get { return "ログファイル読み上げ"; } }
    public string Version   { get { return "2013/06/08版"; } }
    public string Caption   { get { return "ログファイル読み上げ"; } }
    public ISettingFormData SettingFormData { get { return _SettingFormData; } }

    /// <summary>
    /// Both icons are prepared here so ButtonClick only swaps images.
    /// </summary>
    public Plugin_LogFile()
    {
      _IconEnable = Properties.Log.ImgLog;
      _IconDisable = BitmapGrayScale.Convert(_IconEnable);
    }

    /// <summary>
    /// Settings must be loaded before the form data wraps them; the separator and button are
    /// appended after the existing items of Pub.ToolStrip.
    /// </summary>
    public void Begin()
    {
      _Settings = new Settings_LogFile(this);
      _Settings.Load(_SettingFile);

      _SettingFormData = new SettingFormData_LogFile(_Settings);

      _Separator = new ToolStripSeparator();
      Pub.ToolStrip.Items.Add(_Separator);

      _Button = new ToolStripButton(Properties.Log.ImgLog);
      _Button.ToolTipText = "ログファイル読み上げ";
      _Button.Click += ButtonClick;
      Pub.ToolStrip.Items.Add(_Button);
    }

    public void End()
    {
      // Settings are saved first, and the watcher stops raising events before the readers are
      // disposed.
      _Settings.Save(_SettingFile);
      StopWatch();
      CloseFiles();

      // Each control is removed, disposed and nulled, so a repeated End skips it.
      if (_Separator != null)
      {
        Pub.ToolStrip.Items.Remove(_Separator);
        _Separator.Dispose();
        _Separator = null;
      }
      if (_Button != null)
      {
        Pub.ToolStrip.Items.Remove(_Button);
        _Button.Dispose();
        _Button = null;
      }
    }

    /// <summary>
    /// タスクバーのボタンの状態を元に読み上げの状態を変化させる
    /// </summary>
    private void ButtonClick(Object sender, EventArgs e)
    {
      // On enable, readers are rebuilt from scratch and each seeks to its file's end, so only
      // lines written from now on are spoken; on disable, both the watcher and the readers are
      // released.
      _Enable = !_Enable;
      if (_Enable)
      {
        _Button.Image = _IconEnable;
        // Nothing is opened unless both folder and mask are set; the icon still switches to
        // enabled.
        if (_Settings.LogPath != "" && _Settings.Mask != "")
        {
          StopWatch();
          CloseFiles();
          OpenFiles();
          // The watcher starts only when at least one reader opened; for example, a folder with no
          // matching file gets no watcher, so files created there later go unnoticed until
          // settings are applied again or the button is toggled twice.
          if (_FileReader.Count != 0 && _Watcher == null)
          {
            StartWatch();
          }
        }
      }
      else
      {
        _Button.Image = _IconDisable;
        StopWatch();
        CloseFiles();
      }
    }

    /// <summary>
    /// FileWatcher の再起動及び、ファイルリーダーの再読み込みを行う
    /// </summary>
    internal void SetNextAlart()
    {
      DBG.X("settings changed");

      // Each group is fixed up in place: out-of-range numbers fall back to the default markers, -1
      // for speed and volume and 0 for type. For example, speed 40 or 600 becomes -1 while 300 is
      // kept, and volume 101 becomes -1.
      for (int i = 0; i < CHAT_MAX; ++i)
      {
        if (_Settings.Chat[i].Speed < 50 || 500 < _Settings.Chat[i].Speed)
          _Settings.Chat[i].Speed = -1;
        if (_Settings.Chat[i].Volume < 0 || 100 < _Settings.Chat[i].Volume)
          _Settings.Chat[i].Volume = -1;
        if (_Settings.Chat[i].Type < 0)
          _Settings.Chat[i].Type = 0;
        // A null Search also lands in the catch, since ArgumentNullException derives from
        // ArgumentException; RegSearch[i] then keeps its previous value, which Talk ignores while
        // Search is empty.
        try
        {
          RegSearch[i] = new Regex(_Settings.Chat[i].Search);
        }
        catch (ArgumentException) // 正規表現として正しくない場合は検索文字列を空にし、そのグループを使わない
        {
          _Settings.Chat[i].Search = "";
        }
        // Replacing each match with itself leaves the line unchanged, so a group with no
        // replacement speaks the matched line as it is.
        if (string.IsNullOrEmpty(_Settings.Chat[i].Replace)) // 置換文字列が指定されていない場合
          RegReplace[i] = "$&"; // $& は検索でマッチした文字列全体の意
        else
          RegReplace[i] = _Settings.Chat[i].Replace;
      }
      // Readers and watcher are torn down before _Path, _Mask and _Encoding change, so nothing
      // opened under the old values survives; an empty folder setting leaves reading stopped.
      if (_Settings.LogPath != "")
      {
        StopWatch();
        CloseFiles();
        _Path = _Settings.LogPath;
        _Mask = _Settings.Mask;
        try
        {
          // Called only to test the name; the result is discarded and the name string itself is
          // stored.
          Encoding.GetEncoding(_Settings.Encoding);
        }
        catch (ArgumentException) // 文字コード名が正しくない場合は utf-8 に戻す
        {
          _Settings.Encoding = "utf-8";
        }
        _Encoding = _Settings.Encoding;
        // Every existing file is opened at its end, so only lines appended afterwards are spoken.
        OpenFiles();
        if (_FileReader.Count != 0 && _Watcher == null)
        {
          StartWatch();
        }
      }
      else
      {
        StopWatch();
        CloseFiles();
      }
    }

    /// <summary>
    /// 読み上げ対象のリストである _FileReader からファイルを削除する
    /// </summary>
    /// <param name="file">削除したいファイル名</param>
    /// <param name="tr">削除したいファイルに紐づいている TextReader オブジェクト</param>
    public void CloseFile(string file ,TextReader tr)
    {
      DBG.X("CloseFile:");
      // Disposing the reader also closes its FileStream; once the entry is removed, later events
      // for this path find no reader.
      tr.Close();
      tr.Dispose();
      _FileReader.Remove(file);
    }

    /// <summary>
    /// 指定したファイルを読み上げ対象のリストである _FileReader に追加する
    /// </summary>
    /// <param name="file">追加したいファイル</param>
    /// <param name="end">
    /// この関数での処理の後にファイルの末尾から読み込むようにしたい場合は true、
    /// ファイルの始めから読み込むようにしたい場合は false を指定する
    /// </param>
    public void OpenFile(string file, bool end = true)
    {
      DBG.X("OpenFile:");
      // Shared read/write and delete access lets the writing program keep appending to, renaming
      // or deleting the file while it is held open here.
      FileStream fs = null;
      try
      {
        fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
      }
      catch
      {
          // Any open failure, such as a missing file or denied access, skips the file without
          // adding an entry.
          return;
      }
      // _Encoding only ever holds utf-8 or a name that SetNextAlart has already checked with
      // GetEncoding.
      TextReader tr = new StreamReader(fs, Encoding.GetEncoding(_Encoding));
      // Seeking before the reader has read anything makes the first ReadLine start at the old end;
      // for example, a 10 KB log opened with end=true yields nothing until more is written.
      if (end == true)
        fs.Seek(0, SeekOrigin.End);
      // Dictionary.Add throws on a path that is already present, so a path must not be opened
      // twice without a CloseFile in between.
      _FileReader.Add(file, tr);
    }

    /// <summary>
    /// 読み上げ対象のリストである _FileReader の中身を空にする
    /// </summary>
    public void CloseFiles()
    {
      DBG.X("CloseFIles:");
      // Each reader is disposed, releasing its file handle, before the dictionary is emptied.
      foreach (TextReader tr in _FileReader.Values)
      {
        tr.Close();
        tr.Dispose();
      }
      _FileReader.Clear();
    }

    /// <summary>
    /// _Path で指定されたフォルダから対象のファイルをピックアップし、
    /// それらの ReadLine に読み進めるためのオブジェクトを _FileReader に詰める
    /// </summary>
    public void OpenFiles()
    {
      DBG.X("OpenFiles:");
      // Clearing first means a repeated call starts over instead of hitting duplicate keys.
      CloseFiles();
      string[] files;
      try
      {
        // Subfolders are searched too, and the returned paths become the dictionary keys; only a
        // missing folder is caught here, and other GetFiles errors reach the caller.
        files = Directory.GetFiles(_Path, _Mask, SearchOption.AllDirectories);
      }
      catch (DirectoryNotFoundException) // フォルダーが無い場合は何も開かない
      {
        return;
      }
      foreach (string s in files)
      {
        // Each file opens at its end by default, and one that cannot be opened is skipped.
        OpenFile(s);
        DBG.X("File Open: " + s);
      }
    }
    /// <summary>
    /// ファイル監視オブジェクトを作る
    /// </summary>
    private void StartWatch()
    {
      // Any previous watcher is disposed first, so at most one is raising events.
      StopWatch();
      _Watcher = new FileSystemWatcher();
      _Watcher.Path = _Path;
      // FileName covers create, delete and rename; Size makes appends raise Changed.
      _Watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size;
      // Uses the same mask as OpenFiles; IncludeSubdirectories keeps its default of false, so only
      // files directly in _Path raise events.
      _Watcher.Filter = _Mask;

      // Without a SynchronizingObject these handlers run on thread-pool threads, which is why each
      // one locks _FileReader.
      _Watcher.Changed += new FileSystemEventHandler(FileChanged);
      _Watcher.Created += new FileSystemEventHandler(FileCreated);
      _Watcher.Deleted += new FileSystemEventHandler(FileDeleted);
      _Watcher.Renamed += new RenamedEventHandler(FileRenamed);
      // Events begin only after all four handlers are attached.
      _Watcher.EnableRaisingEvents = true;
      DBG.X("Watch Start: " + _Path + _Mask);
      if(_Watcher == null)
        DBG.X("Watch Start2");

    }

    /// <summary>
    /// ファイル監視オブジェクトを破棄する
    /// </summary>
    private void StopWatch()
    {
      // Returns at once when no watcher exists, so callers may call it unconditionally.
      if (_Watcher == null)
        return;
      // Events are switched off before Dispose, and the field is nulled because other methods test
      // _Watcher == null to decide whether to start one.
      _Watcher.EnableRaisingEvents = false;
      _Watcher.Dispose();
      _Watcher = null;
      DBG.X("Watch Stop");
    }

    /// <summary>
    /// ファイルが作られた際にそのファイルを読み上げ対象のリストである _FileReader に追加する
    /// </summary>
    /// <param name="ev">ファイル監視オブジェクトが返すイベント</param>
    private void FileCreated(System.Object source, System.IO.FileSystemEventArgs ev)
    {
      lock (_FileReader)
      {
        DBG.X("file created:" + ev.FullPath + " " + ev.ChangeType);
        // A new file is read from its start, so all of its lines are spoken when its first size
        // change arrives.
        OpenFile(ev.FullPath,false);
      }
    }

    /// <summary>
    /// ファイルが削除された際にそのファイルを読み上げ対象のリストである _FileReader から削除する
    /// </summary>
    /// <param name="ev">ファイル監視オブジェクトが返すイベント</param>
    private void FileDeleted(System.Object source, System.IO.FileSystemEventArgs ev)
    {
      lock (_FileReader)
      {
        DBG.X("file deleted:" + ev.FullPath + " " + ev.ChangeType);
        string file = ev.FullPath;
        TextReader tr;
        // A path with no reader, because it was never opened or is already closed, is ignored.
        if(_FileReader.TryGetValue(file, out tr))
        {
          CloseFile(file,tr);
        }
      }
    }

    /// <summary>
    /// ファイルが名前変更された際に、そのファイルを読み上げ対象のリストである _FileReader から削除し、
    /// 変更後のファイルを _FileReader に加える
    /// </summary>
    /// <param name="ev">ファイル監視オブジェクトが返すイベント</param>
    private void FileRenamed(System.Object source, RenamedEventArgs ev)
    {
      lock (_FileReader)
      {
        DBG.X("file renamed:" + ev.OldFullPath + " " + ev.FullPath+ " " + ev.ChangeType);

        // The reader for the old name is dropped and the new name is opened at its end, so content
        // already under the new name is not spoken.
        string file = ev.OldFullPath;
        TextReader tr;
         if (_FileReader.TryGetValue(file, out tr))
         {
           CloseFile(file, tr);
         }
         OpenFile(ev.FullPath, true);
      }
    }

    /// <summary>
    /// ファイルが修正された際に、そのファイルを読み上げ対象のリストである _FileReader から修正されたファイルを取り出し、
    /// そのファイルにおける現在の位置から１行ずつ ReadLine しつつ、読み上げ内容を Talk する
    /// 読み込めた行が無い場合は、そのファイルを開き直す
    /// </summary>
    /// <param name="ev">ファイル監視オブジェクトが返すイベント</param>
    private void FileChanged(System.Object source, System.IO.FileSystemEventArgs ev)
    {
      lock (_FileReader)
      {
        DBG.X("file changed:" + ev.FullPath + " " + ev.ChangeType);
        if (ev.ChangeType != WatcherChangeTypes.Changed)
          return;

        String s;
        string file = ev.FullPath;
        TextReader tr;
        if (_FileReader.TryGetValue(file, out tr))
        {
          // A null first read means nothing lies past the stored position, for example after the
          // file was truncated or rewritten. The file is then reopened from the start if it is
          // under 256 bytes, otherwise at its end. For example, a log cut to 120 bytes is spoken
          // from byte 0 at the next change, while one of 4000 bytes only from later appends.
          if ((s = tr.ReadLine()) == null)
          {
            CloseFile(file, tr);
            var info = new FileInfo(file);
            if (info.Length < 256)
              OpenFile(file, false);
            else
              OpenFile(file, true);
            return;
          }

          // Every line up to the current end is spoken in file order; the reader's position then
          // marks where the next change continues.
          do
          {
            Talk(s);
          } while ((s = tr.ReadLine()) != null);
        }
        else
        {
          // A changed file with no reader is not opened here, so nothing is spoken for it.
          _FileReader.Remove(file);
          DBG.X("The file could not be read:");
        }
      }
    }

    /// <summary>
    /// Groups are tested in index order, and only the first whose Search is non-empty and matches
    /// is used. For example, with Search "^&lt;(\w+)&gt; (.*)$" and Replace "$1: $2", the line
    /// "&lt;a&gt; hi" becomes "a: hi". Lines that match no group, or are rewritten to empty text,
    /// are dropped. The RegSearch entries are built in SetNextAlart.
    /// </summary>
    private void Talk(string line)
    {

      StringBuilder builder = new StringBuilder();

      // These defaults never reach AddTalkTask, since nothing is queued without a match; a
      // matching group's -1 speed or volume and type 0 are passed on unchanged.
      int speed = -1;
      int volume = -1;
      int type = 0;

      for (int i = 0; i < CHAT_MAX; ++i)
      {
        if (!string.IsNullOrEmpty(_Settings.Chat[i].Search)
            && RegSearch[i].IsMatch(line))
        {
            speed = _Settings.Chat[i].Speed;
            volume = _Settings.Chat[i].Volume;
            type = _Settings.Chat[i].Type;
            // Regex.Replace rewrites every match in the line, not only the first, and keeps any
            // unmatched text around them.
            builder.Append(RegSearch[i].Replace(line, RegReplace[i]));
            break;
        }
      }
      DBG.X(builder.ToString());
      if (builder.Length == 0)
        return;
      // The type number is cast directly to VoiceType.
      Pub.AddTalkTask(builder.ToString(), speed, volume, (VoiceType)type);
    }

    /// <summary>
    /// Public fields that Begin loads from the settings file and End saves back; Chat holds the
    /// eight groups that SetNextAlart checks and Talk reads.
    /// </summary>
    public class Settings_LogFile : SettingsBase
    {
      /// <summary>
      /// Set only by the one-argument constructor; WriteSettings uses it to reach the plugin.
      /// </summary>
      internal Plugin_LogFile Plugin;

      public string LogPath = "";
      public string Mask = "*.*";
      public string Encoding = "utf-8";
      public Voice[] Chat = new Voice[CHAT_MAX];

      /// <summary>
      /// Leaves Plugin unset and fills in only the group defaults.
      /// </summary>
      public Settings_LogFile()
      {
        _Initialize();
      }

      public Settings_LogFile(Plugin_LogFile p)
      {
        Plugin = p;
        _Initialize();
      }


      public override void ReadSettings()
      {
      }

      /// <summary>
      /// Each settings write reapplies everything at once: checks, regex rebuild, reopening of
      /// files and a watcher restart.
      /// </summary>
      public override void WriteSettings()
      {
        Plugin.SetNextAlart();
      }


      /// <summary>
      /// Defaults are an empty search (group unused), an empty replace (matched line spoken as is),
      /// -1 for speed and volume, and type 0.
      /// </summary>
      private void _Initialize()
      {
        for (int i = 0; i < CHAT_MAX; ++i)
        {
          Chat[i].Search = "";
          Chat[i].Replace = "";
          Chat[i].Speed = -1;
          Chat[i].Volume = -1;
          Chat[i].Type = 0;
        }
      }
    }

    /// <summary>
    /// Hands the settings to the settings form: Title uses the plugin name, and PBase is the object
    /// whose properties are edited.
    /// </summary>
    public class SettingFormData_LogFile : ISettingFormData
    {
      Settings_LogFile _Setting = null;
      /// <summary>
      /// Edits made through PBase write straight into the same Settings_LogFile instance.
      /// </summary>
      public SBase PBase;

      public string Title { get { return _Setting.Plugin.Name; } }
      public bool ExpandAll { get { return false; } }
      public SettingsBase Setting { get { return _Setting; } }
      public SettingFormData_LogFile(Settings_LogFile setting)
      {
        _Setting = setting;

        PBase = new SBase(_Setting);
      }

      /// <summary>
      /// Each property reads and writes a field of _Setting directly, with no checks here; values
      /// are corrected only when SetNextAlart runs.
      /// </summary>
      public class SBase : ISettingPropertyGrid, ISettingBase
      {
        Settings_LogFile _Setting = null;
        // コンストラクタ
        public SBase(Settings_LogFile setting)
        {
          _Setting = setting;
        }
        // 一覧で表示される名前
        public string GetName() { return "設定"; }

        #region プロパティ
        // 基本設定
        [Category("基本設定")]
        [DisplayName("0a) ログファイルの場所")]
        [Description("読み上げたいログファイルのあるフォルダーを指定してください。")]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public string LogPath { get { return _Setting.LogPath; } set { _Setting.LogPath = value; } }
        /// <summary>
        /// A wildcard pattern used both for GetFiles and as the watcher filter.
        /// </summary>
        [Category("基本設定")]
        [DisplayName("0b) ログファイルの名前")]
        [Description("読み上げたいログファイルの名前を指定してください。ワイルドカードを使って複数のファイルを指定することもできます。")]
        public string Mask { get { return _Setting.Mask; } set { _Setting.Mask = value; } }
        /// <summary>
        /// Must be a name that Encoding.GetEncoding accepts; otherwise SetNextAlart resets it to
        /// utf-8.
        /// </summary>
        [Category("基本設定")]
        [DisplayName("0c) ログファイルの文字コード")]
        [Description("読み上げたいログファイルの文字コードを指定してください。")]
        public string Encoding { get { return _Setting.Encoding; } set { _Setting.Encoding = value; } }
        // 置換・検索
        [Category("設定 1")]
        [DisplayName("1a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search0 { get { return _Setting.Chat[0].Search; } set { _Setting.Chat[0].Search = value; } }
        /// <summary>
        /// May use references such as $1 into the Search pattern; left empty, the matched line is
        /// spoken unchanged.
        /// </summary>
        [Category("設定 1")]
        [DisplayName("1b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace0 { get { return _Setting.Chat[0].Replace; } set { _Setting.Chat[0].Replace = value; } }
        /// <summary>
        /// Kept only from 50 to 500; any other value becomes -1 when settings are applied.
        /// </summary>
        [Category("設定 1")]
        [DisplayName("1c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed0 { get { return _Setting.Chat[0].Speed; } set { _Setting.Chat[0].Speed = value; } }
        /// <summary>
        /// Values outside 0 to 100 become -1 when settings are applied.
        /// </summary>
        [Category("設定 1")]
        [DisplayName("1d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume0 { get { return _Setting.Chat[0].Volume; } set { _Setting.Chat[0].Volume = value; } }
        /// <summary>
        /// Negative values are raised to 0 when settings are applied; the number is cast to
        /// VoiceType when a line is spoken.
        /// </summary>
        [Category("設定 1")]
        [DisplayName("1e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type0 { get { return _Setting.Chat[0].Type; } set { _Setting.Chat[0].Type = value; } }

        /// <summary>
        /// Groups 2 to 8 repeat this pattern for Chat[1] to Chat[7]; when several groups match one
        /// line, the lower-numbered group wins.
        /// </summary>
        [Category("設定 2")]
        [DisplayName("2a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search1 { get { return _Setting.Chat[1].Search; } set { _Setting.Chat[1].Search = value; } }
        [Category("設定 2")]
        [DisplayName("2b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace1 { get { return _Setting.Chat[1].Replace; } set { _Setting.Chat[1].Replace = value; } }
        [Category("設定 2")]
        [DisplayName("2c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed1 { get { return _Setting.Chat[1].Speed; } set { _Setting.Chat[1].Speed = value; } }
        [Category("設定 2")]
        [DisplayName("2d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume1 { get { return _Setting.Chat[1].Volume; } set { _Setting.Chat[1].Volume = value; } }
        [Category("設定 2")]
        [DisplayName("2e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type1 { get { return _Setting.Chat[1].Type; } set { _Setting.Chat[1].Type = value; } }
        [Category("設定 3")]
        [DisplayName("3a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search2 { get { return _Setting.Chat[2].Search; } set { _Setting.Chat[2].Search = value; } }
        [Category("設定 3")]
        [DisplayName("3b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace2 { get { return _Setting.Chat[2].Replace; } set { _Setting.Chat[2].Replace = value; } }
        [Category("設定 3")]
        [DisplayName("3c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed2 { get { return _Setting.Chat[2].Speed; } set { _Setting.Chat[2].Speed = value; } }
        [Category("設定 3")]
        [DisplayName("3d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume2 { get { return _Setting.Chat[2].Volume; } set { _Setting.Chat[2].Volume = value; } }
        [Category("設定 3")]
        [DisplayName("3e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type2 { get { return _Setting.Chat[2].Type; } set { _Setting.Chat[2].Type = value; } }

        [Category("設定 4")]
        [DisplayName("4a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search3 { get { return _Setting.Chat[3].Search; } set { _Setting.Chat[3].Search = value; } }
        [Category("設定 4")]
        [DisplayName("4b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace3 { get { return _Setting.Chat[3].Replace; } set { _Setting.Chat[3].Replace = value; } }
        [Category("設定 4")]
        [DisplayName("4c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed3 { get { return _Setting.Chat[3].Speed; } set { _Setting.Chat[3].Speed = value; } }
        [Category("設定 4")]
        [DisplayName("4d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume3 { get { return _Setting.Chat[3].Volume; } set { _Setting.Chat[3].Volume = value; } }
        [Category("設定 4")]
        [DisplayName("4e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type3 { get { return _Setting.Chat[3].Type; } set { _Setting.Chat[3].Type = value; } }

        [Category("設定 5")]
        [DisplayName("5a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search4 { get { return _Setting.Chat[4].Search; } set { _Setting.Chat[4].Search = value; } }
        [Category("設定 5")]
        [DisplayName("5b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace4 { get { return _Setting.Chat[4].Replace; } set { _Setting.Chat[4].Replace = value; } }
        [Category("設定 5")]
        [DisplayName("5c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed4 { get { return _Setting.Chat[4].Speed; } set { _Setting.Chat[4].Speed = value; } }
        [Category("設定 5")]
        [DisplayName("5d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume4 { get { return _Setting.Chat[4].Volume; } set { _Setting.Chat[4].Volume = value; } }
        [Category("設定 5")]
        [DisplayName("5e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type4 { get { return _Setting.Chat[4].Type; } set { _Setting.Chat[4].Type = value; } }

        [Category("設定 6")]
        [DisplayName("6a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search5 { get { return _Setting.Chat[5].Search; } set { _Setting.Chat[5].Search = value; } }
        [Category("設定 6")]
        [DisplayName("6b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace5 { get { return _Setting.Chat[5].Replace; } set { _Setting.Chat[5].Replace = value; } }
        [Category("設定 6")]
        [DisplayName("6c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed5 { get { return _Setting.Chat[5].Speed; } set { _Setting.Chat[5].Speed = value; } }
        [Category("設定 6")]
        [DisplayName("6d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume5 { get { return _Setting.Chat[5].Volume; } set { _Setting.Chat[5].Volume = value; } }
        [Category("設定 6")]
        [DisplayName("6e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type5 { get { return _Setting.Chat[5].Type; } set { _Setting.Chat[5].Type = value; } }

        [Category("設定 7")]
        [DisplayName("7a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search6 { get { return _Setting.Chat[6].Search; } set { _Setting.Chat[6].Search = value; } }
        [Category("設定 7")]
        [DisplayName("7b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace6 { get { return _Setting.Chat[6].Replace; } set { _Setting.Chat[6].Replace = value; } }
        [Category("設定 7")]
        [DisplayName("7c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed6 { get { return _Setting.Chat[6].Speed; } set { _Setting.Chat[6].Speed = value; } }
        [Category("設定 7")]
        [DisplayName("7d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume6 { get { return _Setting.Chat[6].Volume; } set { _Setting.Chat[6].Volume = value; } }
        [Category("設定 7")]
        [DisplayName("7e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type6 { get { return _Setting.Chat[6].Type; } set { _Setting.Chat[6].Type = value; } }

        [Category("設定 8")]
        [DisplayName("8a) 検索文字列(正規表現)")]
        [Description("ここで指定した正規表現文字列にマッチした行を読み上げます。")]
        public string Search7 { get { return _Setting.Chat[7].Search; } set { _Setting.Chat[7].Search = value; } }
        [Category("設定 8")]
        [DisplayName("8b) 置換文字列(正規表現)")]
        [Description("検索でマッチした行を、ここで指定した文字列で置換してから読み上げます。無指定の場合は置換しません。")]
        public string Replace7 { get { return _Setting.Chat[7].Replace; } set { _Setting.Chat[7].Replace = value; } }
        [Category("設定 8")]
        [DisplayName("8c) 速度")]
        [Description("読み上げの速度を 50 から 200 で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Speed7 { get { return _Setting.Chat[7].Speed; } set { _Setting.Chat[7].Speed = value; } }
        [Category("設定 8")]
        [DisplayName("8d) 音量")]
        [Description("読み上げの音量を 0 から 100 の数字で指定してください。-1 を指定するとデフォルトの設定を使います。")]
        public int Volume7 { get { return _Setting.Chat[7].Volume; } set { _Setting.Chat[7].Volume = value; } }
        /// <summary>
        /// Chat[7] is the last index CHAT_MAX allows.
        /// </summary>
        [Category("設定 8")]
        [DisplayName("8e) 声質")]
        [Description("声のタイプを 1 以上の数値で指定してください。0 を指定するとデフォルトの設定を使います。")]
        public int Type7 { get { return _Setting.Chat[7].Type; } set { _Setting.Chat[7].Type = value; } }
        #endregion
      } // SBase
    } // SettingFormData_LogFile
  } // Plugin_LogFile
}
