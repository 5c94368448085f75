/*
 * Scores every reviewed .dat sheet of the chosen job folders and writes the report files. ScoreJob
 * reads Read.omr, loads the .ans rows it names and reads each .dat through ReadDat. Grade then
 * computes per-item points and a total, the .uans text is written into the job's Result folder,
 * and a row is appended to _table. OutputReports hands the checked rows of that same _table to the
 * report writers, so scoring must run before output. The buttons do this with dialogs, while
 * RunJob does both steps for one folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Checkmates.Output.Excel;
using Checkmates.Output.File;
using Checkmates.Output.Scoring;
using Checkmates.Reader;
using Checkmates.Reader.File;

namespace Checkmates
{
    /// <summary>
    /// 採点出力
    /// </summary>
    /// <remarks>
    /// 精査済み(.dat)の用紙を.ansの採点方式で採点し、業務フォルダのResultに採点データを書いて、
    /// チェックした行の帳票を帳票保存先フォルダに出力する。
    /// </remarks>
    public partial class GradingSummaryOutput : Form
    {
        /// <summary>
        /// 採点一覧（列名は出力クラスが参照する）
        /// </summary>
        private DataTable _table = new DataTable();

        /// <summary>
        /// Column names double as keys: ScoreJob fills rows by these names and OutputReports
        /// filters on "✓", so a renamed column must be renamed there too; "✓" is bool so
        /// Field&lt;bool&gt; works, and "点数" is int so totals stay numeric.
        /// </summary>
        public GradingSummaryOutput()
        {
            InitializeComponent();

            _table.Columns.Add("✓", typeof(bool));
            _table.Columns.Add("No.", typeof(string));
            _table.Columns.Add("帳票名", typeof(string));
            _table.Columns.Add("科目名", typeof(string));
            _table.Columns.Add("教科", typeof(string));
            _table.Columns.Add("受験番号", typeof(string));
            _table.Columns.Add("コード", typeof(string));
            _table.Columns.Add("氏名", typeof(string));
            _table.Columns.Add("しめい", typeof(string));
            _table.Columns.Add("点数", typeof(int));
            _table.Columns.Add("解答ファイル", typeof(string));
            _table.Columns.Add("UansFile", typeof(string));
            // Binding the grid to _table means ticking a checkbox changes the "✓" value that
            // OutputReports reads.
            dataGridView1.DataSource = _table;
        }

        /// <summary>
        /// Form読み込み時の処理
        /// </summary>
        private void GradingSummaryOutput_Load(object sender, EventArgs e)
        {
            // 業務フォルダ（試験\学校\科目）の一覧
            treeViewJob.SetMonitorPath(Common.WorkOmrPath, 2);
        }

        /// <summary>
        /// 一覧の表示・非表示
        /// </summary>
        public void DisplayDataGridView(bool display)
        {
            dataGridView1.Visible = display;
        }

        /// <summary>
        /// 採点ボタン：チェックした業務を採点して一覧に表示する
        /// </summary>
        private void btnScoring_Click(object sender, EventArgs e)
        {
            var jobs = new List<string>();
            // Walks the fixed exam, school, subject levels; a checked exam or school selects every
            // subject under it, and each subject is added once because only the innermost level
            // appends.
            foreach (TreeNode exam in treeViewJob.Nodes)
                foreach (TreeNode school in exam.Nodes)
                    foreach (TreeNode subject in school.Nodes)
                        if (subject.Checked || school.Checked || exam.Checked)
                            jobs.Add(Path.Combine(Common.WorkOmrPath, exam.Text, school.Text, subject.Text));
            if (jobs.Count == 0)
            {
                MessageBox.Show("採点する業務が選択されていません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Cleared once before all jobs, so rows from every selected job accumulate and the
            // final count covers all of them.
            _table.Rows.Clear();
            foreach (var job in jobs)
            {
                // Stops at the first failing job without the summary box; rows already added for
                // earlier jobs stay in the grid.
                if (!ScoreJob(job))
                    return;
            }
            MessageBox.Show(_table.Rows.Count + "枚を採点しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 出力ボタン：チェックした行の帳票を出力する
        /// </summary>
        private void btnOutput_Click(object sender, EventArgs e)
        {
            // Commits a checkbox still being edited so its value reaches _table before
            // OutputReports filters on it.
            dataGridView1.EndEdit();
            if (OutputReports())
                MessageBox.Show(Common.ReportFolder + "に出力しました。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 1業務フォルダを採点して帳票を出力する（ダイアログなし）
        /// </summary>
        internal bool RunJob(string jobFolder)
        {
            _table.Rows.Clear();
            // Short-circuits in order: a scoring failure or a folder with no .dat sheets returns
            // false without writing reports; every row ScoreJob adds starts checked, so
            // OutputReports then covers them all.
            return ScoreJob(jobFolder) && _table.Rows.Count > 0 && OutputReports();
        }

        /// <summary>
        /// 業務フォルダの精査済み用紙を採点し、Resultに採点データを書いて一覧に追加する
        /// </summary>
        /// <param name="jobFolder">業務フォルダ（フルパス）</param>
        /// <returns>成功：true</returns>
        private bool ScoreJob(string jobFolder)
        {
            try
            {
                var omr = OmrFile.GetOmr(Path.Combine(jobFolder, "Read.omr"));
                if (omr == null)
                    return false;

                // The answer key is found by the name stored in Read.omr, resolved against
                // Common.RootPath rather than the job folder.
                var answers = AnsFile.GetItems(Path.Combine(Common.RootPath, omr.AnsFileName));
                if (answers == null)
                    return false;

                var resultFolder = Path.Combine(jobFolder, "Result");
                Directory.CreateDirectory(resultFolder);
                // UansFileはWorkOMRからの相対パス
                var relative = jobFolder.Substring(Common.WorkOmrPath.Length).TrimStart('\\', '/') + "\\Result\\";

                // Sorted by path so rows come out in a stable order; one unreadable .dat or failed
                // write ends the whole job with false, leaving rows already added in _table.
                foreach (var datFile in Directory.GetFiles(jobFolder, "*.dat").OrderBy(o => o))
                {
                    // A fresh Judge and value list per sheet keeps one student's data out of the
                    // next.
                    var judge = new Entity.Judge();
                    var values = new List<string>();
                    if (!ReadDat(datFile, judge, values))
                        return false;

                    int total;
                    var uans = Grade(answers, values, out total);
                    // The .uans takes the .dat base name, so each sheet maps to exactly one result
                    // file by name.
                    var uansName = Path.GetFileNameWithoutExtension(datFile) + ".uans";
                    if (!FileReader.Write(Path.Combine(resultFolder, uansName), uans))
                        return false;

                    var row = _table.NewRow();
                    // New rows start checked so a plain score-then-output run reports every sheet.
                    row["✓"] = true;
                    row["No."] = omr.SubjectCode;
                    row["帳票名"] = omr.SheetName;
                    row["科目名"] = omr.Jobs;
                    row["教科"] = omr.Subject;
                    row["受験番号"] = judge.Id;
                    row["コード"] = judge.Code;
                    row["氏名"] = judge.MainName;
                    row["しめい"] = judge.SubName;
                    row["点数"] = total;
                    row["解答ファイル"] = omr.AnsFileName;
                    row["UansFile"] = relative + uansName;
                    _table.Rows.Add(row);
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading, grading or writing ends this job with a dialog
                // naming the folder.
                Common.MessageBoxEx(ex, jobFolder);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 1枚の解答を採点し、採点データ（UansFile形式）を作る
        /// </summary>
        /// <param name="answers">.ansの各行（項目=正答,配点,前提設問No,採点方式,画像,）</param>
        /// <param name="values">.ansの行順の解答（複数マークは':'区切り）</param>
        /// <param name="total">合計点</param>
        /// <returns>見出し行と「番号,解答,正答,配点,得点」の行</returns>
        internal static string Grade(List<string[]> answers, IList<string> values, out int total)
        {
            // earned holds points per .ans row; group end rows can set points on earlier rows,
            // which is why the total is summed only after the loop.
            var earned = new int[answers.Count];
            var matched = Enumerable.Repeat(-1, answers.Count).ToArray();   // 単答・複正答で一致した正答の位置（前提連動用）
            // Stays 0 until a group start row is seen, so an end row with no start covers every
            // row from the first.
            int groupStart = 0;

            for (int i = 0; i < answers.Count; i++)
            {
                // Field 1 holds the correct answer(s) and field 2 the point(s), both
                // ':'-separated; user keeps the raw string while marks drops empty parts, so a
                // blank answer gives no marks.
                var correct = answers[i][1].Split(':');
                var scores = answers[i][2].Split(':');
                var user = UserValue(values, i);
                var marks = user.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                // Field 4 selects the scoring method; an unknown name falls to default and earns
                // nothing.
                switch (answers[i][4])
                {
                    case "単答・単正答":
                        // Compares whole strings, so a key like "1:3" needs the marks "1:3" in
                        // that order.
                        earned[i] = user == answers[i][1] ? ToInt(scores[0]) : 0;
                        break;

                    case "単答・複正答":
                        // Example: correct "1:3", scores "2:4", mark "3" gives position 1 and 4
                        // points; with scores "5" alone either answer gives 5; two marks give -1
                        // and no points.
                        matched[i] = marks.Length == 1 ? Array.IndexOf(correct, marks[0]) : -1;
                        if (matched[i] >= 0)
                            earned[i] = ToInt(scores.Length == 1 ? scores[0] : scores[matched[i]]);
                        break;

                    case "前提連動":
                        // 前提設問で選んだ正答と同じ位置の正答・配点で採点する
                        int rQ;
                        // Field 3 is a 1-based question number; only earlier rows have matched
                        // set, so a forward or out-of-range reference scores zero.
                        if (int.TryParse(answers[i][3], out rQ) && rQ >= 1 && rQ <= answers.Count)
                        {
                            var k = matched[rQ - 1];
                            // Example: prerequisite matched position 1, correct "A:B", scores
                            // "3:5"; answering "B" earns 5, answering "A" earns 0.
                            if (k >= 0 && k < correct.Length && user == correct[k])
                                earned[i] = ToInt(scores[k]);
                        }
                        break;

                    case "複数正答・全一致":
                        // Order-free exact set: key "2:4" with marks "4:2" scores; "2:2" fails
                        // because 4 is missing; an extra mark fails the length check.
                        if (marks.Length == correct.Length && !correct.Except(marks).Any())
                            earned[i] = ToInt(scores[0]);
                        break;

                    case "複数正答・個別得点":
                        // Adds the point at each correct answer's position: key "1:2:3", scores
                        // "1:1:2", marks "1:3" give 1+2 = 3; wrong extra marks cost nothing.
                        for (int k = 0; k < correct.Length; k++)
                            if (marks.Contains(correct[k]))
                                earned[i] += ToInt(scores[k]);
                        break;

                    case "無条件配点":
                        earned[i] = ToInt(scores[0]);
                        break;

                    case "組順個・完答配点_開始":
                    case "組順不・個別配点_開始":
                    case "組順不・完答配点_開始":
                        // Start rows earn nothing themselves; they only set the first row of the
                        // group the next end row covers, the start row included.
                        groupStart = i;
                        break;

                    case "組順個・完答配点_終了":
                        // 組の全設問が順番どおり一致したら終了設問の配点
                        if (Enumerable.Range(groupStart, i - groupStart + 1).All(j => UserValue(values, j) == answers[j][1]))
                            earned[i] = ToInt(scores[0]);
                        break;

                    case "組順不・完答配点_終了":
                        // 組の解答と正答が順不同で一致したら終了設問の配点
                        var groupUser = Enumerable.Range(groupStart, i - groupStart + 1).Select(j => UserValue(values, j)).OrderBy(o => o);
                        var groupCorrect = Enumerable.Range(groupStart, i - groupStart + 1).Select(j => answers[j][1]).OrderBy(o => o);
                        if (groupUser.SequenceEqual(groupCorrect))
                            earned[i] = ToInt(scores[0]);
                        break;

                    case "組順不・個別配点_終了":
                        // 組の正答のどれかに一致した設問ごとに配点（同じ正答は1回だけ）
                        var rest = Enumerable.Range(groupStart, i - groupStart + 1).Select(j => answers[j][1]).ToList();
                        for (int j = groupStart; j <= i; j++)
                        {
                            if (rest.Remove(UserValue(values, j)))
                                earned[j] = ToInt(answers[j][2]);
                        }
                        break;

                    // 組の途中、正答判別無視、対象外は得点なし
                    default:
                        break;
                }
            }

            // Summed over all rows, including those the listing below skips.
            total = earned.Sum();

            var buf = new StringBuilder();
            buf.AppendLine("番号,解答,正答,配点,得点");
            // Numbering counts only written rows, so it drifts from .ans positions once '*' rows
            // are skipped.
            int no = 0;
            for (int i = 0; i < answers.Count; i++)
            {
                // 個人情報の項目（正答が*）は書かない
                if (answers[i][1] == "*")
                    continue;
                buf.Append(++no).Append(",");
                buf.Append(UserValue(values, i)).Append(",");
                buf.Append(answers[i][1]).Append(",");
                buf.Append(answers[i][2]).Append(",");
                buf.Append(earned[i]).AppendLine();
            }
            return buf.ToString();
        }

        /// <summary>
        /// 精査データ(.dat)から個人情報と.ansの行順の解答を読む
        /// </summary>
        /// <remarks>
        /// 1行目：イメージファイル名,取り込み日時,認識日時,状態,学年,クラス,番号,コード,氏名,しめい
        /// 2行目以降：項目名=値,X,Y（.ansの行順）
        /// </remarks>
        private static bool ReadDat(string datFile, Entity.Judge judge, List<string> values)
        {
            var lines = FileReader.Read(datFile);
            if (lines == null)
                return false;
            // Anything other than ten header fields, an empty file included, aborts with a
            // warning; fields 0 to 2 are only counted, not stored.
            var header = lines.Length > 0 ? lines[0].Split(',') : new string[0];
            if (header.Length != 10)
            {
                MessageBox.Show($"{datFile}：1行目のデータ数が合っていません。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            judge.Clear();
            judge.Status = header[3];
            judge.Grade = header[4];
            judge.Class = header[5];
            judge.Id = header[6];
            judge.Code = header[7];
            judge.MainName = header[8];
            judge.SubName = header[9];
            // Every line after the header adds one value so positions follow .ans rows; a line
            // with no separator adds "" instead of being dropped, keeping later answers aligned.
            values.AddRange(lines.Skip(1).Select(s => s.Split(Common.CSVSeparator)).Select(cs => cs.Length > 1 ? cs[1] : ""));
            return true;
        }

        private static string UserValue(IList<string> values, int i)
        {
            // Missing or null answers read as "", so grading and the listing never see null and a
            // short value list reads as blank answers.
            return i < values.Count ? (values[i] ?? "") : "";
        }

        private static int ToInt(string s)
        {
            int n;
            // Non-numeric or blank points count as 0 instead of throwing.
            return int.TryParse(s, out n) ? n : 0;
        }

        /// <summary>
        /// チェックした行の帳票を帳票保存先フォルダに出力する
        /// </summary>
        /// <returns>成功：true</returns>
        private bool OutputReports()
        {
            // A deferred query, evaluated again by each writer it is passed to, so all of them see
            // the current checkbox values.
            var rows = _table.AsEnumerable().Where(w => w.Field<bool>("✓"));
            if (!rows.Any())
            {
                MessageBox.Show("出力するデータが選択されていません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            var folder = Common.ReportFolder;
            Directory.CreateDirectory(folder);

            // The JSON summary is built from the whole _table, checked or not, and its result
            // feeds the Excel writers; with no personal entries nothing else is written and false
            // is returned without a message.
            var overallResult = OverallResultJson.Output(Path.Combine(folder, "集計結果.json"), _table);
            if (overallResult.Personals.Count == 0)
                return false;

            // The && chain writes files in this order and stops at the first writer returning
            // false, leaving files already written in place.
            return new PersonalScoreCsv().Output(folder, rows)
                && new OverallResultExcel().Output(Path.Combine(folder, "総合成績表.xlsx"), overallResult)
                && new PersonalResultExcel().Output(folder, overallResult)
                && new IdentifyIndexExcel().Output(Path.Combine(folder, "識別指数表.xlsx"), overallResult, rows)
                && new SelectionRateByQuestionExcel().Output(Path.Combine(folder, "設問別選択率表.xlsx"), overallResult, rows)
                && new ScoreDistributionExcel().Output(Path.Combine(folder, "得点分布表.xlsx"), overallResult, rows);
        }
    }
}
