/*
 * Shows the directory tree under a watched folder and keeps it up to date through a
 * FileSystemWatcher. SetMonitorPath starts the watcher and builds the tree once. After that, the
 * created, deleted and renamed events change single nodes, which they find through FindNode, using
 * the relative paths in the events. `_hierarchy` limits the depth both when the tree is built and
 * when created directories are added. Double clicks on a node's checkbox image are swallowed in
 * WndProc.
 */
using System;
using System.Windows.Forms;
using IO=System.IO;
using System.Linq;
using IContainer = System.ComponentModel.IContainer;

namespace Checkmates.Controls
{
    public class TreeViewEx: TreeView
    {
        /// <summary>
        /// Search state shared by FindNode and FindNodeChild: `_path` holds the split path and
        /// `_num` holds the index of the part being matched.
        /// </summary>
        private int _num;
        private string[] _path;
        private IO.FileSystemWatcher _fsw;
        /// <summary>
        /// A negative value means the depth has no limit. A value of N shows N+1 levels of
        /// directories.
        /// </summary>
        private int _hierarchy;

        //WindowsメッセージID
        private const int WM_LBUTTONDBLCLK = 0x0203;

        private IContainer components;

        public TreeViewEx()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false if the folder does not exist or if setting up the watcher fails. In that
        /// case an error box has already been shown.
        /// </summary>
        public bool SetMonitorPath (string path, int hierarchy = -1)
        {
            if (IO.Directory.Exists(path) == false)
            {
                return false;
            }

            _hierarchy = hierarchy;

            try
            {
                // ツリーを読み込み
                _fsw = new IO.FileSystemWatcher(path);
                _fsw.NotifyFilter = (IO.NotifyFilters.CreationTime
                                   | IO.NotifyFilters.LastWrite
                                   | IO.NotifyFilters.LastAccess
                                   | IO.NotifyFilters.DirectoryName
                                   | IO.NotifyFilters.Attributes);
                _fsw.IncludeSubdirectories = true;
                // Makes the watcher raise its events on this control's UI thread, so the handlers
                // can change nodes directly.
                _fsw.SynchronizingObject = this;
                _fsw.Created += new IO.FileSystemEventHandler(OnCreated_MonitoringPath);
                _fsw.Changed += new IO.FileSystemEventHandler(OnChanged_MonitoringPath);
                _fsw.Deleted += new IO.FileSystemEventHandler(OnDeleted_MonitoringPath);
                _fsw.Renamed += new IO.RenamedEventHandler(OnRenamed_MonitoringPath);
                _fsw.EnableRaisingEvents = true;
                // The tree is built after events are enabled, and in the same call.
                UpdateMonitoringPath();
            }
            catch (Exception ex)
            {
                Common.MessageBoxEx(ex, "");
                return false;
            }

            return true;
        }


        protected virtual void OnCreated_MonitoringPath(object sender, IO.FileSystemEventArgs e)
        {
            // e.Name is relative to the watched folder. For "a\\b" the parent is "a"; for "a" it
            // is empty, which means a new top-level node.
            string path = IO.Path.GetDirectoryName(e.Name);
            if (String.IsNullOrEmpty(path))
            {
                // ルートパスにディレクトリを作成
                base.Nodes.Add(new TreeNode(IO.Path.GetFileName(e.Name)));
                return;
            }

            // 対象ノードに追加
            var node = this.FindNode(path);
            // Adds nothing if the parent is not shown, or if it is already at the deepest allowed
            // level. For example, with `_hierarchy` 1, a parent at Level 1 gets no children.
            if (node == null || (_hierarchy >= 0 && node.Level >= _hierarchy))
            {
                return;
            }
            node.Nodes.Add(new TreeNode(IO.Path.GetFileName(e.Name)));

        }
        protected virtual void OnChanged_MonitoringPath(object sender, IO.FileSystemEventArgs e)
        {
        }
        protected virtual void OnDeleted_MonitoringPath(object sender, IO.FileSystemEventArgs e)
        {
            // Removing the node also removes its whole subtree.
            var node = this.FindNode(e.Name);
            if ( node == null)
            {
                return;
            }
            node.Remove();
        }
        protected virtual void OnRenamed_MonitoringPath(object sender, IO.RenamedEventArgs e)
        {
            // Only the text changes, so the node keeps its children and its position.
            var node = this.FindNode(e.OldName);
            if (node == null)
            {
                return;
            }
            node.Text = IO.Path.GetFileName(e.Name);
        }

        // ノード情報を取得
        protected void UpdateMonitoringPath()
        {
            base.BeginUpdate();
            base.Nodes.Clear();
            // Top-level folders start at depth 0.
            UpdateMonitoringPath(_fsw.Path, base.Nodes);
            if (Nodes.Count > 0)
            {
                base.ExpandAll();
                base.Nodes[0].EnsureVisible();
            }
            base.EndUpdate();

        }
        private void UpdateMonitoringPath(string path, TreeNodeCollection nodes, int hierarchy = 0)
        {
            // Checks the depth and then increases it. With `_hierarchy` 0, the top-level call
            // passes (0 > 0 is false) and its children are called with 1, so only the first level
            // is listed.
            if (_hierarchy >= 0)
            {
                // 階層を制限
                if (hierarchy++ > _hierarchy)
                {
                    // 保存しない
                    return;
                }
            }

            // ディレクトリ取得
            var dir = new IO.DirectoryInfo(path);

            // ディレクトリ情報登録
            foreach (var info in dir.GetDirectories().OrderBy(T => T.CreationTime))
            {
                // Directories are added oldest first, by creation time. Directories created later
                // are appended at the end by OnCreated.
                var node = new TreeNode(info.Name);
                nodes.Add(node);   // ここでNodesに登録
                UpdateMonitoringPath(IO.Path.Combine(path, info.Name), node.Nodes, hierarchy);
            }
        }

        // 指定パスのノード情報を取得
        public TreeNode FindNode(string path)
        {
            // The path is split on backslashes, to match the relative names that the watcher
            // reports.
            _path = path.Split('\\');
            if (_path.Length == 0)
            {
                return null;
            }

            _num = 0;
            return FindNodeChild(Nodes);
        }

        private TreeNode FindNodeChild(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                // Takes the first node at each level whose text matches, and does not try its
                // siblings if the search fails deeper down. For example, for "a\\b", "a" is
                // matched, `_num` becomes 1 and the search goes into the children of "a" for "b".
                if (node.Text == _path[_num])
                {
                    if ((_num += 1) < _path.Length)
                    {
                        return FindNodeChild(node.Nodes);
                    }
                    return node;
                }
            }

            return null;

        }

        // メッセージの横取りをするメソッド
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_LBUTTONDBLCLK:
                    {
                        // マウスの位置情報を取得
                        var m_pos = this.PointToClient(Cursor.Position);
                        // ノードのチェック状態表示部分ならば
                        if (HitTest(m_pos).Location == TreeViewHitTestLocations.StateImage)
                        {
                            // The double click is not passed to the base control, so a double
                            // click on the checkbox image does not expand or collapse the node.
                            m.Result = IntPtr.Zero;
                            return;
                            // 開くノード部分のダブルクリックも処理も渡さない
                        }
                        break;
                    }
            }

            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
