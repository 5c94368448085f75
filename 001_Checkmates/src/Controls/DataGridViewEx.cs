/*
 * Lets one checkbox click set the same value in several rows at once. `_selectedRows` keeps a copy
 * of the rows the user selected with Shift or Ctrl held. A plain click on a checkbox would
 * normally reduce the selection to one row, so the selection handler selects the stored rows again
 * whenever the clicked row is one of them. The click and dirty-state handlers then write the
 * clicked cell's new value into that column of every stored row.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using IContainer = System.ComponentModel.IContainer;

namespace Checkmates.Controls
{
    public class DataGridViewEx : DataGridView
    {
        private IContainer components;

        public DataGridViewEx()
        {
            InitializeComponent();

            // Turns automatic sizing off, so column widths, row heights and the header height stay
            // as they are set.
            this.DoubleBuffered              = true;
            this.AutoSizeColumnsMode         = DataGridViewAutoSizeColumnsMode.None;
            this.AutoSizeRowsMode            = DataGridViewAutoSizeRowsMode.None;
            this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        }


        // チェックボックスでの同時操作対応
        readonly List<DataGridViewRow> _selectedRows = new List<DataGridViewRow>();

        /// <summary>
        /// Commits the edit at once, so the checkbox's new value is already in Value when it is
        /// copied to the other stored rows.
        /// </summary>
        private void DataGridViewEx_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // チェックボックスの状態が変化で起動
            if (base.IsCurrentCellDirty)
            {
                // 編集を確定
                base.CommitEdit(DataGridViewDataErrorContexts.Commit);

                // A row outside the stored group changes only its own cell.
                if (_selectedRows.Any(a => a == base.CurrentRow) == false)
                {
                    return;
                }

                // セル運び
                if (base.CurrentCell == null)
                {
                    return;
                }

                // チェックボックスセルに限定
                if ((base.CurrentCell is DataGridViewCheckBoxCell) == false)
                {
                    return;
                }

                // 選択行のセルへ内容をセット
                foreach (var row in _selectedRows)
                {
                    // The value goes to the clicked column of each row.
                    row.Cells[base.CurrentCell.ColumnIndex].Value = base.CurrentCell.Value;
                    row.Selected = true; // チェック作業用選択状態表示
                }
            }
        }

        /// <summary>
        /// Plain clicks only restore or drop the stored group. The list is filled only when Shift
        /// or Ctrl is held, except for Ctrl on a checkbox cell.
        /// </summary>
        private void DataGridViewEx_SelectionChanged(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) != Keys.Shift &&
                (Control.ModifierKeys & Keys.Control) != Keys.Control)
            {
                // チェックボックスを選択
                if (base.CurrentCell is DataGridViewCheckBoxCell)
                {
                    // A plain click on a checkbox outside the group starts fresh with no group.
                    if (_selectedRows.Any(a => a == CurrentRow) == false)
                    {
                        _selectedRows.Clear();
                        return;
                    }

                    // 保存データ
                    foreach (var dataGridViewRow in _selectedRows)
                    {
                        // A row that has been removed from the grid has Index -1 and cannot be
                        // selected.
                        if (dataGridViewRow.Index < 0)
                        {
                            continue;
                        }

                        dataGridViewRow.Selected = true;
                    }
                }
                else
                {
                    _selectedRows.Clear();
                }
                return;
            }

            // Ctrl on a checkbox keeps the group as it is, and the row's highlight shows whether
            // it belongs to the group.
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control &&
                (base.CurrentCell is DataGridViewCheckBoxCell) )
            {
                // Ctrl+クリックで行の状態を変更
                base.CurrentRow.Selected = _selectedRows.Any(a => a == base.CurrentRow);
                return;
            }

            // 保存データ
            _selectedRows.Clear();
            // Takes a fresh copy of the selection, so later clicks cannot change the stored group.
            foreach (DataGridViewRow dataGridViewRow in base.SelectedRows)
            {
                _selectedRows.Add(dataGridViewRow);
            }
        }

        /// <summary>
        /// Sends double clicks through the single-click path, so a quick second click also flips
        /// the checkbox.
        /// </summary>
        private void DataGridViewEx_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewEx_CellContentClick(sender, e);
        }

        private void DataGridViewEx_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            // チェックボックスセルのみ
            if ((base.CurrentRow.Cells[e.ColumnIndex] is DataGridViewCheckBoxCell) == false)
            {
                return;
            }

            // A value never set (null or DBNull) counts as unchecked.
            var value = !(base.CurrentRow.Cells[e.ColumnIndex].Value as bool? ?? false);
            // Every row gets the value that is the inverse of the clicked row's old value. For
            // example, if the clicked cell was false, every stored row becomes true, whatever it
            // held before.
            if (_selectedRows.Count == 0)
            {
                // 選択された行がない場合は対象行だけを反転
                base.CurrentCell.Value = value;
            }
            else
            {
                //選択された行に対してセルを反転
                foreach (var TempRow in _selectedRows)
                {
                    TempRow.Cells[e.ColumnIndex].Value = value;
                }
            }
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
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // DataGridViewEx
            // 
            this.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(DataGridViewEx_CellContentClick);
            this.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(DataGridViewEx_CellContentDoubleClick);
            this.CurrentCellDirtyStateChanged += new System.EventHandler(DataGridViewEx_CurrentCellDirtyStateChanged);
            this.SelectionChanged += new System.EventHandler(DataGridViewEx_SelectionChanged);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
