/*
 * Lets the user pick a job folder in the tree, turns each sheet's .mak mark file into a .dat file
 * of item values plus personal data and status, and shows every .dat in that folder as one
 * editable grid row. RunJob calls LoadJob first, because MakeDat, MakeJudge, WriteDat and ShowDat
 * all read the settings, field definitions, answer lines and roster that LoadJob stores in fields.
 * Each row's Tag holds that row's List<Dat>; editing an item cell updates the list, recomputes
 * personal data and status, recolors the row and rewrites its .dat. The mLoading flag keeps
 * programmatic cell writes from being saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Checkmates.Entity;
using Checkmates.Misc;
using Checkmates.Output.Excel;
using Checkmates.Reader;
using Checkmates.Reader.Composite;
using Checkmates.Reader.File;

namespace Checkmates
{
    /// <summary>
    /// データ精査画面（シートごとの.makを項目の値に変換して.datに保存し、確認・修正する）
    /// </summary>
    /// <remarks>
    /// .datの形式（シートごとに1ファイル、.makと同じ名前、Shift_JIS、FileReader.WriteAllLinesで書く）
    ///   1行目：イメージファイル名,取り込み日時,認識日時,状態,学年,クラス,番号,コード,氏名,しめい
    ///          （グリッドの ImageFile,ImportDate,RecognizeDate,Status,Grade,Class,ID,Code,StudentMainName,StudentSubName）
    ///   2行目以降：OMR_&lt;帳票&gt;.iniのTITLE順（= .ansの行順）に1項目1行
    ///          &lt;項目名&gt;=&lt;値&gt;,&lt;X&gt;,&lt;Y&gt;
    ///          値：FIELD_&lt;帳票&gt;.iniの出力方式で変換したマーク。複数マークは「:」区切り（.ansの正答と同じ）、
    ///              マークなしは空。X,Y：項目のDISP位置（Entity.Dat.Pos）。
    ///   ノーマーク・ダブルマーク・範囲外は値とFIELDの設定から判定し、表示時に色付けする。
    /// .makの形式（イメージ処理が書く）：BLOCK順に1セル1行「&lt;行&gt;行&lt;列&gt;列:0|1」。BLOCKnの番号がその行番号（0始まり）。
    /// </remarks>
    public partial class DataCheck : Form
    {
        public MainMenu mthis;

        // 表の固定列（DataReviewOutputが名前で読む）
        private static readonly string[] HeaderColumns =
            { "ImageFile", "ImportDate", "RecognizeDate", "Status", "Grade", "Class", "ID", "Code", "StudentMainName", "StudentSubName" };
        /// <summary>
        /// Paired with HeaderColumns by index in ShowDat, so both arrays must keep the same length
        /// and order; item columns start right after them, at index HeaderColumns.Length (10).
        /// </summary>
        private static readonly string[] HeaderTexts =
            { "イメージファイル名", "取り込み日時", "認識日時", "状態", "学年", "クラス", "番号", "コード", "氏名", "しめい" };

        // 精査中の業務
        private string mJobFolder;
        /// <summary>
        /// Titles, Blocks and Disps are all indexed by the same item number k, so the k-th Dat,
        /// grid item column and .dat line all refer to Titles[k].
        /// </summary>
        private OmrConfigIni mOmrConfigIni;
        /// <summary>
        /// Looked up by the second entry of a title in GetFieldData.
        /// </summary>
        private Field mField;
        /// <summary>
        /// Raw answer-file lines, kept because PersonalIDInfo reads them again on every MakeJudge
        /// call.
        /// </summary>
        private string[] mAnsLines;
        /// <summary>
        /// Keyed by the first field of an answer line; CellBeginEdit looks it up by column header
        /// text, so a match needs that field to equal the title name.
        /// </summary>
        private Dictionary<string, string> mCorrectAnswers;
        /// <summary>
        /// Roster by ID; an empty roster turns off the "名簿なし" status in MakeJudge.
        /// </summary>
        private Dictionary<string, IdName> mIdNameMap;
        // 表を作成中は値変更を保存しない
        private bool mLoading;

        public DataCheck()
        {
            InitializeComponent();
            Tag = "データ精査";
        }

        private void DataCheck_Load(object sender, EventArgs e)
        {
            // 試験\クラス\科目 の3階層を表示
            treeViewEx1.SetMonitorPath(Common.WorkOmrPath, 2);
        }

        /// <summary>
        /// 表の表示／非表示（自動処理では非表示）
        /// </summary>
        public void DisplayDataGridView(bool flag)
        {
            dataGridView1.Visible = flag;
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            var jobFolder = Common.SelectedJobFolder(treeViewEx1, "精査する");
            if (jobFolder == null) return;
            // Any failure inside loading, conversion or writing surfaces only as this one warning
            // naming the folder.
            if (!RunJob(jobFolder))
            {
                MessageBox.Show(Path.GetFileName(jobFolder) + "の精査ができませんでした。\nRead.omr、帳票定義、フィールド定義、正答ファイルを確認して下さい。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 業務フォルダの.makを.datにして表に表示する
        /// </summary>
        /// <returns>失敗：false</returns>
        internal bool RunJob(string jobFolder)
        {
            if (!LoadJob(jobFolder))
                return false;

            // Files are handled in sorted path order; the first MakeDat failure returns false,
            // leaving .dat files already written in place and the grid unchanged because ShowDat
            // is not reached.
            foreach (var mak in Directory.GetFiles(jobFolder, "*.mak").OrderBy(o => o))
            {
                var dat = Path.ChangeExtension(mak, "dat");
                // 修正済みの.datは.makが新しくならない限り作り直さない
                if (System.IO.File.Exists(dat) && System.IO.File.GetLastWriteTime(dat) >= System.IO.File.GetLastWriteTime(mak))
                    continue;
                if (!MakeDat(mak, dat))
                    return false;
            }

            // Shows every .dat in the folder, including ones skipped above and ones with no
            // matching .mak.
            ShowDat();
            return true;
        }

        /// <summary>
        /// Read.omrから帳票定義、フィールド定義、正答、名簿を読み込む
        /// </summary>
        private bool LoadJob(string jobFolder)
        {
            var omr = OmrFile.GetOmr(Path.Combine(jobFolder, "Read.omr"));
            if (omr == null)
                return false;
            // Each field is assigned as its load succeeds, so a later failure leaves earlier
            // fields from this job while mJobFolder and labelJob still describe the previous one.
            if ((mOmrConfigIni = new OmrConfigIniFile().GetOmrConfigIni(Path.Combine(Common.RootPath, "OMR_" + omr.SheetName + ".ini"))) == null)
                return false;
            if ((mField = FieldFile.GetField(Path.Combine(Common.RootPath, "FIELD_" + omr.SheetName + ".ini"))) == null)
                return false;
            if ((mAnsLines = FileReader.Read(Path.Combine(Common.RootPath, omr.AnsFileName))) == null)
                return false;
            // 項目名 → 正答（修正時の表示用）
            mCorrectAnswers = new Dictionary<string, string>();
            // Lines with fewer than two fields are skipped, and a repeated item name keeps the
            // value of its last line.
            foreach (var cs in mAnsLines.Select(s => s.Split(Common.CSVSeparator)).Where(w => w.Length > 1))
                mCorrectAnswers[cs[0]] = cs[1];

            // 名簿：Read.omrに指定があればそのファイル、なければ業務フォルダ直下の名簿
            mIdNameMap = string.IsNullOrEmpty(omr.NameMasterFile)
                ? RosterMaster.GetRosterMasterByFolder(jobFolder)
                : RosterMaster.GetRosterMasterByFile(Path.Combine(Common.RootPath, omr.NameMasterFile));

            // Set only after every load has succeeded.
            mJobFolder = jobFolder;
            labelJob.Text = jobFolder + "（" + omr.SheetName + "）";
            return true;
        }

        /// <summary>
        /// .makのマークを項目ごとの値にして.datに書く
        /// </summary>
        private bool MakeDat(string makFile, string datFile)
        {
            var marks = FileReader.Read(makFile);
            if (marks == null)
                return false;

            var dats = new List<Dat>();
            // Exactly one Dat is added per title, even when no cell is marked, keeping dats
            // aligned with Titles for WriteDat and GetFieldData.
            for (int k = 0; k < mOmrConfigIni.Titles.Count; k++)
            {
                var fieldData = GetFieldData(k);
                // BLOCKの番号が.makの行番号、マークされた選択肢の順番（0始まり）を値に変換する
                var values = new List<string>();
                // A title without a block gets an empty cell list, so its value becomes "".
                var cells = k < mOmrConfigIni.Blocks.Count ? mOmrConfigIni.Blocks[k] : new List<int>();
                for (int c = 0; c < cells.Count; c++)
                {
                    if (cells[c] < marks.Length && marks[cells[c]].Split(':').Last().Trim() == "1")
                        values.Add(ConvertMark(fieldData, c));
                }
                // Fewer than two DISP numbers yields position (0,0).
                var disp = k < mOmrConfigIni.Disps.Count ? mOmrConfigIni.Disps[k] : new List<int>();
                dats.Add(new Dat
                {
                    Pos = disp.Count >= 2 ? new System.Windows.Point(disp[0], disp[1]) : new System.Windows.Point(),
                    Value = string.Join(":", values)
                });
            }

            var imageFile = Path.ChangeExtension(makFile, "jpg");
            // A null judge makes MakeDat fail before any .dat is written.
            var judge = MakeJudge(Path.GetFileName(imageFile), dats);
            if (judge == null)
                return false;
            // The import date falls back to "" when the .jpg of the same name is missing; "/" in
            // these formats becomes the current culture's date separator.
            var importDate = System.IO.File.Exists(imageFile) ? System.IO.File.GetCreationTime(imageFile).ToString("yyyy/MM/dd HH:mm:ss") : "";
            var recognizeDate = System.IO.File.GetLastWriteTime(makFile).ToString("yyyy/MM/dd HH:mm:ss");
            // These three values are the first three header fields of the .dat.
            return WriteDat(datFile, new[] { Path.GetFileName(imageFile), importDate, recognizeDate }, judge, dats);
        }

        /// <summary>
        /// 選択肢の順番（0始まり）をフィールドの出力方式で値にする
        /// </summary>
        private static string ConvertMark(FieldData fieldData, int choice)
        {
            // A field missing from FIELD_<帳票>.ini gives 1-based numbers. A conversion list wins
            // only for choices within its count; later choices fall through to the output method.
            if (fieldData == null)
                return (choice + 1).ToString();
            // @で指定した変換ファイル（.cnv）があれば、その行を値にする
            if (choice < fieldData.OmrConvertList.Count)
                return (string)fieldData.OmrConvertList[choice];
            // Worked for choice 0 (first mark): "1桁数字0-9" gives "0", "2桁数字" gives "01", "英字(A-Z)"
            // gives "A" (choice 2 gives "C"), and "1桁数字1-9" or any unknown name gives "1".
            switch (fieldData.OmrOutputMethod)
            {
                case "1桁数字0-9":
                    return choice.ToString();
                case "2桁数字":
                    return (choice + 1).ToString("D2");
                case "英字(A-Z)":
                    return ((char)('A' + choice)).ToString();
                case "1桁数字1-9":
                default:
                    return (choice + 1).ToString();
            }
        }

        private FieldData GetFieldData(int item)
        {
            var title = mOmrConfigIni.Titles[item];
            // A title with only a name looks up the key ""; a failed lookup returns null, which
            // makes ConvertMark use 1-based numbers and CheckValue report no error.
            mField.FieldMap.TryGetValue(title.Count > 1 ? title[1] : "", out FieldData fieldData);
            return fieldData;
        }

        /// <summary>
        /// 値のチェック（ノーマーク・ダブルマーク・最大最小）
        /// </summary>
        /// <returns>正常：""、異常：エラー名</returns>
        private static string CheckValue(FieldData fieldData, string value)
        {
            // Only the first failing check is reported. Example: "3:5" with the double-mark check
            // off is not a number, so the range check passes it; "12" with min 1 and max 10 gives
            // "範囲外".
            if (fieldData == null)
                return "";
            if (fieldData.OmrNoMarkChcek && value == "")
                return "ノーマーク";
            if (fieldData.OmrDoubleMarkChcek && value.Contains(":"))
                return "ダブルマーク";
            if (fieldData.MinMaxCheck && double.TryParse(value, out double d) && (d < fieldData.MinValue || fieldData.MaxValue < d))
                return "範囲外";
            return "";
        }

        /// <summary>
        /// 学年・クラス・番号・コードと名簿の氏名、状態を求める
        /// </summary>
        private Judge MakeJudge(string imageFile, List<Dat> dats)
        {
            var info = new PersonalIDInfo();
            // Item values go in Titles order beside the answer lines; a false result returns null,
            // which stops MakeDat and skips saving an edit.
            if (!info.GetPersonalInfo(mAnsLines, new ArrayList(dats.Select(s => s.Value).ToList()), mIdNameMap))
                return null;

            var judge = new Judge();
            judge.Clear();
            judge.Grade = info.Grade;
            judge.Class = info.Class;
            judge.Id = info.Id;
            judge.Code = info.Code;
            judge.MainName = info.MainName;
            judge.SubName = info.SubName;

            // 設定によりIDはイメージファイル名から取る
            if (bool.TryParse(ConfigurationManager.AppSettings["AssignIdFromFileName"], out bool assignId) && assignId)
            {
                judge.Id = Path.GetFileNameWithoutExtension(imageFile);
                mIdNameMap.TryGetValue(judge.Id, out IdName idName);
                judge.MainName = idName?.MainName ?? "";
                judge.SubName = idName?.SubName ?? "";
            }

            // Item errors are deduplicated in first-seen order; items 1 and 3 with no mark and
            // item 5 with two give "ノーマーク・ダブルマーク". "名簿なし" applies only without item errors and
            // with a non-empty roster.
            var errors = dats.Select((s, k) => CheckValue(GetFieldData(k), s.Value)).Where(w => w != "").Distinct().ToList();
            if (errors.Count > 0)
                judge.Status = string.Join("・", errors);
            else if (mIdNameMap.Count > 0 && !mIdNameMap.ContainsKey(judge.Id))
                judge.Status = "名簿なし";
            else
                judge.Status = "正常";
            return judge;
        }

        private bool WriteDat(string datFile, string[] fileInfo, Judge judge, List<Dat> dats)
        {
            // Ten comma-joined fields in HeaderColumns order, which ShowDat reads back by
            // position.
            var lines = new List<string>
            {
                string.Join(",", fileInfo.Concat(new[] { judge.Status, judge.Grade, judge.Class, judge.Id, judge.Code, judge.MainName, judge.SubName }))
            };
            // Each item line is "<name>=<value>,<X>,<Y>", with the name taken from the same title
            // index as the Dat.
            for (int k = 0; k < dats.Count; k++)
                lines.Add(mOmrConfigIni.Titles[k][0] + "=" + dats[k].Value + "," + dats[k].Pos.X + "," + dats[k].Pos.Y);
            return FileReader.WriteAllLines(datFile, lines);
        }

        /// <summary>
        /// 業務フォルダの.datを表に表示する
        /// </summary>
        private void ShowDat()
        {
            // Raised before the rebuild so the CellValueChanged events caused by filling cells do
            // not rewrite .dat files.
            mLoading = true;
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            for (int i = 0; i < HeaderColumns.Length; i++)
            {
                dataGridView1.Columns.Add(HeaderColumns[i], HeaderTexts[i]);
                dataGridView1.Columns[i].ReadOnly = true;
            }
            // Item columns are named Item1, Item2… but show the title name, which CellBeginEdit
            // uses to find the answer.
            for (int k = 0; k < mOmrConfigIni.Titles.Count; k++)
                dataGridView1.Columns.Add("Item" + (k + 1), mOmrConfigIni.Titles[k][0]);

            foreach (var datFile in Directory.GetFiles(mJobFolder, "*.dat").OrderBy(o => o))
            {
                var lines = FileReader.Read(datFile);
                // Unreadable or empty .dat files get no row.
                if (lines == null || lines.Length == 0)
                    continue;
                // After the header line, each line gives its value from the second field and its
                // position from the third and fourth when both parse; anything else leaves (0,0).
                var dats = lines.Skip(1).Select(s => s.Split(Common.CSVSeparator)).Select(cs => new Dat
                {
                    Value = cs.Length > 1 ? cs[1] : "",
                    Pos = cs.Length > 3 && double.TryParse(cs[2], out double x) && double.TryParse(cs[3], out double y)
                        ? new System.Windows.Point(x, y) : new System.Windows.Point()
                }).ToList();

                var row = dataGridView1.Rows[dataGridView1.Rows.Add()];
                // This list, not the cells, is what ShowCheck checks and CellValueChanged edits
                // and writes back.
                row.Tag = dats;
                var header = lines[0].Split(',');
                // Missing header fields show as "".
                for (int i = 0; i < HeaderColumns.Length; i++)
                    row.Cells[i].Value = i < header.Length ? header[i] : "";
                for (int k = 0; k < dats.Count && k < mOmrConfigIni.Titles.Count; k++)
                    row.Cells[HeaderColumns.Length + k].Value = dats[k].Value;
                ShowCheck(row);
            }
            mLoading = false;
        }

        /// <summary>
        /// 異常な値のセルを色付けし、エラー名を表示する
        /// </summary>
        private void ShowCheck(DataGridViewRow row)
        {
            // Errors are recomputed from the Tag values on every call, so cell colors always
            // follow the latest edit.
            var dats = (List<Dat>)row.Tag;
            for (int k = 0; k < dats.Count && k < mOmrConfigIni.Titles.Count; k++)
            {
                var cell = row.Cells[HeaderColumns.Length + k];
                cell.ErrorText = CheckValue(GetFieldData(k), dats[k].Value);
                cell.Style.BackColor = cell.ErrorText == "" ? Color.Empty : Color.Pink;
            }
            // Any status other than "正常", including a combined error list or "名簿なし", is shown
            // pink.
            row.Cells["Status"].Style.BackColor = row.Cells["Status"].Value?.ToString() == "正常" ? Color.Empty : Color.Pink;
        }

        /// <summary>
        /// 修正した値を.datに保存する
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores programmatic writes, the header row (index -1) and the ten read-only fixed
            // columns.
            if (mLoading || e.RowIndex < 0 || e.ColumnIndex < HeaderColumns.Length)
                return;

            var row = dataGridView1.Rows[e.RowIndex];
            var dats = (List<Dat>)row.Tag;
            // Column 12 maps to item index 2; a column beyond the lines read from the .dat is
            // ignored.
            var k = e.ColumnIndex - HeaderColumns.Length;
            if (k >= dats.Count)
                return;
            // A cleared cell becomes "", which CheckValue treats as no mark.
            dats[k].Value = row.Cells[e.ColumnIndex].Value?.ToString() ?? "";

            // 番号などの修正も反映するため、個人情報と状態を求め直す
            var judge = MakeJudge(row.Cells["ImageFile"].Value.ToString(), dats);
            // On failure the edited value stays in the Tag and cell but is neither rechecked nor
            // saved.
            if (judge == null)
                return;
            // Writing these header cells raises CellValueChanged again; the flag makes those calls
            // return at once.
            mLoading = true;
            row.Cells["Status"].Value = judge.Status;
            row.Cells["Grade"].Value = judge.Grade;
            row.Cells["Class"].Value = judge.Class;
            row.Cells["ID"].Value = judge.Id;
            row.Cells["Code"].Value = judge.Code;
            row.Cells["StudentMainName"].Value = judge.MainName;
            row.Cells["StudentSubName"].Value = judge.SubName;
            mLoading = false;
            ShowCheck(row);

            // The .dat path is rebuilt from the image file name in the current job folder, and the
            // two dates are copied from the row unchanged.
            var datFile = Path.Combine(mJobFolder, Path.ChangeExtension(row.Cells["ImageFile"].Value.ToString(), "dat"));
            WriteDat(datFile, new[] { row.Cells["ImageFile"].Value.ToString(), row.Cells["ImportDate"].Value.ToString(), row.Cells["RecognizeDate"].Value.ToString() }, judge, dats);
        }

        /// <summary>
        /// 修正中は項目の正答を正答色で表示する
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Fixed columns show no answer.
            if (e.ColumnIndex < HeaderColumns.Length)
                return;
            // A missing answer leaves answer null, so the label reads just "正答：".
            mCorrectAnswers.TryGetValue(dataGridView1.Columns[e.ColumnIndex].HeaderText, out string answer);
            labelCorrect.ForeColor = Common.CorrectColorCorrectingData;
            labelCorrect.Text = "正答：" + answer;
        }

        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Clears the answer shown by CellBeginEdit once editing ends.
            labelCorrect.Text = "";
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            Common.SetCorrectColorCorrectingData();
        }

        /// <summary>
        /// 精査結果をExcelに出力する
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Nothing is exported before a job has been shown.
            if (dataGridView1.Rows.Count == 0)
            {
                MessageBox.Show("出力するデータがありません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The second-resolution timestamp gives each export its own file name.
            var fileName = Path.Combine(Common.ReportFolder, "精査結果_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx");
            if (new DataReviewOutput().Output(fileName, dataGridView1.Rows.Cast<DataGridViewRow>()))
                MessageBox.Show(fileName + "\nに出力しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
