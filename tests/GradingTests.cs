/*
 * Exercises GradingSummaryOutput end to end in throwaway folders under the temp directory. MakeJob
 * writes a .ans answer key and a Read.omr job folder, and WriteDat adds scanned sheets. Each test
 * then drives RunJob or the form's buttons and checks private state, .uans results, JSON, CSV and
 * workbooks. Common holds static paths, so every test sets RootPath and 帳票保存先フォルダ before creating
 * the form. CloseDialogs captures and dismisses message boxes so a modal dialog cannot stall the
 * run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Forms;
using Checkmates.Entity;
using Checkmates.Reader.File;
using Xunit;

namespace Checkmates.Tests
{
    public class GradingTests
    {
        /// <summary>
        /// The .ans key and the .dat sheets are written with code page 932, while Read.omr is
        /// written as UTF-8 with a byte order mark.
        /// </summary>
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);

        // 正答配点登録の形式（項目=正答,配点,前提設問No,採点方式,画像,）の.ans
        private static readonly string[] AnsLines =
        {
            "番号=*,,,対象外(番号),,",
            "問1=3,2,,単答・単正答,,",
            "問2=1:2,3:1,,単答・複正答,,",
            "問3=4:5,2:2,3,前提連動,,",
            "問4=1:3,5,,複数正答・全一致,,",
            "問5=1,*,,組順個・完答配点_開始,,",
            "問6=2,4,,組順個・完答配点_終了,,",
            "問7=1,1,,組順不・個別配点_開始,,",
            "問8=2,1,,組順不・個別配点_終了,,",
            "問9=1:2:3,1:2:3,,複数正答・個別得点,,",
            "問10=,4,,無条件配点,,",
            "問11=,,,正答判別無視,,",
        };

        /// <summary>
        /// Places the key at the root and the job folder at
        /// root/&lt;Common.FourDigitYear&gt;/WorkOMR/期末/1組/国語. Read.omr names S1_a.ans as its key,
        /// and its trailing 7 comes back zero-padded as 007 in the exported CSV.
        /// </summary>
        private static string MakeJob(string root)
        {
            // RunJob finds S1_a.ans through this root, which is why deleting that file in the
            // failure test makes RunJob return false.
            Common.RootPath = root;
            File.WriteAllLines(Path.Combine(root, "S1_a.ans"), AnsLines, Sjis);
            var job = Path.Combine(root, Common.FourDigitYear, "WorkOMR", "期末", "1組", "国語");
            Directory.CreateDirectory(job);
            File.WriteAllText(Path.Combine(job, "Read.omr"),
                "S1,国語,期末国語,S1.cfg,担当,2024年1月1日,0,S1_a.ans,,7", new UTF8Encoding(true));
            return job;
        }

        // 精査の.dat：1行目が個人情報、2行目以降が.ansの行順の値
        private static void WriteDat(string job, string name, string id, string mainName, params string[] values)
        {
            // Line one carries the image name, the status 正常, the ID in field 6 and the name plus
            // a カナ form in fields 8 and 9. Value i is keyed by AnsLines[i], so the first value
            // fills 番号 and the second fills 問1. Passing only two values, as the later tests do,
            // leaves 問2 onward without lines.
            var lines = new[] { $"{name}.jpg,,,正常,,,{id},,{mainName},{mainName}カナ" }
                .Concat(values.Select((v, i) => AnsLines[i].Split('=')[0] + "=" + v + ",0,0"));
            File.WriteAllLines(Path.Combine(job, name + ".dat"), lines, Sjis);
        }

        // 雛形は実行ファイルの場所（テストではランナーのフォルダ）から開かれるため、ビルド出力の雛形を相対パスで指す
        private static void UseBuiltTemplates()
        {
            // MakeRelativeUri gives the path from the runner's startup folder to the test output
            // folder. Both URIs end in a slash so they are treated as directories rather than
            // files.
            var rel = new Uri(Application.StartupPath + "/").MakeRelativeUri(new Uri(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/")).ToString();
            // MakeRelativeUri percent-escapes characters such as spaces, and a file path must not
            // keep those escapes.
            rel = Uri.UnescapeDataString(rel);
            Common.総合成績表 = rel + "総合成績表.xlsx";
            Common.個人結果表 = rel + "個人結果表.xlsx";
            Common.識別指数表 = rel + "識別指数表.xlsx";
            Common.設問別選択率表 = rel + "設問別選択率表.xlsx";
            Common.得点分布表 = rel + "得点分布表.xlsx";
        }

        /// <summary>
        /// Reads a private instance field by name. GetField returns null for a wrong name, so
        /// GetValue then throws NullReferenceException.
        /// </summary>
        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        // 表示されたメッセージボックスを記録して閉じる（テストが止まらないように）
        private static Timer CloseDialogs(System.Collections.Generic.List<string> messages)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing while a modal box runs
            // its own message loop inside the code under test.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the matches first because Close removes forms from OpenForms while
                // it is being enumerated.
                foreach (var f in Application.OpenForms.Cast<Form>().Where(w => w.GetType().Name == "MessageBoxForm").ToList())
                {
                    // The text is recorded before closing, so tests can assert both that no box
                    // appeared and the exact order of those that did.
                    messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
                }
            };
            timer.Start();
            return timer;
        }

        private static string NewRoot()
        {
            // The N format gives 32 hex digits without hyphens, keeping each run's folder unique.
            var root = Path.Combine(Path.GetTempPath(), "grd_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            return root;
        }

        [Fact]
        public void RunJob_ScoresEverySystem_WritesResultFilesJsonCsvAndWorkbooks()
        {
            var root = NewRoot();
            var job = MakeJob(root);
            Common.帳票保存先フォルダ = Path.Combine(root, "out");
            UseBuiltTemplates();
            // 手計算：問1 2, 問2 3, 問3 2, 問4 5, 問5-6 4, 問7-8 1+1, 問9 6, 問10 4 = 28
            WriteDat(job, "a", "1", "青木", "1", "3", "1", "4", "1:3", "1", "2", "1", "2", "1:2:3", "", "5");
            // 問2 1(2番目の正答), 問3 2(前提の2番目), 問7-8 順不同で2, 問9 3, 問10 4 = 12
            WriteDat(job, "b", "2", "井上", "2", "2", "2", "5", "1", "2", "1", "2", "1", "3", "", "");
            // 問1 2, 問2 ダブルマークで0→問3も0, 問7-8 同じ解答は1回だけ1, 問10 4 = 7
            WriteDat(job, "c", "3", "上田", "3", "3", "1:2", "4", "1:2:3", "1", "3", "1", "1", "", "", "");

            var frm = new GradingSummaryOutput();
            var messages = new System.Collections.Generic.List<string>();
            var timer = CloseDialogs(messages);
            try
            {
                frm.DisplayDataGridView(false);
                Assert.True(frm.RunJob(job));
                Assert.Empty(messages);

                var table = Field<System.Data.DataTable>(frm, "_table");
                // Rows keep sheet order a, b, c. Their sum 28+12+7 = 47 is the total checked
                // below, and 47/3 ≈ 15.67 is the average.
                Assert.Equal(new[] { 28, 12, 7 }, table.Rows.Cast<System.Data.DataRow>().Select(r => (int)r["点数"]).ToArray());
                Assert.Equal(new[] { "1", "2", "3" }, table.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["受験番号"]).ToArray());

                // 採点データはUansFileで読め、個人情報以外の11項目
                var uans = new UansFile().ReadUans(Path.Combine(job, "Result", "b.uans"));
                // For b, 問2 answered 2 earns the second score, 1, of '3:1', and 問3 answered 5
                // earns 2. Indexes 1 and 2 are 問2 and 問3.
                Assert.Equal(Enumerable.Range(1, 11), uans.Select(u => u.Number));
                Assert.Equal(new[] { "0", "1", "2", "0", "0", "0", "1", "1", "3", "4", "0" }, uans.Select(u => u.CollectScoring));
                Assert.Equal("1:2", uans[1].CollectAnswer);
                Assert.Equal("3:1", uans[1].Scoring);
                Assert.Equal("5", uans[2].UserAnswer);

                var folder = Common.帳票保存先フォルダ;
                OverallResult overall;
                using (var fs = File.OpenRead(Path.Combine(folder, "集計結果.json")))
                    overall = (OverallResult)new DataContractJsonSerializer(typeof(OverallResult),
                        new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true }).ReadObject(fs);
                // Personals are ranked by score, so the descending 28, 12, 7 gives ranks 1 to 3 in
                // ID order, and MaxScore is a's 28.
                Assert.Equal(47, overall.Total);
                Assert.Equal(47 / 3.0, overall.Average, 6);
                Assert.Equal(new[] { "1", "2", "3" }, overall.Personals.Select(p => p.ID));
                Assert.Equal(new[] { 1, 2, 3 }, overall.Personals.Select(p => p.Rank));
                Assert.Equal(28, overall.Subjects["国語"].MaxScore);

                // Single asserts that exactly one Test_*.csv exists. csv[1] is a's row, so one
                // line precedes the three sheet rows.
                var csv = File.ReadAllLines(Directory.GetFiles(folder, "Test_*.csv").Single(), Encoding.UTF8);
                Assert.Equal(4, csv.Length);
                // a's row echoes the key's first field, the padded 007, the title, ID, name and
                // subject, then the twelve raw answers. It ends with per-question scores and the
                // total; 問5 shows 0 and 問6 carries the whole 4 of that group.
                Assert.StartsWith("S1,007,期末国語,1,青木,国語,3,1,4,1:3,1,2,1,2,1:2:3,,5,", csv[1]);
                Assert.EndsWith(",2,3,2,5,0,4,1,1,6,4,0,28", csv[1]);

                // Per-examinee workbooks are named by ID, so 1 and 2 only need to exist, while
                // 3.xlsx is opened below.
                foreach (var book in new[] { "識別指数表", "設問別選択率表", "1", "2" })
                    Assert.True(File.Exists(Path.Combine(folder, book + ".xlsx")), book);
                using (var wb = new ClosedXML.Excel.XLWorkbook(Path.Combine(folder, "総合成績表.xlsx")))
                {
                    var ws = wb.Worksheet(1);
                    Assert.Equal(47 / 3.0, ws.Cell("E2").GetDouble(), 6);
                    Assert.Equal(new[] { 7.0, 3.0 }, new[] { ws.Cell("M11").GetDouble(), ws.Cell("O11").GetDouble() });
                }
                using (var wb = new ClosedXML.Excel.XLWorkbook(Path.Combine(folder, "得点分布表.xlsx")))
                    Assert.Equal(3.0, wb.Worksheet(1).Cell("B5").GetDouble());
                using (var wb = new ClosedXML.Excel.XLWorkbook(Path.Combine(folder, "3.xlsx")))
                    Assert.Equal(new[] { 7.0, 3.0 }, new[] { wb.Worksheet(1).Cell("B12").GetDouble(), wb.Worksheet(1).Cell("C12").GetDouble() });
            }
            finally
            {
                // Stopping the timer before Close keeps it from ticking against a disposed form;
                // the temp root is then removed recursively.
                timer.Stop();
                frm.Close();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void RunJob_FailsWithoutAnsReadOmrOrSheets_AndWritesNothing()
        {
            var root = NewRoot();
            var job = MakeJob(root);
            Common.帳票保存先フォルダ = Path.Combine(root, "out");
            var frm = new GradingSummaryOutput();
            var messages = new System.Collections.Generic.List<string>();
            var timer = CloseDialogs(messages);
            try
            {
                // 精査済みの用紙が無い
                Assert.False(frm.RunJob(job));
                // After the sheet is added, the second call lacks only the key, and the third
                // lacks the key and Read.omr as well.
                WriteDat(job, "a", "1", "青木", "1", "3");
                File.Delete(Path.Combine(root, "S1_a.ans"));
                Assert.False(frm.RunJob(job));
                File.Delete(Path.Combine(job, "Read.omr"));
                Assert.False(frm.RunJob(job));
                // A failed RunJob leaves no .uans, never creates the output folder, and reports
                // failure silently, since no box was captured.
                Assert.False(File.Exists(Path.Combine(job, "Result", "a.uans")));
                Assert.False(Directory.Exists(Common.帳票保存先フォルダ));
                Assert.Empty(messages);
            }
            finally
            {
                timer.Stop();
                frm.Close();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void OutputButton_NothingTicked_ShowsMessage_AndWritesNothing()
        {
            var root = NewRoot();
            var job = MakeJob(root);
            Common.帳票保存先フォルダ = Path.Combine(root, "out");
            WriteDat(job, "a", "1", "青木", "1", "3");

            var frm = new GradingSummaryOutput();
            try
            {
                // The form is shown before its tree is read, and the timer starts only afterwards.
                frm.Show();
                var tree = Field<TreeView>(frm, "treeViewJob");
                // MakeJob created one class and one subject under 期末, so Nodes[0].Nodes[0] is the
                // 国語 job node.
                tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "期末").Nodes[0].Nodes[0].Checked = true;
                var messages = new System.Collections.Generic.List<string>();
                var timer = CloseDialogs(messages);
                Field<Button>(frm, "btnScoring").PerformClick();
                var table = Field<System.Data.DataTable>(frm, "_table");
                // 問1 2, 問10 無条件配点 4
                Assert.Equal(6, (int)table.Rows.Cast<System.Data.DataRow>().Single()["点数"]);

                // Clearing the ✓ cell of the only row leaves nothing selected for output.
                table.Rows[0]["✓"] = false;
                Field<Button>(frm, "btnOutput").PerformClick();
                // Stopping here freezes the captured list before the assertions: one box after
                // scoring and one after the refused output.
                timer.Stop();

                Assert.Equal(new[] { "1枚を採点しました。", "出力するデータが選択されていません。" }, messages);
                Assert.False(Directory.Exists(Common.帳票保存先フォルダ));
            }
            finally
            {
                frm.Close();
                Directory.Delete(root, true);
            }
        }
    }
}
