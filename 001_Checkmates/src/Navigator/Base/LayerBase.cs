using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GeneralClass;

namespace Checkmates.Navigator.Base;

/// <summary>
/// ファイルシステムクラス
/// </summary>
internal class FileSystem
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FileSystem()
    {
    }

    /// <summary>
    /// レイヤを移行させる
    /// </summary>
    public string LayerPosition
    {
        // Empty means unset. Watching and listing are skipped while the position is empty.
        get { return folderPosition; }
        set
        {
            // Setting the same path again does nothing, so no extra watcher or list rebuild
            // happens.
            if (folderPosition == value) return;
            // The old watcher is disposed, so it raises no more events for the old folder.
            fsw?.Dispose();
            fsw = null;
            folderPosition = value;
            // dirList must be set before UpdateList, which enumerates it.
            dirList = new System.IO.DirectoryInfo(folderPosition);
            UpdateList();
            SetupFsw();
        }
    }

    /// <summary>
    /// フォルダの現在地
    /// </summary>
    private string folderPosition = "";

    /// <summary>
    /// 監視セットアップ
    /// </summary>
    private protected void SetupFsw()
    {
        // An empty position would make the FileSystemWatcher constructor throw.
        if (LayerPosition == "") return;

        // A watcher made before (by the setter, before syncObj was given) is replaced.
        fsw?.Dispose();
        // Only direct children are watched. With a Control set as SynchronizingObject, handlers
        // run on the UI thread. Last access is not watched: listing the folders here would
        // itself raise it and refresh again without end.
        fsw = new FileSystemWatcher(dirList.FullName)
        {
            NotifyFilter = NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.LastWrite |
                           NotifyFilters.CreationTime,
            IncludeSubdirectories = false,
            SynchronizingObject = syncObj
        };
        fsw.Created += fsw_Changed;
        fsw.Changed += fsw_Changed;
        fsw.Deleted += fsw_Changed;
        fsw.Renamed += fsw_Changed;
        fsw.EnableRaisingEvents = true;
    }

    /// <summary>
    /// 変更検知リスナ
    /// </summary>
    /// <param name="source">発火元</param>
    /// <param name="e">引数</param>
    private void fsw_Changed(object source, FileSystemEventArgs e)
    {
        switch (e.ChangeType)
        {
            case WatcherChangeTypes.Changed:
                GeneralClass.TraceTextWriter.TraceWithTimeStamp(
                    "Navigator.Base.FileSystem Changed! @ " + LayerPosition);
                break;
            case WatcherChangeTypes.Created:
                GeneralClass.TraceTextWriter.TraceWithTimeStamp(
                    "Navigator.Base.FileSystem Created! @ " + LayerPosition);
                break;
            case WatcherChangeTypes.Deleted:
                GeneralClass.TraceTextWriter.TraceWithTimeStamp(
                    "Navigator.Base.FileSystem Deleted! @ " + LayerPosition);
                break;
            case WatcherChangeTypes.Renamed:
                GeneralClass.TraceTextWriter.TraceWithTimeStamp(
                    "Navigator.Base.FileSystem Renamed! @ " + LayerPosition);
                break;
            // A combined flag value does not occur for single events. It falls through to the
            // refresh below like any other change.
            case WatcherChangeTypes.Created | WatcherChangeTypes.Deleted:
                break;
        }

        // DirectoryInfo caches its state, so it is refreshed before the subfolders are listed
        // again.
        dirList.Refresh();
        UpdateList();
    }

    /// <summary>
    /// ファイルシステムのFile監視オブジェクト
    /// </summary>
    private protected System.IO.DirectoryInfo dirList;

    /// <summary>
    /// ファイルシステムの監視オブジェクト
    /// </summary>
    private FileSystemWatcher fsw;

    /// <summary>
    /// 選択リスト
    /// </summary>
    private protected Dictionary<string, string> layerList
    {
        get;
        set;
    }

    /// <summary>
    /// リストを更新する
    /// </summary>
    private protected void UpdateList()
    {
        if (LayerPosition == "") return;

        // The dictionary is rebuilt rather than patched. Keys are folder names, ordered by
        // creation time, and values are empty.
        layerList = new Dictionary<string, string>();
        foreach (var d in from d in dirList.GetDirectories()
                 orderby d.CreationTime
                 select d)
        {
            layerList.Add(d.Name, "");
        }

        // Listeners are notified on every rebuild, even when nothing visible changed.
        OnChanged(GenericEventArgs.Create<string>(""));
    }

    /// <summary>
    /// ファイルシステムの同期オブジェクト
    /// </summary>
    private protected Control syncObj;

    /// <summary>
    /// 監視イベントハンドラ
    /// </summary>
    protected internal event EventHandler<GenericEventArgs<string>> EvChanged;

    /// <summary>
    /// 検知イベント呼び元
    /// </summary>
    /// <param name="e"></param>
    private void OnChanged(GenericEventArgs<string> e)
    {
        GeneralClass.TraceTextWriter.TraceWithTimeStamp("Navigator.Base.FileSystem Changed! @ " + LayerPosition);
        EventExt.Run(EvChanged, this, e);
    }
}

/// <summary>
/// レイヤクラス
/// </summary>
internal class Layer : FileSystem
{
    /// <summary>
    /// The setter already runs SetupFsw and UpdateList, but syncObj is still null at that point.
    /// Calling SetupFsw again after assigning syncObj gives a watcher bound to the control.
    /// </summary>
    protected internal Layer(string layerPosition, Control obj)
    {
        LayerPosition = layerPosition;
        syncObj = obj;
        SetupFsw();
        UpdateList();
    }

    /// <summary>
    /// 一覧取得処理
    /// </summary>
    protected internal (bool, Dictionary<string, string>) Get()
    {
        // The flag is always true. The dictionary is null only if the position is empty.
        return (true, layerList);
    }

    /// <summary>
    /// 登録処理
    /// </summary>
    /// <param name="name">登録名称</param>
    /// <returns>true:成功、false:失敗</returns>
    protected internal bool Add(string name)
    {
        return true;
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    /// <param name="nameOld">旧名称</param>
    /// <param name="nameNew">新名称</param>
    /// <returns>true:成功、false:失敗</returns>
    protected internal bool Update(string nameOld, string nameNew)
    {
        return true;
    }

    /// <summary>
    /// 削除処理
    /// </summary>
    /// <param name="name">削除対象</param>
    /// <returns>true:成功、false:失敗</returns>
    protected internal bool Remove(string name)
    {
        return true;
    }

    /// <summary>
    /// コンボを更新する
    /// </summary>
    /// <param name="cmb">対象コンボ名</param>
    protected internal void UpdateCombo(ComboBox cmb, BindingSource bind)
    {
        // Sorting is turned off because a sorted ComboBox cannot take a DataSource. It also keeps
        // the creation-time order.
        cmb.Sorted = false;
        cmb.DataSource = bind;
        // The display and value members match the Key and Value properties of the bound pairs.
        cmb.DisplayMember = @"Key";
        cmb.ValueMember = @"Value";
    }
}
