/*
 * Shows three linked lists of folder contents: exams, then the classes in the chosen exam, then
 * the bottom layer's data for the chosen class. Each layer raises EvChanged when its listing
 * changes, and that handler refills the matching grid. A selection in one grid sets the
 * LayerPosition of the layer below by combining paths, so choices cascade downwards from
 * Common.WorkOmrPath.
 */
using System.IO;
using System.Windows.Forms;
using Checkmates.Navigator.Base;
using Checkmates.Navigator.Core;

namespace Checkmates.Navigator
{
    /// <summary>
    /// ナビゲーター(試験・クラス・教科の一覧)
    /// </summary>
    public partial class Navigator : Form
    {
        LvTop TopLayer { get; set; }
        LvMiddle MiddleLayer { get; set; }
        LvBottom BottomLayer { get; set; }

        public Navigator()
        {
            InitializeComponent();

            // 各レイヤはフォルダを監視し、変わると一覧を作り直す
            BottomLayer = new LvBottom("", this);
            BottomLayer.EvChanged += (s, e) => dgvBottom.DataSource = BottomLayer.Get().Item2;
            MiddleLayer = new LvMiddle("", this);
            MiddleLayer.EvChanged += (s, e) => Fill(dgvMiddle, MiddleLayer);
            TopLayer = new LvTop("", this);
            TopLayer.EvChanged += (s, e) => Fill(dgvTop, TopLayer);
            // Set only after all three layers and their handlers exist, since the selection
            // handlers write to the lower layers' positions.
            TopLayer.LayerPosition = Common.WorkOmrPath;
        }

        /// <summary>
        /// 一覧を作り直し、選んでいた名前(無ければ先頭)を選び直す
        /// </summary>
        void Fill(DataGridView dgv, Layer layer)
        {
            var selected = dgv.CurrentRow?.Cells[0].Value;
            dgv.Rows.Clear();
            foreach (var key in layer.Get().Item2.Keys)
            {
                // 名前を入れてから追加する(追加時に先頭行が選ばれるため)
                var row = new DataGridViewRow();
                row.CreateCells(dgv, key);
                dgv.Rows.Add(row);
                if (key.Equals(selected)) dgv.CurrentCell = row.Cells[0];
            }
            // Falls back to the first row when the old name is gone, e.g. old selection B with new
            // keys A and C selects A; an empty list leaves no selection.
            if (dgv.CurrentRow == null && dgv.Rows.Count > 0) dgv.CurrentCell = dgv.Rows[0].Cells[0];
        }

        private void dgvTop_SelectionChanged(object sender, System.EventArgs e)
        {
            if (dgvTop.CurrentRow != null)
                MiddleLayer.LayerPosition = Path.Combine(TopLayer.LayerPosition, (string)dgvTop.CurrentRow.Cells[0].Value);
        }

        private void dgvMiddle_SelectionChanged(object sender, System.EventArgs e)
        {
            if (dgvMiddle.CurrentRow != null)
                BottomLayer.LayerPosition = Path.Combine(MiddleLayer.LayerPosition, (string)dgvMiddle.CurrentRow.Cells[0].Value);
        }
    }
}
