/*
 * Turns each image's read ranks into mark files for one job folder. RunJob reads Read.omr for the
 * sheet name and loads the matching OMR_<sheet>.ini from Common.RootPath for its blocks. For every
 * .jpg it reads the .txt of the same name and runs each block's ranks through ModifyOmr with the
 * common thresholds. The joined results are written as a .mak beside the image, and the grid lists
 * each image with its state and a short mark summary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Checkmates.Misc;
using Checkmates.Reader;
using Checkmates.Reader.File;
using GeneralClass;

namespace Checkmates
{
    /// <summary>
    /// イメージ処理画面（読み取ったランク(.txt)を閾値でマーク(.mak)にする）
    /// </summary>
    public partial class ImageProcess : Form
    {
        public MainMenu mMenu;

        public ImageProcess()
        {
            InitializeComponent();
            Tag = "イメージ処理";
        }

        private void ImageProcess_Load(object sender, EventArgs e)
        {
            // 試験\クラス\科目 の3階層を表示
            treeViewEx1.SetMonitorPath(Common.WorkOmrPath, 2);
        }

        /// <summary>
        /// 結果一覧の表示・非表示（一括処理では非表示）
        /// </summary>
        public void DisplayDataGridView(bool flag)
        {
            dataGridView1.Visible = flag;
        }

        /// <summary>
        /// 「処理開始」：選択した科目を処理する
        /// </summary>
        private void btnProcess_Click(object sender, EventArgs e)
        {
            // On null no job is processed.
            var jobFolder = Common.SelectedJobFolder(treeViewEx1, "処理する");
            if (jobFolder == null) return;
            if (!RunJob(jobFolder))
            {
                MessageBox.Show(Path.GetFileName(jobFolder) + "の処理ができませんでした。\nRead.omrと帳票定義を確認して下さい。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 業務フォルダの各画像の.txt（セルのランク）から.mak（マーク0/1）を作る
        /// </summary>
        /// <param name="jobFolder">業務フォルダ（Read.omrのあるフォルダ）</param>
        /// <returns>成功：true</returns>
        internal bool RunJob(string jobFolder)
        {
            // Cleared per run so the grid shows only this folder's images.
            dataGridView1.Rows.Clear();

            var omr = OmrFile.GetOmr(Path.Combine(jobFolder, "Read.omr"));
            if (omr == null) return false;
            // 項目（BLOCKn=.txtの行番号）
            var ini = new OmrConfigIniFile().GetOmrConfigIni(Path.Combine(Common.RootPath, "OMR_" + omr.SheetName + ".ini"));
            if (ini == null) return false;

            try
            {
                foreach (var jpg in Directory.GetFiles(jobFolder, "*.jpg").OrderBy(o => o))
                {
                    // Images without a .txt are listed as unread and skipped rather than failing
                    // the job.
                    var ranks = FileReader.Read(Path.ChangeExtension(jpg, "txt"));
                    if (ranks == null)
                    {
                        dataGridView1.Rows.Add(Path.GetFileName(jpg), "未読取", "");
                        continue;
                    }

                    var mak = new StringBuilder();
                    var marks = new List<string>();
                    // One ModifyOmr per image, cleared for each block, so ranks from one block
                    // never carry into the next.
                    var modify = new ModifyOmr(Common.閾値, Common.差分閾値);
                    foreach (var block in ini.Blocks)
                    {
                        modify.Clear();
                        // Each block lists row indices into the .txt; an index past its end throws
                        // and the catch ends the job with false.
                        foreach (var i in block) modify.Add(ranks[i]);
                        var result = modify.Calculate();
                        mak.Append(result);
                        // Keeps the last character of each non-empty result line, giving one
                        // string per block; blocks are space-separated in the grid.
                        marks.Add(string.Concat(result.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)
                            .Select(s => s.Substring(s.Length - 1))));
                    }
                    // A failed write stops the whole job; rows already listed remain.
                    if (!FileReader.Write(Path.ChangeExtension(jpg, "mak"), mak.ToString())) return false;
                    dataGridView1.Rows.Add(Path.GetFileName(jpg), "済", string.Join(" ", marks));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only traced here; the user learns of the failure from the
                // caller's warning.
                TraceTextWriter.TraceWithExStack(ex, "ImageProcess.RunJob " + jobFolder);
                return false;
            }
            return true;
        }
    }
}
